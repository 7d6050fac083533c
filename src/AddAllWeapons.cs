using UnityEngine;

public class AddAllWeapons : MonoBehaviour
{
	void Start ()
	{
		// Grants every firearm with 100000 rounds each; assumes an Inventory exists in the
		// scene.
		Inventory ch = FindObjectOfType<Inventory>();
		ch.AddWeapon(Weapon.WeaponID.automatic);
		ch.AddWeapon(Weapon.WeaponID.pistol);
		ch.AddWeapon(Weapon.WeaponID.shotgun);
		ch.AddWeapon(Weapon.WeaponID.rocketgun);
		ch.AddBullets(Weapon.WeaponID.automatic, 100000);
		ch.AddBullets(Weapon.WeaponID.pistol, 100000);
		ch.AddBullets(Weapon.WeaponID.shotgun, 100000);
		ch.AddBullets(Weapon.WeaponID.rocketgun, 100000);
	}
	

	void Update ()
	{
		
	}
}
