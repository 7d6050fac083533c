/*
 * Trigger for the fight tutorial, ready from Awake. Its condition holds when the player's
 * FightningController lists at least one enemy and the UI is in the fight panel state.
 */
using UnityEngine;

public class FightShortTutorialActivator : ShortTutorialActivator
{
    protected override void Awake()
    {
        FEC = FindObjectOfType<FirstExpirienceController>();
        ready = true;
    }

    protected override bool Condition()
    {
        bool cond = false;
        GameObject player = FindPlayer();
        if (player == null)
            return false;

        // Assumes the player object carries a FightningController.
        cond = player.GetComponent<FightningController>().Enemies.Count > 0;
         

        cond = cond && GTAUIManager.Instance.UIType == UIPanelState.fight;
        return cond;
    }

    GameObject FindPlayer()
    {
        return GameObject.FindGameObjectWithTag("Player");
    }
}
