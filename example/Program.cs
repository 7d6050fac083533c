// The example level: builds one scene in code as a scene file would, plays it through the engine
// stand-in with the player's inputs at fixed frames (lines starting with ">"), and prints what the
// player sees.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityStandardAssets.Characters.ThirdPerson;
using Object = UnityEngine.Object;

// BuildLevel fills these in when scene 0 is built, and the steps below read them. They stay null
// until then, and after a rebuild of scene 0 they point at the new objects.
GameObject player = null, enemy = null, car = null, fade = null;
JobsGenerator jobs = null;
GTAUIManager ui = null;
SwitchCharacterBtn switchButton = null;
// clock is the sum of the frame times passed to Play, so it keeps running while Time.timeScale is
// 0. shownAt is the clock value at which the open tutorial step was first reported.
float clock = 0, shownAt = 0;
// A fresh install: no save yet.
Host.Reset();
// The builder must be registered before the load, because Host.Load looks the index up among the
// registered builders and runs it after ending every object already in the scene.
Host.Scene(0, BuildLevel);
SceneManager.LoadScene(0);

Print("> Armory menu AddWeapon");
// Host.Menu invokes the Armory method whose ContextMenu item is AddWeapon, searching inherited and
// non-public methods too. It throws if no method matches.
Host.Menu(Object.FindObjectOfType<Armory>(), "AddWeapon");
// At the default 0.02 s per frame, 0.2 s is 10 frames.
Play(0.2f);
Inventory inventory = player.GetComponent<Inventory>();
// Every WeaponID value is checked. An owned weapon that was never given rounds prints 0, because
// GetBullets falls back to the default.
Print("Weapons: " + string.Join(", ", Enum.GetValues<Weapon.WeaponID>().Where(inventory.HasWeapon).Select(id => id + " " + inventory.GetBullets(id))));
// A destroyed UnityEngine.Object compares equal to null, so this prints True once the Armory is
// gone.
Print($"Armory removed {Object.FindObjectOfType<Armory>() == null}; side job '{jobs.messageDestrEnems.GetComponent<Text>().text}', time bar {jobs.progress.fillAmount}");
Play(1.5f);
AICharacter ally = Object.FindObjectOfType<AICharacter>();
Print($"Ally follows the Player, at {ally.transform.position}; fade alpha {fade.GetComponentInChildren<Image>().color.a}, outline alpha {Outline()}");
foreach (ArrowAnimation arrow in Object.FindObjectsOfType<ArrowAnimation>())
    Print($"Arrow over {arrow.targetGoal.root.gameObject.name} at {arrow.transform.position}");

Input("Level up", () => Object.FindObjectOfType<AchievementsManager>().LevelUp());
Input("Car enter button shown", () => ui.UIElementToButton(UIElement.carEnterButton).gameObject.SetActive(true));
Input("Panel inCar", () => ui.UIType = UIPanelState.inCar);
Print("> Panel Idle; magic cast");
ui.UIType = UIPanelState.Idle;
player.GetComponent<Animator>().Play("Cast", 2);
player.GetComponent<MagicAttack>().OnCreateMagicBall();
MagicBall ball = Object.FindObjectOfType<MagicBall>();
Print($"Magic ball made between the hands at {ball.transform.position}");
Input("Magic ball thrown at the enemy", () => player.GetComponent<MagicAttack>().OnThrowMagicBall(enemy.GetComponent<CharLife>()));
Play(1);
// GetChild(0) is the Explosion child that BuildLevel made inactive on the ball prefab, so True
// means it was switched on.
Print($"Enemy health {enemy.GetComponent<CharLife>().CurrentHealth}, ball exploded {ball.transform.GetChild(0).gameObject.activeSelf}; Ally attacks {ally.AttackTarget.gameObject.name}, at {ally.transform.position}");
Print("> The enemy hits the Player; panel fight");
// CharLife.TakeDamage takes health from 100 to 90 and reports the hit through NPCEventMaster. The
// Player's FightningController, subscribed in OnEnable, then adds the Enemy's CharLife to its
// Enemies list.
player.GetComponent<CharLife>().TakeDamage(10, enemy, 0);
Print($"Player health {player.GetComponent<CharLife>().CurrentHealth}");
ui.UIType = UIPanelState.fight;
Play(2);
// Entering and then leaving Attack on layer 0 runs the FightingBehaviour that BuildLevel attached
// to that state. The print reads what it left in AttackIndex.
player.GetComponent<Animator>().Play("Attack", 0);
player.GetComponent<Animator>().Play("Idle", 0);
Print($"Attack state left: AttackIndex {player.GetComponent<Animator>().GetFloat("AttackIndex")}");

