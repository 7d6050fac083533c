/*
 * Trigger for the take-gun tutorial, ready from Awake. It fires when the player's Inventory holds
 * any of the listed firearms or fireballs and the take-gun button is active in the hierarchy.
 */
using UnityEngine;

public class TakeGunShortTutorialActivator : ShortTutorialActivator {

    protected override void Awake()
    {
        FEC = FindObjectOfType<FirstExpirienceController>();
        ready = true;
    }

    protected override bool Condition()
    {
        bool cond = false;
        GameObject thePlayer = GameObject.FindGameObjectWithTag("Player");
        if(thePlayer != null)
        {
            Inventory inventory = thePlayer.GetComponent<Inventory>();
            if (inventory != null)
            {
                // The OR chain stops at the first weapon it finds, and the button is only looked
                // up when a weapon is held.
                bool managedToGetGun = inventory.HasWeapon(Weapon.WeaponID.automatic) || inventory.HasWeapon(Weapon.WeaponID.pistol)
                    || inventory.HasWeapon(Weapon.WeaponID.shotgun) || inventory.HasWeapon(Weapon.WeaponID.rocketgun) ||
                    inventory.HasWeapon(Weapon.WeaponID.fireBall1) || inventory.HasWeapon(Weapon.WeaponID.fireBall2) ||
                    inventory.HasWeapon(Weapon.WeaponID.fireBall3) || inventory.HasWeapon(Weapon.WeaponID.fireBall4) ||
                    inventory.HasWeapon(Weapon.WeaponID.fireBall5);
                if (managedToGetGun)
                {
                    var takebutton = GTAUIManager.Instance.UIElementToButton(UIElement.takeGun);
                    cond = takebutton != null && takebutton.gameObject.activeInHierarchy;
                }
            }
        }
        // Stays false when the player, its Inventory or the button is missing, or when the button
        // is inactive.
        return cond;
    }
}
