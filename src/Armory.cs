/*
 * Holds an inspector context-menu action that gives the Player-tagged object this weapon and 10000
 * rounds, while the component removes its own object at Start.
 */
using UnityEngine;

public class Armory : MonoBehaviour 
{
    [SerializeField]
    private Weapon.WeaponID _weaponID;

    [ContextMenu("AddWeapon")]
    private void AddWeapon()
    {
        GameObject _player = GameObject.FindGameObjectWithTag("Player");
        if (_player)
        {
            Inventory _inventory = _player.GetComponent<Inventory>();
            _inventory.AddWeapon(_weaponID);
            _inventory.AddBullets(_weaponID, 10000);
        }
    }

    void Start ()
    {
        Destroy(gameObject);
	}
}