// Half-second frames cover 200 s in 400 steps instead of 10000. A timed Invoke or Destroy runs on
// the first frame at or past its time.
Play(200, 0.5f);
Print($"Ball removed 5 s after exploding {ball == null}, fade removed {fade == null}; side job ran out: rating {Rating()}");
Input("Quest completed", () => Object.FindObjectOfType<GTAQuestSystem>().CompleteQuest(true));
// car is still referenced here, so car == null is True only once the car object has been
// destroyed.
Print($"Car removed {car == null} with its arrow {Object.FindObjectsOfType<ArrowAnimation>().Length == 1}; paused: time scale {Time.timeScale}, outline alpha {Outline()}");
Play(0.5f);
Print($"Paused: outline alpha {Outline()}, rating problem shown {jobs.messageRatingProblem.gameObject.activeSelf}");
Input("PromoLook", jobs.PromoLook);
Print($"Rating {Rating()}, saved {PlayerPrefs.GetInt("SuperManRating")}, rating problem shown {jobs.messageRatingProblem.gameObject.activeSelf}, time scale {Time.timeScale}");
Play(50, 0.5f);
Print($"Next side job '{jobs.messageDestrEnems.GetComponent<Text>().text}'");
Input("Side job completed", jobs.Complete);
Print($"Rating {Rating()}, job message shown {jobs.messageDestrEnems.gameObject.activeSelf}");

Print($"Switch button shown {switchButton.GetComponent<Image>().enabled}");
Input("GetSuit", switchButton.GetSuit);
Print($"Switch button shown {switchButton.GetComponent<Image>().enabled}");
Input("Switch button clicked", switchButton.GetComponent<Button>().onClick.Invoke);
// Found by tag, which BuildLevel gave to the Player and to both hero assets.
GameObject hero = GameObject.FindGameObjectWithTag("Player");
Print($"Hero now {hero.name} at the Player's place {hero.transform.position}, health {hero.GetComponent<CharLife>().CurrentHealth}, stamina {hero.GetComponent<GTAThirdPersonCharacter>().staminaParam}, main icon robot {switchButton.imageMain.overrideSprite == switchButton.robot}, saved hero {MainCharacter.StaticParams.GetCharID()}");
// Frame is the last texture an effect drew into. Following drawnFrom walks back one effect at a
// time and stops at the camera's first texture, which no effect drew, so the lines come out newest
// effect first.
for (RenderTexture drawn = Host.Frame; drawn.drawnWith != null; drawn = drawn.drawnFrom)
{
    Material material = drawn.drawnWith;
    string values = material.shader.name == "Sepia" ? "" : $": angle {material.GetFloat("_Angle")}, center {material.GetVector("_Center")}, radius {material.GetVector("_Radius")}";
    Print("Camera frame drawn with " + material.shader.name + values);
}

Print("> ClearPlayerPrefs");
jobs.ClearPlayerPrefs();
// HasKey tells whether the key exists at all, whereas GetInt returns 0 for a missing key.
Print($"Scene 0 loaded again: hero unlock saved {PlayerPrefs.HasKey("111hasNextPerson")}, rating {jobs.ratingText.text}");
Play(4);

void Print(string line) => Console.WriteLine($"[{clock:F2} s] {line}");

// Reads the colour alpha of the first NicerOutline found; BuildLevel adds one, on the Outline
// object.
float Outline() => Object.FindObjectOfType<NicerOutline>().effectColor.a;

// The sprite is matched by reference against goodRat, so any other sprite prints as bad.
string Rating() => $"{jobs.ratingText.text} {jobs.ratingText.color}, {(jobs.imageRat.sprite == jobs.goodRat ? "good" : "bad")} sprite";

