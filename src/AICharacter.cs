/*
 * Two targets, set from outside through Attack and Follow, steer this object. Update picks one of
 * them every frame and steps toward it.
 */
using UnityEngine;

/// <summary>
/// Moves toward the transform it attacks, else toward the one it follows.
/// </summary>
public class AICharacter : MonoBehaviour
{
    [SerializeField]
    float _speed = 3;

    Transform _attackTarget;
    Transform _followTarget;

    public Transform AttackTarget
    {
        get { return _attackTarget; }
    }

    public void Attack(Transform target)
    {
        _attackTarget = target;
    }

    public void Follow(Transform target)
    {
        _followTarget = target;
    }

    void Update()
    {
        // A destroyed attack target compares equal to null, so following resumes.
        Transform target = _attackTarget != null ? _attackTarget : _followTarget;
        if (target != null)
            transform.position = Vector3.MoveTowards(transform.position, target.position, _speed * Time.deltaTime);
    }
}
