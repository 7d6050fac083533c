/*
 * Relays each hit that CharLife.TakeDamage reports to the OnNPCDamaged subscribers of the
 * last-woken instance. FightningController is one such subscriber.
 */
using System;
using UnityEngine;

public class NPCEventMaster : MonoBehaviour
{
    public static NPCEventMaster Instance;

    public event Action<CharLife, GameObject> OnNPCDamaged;

    void Awake()
    {
        Instance = this;
    }

    public void NPCDamaged(CharLife victim, GameObject damager)
    {
        if (OnNPCDamaged != null)
            OnNPCDamaged(victim, damager);
    }
}
