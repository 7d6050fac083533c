/*
 * Tests weapon grants and magic attacks: AddAllWeapons and the Armory menu command fill the
 * player's Inventory, MagicAttack makes a MagicBall between the caster's hands and throws it, and
 * FightingBehaviour cycles the Animator's AttackIndex.
 */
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
            // Each of the four firearms must be held with exactly 100000 rounds.
            Assert.Equal(100000, inventory.GetBullets(id));
        }
    }

    [Fact]
    public void ArmoryMenuGivesThePlayerTheWeaponAndRemovesItselfInPlay()
    {
        GameObject player = new GameObject("Player", typeof(Inventory));
        player.tag = "Player";
        Armory armory = Host.Add<Armory>(new GameObject("Armory"), "_weaponID", Weapon.WeaponID.shotgun);
        // Runs the AddWeapon menu command: the tagged player gets the shotgun with 10000 rounds,
        // and after one step the armory has destroyed itself.
        Host.Menu(armory, "AddWeapon");
        Assert.True(player.GetComponent<Inventory>().HasWeapon(Weapon.WeaponID.shotgun));
        Assert.Equal(10000, player.GetComponent<Inventory>().GetBullets(Weapon.WeaponID.shotgun));
        Host.Step();
        Assert.True(armory == null);
    }

    static MagicAttack Caster()
    {
        // The caster's hands sit at (-0.3, 1.1, 0.4) and (0.3, 1.3, 0.4); the BOTH_HANDS animation
        // makes the ball between them.
        GameObject caster = Character("Caster", Vector3.zero);
        GameObject ball = Host.Asset("Ball", typeof(SphereCollider));
        GameObject explosion = new GameObject("Explosion");
        explosion.transform.SetParent(ball.transform);
        // The explosion child starts inactive, and the tests read its active state to tell whether
        // the ball has hit something.
        explosion.SetActive(false);
        Host.Add<MagicBall>(ball, "goExplosion", explosion, "gosSheres", new GameObject[0]);
        caster.GetComponent<Animator>().Play("Cast", 2);
        MagicAttack.DataAniamtion both = new MagicAttack.DataAniamtion { nameAnimation = "Cast", typeAnimation = MagicAttack.TypeAnimation.BOTH_HANDS };
        return Host.Add<MagicAttack>(caster, "_dataAniamtions", new[] { both }, "prefabBall", ball,
            "leftHand", HumanBodyBones.LeftHand, "rightHand", HumanBodyBones.RightHand);
    }

    [Fact]
    public void MagicBallIsMadeBetweenTheHandsAndThrownAtTheTarget()
    {
        MagicAttack attack = Caster();
        CharLife target = Character("Target", new Vector3(0, 0, 6)).GetComponent<CharLife>();
        attack.OnCreateMagicBall();
        MagicBall ball = Object.FindObjectOfType<MagicBall>();
        // The ball appears at the hands' midpoint: x (-0.3 + 0.3) / 2 = 0, y (1.1 + 1.3) / 2 =
        // 1.2, z 0.4.
        Near(new Vector3(0, 1.2f, 0.4f), ball.transform.position);
        attack.OnThrowMagicBall(target);
        Host.Step(100);
        // The target at z 6 has lost 10 of its 100 health, the ball has risen above its start
        // height and its explosion is showing; 250 more steps destroy the ball.
        Assert.Equal(90, target.CurrentHealth);
        Assert.True(ball.transform.position.y > 1.2f);
        Assert.True(ball.transform.GetChild(0).gameObject.activeSelf);
        Host.Step(250);
        Assert.True(ball == null);
    }

    [Fact]
    public void MagicBallHitsNeitherItsCasterNorAnythingBeforeItIsThrown()
    {
        MagicAttack attack = Caster();
        CharLife bystander = Character("Bystander", new Vector3(0.8f, 0, 0)).GetComponent<CharLife>();
        attack.OnCreateMagicBall();
        // A bystander 0.8 away takes no damage while the ball is only held.
        Host.Step(5);
        Assert.Equal(100, bystander.CurrentHealth);
        Object.Destroy(bystander.gameObject);
        attack.OnThrowMagicBall(null);
        Host.Step(50);

        // A ball thrown the moment it is made, still beside the caster, neither hurts the caster
        // nor explodes on the first step.
        attack.OnCreateMagicBall();
        attack.OnThrowMagicBall(null);
        Host.Step();
        Assert.Equal(100, attack.GetComponent<CharLife>().CurrentHealth);
        Assert.All(Object.FindObjectsOfType<MagicBall>(), b => Assert.False(b.transform.GetChild(0).gameObject.activeSelf));
    }

    [Fact]
    public void FightingBehaviourMovesAttackIndexOnAndWraps()
    {
        Animator animator = new GameObject("Fighter", typeof(Animator)).GetComponent<Animator>();
        FightingBehaviour fighting = new FightingBehaviour();
        // With two animations, each exit from the Attack state moves AttackIndex on by one and
        // wraps: 0 to 1, then 1 back to 0.
        Host.Set(fighting, "animationsCount", 2);
        Host.AddStateBehaviour(animator, "Attack", fighting);
        animator.Play("Attack", 0);
        animator.Play("Idle", 0);
        Assert.Equal(1, animator.GetFloat("AttackIndex"));
        animator.Play("Attack", 0);
        animator.Play("Idle", 0);
        Assert.Equal(0, animator.GetFloat("AttackIndex"));
    }
}
