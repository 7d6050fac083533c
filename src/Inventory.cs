/*
 * Owned weapons are kept once each in a list, while rounds are counted per weapon in a separate
 * map that does not depend on ownership.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weapons a character owns and the rounds held for each.
/// </summary>
public class Inventory : MonoBehaviour
{
    List<Weapon.WeaponID> _weapons = new List<Weapon.WeaponID>();
    Dictionary<Weapon.WeaponID, int> _bullets = new Dictionary<Weapon.WeaponID, int>();

    public void AddWeapon(Weapon.WeaponID id)
    {
        if (!_weapons.Contains(id))
            _weapons.Add(id);
    }

    public bool HasWeapon(Weapon.WeaponID id)
    {
        return _weapons.Contains(id);
    }

    public void AddBullets(Weapon.WeaponID id, int count)
    {
        // Adds to the current count; the first call for an id starts from 0.
        _bullets[id] = GetBullets(id) + count;
    }

    public int GetBullets(Weapon.WeaponID id)
    {
        int count;
        // A missing id leaves count at its default of 0, so an unknown weapon reports no rounds.
        _bullets.TryGetValue(id, out count);
        return count;
    }
}
