/*
 * The base class for weapons. Its nested WeaponID enum names the nine kinds that Inventory keys
 * its lists on.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public enum WeaponID
    {
        automatic,
        pistol,
        shotgun,
        rocketgun,
        fireBall1,
        fireBall2,
        fireBall3,
        fireBall4,
        fireBall5
    }
}
