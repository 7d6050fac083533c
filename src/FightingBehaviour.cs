using UnityEngine;

/// <summary>
/// Each time its animator state exits, moves the float AttackIndex up by one and wraps it to zero
/// after animationsCount - 1; with animationsCount 3, the sequence is 0, 1, 2, 0.
/// </summary>
public class FightingBehaviour : StateMachineBehaviour {

    string attackIndexParam = "AttackIndex";
    float attackIndexValue;
    [SerializeField]
    int animationsCount;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        attackIndexValue = animator.GetFloat(attackIndexParam);
        attackIndexValue = attackIndexValue < animationsCount - 1 ? attackIndexValue + 1 : 0;
        animator.SetFloat(attackIndexParam, attackIndexValue);
    }
}
