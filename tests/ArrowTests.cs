using UnityEngine;
using Xunit;

public class ArrowTests : SceneTest
{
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
    public void CarArrowFollowsTheCarWhichGoesWhenAQuestCompletes()
    {
        RegisterArrows();
        new GameObject("Quests", typeof(GTAQuestSystem));
        GameObject car = new GameObject("Car");
        car.transform.position = new Vector3(5, 0, 0);
        TargetArrowCar target = Add<TargetArrowCar>(car, "destroyIsQuestComplete", true, "isBigCar", false);
        Host.Step();
        ArrowAnimation arrow = Object.FindObjectOfType<ArrowAnimation>();
        car.transform.position = new Vector3(8, 0, 0);
        Host.Step();
        Near(new Vector3(8, 2, 0), arrow.transform.position);
        GTAQuestSystem.inst.CompleteQuest(true);
        Host.Step(2);
        Assert.True(car == null);
        Assert.True(arrow == null);
    }
}
