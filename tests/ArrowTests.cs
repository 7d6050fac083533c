/*
 * Checks that arrow assets registered under fixed names get spawned over a target. Over an NPC the
 * arrow follows, bobs, swings and hides with it; over a car it follows and goes once a quest
 * completes. Each test builds its scene, advances it with Host.Step and reads the arrow back with
 * FindObjectOfType.
 */
using UnityEngine;
using Xunit;

public class ArrowTests : SceneTest
{
    /// <summary>
    /// Registers both colours because each test asserts which one was spawned; the Mesh child
    /// carries the MeshRenderer whose enabled flag the first test checks.
    /// </summary>
    static void RegisterArrows()
    {
        foreach (string name in new[] { "Arrow_npc_green", "Arrow_npc_red" })
        {
            GameObject arrow = Host.Asset(name);
            GameObject mesh = new GameObject("Mesh");
            mesh.transform.SetParent(arrow.transform);
            mesh.AddComponent<MeshRenderer>();
            ArrowAnimation animation = arrow.AddComponent<ArrowAnimation>();
            animation.distanceVertical = 0.5f;
            animation.deltaRotate = new Vector3(0, 90, 0);
            Host.Register(name, arrow);
        }
    }

    [Fact]
    public void NpcArrowBobsAndSwingsOverTheHipsHidesWhileTheNpcIsInactiveAndGoesWithIt()
    {
        RegisterArrows();
        GameObject npc = Character("Npc", new Vector3(2, 0, 0));
        Host.Add<TargetArrowNPC>(npc, "type", JoinArrow.ColorArrow.RED);
        Host.Step(11);
        ArrowAnimation arrow = Object.FindObjectOfType<ArrowAnimation>();
        Assert.Equal("Arrow_npc_red(Clone)", arrow.gameObject.name);
        Near(new Vector3(2, 2.8f, 0), arrow.transform.position);
        Transform mesh = arrow.transform.GetChild(0);
        Assert.Equal(-0.2f, mesh.localPosition.y, 3);
        // Euler angles come back in [0, 360), so a swing just below zero yaw reads close to 360,
        // as 342 and 351 do.
        Assert.Equal(342, mesh.eulerAngles.y, 1);
        Host.Step(35);
        Assert.Equal(-0.1f, mesh.localPosition.y, 3);
        Assert.Equal(351, mesh.eulerAngles.y, 1);

        npc.SetActive(false);
        Host.Step();
        Assert.False(mesh.GetComponent<MeshRenderer>().enabled);
        npc.SetActive(true);
        Host.Step();
        Assert.True(mesh.GetComponent<MeshRenderer>().enabled);
        // Destroy only queues the NPC in Host.destroys, so a step has to run before the arrow
        // reads as null.
        Object.Destroy(npc);
        Host.Step();
        Assert.True(arrow == null);
    }

    [Fact]
    public void CarArrowFollowsTheCarWhichGoesWhenAQuestCompletes()
    {
        RegisterArrows();
        new GameObject("Quests", typeof(GTAQuestSystem));
        GameObject car = new GameObject("Car");
        car.transform.position = new Vector3(5, 0, 0);
        TargetArrowCar target = Host.Add<TargetArrowCar>(car, "type", JoinArrow.ColorArrow.GREEN, "destroyIsQuestComplete", true, "isBigCar", false);
        Host.Step();
        ArrowAnimation arrow = Object.FindObjectOfType<ArrowAnimation>();
        Assert.Equal("Arrow_npc_green(Clone)", arrow.gameObject.name);
        car.transform.position = new Vector3(8, 0, 0);
        Host.Step();
        // Here the arrow sits 2 above the car, against 2.8 above the NPC in the first test.
        Near(new Vector3(8, 2, 0), arrow.transform.position);
        GTAQuestSystem.inst.CompleteQuest(true);
        // Both removals are checked only after two steps, so the test doesn't fix which step
        // removes each.
        Host.Step(2);
        Assert.True(car == null);
        Assert.True(arrow == null);
    }
}
