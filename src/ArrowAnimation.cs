/*
 * Makes an arrow marker follow a target transform at a fixed height above it, while its first
 * child bobs up and down and rocks back and forth. Awake caches the child and the renderer, and
 * Start or UpdateNewArrowPosition sets the bob limits from the child's current local height. Each
 * frame, Update follows the target, hides the arrow while the target is inactive, and destroys the
 * arrow once the target is gone. Disabling the arrow also destroys it.
 */
using UnityEngine;

public class ArrowAnimation : MonoBehaviour {

	public float speedVertical = 1f;
	public float distanceVertical = 10f;
	public Transform targetGoal;
	public float height = 2.4f; 
	
	private bool verticalDirection = false;
	
	private float targetUpPosition;
	private float targetDownPosition;

  Transform m_transformChild;
  public Vector3 deltaRotate;

  Transform m_transform; 
  MeshRenderer m_meshRenderer;  



  /// <summary>
  /// Disabling is treated as removal, so an arrow can't be switched off and reused later.
  /// </summary>
  void OnDisable()
  {
    Destroy( gameObject );
  }

  void Awake()
  {
    this.m_transformChild = transform.GetChild(0);
    this.m_transform = transform;
    this.m_meshRenderer = GetComponentInChildren<MeshRenderer>();

  }
  

  void Start()
  {
    Vector3 currentPosition = this.m_transformChild.localPosition;
    
    // Bob limits sit symmetrically around the child's starting local y. For example, a child at 0
    // with distance 10 moves between -10 and 10.
    this.targetUpPosition = currentPosition.y + distanceVertical;
    this.targetDownPosition = currentPosition.y - distanceVertical;
  }

	void Update()
	{
		// A destroyed target compares equal to null here, so the arrow cleans itself up when its
		// target is destroyed.
		if( !targetGoal )
		{
			Destroy( this.gameObject );
			return;
		}
		this.m_meshRenderer.enabled = targetGoal.gameObject.activeInHierarchy;

		if( !this.m_meshRenderer.enabled )
		return;
		
		this.m_transform.position = targetGoal.position + Vector3.up * height;

		// At speed 1, the child moves 1 unit per second toward the current limit and turns back
		// once it reaches it. The rotation sign flips with the direction, so the arrow rocks back
		// and forth instead of spinning.
		if (verticalDirection==true) {						
      Vector3 currentPosition = this.m_transformChild.localPosition;
			currentPosition.y = Mathf.MoveTowards (currentPosition.y, targetUpPosition, Time.deltaTime * speedVertical);
      this.m_transformChild.localPosition = currentPosition;						
			if (currentPosition.y >= targetUpPosition) {
				verticalDirection=false;
			}						
      
      this.m_transformChild.Rotate(this.deltaRotate*Time.deltaTime);
		} else {						
      Vector3 currentPosition = this.m_transformChild.localPosition;
      currentPosition.y = Mathf.MoveTowards (currentPosition.y, targetDownPosition, Time.deltaTime * speedVertical);
      this.m_transformChild.localPosition = currentPosition;						
			if (currentPosition.y <= targetDownPosition) {
				verticalDirection=true;
			}			
      this.m_transformChild.Rotate(- this.deltaRotate*Time.deltaTime); 
		}
	}


  public void UpdateNewArrowPosition( Transform target , float height )
  {
    this.height = height;
    this.targetGoal = target;
    // The limits are recomputed from wherever the child is now. Calling this in the middle of a
    // bob therefore shifts the range.
    Vector3 currentPosition = this.m_transformChild.localPosition;

    this.targetUpPosition = currentPosition.y + distanceVertical;
    this.targetDownPosition = currentPosition.y - distanceVertical;
  }


}
