/*
 * Trigger for the shoot tutorial. It starts once the player holds any listed weapon and the hit
 * button is active, but only after that condition has held for more than delay seconds. Awake is
 * overridden without the level-up subscription, so readiness comes only from the delay.
 */
using UnityEngine;

public class ShootShortTutorialActivator : ShortTutorialActivator
{
    [SerializeField]
    float delay;

    float currentDelay;
    protected override void Awake()
    {
        FEC = FindObjectOfType<FirstExpirienceController>();
    }

    protected override void Update()
    {
        if (FEC.GetProgress(_tutorialType))
            Destroy(this);
        if (!activated && Condition())
        {
            // Time spent with the condition true adds up across frames and is not reset when the
            // condition lapses. ready is set on the first frame that begins with the total above
            // delay, and the tutorial is requested that same frame.
            if (currentDelay > delay)
                SetReady();
            currentDelay += Time.deltaTime;
            if (ready)
            {
                activated = FEC.StartTutorial(_tutorialType);
            }
        }
    }

    protected override bool Condition()
    {
        bool cond = false;
        GameObject thePlayer = GameObject.FindGameObjectWithTag("Player");
        if (thePlayer != null)
        {
            Inventory inventory = thePlayer.GetComponent<Inventory>();
            if (inventory != null)
            {
                // Any one firearm or fireball is enough.
                bool hasGun = inventory.HasWeapon(Weapon.WeaponID.automatic) || inventory.HasWeapon(Weapon.WeaponID.pistol)
                    || inventory.HasWeapon(Weapon.WeaponID.shotgun) || inventory.HasWeapon(Weapon.WeaponID.rocketgun) ||
                    inventory.HasWeapon(Weapon.WeaponID.fireBall1) || inventory.HasWeapon(Weapon.WeaponID.fireBall2) ||
                    inventory.HasWeapon(Weapon.WeaponID.fireBall3) || inventory.HasWeapon(Weapon.WeaponID.fireBall4) || 
                    inventory.HasWeapon(Weapon.WeaponID.fireBall5);
                if (hasGun)
                {
                    var hitButton = GTAUIManager.Instance.UIElementToButton(UIElement.hitButton);
                    cond = hitButton != null && hitButton.gameObject.activeInHierarchy;
                }
            }
        }
        return cond;
    }

    void SetReady()
    {
        ready = true;
    }
}