// Each input is followed by 2 s of frames, so its effects show before the next line prints.
void Input(string name, Action input)
{
    Print("> " + name);
    input();
    Play(2);
}

// Steps frames; a tutorial step that appears is reported, and closed by the player 1.5 s later.
void Play(float seconds, float frameTime = 0.02f)
{
    // Half a frame is taken off the end so that float rounding cannot add a frame. Play(0.2f) from
    // 0 runs frames at 0, 0.02, up to 0.18, and stops when clock reaches about 0.2, which is past
    // 0.19, even if the float sum falls just short of 0.2.
    for (float end = clock + seconds - frameTime / 2; clock < end; clock += frameTime)
    {
        Host.Step(1, frameTime);
        // Tutorial state is kept in the step object's own name: " seen" once it is reported and "
        // closed" once the player has closed it. This way a step that Destroy has not yet removed
        // is not reported twice.
        ShortTutorialStep step = Object.FindObjectOfType<ShortTutorialStep>();
        if (step == null || step.gameObject.name.EndsWith("closed"))
            continue;
        if (!step.gameObject.name.EndsWith("seen"))
        {
            step.gameObject.name += " seen";
            shownAt = clock;
            Print("Tutorial " + step.TutorialType + " started");
        }
        else if (clock - shownAt >= 1.5f)
        {
            Text title = step._tutorialUI.GetComponentInChildren<Text>();
            Print($"  animation at {step._tutorialUI.GetComponentInChildren<RectTransform>().position}, title '{title.text}' at {title.transform.position}, quest button hidden {!ui.UIElementToButton(UIElement.questButton).gameObject.activeSelf}, take-gun alpha {ui.UIElementToButton(UIElement.takeGun).GetComponent<Image>().color.a}, time scale {Time.timeScale}");
            step.gameObject.name += " closed";
            Object.Destroy(step.gameObject);
        }
    }
}

// Creates a scene object with the given name carrying T, and returns that component.
T New<T>(string name) where T : Component => new GameObject(name, typeof(T)).GetComponent<T>();

GameObject Child(GameObject parent, string name, params Type[] components)
{
    GameObject child = new GameObject(name, components);
    child.transform.SetParent(parent.transform);
    return child;
}

// Every character gets an Animator and a CharLife ahead of the extra components, plus four
// children at fixed offsets. Hips sit at height 1, Spine at 1.3 with the only SphereCollider, and
// each hand 0.3 to its side at height 1.2 and 0.4 forward.
GameObject Character(string name, Vector3 position, params Type[] components)
{
    GameObject character = new GameObject(name, new[] { typeof(Animator), typeof(CharLife) }.Concat(components).ToArray());
    character.transform.position = position;
    Child(character, "Hips").transform.localPosition = new Vector3(0, 1, 0);
    // Host.Triggers sends OnTriggerEnter to the components on each collider's own object. A touch
    // therefore reaches components on Spine, not those on the character root.
    Child(character, "Spine", typeof(SphereCollider)).transform.localPosition = new Vector3(0, 1.3f, 0);
    Child(character, "LeftHand").transform.localPosition = new Vector3(-0.3f, 1.2f, 0.4f);
    Child(character, "RightHand").transform.localPosition = new Vector3(0.3f, 1.2f, 0.4f);
    return character;
}

