using UnityEngine;

public class AddAllWeapons : MonoBehaviour
{
	void Start ()
	{
		// Grants every firearm with 100000 rounds each; assumes an Inventory exists in the
		// scene.
		Inventory inventory = FindObjectOfType<Inventory>();
		inventory.AddWeapon(Weapon.WeaponID.automatic);
		inventory.AddWeapon(Weapon.WeaponID.pistol);
		inventory.AddWeapon(Weapon.WeaponID.shotgun);
		inventory.AddWeapon(Weapon.WeaponID.rocketgun);
		inventory.AddBullets(Weapon.WeaponID.automatic, 100000);
		inventory.AddBullets(Weapon.WeaponID.pistol, 100000);
		inventory.AddBullets(Weapon.WeaponID.shotgun, 100000);
		inventory.AddBullets(Weapon.WeaponID.rocketgun, 100000);
	}
	

	void Update ()
	{
		
	}
}
