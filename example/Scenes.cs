// The scenes as the Unity scenes would hold them: objects named as the scripts look them up,
// inspector fields assigned, prefabs as assets. Art is blank; sounds are named clips.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
	/// <summary>
	/// Creates the scene's objects in the live object list. The engine also calls this when the
	/// game loads a scene, after destroying every root not kept. An unknown name throws before
	/// anything is created.
	/// </summary>
	public static void Build(string scene)
	{
		switch (scene)
		{
			case "Title": BuildTitle(); break;
			case "Main": BuildMain(); break;
			case "Demo": BuildDemo(); break;
			default: throw new ArgumentException("no scene " + scene);
		}
		Console.WriteLine("Scene " + scene);
	}

	/// <summary>
	/// Parent is set before position, so x and y are world coordinates. An object made inactive is
	/// in the scene but is skipped by GameObject.Find and gets no Awake or Update until shown.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0f, float y = 0f)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.position = new Vector3(x, y, 0f);
		if (!active)
			o.SetActive(false);
		return o;
	}

	static T Add<T>(GameObject o) where T : Component, new()
	{
		return o.AddComponent<T>();
	}

	/// <summary>
	/// Creates a new child object named name and returns the component added to it.
	/// </summary>
	static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new()
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// One blank clip per name, in the order of the arguments.
	/// </summary>
	static AudioClip[] Clips(params string[] names)
	{
		return names.Select(n => new AudioClip(n)).ToArray();
	}

	static void BuildTitle()
	{
		// Effects play once on the Effect child and music loops on the Music child, as
		// NewSoundMgr's Play sets loop.
		NewSoundMgr sound = Add<NewSoundMgr>(Obj("NewSoundMgr"));
		sound.efxSource = Add<AudioSource>("Effect", sound.gameObject);
		sound.musicSource = Add<AudioSource>("Music", sound.gameObject);

		GameObject userData = Obj("UserData");
		Add<UserData>(userData);
		Add<AdsTimeData>(userData);
		// UserData and AdsTimeData become a prefab, so neither runs in the title scene until the
		// prefab is instantiated; OpeningManager receives it below.
		Engine.MakePrefab(userData);

		// The title managers share one object, so their GetComponent calls find each other;
		// StoreManager reaches ChapterManager and MainTitleManager this way.
		GameObject title = Obj("TitleSystem");
		MainTitleManager main = Add<MainTitleManager>(title);
		ChapterManager chapter = Add<ChapterManager>(title);
		ErrorPanelManager error = Add<ErrorPanelManager>(title);
		Add<CouponManager>(title);
		AnySwipe swipe = Add<AnySwipe>(title);
		// A swipe counts in a direction when the dot product of the unit vectors is at least 0.7,
		// looser than the 0.8 default: up to about 45 degrees off.
		swipe.relevance = 0.7f;
		ShopManager shop = Add<ShopManager>(title);
		Add<StoreManager>(title);
		GoolePlayButtonManager cloud = Add<GoolePlayButtonManager>(title);
		GetStarPanelManager star = Add<GetStarPanelManager>(title);
		Add<AchievementsManager>(title);

		main.t_SettingUIPanel = new[] { Obj("TitleLogo", null, false), Obj("TitleTouch", null, false) };
		main.t_LoadingUIPanel = Obj("LoadingPanel", null, false);
		LoadingTipRandom tip = Add<LoadingTipRandom>(main.t_LoadingUIPanel);
		// Loading_Text holds the object carrying the Text, not the Text itself.
		tip.Loading_Text = Add<Text>("LoadingTip", main.t_LoadingUIPanel).gameObject;
		main.t_ChpterAnimationPanel = Obj("ChapterAnimation", null, false);
		GameObject raw = Obj("RawImage", main.t_ChpterAnimationPanel);
		Add<RawImage>(raw);
		Add<Animator>(raw);
		main.t_ChpterUIPanel = Obj("ChapterUI", null, false);
		main.t_ShopUIPanel = new[] { Obj("ShopPanel", null, false), Obj("ShopUI", null, false) };
		// Both texts sit under ShopUI, the second shop panel; ShopDataSetting fills them from the
		// saved stars and level.
		shop.starText = Add<Text>("ShopStar", main.t_ShopUIPanel[1]);
		shop.levelText = Add<Text>("ShopLevel", main.t_ShopUIPanel[1]);
		// One object assigned to two fields, so both managers show and hide the same panel; the
		// ads and review panels below are shared the same way.
		main.getStarPanel = star.getStarPanel = Obj("GetStarPanel", null, false);
		// StarCount is a Text under a child named Panel.
		Add<Text>("StarCount", Obj("Panel", star.getStarPanel));
		main.adsPanel = chapter.adsPanel = Obj("AdsPanel", null, false);
		// Inside the ads panel AdsAsk starts shown and AdsNone hidden.
		Obj("AdsAsk", main.adsPanel);
		Obj("AdsNone", main.adsPanel, false);
		main.adsErrorPanel = Obj("AdsErrorPanel", null, false);
		main.reviewPanel = cloud.reviewPanel = Obj("ReviewPanel", null, false);
		main.loadingTime = 2f;
		main.titleBGM = new AudioClip("TitleBgm");

		chapter.chapterBackGround = Obj("ChapterBackGround", main.t_ChpterUIPanel);
		Add<RawImage>(chapter.chapterBackGround);
		Add<Animator>(chapter.chapterBackGround);
		// Four pages, each with one stage button, and three locks for chapters 2 to 4:
		// rockObjcets[i - 1] belongs to chapter i + 1, so rockObjcets[0] is Lock2.
		chapter.chapterObjects = new GameObject[4];
		chapter.rockObjcets = new GameObject[3];
		chapter.stageStart = new StageButtonManager[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject page = Obj("Chapter" + (i + 1), main.t_ChpterUIPanel, false);
			chapter.chapterObjects[i] = page;
			chapter.stageStart[i] = Add<StageButtonManager>("StageButton", page);
			// AdsPanelStageStart goes through this reference to hide the ads panel and start the
			// title manager's scene coroutine.
			chapter.stageStart[i].mainTitleMgr = main;
			if (i > 0)
				chapter.rockObjcets[i - 1] = Obj("Lock" + (i + 1), page, false);
		}
		// Element 1 is hidden on chapter 1 and element 0 on chapter 4.
		chapter.RightLeftButton = new[] { Obj("RightButton", main.t_ChpterUIPanel), Obj("LeftButton", main.t_ChpterUIPanel) };
		chapter.chapterPagingSound = new AudioClip("ChapterPaging");
		chapter.sounds = Clips("ShopOpen", "ChapterUnlock");
		chapter.storeUIPanel = Obj("StorePanel", null, false);

		error.errorPanel = Obj("ErrorPanel", null, false);
		// The error panel's three messages all start hidden.
		Obj("TooFewStars", error.errorPanel, false);
		Obj("ErrorMessage", error.errorPanel, false);
		Obj("PreviousLocked", error.errorPanel, false);

		cloud.Objects = new GameObject[0];
		cloud.cloudPanel = Obj("CloudPanel", null, false);
		cloud.cloudSavePanel = Obj("CloudSavePanel", null, false);
		cloud.cloudLoadPanel = Obj("CloudLoadPanel", null, false);
		// The loading overlay's Frame holds SaveLoadText in a hidden Spinner, plus a hidden Result
		// text and Close object. UserData's cloud save and load open this overlay before their
		// network check.
		cloud.cloudLoadingPanel = Obj("CloudLoading", null, false);
		GameObject frame = Obj("Frame", cloud.cloudLoadingPanel);
		cloud.save_load = Add<Text>("SaveLoadText", Obj("Spinner", frame, false));
		Add<Text>("Result", frame, false);
		Obj("Close", frame, false);
		cloud._3dLamp = Obj("Lamp3D");
		Add<AudioSource>(cloud._3dLamp);

		// The opening's parts are hidden children of OpeningSystem, which itself starts active.
		OpeningManager opening = Add<OpeningManager>(Obj("OpeningManager"));
		opening.userData = userData;
		opening.titleSystem = main;
		opening.openingSystem = Obj("OpeningSystem");
		opening.playGroundLogo = Obj("PlayGroundLogo", opening.openingSystem, false);
		opening.openingUI = Obj("OpeningUI", opening.openingSystem, false);
		opening.openingVideoPanel = Obj("OpeningVideoPanel", opening.openingSystem, false);
		opening.scrMedia = Add<MediaPlayerCtrl>(opening.openingVideoPanel);
		opening.loding = Obj("OpeningLoading", opening.openingSystem, false);
		opening.openingSounds = Clips("OpeningStory", "OpeningSound1", "OpeningSound2", "OpeningCue", "LoadingBgm");
		opening._connectStory = Add<ConnectStory>(Obj("ConnectStory"));
	}

	static BatBoss_PlayerAttackTrigger Switch(string name, BatBoss_PlayerAttackTrigger.LeftRight option, GameObject parent, float x)
	{
		// Builds one attack switch at (x, 0) under the parent, with a Collider, its side, and
		// OnOffEffect holding a hidden On child and a shown Off child.
		BatBoss_PlayerAttackTrigger trigger = Add<BatBoss_PlayerAttackTrigger>(Obj(name, parent, true, x, 0f));
		Add<Collider>(trigger.gameObject);
		trigger.option = option;
		trigger.OnOffEffect = new[] { Obj("On", trigger.gameObject, false), Obj("Off", trigger.gameObject) };
		return trigger;
	}

	static void BuildMain()
	{
		UIController ui = Add<UIController>(Obj("UIController"));
		// The boss HP bar is a child of the controller; BossHpReSetting fills it to 100 and hides
		// it.
		ui.bossHpBar = Add<Slider>("BossHpBar", ui.gameObject);

		GameObject lamp = Obj("Lamp", null, true, -7f, 0f);
		// The lamp is tagged Player, starts at x = -7 below the boss and has velocity (1, 0, 0).
		lamp.tag = "Player";
		Add<LampMoveManager>(lamp);
		Add<Rigidbody>(lamp).velocity = new Vector3(1f, 0f, 0f);
		Add<Collider>(lamp);
		Obj("BrightenOnButton");
		// A nested chain RightTo, Controller, JoyStick, Pade, with Pade at world (0.4, -0.3).
		Obj("Pade", Obj("JoyStick", Obj("Controller", Obj("RightTo"))), true, 0.4f, -0.3f);

		BatBossManager manager = Add<BatBossManager>(Obj("BatBossManager"));
		Obj("PlayerAttackEffect", manager.gameObject, false);
		// PlayerTriggers starts hidden, so both switches beneath it are inactive; they sit at x =
		// -9 and -5, either side of the lamp's -7.
		manager.PlayerTriggers = Obj("PlayerTriggers", null, false);
		manager.PlayerAttackTrigger = new[]
		{
			Switch("SwitchLeft", BatBoss_PlayerAttackTrigger.LeftRight.LEFT, manager.PlayerTriggers, -9f),
			Switch("SwitchRight", BatBoss_PlayerAttackTrigger.LeftRight.RIGHT, manager.PlayerTriggers, -5f),
		};
		// HitPoint is placed at (-7, 6.2); HitFlash starts hidden.
		manager.PlayerAttackData = new[] { Obj("HitEffect"), Obj("HitPoint", null, true, -7f, 6.2f), Obj("HitFlash", null, false) };

		BatBossTrigger bossTrigger = Add<BatBossTrigger>(Obj("BatBossTrigger"));
		Add<Collider>(bossTrigger.gameObject);
		bossTrigger.bossManager = manager;

		// The boss starts at (-7, 3); it and the manager are linked in both directions.
		BatBossData boss = Add<BatBossData>(Obj("BatBoss", null, true, -7f, 3f));
		Add<Animator>(boss.gameObject);
		manager.batBoss = boss;
		boss.BossMgr = manager;
		boss._moveDownFloor = Add<MoveDownFloor>(Obj("Floors"));
		// Left floors at x = -10, -9, -8 and right floors at -6, -5, -4, all at y = 2.
		boss._moveDownFloor.LeftFloors = Enumerable.Range(0, 3).Select(i => Obj("FloorLeft" + i, boss._moveDownFloor.gameObject, true, -10f + i, 2f)).ToArray();
		boss._moveDownFloor.RightFloors = Enumerable.Range(0, 3).Select(i => Obj("FloorRight" + i, boss._moveDownFloor.gameObject, true, -6f + i, 2f)).ToArray();

		boss.Attack1Data = new[]
		{
			Obj("Attack1Effect"), Obj("BossMouth", null, true, -7f, 5f), Obj("Attack1Left", null, true, -9f, 1f),
			Obj("Attack1Right", null, true, -5f, 1f), Obj("Attack1Hit"), Obj("BossShout"),
		};
		boss.Attack2Data = new[] { Obj("Attack2Effect"), Obj("Attack2Start", null, true, -7f, 5f) };
		// Five end points 1.5 apart from x = -10: -10, -8.5, -7, -5.5 and -4.
		boss.Attack2EndPosData = Enumerable.Range(0, 5).Select(i => Obj("Attack2End" + i, null, true, -10f + 1.5f * i, 0f)).ToArray();
		boss.Attack3Data = new[] { Obj("RotateFloor"), Obj("RotateFloorLeft"), Obj("RotateFloorRight") };

		// BulletGroup holds groups 1 and 2 with Bullet0 to Bullet2 each; it is also Attack4Data[2]
		// and becomes a prefab below.
		GameObject bullets = Add<BulletsMoving>(Obj("BulletGroup")).gameObject;
		foreach (string child in new[] { "1", "2" })
		{
			GameObject group = Obj(child, bullets);
			for (int i = 0; i < 3; i++)
				Obj("Bullet" + i, group);
		}
		boss.Attack4Data = new[]
		{
			Obj("BulletCharge", null, false), Obj("BulletFire", null, false), bullets, Obj("BulletPoint"),
			Obj("BulletSpreadLeft", null, true, -8f, 4f), Obj("BulletSpreadRight", null, true, -6f, 4f), Obj("Bullets"),
		};
		// These three points are in the scene at y = 4 and x = -7, -8, -6, held by no field.
		Obj("Attack4Pos1", null, true, -7f, 4f);
		Obj("Attack4Pos2", null, true, -8f, 4f);
		Obj("Attack4Pos3", null, true, -6f, 4f);
		// The cracks throw up rocks that fall back and vanish.
		boss.Attack5Data = new[]
		{
			Obj("CrackPoint", null, true, -7f, 0f), Add<BatBoss_BulletDown>(Obj("Crack1")).gameObject, Add<BatBoss_BulletDown>(Obj("Crack2")).gameObject,
			Obj("SlamDust"), Obj("SlamPoint", null, true, -7f, 9f),
		};
		// These nine objects, with their children, leave the scene list: they stay in the arrays
		// for Instantiate to copy, but GameObject.Find no longer sees them and they never run.
		foreach (GameObject prefab in new[] { manager.PlayerAttackData[0], boss.Attack1Data[0], boss.Attack1Data[4], boss.Attack1Data[5], boss.Attack2Data[0], bullets, boss.Attack5Data[1], boss.Attack5Data[2], boss.Attack5Data[3] })
			Engine.MakePrefab(prefab);

		// The map scrolls down at its speed once isStartScroll is set.
		manager.ScrollMgr = Add<MoveScroll>(Obj("Map"));
		// The camera starts at the boss's position, (-7, 3).
		Add<CameraController>(Obj("MainCamera", null, true, -7f, 3f));

		InGameLanguageMgr language = Add<InGameLanguageMgr>(Obj("InGameLanguage"));
		// Fifteen Texts, Text0 to Text14, in list order, and one NGUI label whose text starts as
		// "label".
		language.TextList = Enumerable.Range(0, 15).Select(i => Add<Text>("Text" + i, language.gameObject)).ToArray();
		language.NguiTextList = new[] { Add<UILabel>("NguiLabel", language.gameObject) };
		language.NguiTextList[0].text = "label";

		GameObject fade = Obj("FadeImage");
		Add<Image>(fade);
		// The fade image's Image and FadeInOutImage share one object.
		Add<FadeInOutImage>(fade);
	}

	static void BuildDemo()
	{
		Demo demo = Add<Demo>(Obj("Demo"));
		demo.anySwipe = Add<AnySwipe>(demo.gameObject);
		demo.swipeText = Add<Text>("SwipeText", demo.gameObject);
		demo.swipeAnim = Add<Animator>(demo.swipeText.gameObject);
		demo.minLenghtInput = Add<InputField>("MinLenghtInput", demo.gameObject);
		// The inputs start as 50 and 1 and the slider at 0.8, the same as AnySwipe's defaults for
		// minLenght, timeLimit and relevance.
		demo.minLenghtInput.text = "50";
		demo.timeLimitInput = Add<InputField>("TimeLimitInput", demo.gameObject);
		demo.timeLimitInput.text = "1";
		demo.relevanceSlider = Add<Slider>("RelevanceSlider", demo.gameObject);
		demo.relevanceSlider.value = 0.8f;
		demo.relevanceLabel = Add<Text>("RelevanceLabel", demo.gameObject);
	}
}
