/*
 * Checks two player-side behaviours by building GameObjects directly, setting fields through
 * Host.Add and advancing with Host.Step. One is an ally that follows the player and picks attack
 * targets from damage events. The other is a switch button that appears after GetSuit and swaps
 * the player for a hero clone keeping position, rotation, health and stamina.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class CharacterTests : SceneTest
{
    [Fact]
    public void AllyFollowsThePlayerAndAttacksWhoeverHurtsItOrIsHurtByItButNeverItself()
    {
        new GameObject("Events", typeof(NPCEventMaster));
        CharLife player = new GameObject("Player", typeof(CharLife)).GetComponent<CharLife>();
        player.gameObject.tag = "Player";
        GameObject ally = new GameObject("Ally", typeof(CharLife), typeof(AICharacter));
        ally.transform.position = new Vector3(10, 0, 0);
        Host.Add<Ally>(ally, "_isHelpingAttack", true);
        AICharacter ai = ally.GetComponent<AICharacter>();
        Host.Step(50);
        // The player never moves from the origin, so the ally walking in from x = 10 to x = 7
        // stops 3 units short of it.
        Near(new Vector3(7, 0, 0), ally.transform.position);

        // No step runs between these hits, so each assertion shows the target as set inside the
        // TakeDamage call; the ally hurting the player itself leaves no target.
        player.TakeDamage(5, ally, 0);
        Assert.Null(ai.AttackTarget);
        CharLife enemy = new GameObject("Enemy", typeof(CharLife)).GetComponent<CharLife>();
        player.TakeDamage(5, enemy.gameObject, 0);
        Assert.Same(enemy.transform, ai.AttackTarget);
        CharLife other = new GameObject("Other", typeof(CharLife)).GetComponent<CharLife>();
        other.TakeDamage(5, player.gameObject, 0);
        Assert.Same(other.transform, ai.AttackTarget);
        // Damage from the player to the ally must not turn the ally on the player, so the target
        // stays on Other.
        ally.GetComponent<CharLife>().TakeDamage(5, player.gameObject, 0);
        Assert.Same(other.transform, ai.AttackTarget);
    }

    [Fact]
    public void SwitchButtonIsHiddenUntilGetSuitThenSwapsTheHeroesKeepingTheirState()
    {
        GameObject player = new GameObject("Player", typeof(PlayerState), typeof(CharLife), typeof(GTAThirdPersonCharacter));
        player.tag = "Player";
        player.transform.position = new Vector3(3, 0, 4);
        player.transform.Rotate(new Vector3(0, 90, 0));
        player.GetComponent<CharLife>().currentHealth = 40;
        player.GetComponent<GTAThirdPersonCharacter>().staminaParam = 7;
        Transform[] heroes = new[] { "Base", "Upgraded" }.Select(name => Host.Asset(name, typeof(PlayerState), typeof(CharLife), typeof(GTAThirdPersonCharacter)).transform).ToArray();
        // Both hero assets carry the Player tag, which is the tag the swapped-in hero is looked up
        // by below.
        heroes[0].gameObject.tag = heroes[1].gameObject.tag = "Player";
        GameObject button = new GameObject("Switch", typeof(Image), typeof(Button));
        new GameObject("Icon", typeof(Image)).transform.SetParent(button.transform);
        Sprite robot = new Sprite();
        SwitchCharacterBtn switchButton = Host.Add<SwitchCharacterBtn>(button, "imageMain", new GameObject("Main", typeof(Image)).GetComponent<Image>(),
            "imageRight", new GameObject("Right", typeof(Image)).GetComponent<Image>(), "robot", robot, "spider", new Sprite(),
            "_baseCharacter", heroes[0], "_upgradedCharacter", heroes[1]);
        Host.Step();
        // False of the OR means both the image and the button are disabled before GetSuit.
        Assert.False(button.GetComponent<Image>().enabled || button.GetComponent<Button>().enabled);

        switchButton.GetSuit();
        Host.Step();
        Assert.True(button.GetComponent<Image>().enabled && button.GetComponent<Button>().enabled);
        button.GetComponent<Button>().onClick.Invoke();
        Host.Step(10);
        GameObject hero = GameObject.FindGameObjectWithTag("Player");
        Assert.Equal("Base(Clone)", hero.name);
        // These are the values set on the first player before the swap: position (3, 0, 4), 90
        // degrees of yaw, health 40 and stamina 7.
        Near(new Vector3(3, 0, 4), hero.transform.position);
        Assert.Equal(90, hero.transform.eulerAngles.y, 2);
        Assert.Equal(40, hero.GetComponent<CharLife>().CurrentHealth);
        Assert.Equal(7, hero.GetComponent<GTAThirdPersonCharacter>().staminaParam);
        Assert.Same(robot, switchButton.imageMain.overrideSprite);
        Assert.Equal(0, MainCharacter.StaticParams.GetCharID());
        // The first click gave the Base clone; a second click gives the Upgraded one.
        button.GetComponent<Button>().onClick.Invoke();
        Host.Step(10);
        Assert.Equal("Upgraded(Clone)", GameObject.FindGameObjectWithTag("Player").name);
    }
}
