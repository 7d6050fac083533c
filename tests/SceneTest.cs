using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene with no saved PlayerPrefs; the helpers build what a scene
// file would hold.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
    }

    // A character facing +z with CharLife, an Animator and its bones; the Spine has a collider.
    protected static GameObject Character(string name, Vector3 position)
    {
        GameObject character = new GameObject(name, typeof(Animator), typeof(CharLife));
        character.transform.position = position;
        string[] bones = { "Hips", "Spine", "LeftHand", "RightHand" };
        Vector3[] places = { new Vector3(0, 1, 0), new Vector3(0, 1.3f, 0), new Vector3(-0.3f, 1.1f, 0.4f), new Vector3(0.3f, 1.3f, 0.4f) };
        for (int i = 0; i < bones.Length; i++)
        {
            GameObject bone = new GameObject(bones[i]);
            bone.transform.SetParent(character.transform);
            bone.transform.localPosition = places[i];
        }
        character.transform.GetChild(1).gameObject.AddComponent<SphereCollider>();
        return character;
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }
}
