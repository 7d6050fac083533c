/*
 * Collects, from NPCEventMaster's damage reports, each distinct character that damaged this
 * object's CharLife. It listens only while enabled.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the characters that have damaged this one.
/// </summary>
public class FightningController : MonoBehaviour
{
    public List<CharLife> Enemies = new List<CharLife>();

    CharLife _life;

    void Awake()
    {
        _life = GetComponent<CharLife>();
    }

    void OnEnable()
    {
        // Subscribes only if NPCEventMaster has already woken; otherwise no hits are recorded
        // until the next OnEnable.
        if (NPCEventMaster.Instance != null)
            NPCEventMaster.Instance.OnNPCDamaged += OnDamaged;
    }

    void OnDisable()
    {
        if (NPCEventMaster.Instance != null)
            NPCEventMaster.Instance.OnNPCDamaged -= OnDamaged;
    }

    void OnDamaged(CharLife victim, GameObject damager)
    {
        // The damager's own CharLife, or its nearest parent's, is used, so a hit from a child
        // object counts for its owner.
        CharLife enemy = damager.GetComponentInParent<CharLife>();
        if (victim == _life && enemy != null && !Enemies.Contains(enemy))
            Enemies.Add(enemy);
    }
}
