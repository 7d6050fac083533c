using UnityEngine;

public class TargetArrowCar : MonoBehaviour
{
  public JoinArrow.ColorArrow type;
  public bool destroyIsQuestComplete;
  public bool isBigCar = true;
	void Start () {
    JoinArrow.TargetArrowCar( gameObject, type, isBigCar );

    // Removes only this component, unless it waits for a quest to complete. The car and its arrow
    // stay, and the arrow keeps following the car.
    if( !destroyIsQuestComplete )
      Destroy(this);
	}

  void OnEnable()
  {
    if( destroyIsQuestComplete )
      GTAQuestSystem.OnQuestCompleted += QuestComplete;
  }

  void OnDisable()
  {
    if( destroyIsQuestComplete )
      GTAQuestSystem.OnQuestCompleted -= QuestComplete;
  }

  void QuestComplete( bool result )
  {
    Destroy( this.gameObject );
  }
}
