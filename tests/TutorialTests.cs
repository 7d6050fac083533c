/*
 * Tests the short tutorials: the helpers build a GTAUIManager with one element per UIElement and a
 * FirstExpirienceController with one step asset per ShortTutorialType. Each activator is then
 * driven until its condition starts its tutorial. Other tests start a step directly and check the
 * add-on components it carries while on screen, which place animations and titles, hide or fade
 * elements, or briefly unpause time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class TutorialTests : SceneTest
{
    /// <summary>
    /// Set by each call to Tutorials, so the hint and step tests can start tutorials and read
    /// progress from the controller built there.
    /// </summary>
    static FirstExpirienceController _controller;

    // The UI manager with the four elements (the quest button a Text, the others Images), and the
    // controller with one step per type, each dressed by dress.
    static void Tutorials(Action<GameObject> dress = null)
    {
        // The quest button gets a Text and every other element an Image, so ChangeImageAlpha can
        // be checked on both kinds.
        UIManagebleElement[] elements = Enum.GetValues<UIElement>().Select(e => Host.Add<UIManagebleElement>(
            new GameObject(e.ToString(), e == UIElement.questButton ? typeof(Text) : typeof(Image)), "element", e)).ToArray();
        Host.Add<GTAUIManager>(new GameObject("UI"), "_elements", elements);
        Text title = Host.Asset("Title", typeof(Text)).GetComponent<Text>();
        ShortTutorialStep[] steps = Enum.GetValues<ShortTutorialType>().Select(type =>
        {
            // Steps are assets, not scene objects, which is why Shown finds nothing until the
            // controller puts one on screen.
            GameObject step = Host.Asset(type.ToString());
            GameObject content = new GameObject("UI");
            content.transform.SetParent(step.transform);
            ShortTutorialStep tutorialStep = Host.Add<ShortTutorialStep>(step, "_type", type, "_tutorialUI", Host.Add<ShortTutorialUI>(content, "_titlePrefab", title));
            // dress runs on the asset before the controller receives it, so the step that is shown
            // carries the added component.
            if (dress != null)
                dress(step);
            return tutorialStep;
        }).ToArray();
        _controller = Host.Add<FirstExpirienceController>(new GameObject("FirstExpirience"), "_steps", steps);
    }

    static ShortTutorialStep Shown() => Object.FindObjectOfType<ShortTutorialStep>();

    // The hint stays quiet while its condition is false; once condition() makes it true it starts
    // its tutorial, removes itself and never starts it again.
    static void Hint<T>(ShortTutorialType type, Action condition, params object[] fields) where T : ShortTutorialActivator
    {
        Tutorials();
        // The tutorial type goes first and any extra field pairs follow, in the name-then-value
        // form Host.Add takes.
        T hint = Host.Add<T>(new GameObject("Hint"), new object[] { "_tutorialType", type }.Concat(fields).ToArray());
        Host.Step(3);
        Assert.Null(Shown());
        condition();
        Host.Step(3);
        Assert.Equal(type, Shown().TutorialType);
        Assert.True(_controller.GetProgress(type));
        // A destroyed Unity object compares equal to null, which is how the test sees that the
        // hint removed itself.
        Assert.True(hint == null);
        Object.Destroy(Shown().gameObject);
        Host.Step(3);
        Assert.Null(Shown());
    }

    static void GivePlayerAGun()
    {
        GameObject player = new GameObject("Player", typeof(Inventory));
        player.tag = "Player";
        // Holding fireBall3 is what the take-gun and shoot hints react to here.
        player.GetComponent<Inventory>().AddWeapon(Weapon.WeaponID.fireBall3);
    }

    [Fact]
    public void LevelUpHintStartsAfterALevelUp()
    {
        AchievementsManager achievements = new GameObject("Achievements", typeof(AchievementsManager)).GetComponent<AchievementsManager>();
        // The level-up case uses the base activator with the getQuest type.
        Hint<ShortTutorialActivator>(ShortTutorialType.getQuest, achievements.LevelUp);
    }

    [Fact]
    public void EnterCarHintHidesTheButtonAndStartsOnceItIsShown()
    {
        Hint<EnterCarShortTutorial>(ShortTutorialType.enterCar, () =>
        {
            GameObject button = GTAUIManager.Instance.UIElementToButton(UIElement.carEnterButton).gameObject;
            // The enter-car hint keeps the car button hidden; showing it is what starts the
            // tutorial.
            Assert.False(button.activeSelf);
            button.SetActive(true);
        });
    }

    [Fact]
    public void RideCarHintStartsInTheCarPanel()
    {
        Hint<RideCarShortTutorialActivator>(ShortTutorialType.rideCar, () => GTAUIManager.Instance.UIType = UIPanelState.inCar);
    }

    [Fact]
    public void FightHintStartsWhenThePlayerHasEnemiesInTheFightPanel()
    {
        new GameObject("Events", typeof(NPCEventMaster));
        GameObject player = new GameObject("Player", typeof(CharLife), typeof(FightningController));
        player.tag = "Player";
        Hint<FightShortTutorialActivator>(ShortTutorialType.fight, () =>
        {
            GTAUIManager.Instance.UIType = UIPanelState.fight;
            // The fight panel alone does not start the hint; the player taking damage from another
            // CharLife does.
            Host.Step(2);
            Assert.Null(Shown());
            player.GetComponent<CharLife>().TakeDamage(1, new GameObject("Enemy", typeof(CharLife)), 0);
        });
    }

    [Fact]
    public void GetQuestHintStartsFromTheGivenQuest()
    {
        GTAQuestSystem quests = new GameObject("Quests", typeof(GTAQuestSystem)).GetComponent<GTAQuestSystem>();
        Hint<GetQuestShortTutorialActivator>(ShortTutorialType.getQuest, () =>
        {
            // With fromQuest at 2 the first completed quest is not enough, and the second starts
            // the hint.
            quests.CompleteQuest(true);
            Host.Step(2);
            Assert.Null(Shown());
            quests.CompleteQuest(true);
        }, "fromQuest", 2);
    }

    [Fact]
    public void ShootHintStartsAfterTheGunIsHeldForMoreThanDelay()
    {
        Hint<ShootShortTutorialActivator>(ShortTutorialType.shoot, () =>
        {
            GivePlayerAGun();
            // 25 steps with the gun stay under the 0.51 delay; the three steps Hint runs
            // afterwards carry it past.
            Host.Step(25);
            Assert.Null(Shown());
        }, "delay", 0.51f);
    }

    [Fact]
    public void TakeGunHintStartsWhenThePlayerHoldsAGun()
    {
        Hint<TakeGunShortTutorialActivator>(ShortTutorialType.takeGun, GivePlayerAGun);
    }

    [Fact]
    public void StartTutorialRefusesWhileAStepIsOnScreen()
    {
        Tutorials();
        // The fight step stays on screen, so starting shoot is refused and its progress is left
        // unset until the fight step is destroyed.
        Assert.True(_controller.StartTutorial(ShortTutorialType.fight));
        Assert.False(_controller.StartTutorial(ShortTutorialType.shoot));
        Assert.False(_controller.GetProgress(ShortTutorialType.shoot));
        Object.Destroy(Shown().gameObject);
        Host.Step();
        Assert.True(_controller.StartTutorial(ShortTutorialType.shoot));
    }

    static UIManagebleElement Element(UIElement element) => GTAUIManager.Instance.UIElementToButton(element);

    static ShortTutorialStep Show(Action<GameObject> dress)
    {
        Tutorials(dress);
        // Any type would do; rideCar only serves to put a dressed step on screen after one step.
        _controller.StartTutorial(ShortTutorialType.rideCar);
        Host.Step();
        return Shown();
    }

    [Fact]
    public void AnimationAdderPutsEachAnimationAtItsScreenPercentages()
    {
        RectTransform hand = Host.Asset("Hand", typeof(RectTransform)).GetComponent<RectTransform>();
        ShortTutorialStep step = Show(s => Host.Add<AnimationAdder>(s, "animationToAddPrefabs", new[] { hand },
            "animationSettings", new[] { new AnimationAdder.PositionSettings { xPresentOfScreen = 50, yPresentOfScreen = 25 } }));
        // 50 percent across and 25 percent up place the hand at (640, 180), which matches a 1280
        // by 720 screen.
        Near(new Vector3(640, 180, 0), step._tutorialUI.GetComponentInChildren<RectTransform>().position);
    }

    [Fact]
    public void TitleAdderPutsEachTitleOnOrBesideItsElement()
    {
        ShortTutorialStep step = Show(s => Host.Add<TitleAdder>(s, "elementsToAddTitle", new[] { UIElement.hitButton, UIElement.takeGun },
            "titleSettings", new[] { new TitleAdder.TitleSettings { inside = true, titleText = "Hit" }, new TitleAdder.TitleSettings { titleText = "Take" } }));
        Text[] titles = Object.FindObjectsOfType<Text>().Where(t => t.transform.parent == step._tutorialUI.transform).ToArray();
        Assert.Equal(new[] { "Hit", "Take" }, titles.Select(t => t.text));
        // Titles come in element order. The inside title sits on its element's position, here the
        // origin, and the other is placed away from it.
        Near(Vector3.zero, titles[0].transform.position);
        Assert.NotEqual(Vector3.zero, titles[1].transform.position);
    }

    [Fact]
    public void ButtonHiderHidesEachElementWhileTheStepLasts()
    {
        ShortTutorialStep step = Show(s => Host.Add<ButtonHiderShortTutorial>(s, "elementsToHide", new System.Collections.Generic.List<UIElement> { UIElement.hitButton }));
        // Hiding lasts only while the step exists; destroying it shows the button again after the
        // next step.
        Assert.False(Element(UIElement.hitButton).gameObject.activeSelf);
        Object.Destroy(step.gameObject);
        Host.Step();
        Assert.True(Element(UIElement.hitButton).gameObject.activeSelf);
    }

    [Fact]
    public void ChangeImageAlphaSetsImageOrTextAlphaAndKeepsItInForceMode()
    {
        Show(s => Host.Add<ChangeImageAlpha>(s, "elementsToChangeAlpha", new[] { UIElement.takeGun, UIElement.questButton }, "alphaSettings",
            new[] { new ChangeImageAlpha.AlphaSettings { alpha = 0.3f, activateIfInactive = true, forceMode = true }, new ChangeImageAlpha.AlphaSettings { alpha = 0.6f } }));
        Image image = Element(UIElement.takeGun).GetComponent<Image>();
        Text text = Element(UIElement.questButton).GetComponent<Text>();
        Assert.Equal(0.3f, image.color.a);
        Assert.Equal(0.6f, text.color.a);
        // The force-mode settings reapply alpha 0.3 and re-enable the disabled image on the next
        // step, while the text, without force mode, keeps the alpha set here.
        image.color = text.color = new Color(1, 1, 1, 1);
        image.enabled = false;
        Host.Step();
        Assert.Equal(0.3f, image.color.a);
        Assert.True(image.enabled);
        Assert.Equal(1, text.color.a);
    }

    [Fact]
    public void ShortUnpausePauseRunsGameTimeForUnpauseTimeThenPauses()
    {
        // Starting paused, showing the step sets time scale to 1. It stays 1 after 49 more steps
        // and returns to 0 once the one-unit unpause time has passed.
        new GameObject("App", typeof(AppInfo));
        Time.timeScale = 0;
        Show(s => Host.Add<ShortUnpausePauseDH>(s, "unpauseTime", 1f));
        Assert.Equal(1, Time.timeScale);
        Host.Step(49);
        Assert.Equal(1, Time.timeScale);
        Host.Step(2);
        Assert.Equal(0, Time.timeScale);
    }
}
