using UnityEngine;
using Xunit;

public class WeaponTests : SceneTest
{
    [Fact]
    public void AddAllWeaponsGivesEachFirearm100000Rounds()
    {
        Inventory inventory = new GameObject("Player", typeof(Inventory)).GetComponent<Inventory>();
        new GameObject("Weapons", typeof(AddAllWeapons));
        Host.Step();
        foreach (Weapon.WeaponID id in new[] { Weapon.WeaponID.automatic, Weapon.WeaponID.pistol, Weapon.WeaponID.shotgun, Weapon.WeaponID.rocketgun })
        {
            Assert.True(inventory.HasWeapon(id));
            Assert.Equal(100000, inventory.GetBullets(id));
        }
    }
}
