/*
 * Creates and throws a spell projectile in two calls. OnCreateMagicBall picks a cast type and
 * finds the DataAniamtion entry that matches the animator's current state on layer 2. It then
 * spawns a ball at the matching hand, or between both hands, and Update keeps pulling that held
 * ball toward the same point. OnThrowMagicBall launches the ball toward the target's spine bone,
 * or straight ahead when there is no target, and clears the reference so Update stops tracking it.
 * The animator is looked up lazily on the root object.
 */
using UnityEngine;

public class MagicAttack : RangedWeapon
{
	[SerializeField]
	private DataAniamtion[] _dataAniamtions;

	private Animator _animator;

	public HumanBodyBones leftHand;
	public HumanBodyBones rightHand;

	private MagicBall magicBall;
	private DataAniamtion dataAniamtion;
	public GameObject prefabBall;
	/// <summary>
	/// CastType picked on the previous cast, used to alternate between the two values.
	/// </summary>
	private int lastTypeAnimation;
	private int countRepeat;

	[SerializeField]
	private float _speedMagicBall = 3;

	[SerializeField]
	public float _speedMagicBallInHands = 10;

	[SerializeField] private float _magicBallLifeTime = 10;

	private void Update()
	{
		// Nothing to carry once the ball has been thrown, or before one is created.
		if (!magicBall)
			return;
		if (_animator == null)
		{
			_animator = transform.root.GetComponent<Animator>();
		}

		if (dataAniamtion != null && magicBall != null)
		{
			if (dataAniamtion.typeAnimation == TypeAnimation.BOTH_HANDS)
			{
				Vector3 right = _animator.GetBoneTransform(rightHand).position;
				Vector3 left = _animator.GetBoneTransform(leftHand).position;
				Ray ray = new Ray(right, left - right);
				// Point halfway along the line from the right hand to the left; for example, hands
				// at x=0 and x=0.4 give x=0.2.
				Vector3 middlePoint = ray.GetPoint(Vector3.Distance(right, left) /2 );
				// MoveTowards limits each step to _speedMagicBallInHands * deltaTime, so the ball
				// trails the hand rather than snapping to it.
				magicBall.transform.position = Vector3.MoveTowards(magicBall.transform.position,middlePoint, Time.deltaTime * _speedMagicBallInHands);
			}
			else
			{
				Vector3 point = _animator.GetBoneTransform(dataAniamtion.typeAnimation == TypeAnimation.RIGHT_HAND ? rightHand : leftHand).position;
				magicBall.transform.position = Vector3.MoveTowards(magicBall.transform.position,point, Time.deltaTime * _speedMagicBallInHands);
			}
		}
	}

	public void OnCreateMagicBall()
	{
		dataAniamtion = null;
		if (_animator == null)
		{
			_animator = transform.root.GetComponent<Animator>();
		}

		int i = UnityEngine.Random.Range(0, 2);
		// Random.Range(0, 2) yields 0 or 1. A value that differs from the last cast is sent to the
		// animator and resets countRepeat. A repeated value leaves CastType unchanged for up to
		// two calls in a row; on the third, the loop keeps drawing until it gets the other value.
		while (true)
		{
			i = Random.Range(0, 2);
			if (lastTypeAnimation != i)
			{
				_animator.SetInteger("CastType", i);
				countRepeat = 0;
				lastTypeAnimation = i;
				break;
			}
			else
			{
				countRepeat++;
				if (countRepeat <= 2)
					break;
			}
		}
		for (int j = 0; j < _dataAniamtions.Length; j++)
		{
			// The first entry whose name matches the current state on layer 2 is used.
			if (_animator.GetCurrentAnimatorStateInfo(2).IsName(_dataAniamtions[j].nameAnimation))
			{
				dataAniamtion = _dataAniamtions[j];
				break;
			}
		}

		if (dataAniamtion == null)
		{
			Debug.LogError("Not finding dataAniamtion!");
			return;
		}

		if (dataAniamtion.typeAnimation == TypeAnimation.BOTH_HANDS)
		{
			Vector3 right = _animator.GetBoneTransform(rightHand).position;
			Vector3 left = _animator.GetBoneTransform(leftHand).position;
			// Midpoint between the hands, as Update holds it.
			Ray ray = new Ray(right, left - right);
			Vector3 middlePoint = ray.GetPoint(Vector3.Distance(right, left) /2 );
			magicBall = CreateMagicBall(middlePoint);
		}
		else
		{
			Vector3 point = _animator.GetBoneTransform(dataAniamtion.typeAnimation == TypeAnimation.RIGHT_HAND ? rightHand : leftHand).position;
			magicBall = CreateMagicBall(point);
		}
	}

