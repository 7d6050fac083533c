/*
 * Spawns a red or green arrow prefab from Resources and attaches it to a target through
 * ArrowAnimation. NPC arrows follow the hips bone at height 1.8. Car arrows follow the car root at
 * height 3 for a big car or 2 otherwise. The caller gets the arrow object and is responsible for
 * destroying it.
 */
using UnityEngine;

public static class JoinArrow
{
  const string greenArrow = "Arrow_npc_green";
  const string redArrow = "Arrow_npc_red";
  public enum ColorArrow
  {
    RED,
    GREEN,
  }

  public static GameObject TargetArrowNPC( GameObject goNPC, ColorArrow colorArrow )
  {
    GameObject prefabArrow = null;
    switch( colorArrow )
    {
    case ColorArrow.GREEN: prefabArrow = Resources.Load<GameObject> ( greenArrow ); break;
    case ColorArrow.RED: prefabArrow = Resources.Load<GameObject> ( redArrow ); break;
    }
    GameObject go = GameObject.Instantiate( prefabArrow, Vector3.zero, Quaternion.identity );
    Animator animator = goNPC.GetComponent<Animator>();

    // This needs a humanoid Animator on the NPC, since the hips bone is looked up through it.
    Transform tr = animator.GetBoneTransform( HumanBodyBones.Hips );
    go.GetComponent<ArrowAnimation>().UpdateNewArrowPosition( tr, 1.8f );
    return go;

  }

  public static GameObject TargetArrowCar( GameObject goCAR, ColorArrow colorArrow, bool bigCar )
  {
    GameObject prefabArrow = null;
    switch( colorArrow )
    {
    case ColorArrow.GREEN: prefabArrow = Resources.Load<GameObject> ( greenArrow ); break;
    case ColorArrow.RED: prefabArrow = Resources.Load<GameObject> ( redArrow ); break;
    }
    GameObject go = GameObject.Instantiate( prefabArrow, Vector3.zero, Quaternion.identity );


    go.GetComponent<ArrowAnimation>().UpdateNewArrowPosition( goCAR.transform, bigCar ? 3 : 2 );
    return go;

  }

}
