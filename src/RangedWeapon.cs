/// <summary>
/// A Weapon subclass that adds no members of its own.
/// </summary>
public class RangedWeapon : Weapon
{
}