	public void OnThrowMagicBall(CharLife targetCharacterCharLife)
	{
		if (dataAniamtion == null)
		{
			Debug.LogError("Not finding dataAniamtion!");
			return;
		}

		// Returns when no ball is held, for example on a second throw without a new create.
		if (!magicBall)
			return;

		if (_animator == null)
		{
			_animator = transform.root.GetComponent<Animator>();
		}

		if (!targetCharacterCharLife)
		{
			// With no target, the ball flies along the caster's forward direction.
			magicBall.Throw(transform.root.forward, _speedMagicBall, transform.root, _magicBallLifeTime);
		}
		else
		{
			if (dataAniamtion.typeAnimation == TypeAnimation.BOTH_HANDS)
			{
				Vector3 right = _animator.GetBoneTransform(rightHand).position;
				Vector3 left = _animator.GetBoneTransform(leftHand).position;
				Ray ray = new Ray(right, left - right);
				// Aims from the midpoint between the hands, where the ball is held.
				Vector3 middlePoint = ray.GetPoint(Vector3.Distance(right, left) /2 );
				Vector3 directionToTarget = (GetTargetPosition(targetCharacterCharLife.transform) - middlePoint).normalized;
				magicBall.Throw(SetVectorX(transform.root, directionToTarget), _speedMagicBall, transform.root, _magicBallLifeTime);
			}
			else
			{
				Vector3 point = _animator.GetBoneTransform(dataAniamtion.typeAnimation == TypeAnimation.RIGHT_HAND ? rightHand : leftHand).position;
				// The direction runs from the holding hand to the target's spine.
				Vector3 directionToTarget= (GetTargetPosition(targetCharacterCharLife.transform) - point).normalized;
				magicBall.Throw(SetVectorX(transform.root, directionToTarget), _speedMagicBall, transform.root, _magicBallLifeTime);
			}
		}

		// Releases the ball, so Update stops pulling it and the next throw needs a new create.
		magicBall = null;
	}

	private Vector3 GetTargetPosition(Transform target)
	{
		// Expects the target's root to have a humanoid Animator, whose spine bone is the aim
		// point.
		return target.root.GetComponent<Animator>().GetBoneTransform(HumanBodyBones.Spine).position;
	}
	
	private MagicBall CreateMagicBall(Vector3 pointCreate)
	{
		MagicBall ball = Instantiate(prefabBall).GetComponent<MagicBall>();
		ball.transform.position = pointCreate;
		return ball;
	}

	/// <summary>
	/// Removes the sideways part of the direction in the caster's local space, so the throw keeps
	/// only the caster's forward and vertical parts, at full speed.
	/// </summary>
	private Vector3 SetVectorX(Transform human, Vector3 directionToTarget)
	{
		// Works in the local space of this weapon's root. For example, local (0.6, 0, 0.8) becomes
		// (0, 0, 0.8), then length 1 after normalizing; a purely sideways direction becomes zero.
		Vector3 pos = transform.root.InverseTransformVector(directionToTarget);
		pos.x = 0;
		pos = transform.root.TransformVector(pos);
		return pos.normalized;
	}
	
	/// <summary>
	/// In the one-hand branches, any value other than RIGHT_HAND uses the left hand.
	/// </summary>
	public enum TypeAnimation
	{
		LEFT_HAND = 0,
		RIGHT_HAND = 1,
		BOTH_HANDS = 2
	}
	
	[System.Serializable]
	public class DataAniamtion
	{
		public string nameAnimation;
		public TypeAnimation typeAnimation;
	}
}