void BuildLevel()
{
    // Built first so that NPCEventMaster.Instance, set in Awake, already exists when the
    // characters' components subscribe in OnEnable.
    new GameObject("Managers", typeof(NPCEventMaster), typeof(AppInfo), typeof(AdsManager), typeof(AchievementsManager), typeof(GTAQuestSystem));
    // One element per UIElement value, each named after it, so UIElementToButton finds all four.
    UIManagebleElement[] elements = Enum.GetValues<UIElement>().Select(e => Host.Add<UIManagebleElement>(new GameObject(e.ToString(), typeof(Image)), "element", e)).ToArray();
    ui = Host.Add<GTAUIManager>(new GameObject("UI"), "_elements", elements);

    // Title is the asset that ShortTutorialUI copies for each title it adds.
    Text title = Host.Asset("Title", typeof(Text)).GetComponent<Text>();
    RectTransform hand = Host.Asset("HandAnimation", typeof(RectTransform)).GetComponent<RectTransform>();
    // One step asset per ShortTutorialType, six in all. Each has a UI child holding its
    // ShortTutorialUI and the same adders, and getQuest alone also gets ShortUnpausePauseDH with 1
    // s.
    ShortTutorialStep[] steps = Enum.GetValues<ShortTutorialType>().Select(type =>
    {
        GameObject step = Host.Asset("Step " + type);
        ShortTutorialStep tutorialStep = Host.Add<ShortTutorialStep>(step, "_type", type, "_tutorialUI", Host.Add<ShortTutorialUI>(Child(step, "UI"), "_titlePrefab", title));
        Host.Add<AnimationAdder>(step, "animationToAddPrefabs", new[] { hand }, "animationSettings", new[] { new AnimationAdder.PositionSettings { xPresentOfScreen = 50, yPresentOfScreen = 30 } });
        Host.Add<TitleAdder>(step, "elementsToAddTitle", new[] { UIElement.hitButton }, "titleSettings", new[] { new TitleAdder.TitleSettings { titleText = "Tap to " + type } });
        Host.Add<ButtonHiderShortTutorial>(step, "elementsToHide", new List<UIElement> { UIElement.questButton });
        Host.Add<ChangeImageAlpha>(step, "elementsToChangeAlpha", new[] { UIElement.takeGun }, "alphaSettings", new[] { new ChangeImageAlpha.AlphaSettings { alpha = 0.5f, forceMode = true } });
        if (type == ShortTutorialType.getQuest)
            Host.Add<ShortUnpausePauseDH>(step, "unpauseTime", 1f);
        return tutorialStep;
    }).ToArray();
    // StartTutorial clones from these assets; the assets themselves are never woken or updated.
    Host.Add<FirstExpirienceController>(new GameObject("FirstExpirience"), "_steps", steps);

    player = Character("Player", Vector3.zero, typeof(PlayerState), typeof(Inventory), typeof(GTAThirdPersonCharacter), typeof(FightningController));
    player.tag = "Player";
    GameObject ballPrefab = Host.Asset("MagicBall", typeof(SphereCollider));
    // The prefab's only child, Explosion, starts inactive. The example later reads
    // GetChild(0).activeSelf on the copy to tell whether it exploded.
    Host.Add<MagicBall>(ballPrefab, "goExplosion", Child(ballPrefab, "Explosion"), "gosSheres", new GameObject[0]).transform.GetChild(0).gameObject.SetActive(false);
    MagicAttack.DataAniamtion cast = new MagicAttack.DataAniamtion { nameAnimation = "Cast", typeAnimation = MagicAttack.TypeAnimation.BOTH_HANDS };
    Host.Add<MagicAttack>(player, "_dataAniamtions", new[] { cast }, "prefabBall", ballPrefab, "leftHand", HumanBodyBones.LeftHand, "rightHand", HumanBodyBones.RightHand);
    FightingBehaviour fighting = new FightingBehaviour();
    // Host.Set writes the private field directly, walking up the base types until one declares it.
    // It throws MissingFieldException if none does.
    Host.Set(fighting, "animationsCount", 3);
    Host.AddStateBehaviour(player.GetComponent<Animator>(), "Attack", fighting);
    Host.Add<Ally>(new GameObject("Ally", typeof(CharLife), typeof(AICharacter), typeof(GTAThirdPersonCharacter)), "_isHelpingAttack", true).transform.position = new Vector3(6, 0, -6);

    foreach (string color in new[] { "Arrow_npc_green", "Arrow_npc_red" })
    {
        GameObject arrow = Host.Asset(color);
        Child(arrow, "Mesh", typeof(MeshRenderer));
        // Registered under the asset names, so Resources.Load with Arrow_npc_green or
        // Arrow_npc_red returns these objects.
        Host.Register(color, Host.Add<ArrowAnimation>(arrow, "distanceVertical", 0.3f, "deltaRotate", new Vector3(0, 90, 0)).gameObject);
    }
    enemy = Character("Enemy", new Vector3(0, 0, 8));
    Host.Add<TargetArrowNPC>(enemy, "type", JoinArrow.ColorArrow.RED);
    car = new GameObject("Car");
    car.transform.position = new Vector3(-10, 0, 5);
    Host.Add<TargetArrowCar>(car, "type", JoinArrow.ColorArrow.GREEN, "destroyIsQuestComplete", true);

    GameObject jobsObject = new GameObject("Jobs");
    Child(jobsObject, "SpawnA").transform.position = new Vector3(20, 0, 0);
    Child(jobsObject, "SpawnB").transform.position = new Vector3(-20, 0, 0);
    CarWayPoint wayA = New<CarWayPoint>("WayA"), wayB = New<CarWayPoint>("WayB");
    wayB.transform.position = new Vector3(0, 0, 50);
    // The two way points list each other and lie 50 units apart along z.
    wayA.list_otm.Add(wayB);
    wayB.list_otm.Add(wayA);
    jobs = Host.Add<JobsGenerator>(jobsObject, "messageDestrEnems", New<Text>("JobMessage").transform, "messageRatingProblem", new GameObject("RatingProblem").transform,
        "progress", New<Image>("TimeBar"), "ratingText", New<Text>("Rating"), "imageRat", New<Image>("RatingImage"), "goodRat", new Sprite(), "badRat", new Sprite(),
        "prefs", new[] { Host.Asset("DestroyEnemies").transform, Host.Asset("Car", typeof(Rigidbody)).transform });

    // Both heroes are assets with the same three components, and both carry the Player tag.
    Transform[] heroes = new[] { "BaseHero", "UpgradedHero" }.Select(name => Host.Asset(name, typeof(PlayerState), typeof(CharLife), typeof(GTAThirdPersonCharacter)).transform).ToArray();
    heroes[0].gameObject.tag = heroes[1].gameObject.tag = "Player";
    GameObject button = new GameObject("SwitchHero", typeof(Image), typeof(Button));
    Child(button, "Icon", typeof(Image));
    switchButton = Host.Add<SwitchCharacterBtn>(button, "imageMain", New<Image>("MainIcon"), "imageRight", New<Image>("RightIcon"), "robot", new Sprite(), "spider", new Sprite(),
        "_baseCharacter", heroes[0], "_upgradedCharacter", heroes[1]);

    GameObject hints = new GameObject("Hints");
    Host.Add<ShortTutorialActivator>(hints, "_tutorialType", ShortTutorialType.shoot);
    Host.Add<EnterCarShortTutorial>(hints, "_tutorialType", ShortTutorialType.enterCar);
    Host.Add<RideCarShortTutorialActivator>(hints, "_tutorialType", ShortTutorialType.rideCar);
    Host.Add<FightShortTutorialActivator>(hints, "_tutorialType", ShortTutorialType.fight);
    Host.Add<GetQuestShortTutorialActivator>(hints, "_tutorialType", ShortTutorialType.getQuest);
    Host.Add<ShootShortTutorialActivator>(hints, "_tutorialType", ShortTutorialType.shoot, "delay", 3f);
    Host.Add<TakeGunShortTutorialActivator>(hints, "_tutorialType", ShortTutorialType.takeGun);

    new GameObject("Weapons", typeof(AddAllWeapons));
    Host.Add<Armory>(new GameObject("Armory"), "_weaponID", Weapon.WeaponID.shotgun);
    fade = new GameObject("Fade");
    Child(fade, "Image", typeof(Image));
    // Starts as opaque black, with a fade duration of 2 s.
    Host.Add<Fade>(fade, "startColor", new Color(0, 0, 0, 1), "fadeDuration", 2f);
    new GameObject("Outline", typeof(NicerOutline), typeof(OutlineAnimator));
    GameObject camera = new GameObject("Camera", typeof(Camera));
    // Host.Render runs camera effects in component order, so Sepia draws first, then Twirl, then
    // Vortex. Each effect that draws feeds the next.
    camera.AddComponent<SepiaToneEffect>().shader = new Shader { name = "Sepia" };
    camera.AddComponent<TwirlEffect>().shader = new Shader { name = "Twirl" };
    camera.AddComponent<VortexEffect>().shader = new Shader { name = "Vortex" };
}
