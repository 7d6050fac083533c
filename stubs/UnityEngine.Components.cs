// Stand-in for the Unity engine (UnityEngine): animation, physics and rendering components. Nothing is
// animated, simulated or drawn: they keep the values the scripts set, and Blit records what it drew.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// Animator, Material and the physics and renderer components here only store what scripts set.
/// This enum has just four bones, while Unity's HumanBodyBones has many more.
/// </summary>
public enum HumanBodyBones
{
    Hips,
    Spine,
    LeftHand,
    RightHand
}

public struct AnimatorStateInfo
{
    readonly string state;

    internal AnimatorStateInfo(string state)
    {
        this.state = state;
    }

    public bool IsName(string name) => name == state;
}

public class StateMachineBehaviour : Object
{
    public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}

public class Animator : Behaviour
{
    readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
    readonly Dictionary<int, string> states = new Dictionary<int, string>();
    internal readonly List<(string state, StateMachineBehaviour behaviour)> behaviours = new List<(string, StateMachineBehaviour)>();

    // The descendant Transform named like the bone.
    public Transform GetBoneTransform(HumanBodyBones humanBoneId) => FindBone(transform, humanBoneId.ToString());

    static Transform FindBone(Transform parent, string bone)
    {
        foreach (Transform child in parent.children)
        {
            Transform found = child.gameObject.name == bone ? child : FindBone(child, bone);
            if (found != null)
                return found;
        }
        return null;
    }

    public float GetFloat(string name)
    {
        float value;
        parameters.TryGetValue(name, out value);
        return value;
    }

    public void SetFloat(string name, float value) => parameters[name] = value;

    public void SetInteger(string name, int value) => parameters[name] = value;

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
        string state;
        states.TryGetValue(layerIndex, out state);
        return new AnimatorStateInfo(state);
    }

    /// <summary>
    /// Switches the layer's state at once and runs OnStateExit on behaviours of the state being
    /// left before returning; Unity applies Play during the animator's next update.
    /// </summary>
    public void Play(string stateName, int layer)
    {
        string left;
        if (states.TryGetValue(layer, out left))
            foreach (var exiting in behaviours.Where(b => b.state == left))
                exiting.behaviour.OnStateExit(this, new AnimatorStateInfo(left), layer);
        states[layer] = stateName;
    }
}

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class Collider : Component
{
    public bool enabled = true;
}

public class SphereCollider : Collider
{
    public float radius = 0.5f;
}

public class Renderer : Component
{
    public bool enabled = true;
}

public class MeshRenderer : Renderer
{
}

public class Camera : Behaviour
{
}

public class Sprite : Object
{
}

public class Shader : Object
{
}

public class Material : Object
{
    public readonly Shader shader;
    readonly Dictionary<string, float> floats = new Dictionary<string, float>();
    readonly Dictionary<string, Vector2> vectors = new Dictionary<string, Vector2>();

    public Material(Shader shader)
    {
        this.shader = shader;
    }

    public void SetFloat(string name, float value) => floats[name] = value;

    public float GetFloat(string name) => floats[name];

    public void SetVector(string name, Vector2 value) => vectors[name] = value;

    public Vector2 GetVector(string name) => vectors[name];
}

public class RenderTexture : Object
{
    public RenderTexture drawnFrom;
    public Material drawnWith;
}

public static class Graphics
{
    public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
    {
        dest.drawnFrom = source;
        dest.drawnWith = mat;
    }
}
