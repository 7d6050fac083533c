/*
 * Spawns an arrow over this NPC's hips on Start and destroys it when the NPC goes away.
 */
using UnityEngine;

public class TargetArrowNPC : MonoBehaviour
{
  public JoinArrow.ColorArrow type;
  GameObject _arrow;
	// Use this for initialization
	void Start ()
  {
    this._arrow = JoinArrow.TargetArrowNPC( gameObject, type );
	}

  void OnDestroy()
  {
    Destroy(_arrow);
  }
}
