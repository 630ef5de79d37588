// The host's part of the scene files: for each level, the named root objects with the scripts that sit
// on them, the fields that point at another of the scene's scripts or at a prefab, and the scene
// settings the code relies on. Everything else is left to the engine stand-in's blank placeholders.
using UnityEngine;

public static class Levels
{
	public static void Register()
	{
		Host.RegisterLevel(0, Splash);
		Host.RegisterLevel(1, Login);
		Host.RegisterLevel(2, MainPage);
		Host.RegisterLevel(3, Summon);
		Host.RegisterLevel(4, Battle);
	}

	static GameObject Root(string name)
	{
		return new GameObject(name);
	}

	/// <summary>Scene content: a blank placeholder, so that what the code looks up below it is there.</summary>
	static GameObject Panel(string name)
	{
		return Host.Blank(name);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = Host.Blank(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>A prefab: an inactive object holding its script, named as the code looks it up.</summary>
	static GameObject Prefab<T>(string name) where T : Component
	{
		GameObject prefab = Host.Prefab(Root(name));
		prefab.AddComponent<T>();
		return prefab;
	}

	static void Splash()
	{
		Root("Master").AddComponent<Master>();
		Root("SdkMaster").AddComponent<SdkMaster>().SDK_Xiaomi = Prefab<CN_Sdk_Xiaomi>("SDK_Xiaomi");
		GameObject gfc = Root("GameFlowControl");
		StartUseMainFlow flow = gfc.AddComponent<StartUseMainFlow>();
		flow.SELogo1 = Child(gfc, "SELogo1").AddComponent<AudioSource>();
		flow.SELogo2 = Child(gfc, "SELogo2").AddComponent<AudioSource>();
		Root("CompanyLogo");
	}

	/// <summary>
	/// PageHandleMaster's panels as the scene sets them up: the cover and the dims are TweenAlphas on
	/// "Texture", forward fading out (opaque to clear), that wait until the code plays them.
	/// </summary>
	static PageHandleMaster Pages(GameObject gfc)
	{
		PageHandleMaster phm = gfc.AddComponent<PageHandleMaster>();
		phm.FadeCoverPanel = Fade("FadeCoverPanel");
		phm.FadeAlertPanel = Fade("FadeAlertPanel");
		phm.FadeMiddlePanel = Fade("FadeMiddlePanel");
		phm.FadeBgPanel = Fade("FadeBgPanel");
		return phm;
	}

	static GameObject Fade(string name)
	{
		GameObject panel = Root(name);
		GameObject texture = Child(panel, "Texture");
		texture.AddComponent<UITexture>();
		TweenAlpha tween = texture.AddComponent<TweenAlpha>();
		tween.from = 1;
		tween.to = 0;
		tween.duration = 0.5f;
		tween.enabled = false;
		return panel;
	}

	static void Login()
	{
		GameObject gfc = Root("GameFlowControl");
		LoginUseMainFlow flow = gfc.AddComponent<LoginUseMainFlow>();
		flow.phm = Pages(gfc);
		gfc.AddComponent<LoginIEnumAction>();
		gfc.AddComponent<LoginRequestInterface>();
		gfc.AddComponent<LoginUseCheckDLC>();
		gfc.AddComponent<LoginUseButtonAction>();
		flow.DataMasterGameObject = Prefab<DataMaster>("DataMaster");
	}

	/// <summary>
	/// A pop-up as the scene holds it: hidden, opening with a scale (or a slide) and fades; the end
	/// of its fade lets the player close it through the script's unlock method.
	/// </summary>
	static GameObject Popup(string name, MonoBehaviour script, string unlock, bool slides = false)
	{
		GameObject panel = Panel(name);
		UITweener motion = slides ? (UITweener)panel.AddComponent<TweenPosition>() : panel.AddComponent<TweenScale>();
		UITweener fade = panel.AddComponent<TweenAlpha>();
		UITweener inner = Child(panel, "FadeUsePanel").AddComponent<TweenAlpha>();
		foreach(UITweener tween in new UITweener[] { motion, fade, inner })
		{
			tween.duration = 0.3f;
			tween.enabled = false;
		}
		fade.onFinished.Add(new EventDelegate(script, unlock));
		panel.SetActive(false);
		return panel;
	}

	/// <summary>
	/// A hidden child: a panel the code shows, or a list row's seed, whose clones are named after it,
	/// so the name holds no "_".
	/// </summary>
	static GameObject Hidden(GameObject parent, string name)
	{
		GameObject child = Child(parent, name);
		child.SetActive(false);
		return child;
	}

	static void MainPage()
	{
		GameObject gfc = Root("GameFlowControl");
		PageHandleMaster phm = Pages(gfc);
		gfc.AddComponent<MainPageIEnumAction>();
		gfc.AddComponent<MainPageRequestInterface>();
		MainPageUseAchievementShow achievement = gfc.AddComponent<MainPageUseAchievementShow>();
		MainPageUseAnnouncementShow announcement = gfc.AddComponent<MainPageUseAnnouncementShow>();
		MainPageUseAtlasShow atlas = gfc.AddComponent<MainPageUseAtlasShow>();
		gfc.AddComponent<MainPageUseButtonAction>();
		gfc.AddComponent<MainPageUseBaseDataShow>();
		MainPageUseChangeNameShow changeName = gfc.AddComponent<MainPageUseChangeNameShow>();
		MainPageUseDrawShow draw = gfc.AddComponent<MainPageUseDrawShow>();
		MainPageUseEQUpgradeShow equipUpgrade = gfc.AddComponent<MainPageUseEQUpgradeShow>();
		MainPageUseEconShow econ = gfc.AddComponent<MainPageUseEconShow>();
		gfc.AddComponent<MainPageUseFriendListShow>();
		gfc.AddComponent<MainPageUseGiftBoxShow>();
		MainPageUseHotelShow hotel = gfc.AddComponent<MainPageUseHotelShow>();
		gfc.AddComponent<MainPageUseInfoShow>();
		gfc.AddComponent<MainPageUseItemListShow>();
		gfc.AddComponent<MainPageUseListShow>();
		gfc.AddComponent<MainPageUseMailListShow>();
		MainPageUseMissionDetailShow missionDetail = gfc.AddComponent<MainPageUseMissionDetailShow>();
		gfc.AddComponent<MainPageUseMissionListShow>();
		MainPageUseMissionMapShow missionMap = gfc.AddComponent<MainPageUseMissionMapShow>();
		gfc.AddComponent<MainPageUsePetDetailShow>();
		MainPageUsePetEvolveShow petEvolve = gfc.AddComponent<MainPageUsePetEvolveShow>();
		MainPageUsePlanTeamShow plan = gfc.AddComponent<MainPageUsePlanTeamShow>();
		MainPageUsePopUpGiftMessageShow gift = gfc.AddComponent<MainPageUsePopUpGiftMessageShow>();
		gfc.AddComponent<MainPageUsePvpShow>();
		MainPageUseRaidGotShow raid = gfc.AddComponent<MainPageUseRaidGotShow>();
		gfc.AddComponent<MainPageUseRankShow>();
		gfc.AddComponent<MainPageUseShopShow>();
		gfc.AddComponent<MainPageUseSystemShow>();
		MainPageUseTransferDataShow transfer = gfc.AddComponent<MainPageUseTransferDataShow>();
		MainPageUseTeamShow team = gfc.AddComponent<MainPageUseTeamShow>();
		gfc.AddComponent<MainPageUseTutorialShow>();
		MainPageUseUpgradeShow upgrade = gfc.AddComponent<MainPageUseUpgradeShow>();
		MainPageUseVipDetailShow vip = gfc.AddComponent<MainPageUseVipDetailShow>();
		gfc.AddComponent<MainPageUseLoadingAnimText>();
		MainPageUseRevolvingBar ticker = gfc.AddComponent<MainPageUseRevolvingBar>();
		// Last, so that the scripts it hands the first request to have started.
		MainPageUseMainFlow flow = gfc.AddComponent<MainPageUseMainFlow>();
		flow.phm = phm;
		// The loading label's dots are animated.
		phm.LoadPanel = Panel("LoadPanel");
		Child(phm.LoadPanel, "LoadingLabel").AddComponent<UILabel>().text = "Loading...";

		// The ticker's label moves in world units: it sits under the UI root's scale, 2 / screen height a pixel.
		GameObject uiRoot = Root("UI Root");
		uiRoot.transform.localScale = Vector3.one * 2f / Screen.height;
		ticker.MovTarget = Child(uiRoot, "RevolvingLabel");

		// A pool's possible prizes: a carousel centred on one prize at a time, with that prize's stars.
		flow.DrawDetailPanel = Panel("DrawDetailPanel");
		draw.PossibleDrawOutputTextureTargetPanel = Child(Child(Child(flow.DrawDetailPanel, "MiddleCharPanel"), "CharScrollView"), "Grid");
		draw.PossibleDrawOutputTextureTargetPanel.AddComponent<UICenterOnChild>();
		draw.PossibleDrawOutputTextureSeed = Hidden(flow.DrawDetailPanel, "PossibleOutput");
		draw.PossibleDrawOutputStarTargetPanel = Child(flow.DrawDetailPanel, "StarGrid");
		draw.PossibleDrawOutputStarSeed = Hidden(flow.DrawDetailPanel, "Star");

		// Hidden until the login answer is in.
		flow.ScriptPanel = Panel("ScriptPanel");
		flow.ScriptPanel.AddComponent<TweenAlpha>().enabled = false;
		flow.ScriptPanel.SetActive(false);
		flow.AnnouncementPanel = Popup("AnnouncementPanel", announcement, "unlock_acknowledge_btn", true);
		flow.ChangeNamePanel = Popup("ChangeNamePanel", changeName, "unlock_click");
		flow.GotItemPanel = Popup("GotItemPanel", gift, "unlock_click");
		flow.MissionDetailPanel = Popup("MissionDetailPanel", missionDetail, "unlock_btn", true);
		// A map pointer holds the three stars a stage can earn.
		GameObject pointer = Host.Prefab(Panel("MapPointer"));
		for(int i = 1; i <= 3; i++)
			Child(pointer.transform.Find("StarContainer").gameObject, "Star" + i);
		missionMap.recordSeed = pointer;
		// The expected drops are listed in a scroll view of their own.
		missionDetail.ItemDisplayPanel = Child(Child(flow.MissionDetailPanel.transform.Find("FadeUsePanel").gameObject, "ItemScrollView"), "Grid");
		flow.TransferPanel = Popup("TransferPanel", transfer, "unlock_click");
		flow.VipPanel = Popup("VipPanel", vip, "unlock_click");
		hotel.AskPanel = Popup("AskPanel", hotel, "unlock_click");
		flow.RaidGotPanel = Popup("RaidGotPanel", raid, "unlock_click");
		flow.RaidGotPanel.GetComponent<TweenScale>().onFinished.Add(new EventDelegate(raid, "panelAnimFinished"));
		ProgressBar(flow.RaidGotPanel.transform.Find("FadeUsePanel").gameObject);
		flow.UpgradePanel = Panel("UpgradePanel");
		ProgressBar(flow.UpgradePanel.transform.Find("Scroll View").gameObject);
		// The five feed slots, each a button named by its slot.
		for(int i = 0; i < upgrade.FeedPetPic.Length; i++)
			upgrade.FeedPetPic[i] = Child(flow.UpgradePanel.transform.Find("Scroll View/FeedBoard").gameObject, "FeedPet_" + i);
		flow.PetDetailPanel = Panel("PetDetailPanel");
		flow.PetDetailPanel.SetActive(false);

		// The atlas's records are buttons; those of species never owned lose theirs.
		flow.AtlasPanel = Panel("AtlasPanel");
		atlas.recordSeed = Hidden(flow.AtlasPanel, "AtlasRecord");
		atlas.recordSeed.AddComponent<UIButton>();

		// The formation: the members' icons start in the pool (the seventh grid) and are dragged onto
		// the six slots, each with the label that names the member on it.
		flow.PlanTeamPanel = Panel("PlanTeamPanel");
		for(int i = 0; i < plan.TeamMemberName.Length; i++)
		{
			plan.Grid[i] = Child(flow.PlanTeamPanel, "Slot" + i);
			plan.TeamMemberName[i] = Child(flow.PlanTeamPanel, "SlotLabel" + i).AddComponent<UILabel>();
		}
		plan.GenGrid = Child(flow.PlanTeamPanel, "Pool");
		plan.GenGrid.AddComponent<UIGrid>();
		plan.Grid[plan.Grid.Length - 1] = plan.GenGrid;
		plan.TeamMember = Hidden(flow.PlanTeamPanel, "TeamMember");
		Child(plan.TeamMember, "Texture").AddComponent<UITexture>();

		// The materials an evolution needs: five places on the equipment and on the pet evolve page.
		flow.EQUpgradePanel = Panel("EQUpgradePanel");
		flow.PetEvolvePanel = Panel("PetEvolvePanel");
		for(int i = 0; i < equipUpgrade.NeedItem.Length; i++)
		{
			equipUpgrade.NeedItem[i] = Child(flow.EQUpgradePanel, "NeedItem" + i);
			petEvolve.ItemPic[i] = Child(flow.PetEvolvePanel, "NeedItem" + i);
			petEvolve.ItemName[i] = Child(petEvolve.ItemPic[i], "ItemName");
			petEvolve.ItemNum[i] = Child(petEvolve.ItemPic[i], "ItemNum");
		}

		// The inn's pet list is the page-31 panel.
		flow.ShowAllPetPanel = Panel("ShowAllPetPanel");
		hotel.targetPanel = flow.ShowAllPetPanel;
		hotel.targetGrid = Child(Child(flow.ShowAllPetPanel, "Scroll View"), "Grid");

		// Each caravan row counts down on its own time label.
		econ.recordSeed = Hidden(Panel("EconPanel"), "CaravanRecord");
		CaravanCountDown countDown = econ.recordSeed.AddComponent<CaravanCountDown>();
		countDown.gfc = flow;
		countDown.RemainTime = Child(econ.recordSeed, "CaravanTimeLeft").AddComponent<UILabel>();
		countDown.Status = Child(econ.recordSeed, "CaravanState").AddComponent<UILabel>();
		flow.EconPanel = econ.recordSeed.transform.parent.gameObject;
		econ.recordSeed2 = Hidden(Panel("EconDetailPanel"), "CaravanLocation");
		flow.EconDetailPanel = econ.recordSeed2.transform.parent.gameObject;
		// The destinations' carousel centres one location at a time; a tap on a location centres it.
		econ.targetGrid = Child(Child(flow.EconDetailPanel, "Scroll View"), "Grid").AddComponent<UICenterOnChild>();
		EventDelegate centre = new EventDelegate(econ.targetGrid, "CenterOn");
		centre.parameters[0].obj = econ.recordSeed2.transform;
		econ.recordSeed2.AddComponent<UIButton>().onClick.Add(centre);

		// The team page: the icon list keeps its add-member button, HeroButton_7; the art list is
		// centred on one member at a time.
		flow.TeamPanel = Panel("TeamPanel");
		team.targetPanel1 = Child(flow.TeamPanel, "IconPanel");
		team.Btn7 = Child(Child(Child(team.targetPanel1, "Scroll View"), "Grid"), "HeroButton_7");
		team.recordSeed = Hidden(team.targetPanel1, "HeroButton");
		Child(team.recordSeed, "Texture").AddComponent<UITexture>();
		team.targetPanel2 = Child(flow.TeamPanel, "MiddleCharPanel");
		team.Grid2 = Child(Child(team.targetPanel2, "Scroll View"), "Grid").AddComponent<UICenterOnChild>();
		team.recordSeed2 = Hidden(team.targetPanel2, "HeroButton");
		team.recordSeed2.AddComponent<UITexture>();
		team.NameLabel = Child(flow.TeamPanel, "NameLabel").AddComponent<UILabel>();
		team.LVLabel = Child(flow.TeamPanel, "LVLabel").AddComponent<UILabel>();
		team.HPLabel = Child(flow.TeamPanel, "HPLabel").AddComponent<UILabel>();
		team.ATKLabel = Child(flow.TeamPanel, "ATKLabel").AddComponent<UILabel>();
		team.MATKLabel = Child(flow.TeamPanel, "MATKLabel").AddComponent<UILabel>();
		team.DEFLabel = Child(flow.TeamPanel, "DEFLabel").AddComponent<UILabel>();
		team.MDEFLabel = Child(flow.TeamPanel, "MDEFLabel").AddComponent<UILabel>();
		team.StarGrid = Child(flow.TeamPanel, "StarGrid");
		team.star = Hidden(flow.TeamPanel, "Star");
		// The equipment slots, named by the type (1 to 4) they take.
		for(int i = 0; i < team.EQTypePic.Length; i++)
			team.EQTypePic[i] = Child(Child(flow.TeamPanel, "EQ_" + (i + 1)), "Pic");
	}

	/// <summary>An experience bar that animates itself.</summary>
	static void ProgressBar(GameObject parent)
	{
		GameObject bar = Child(parent, "Progress Bar");
		bar.AddComponent<UIProgressBar>();
		bar.AddComponent<ExpGlowEffect>().expbar = bar.transform;
	}

	static void Summon()
	{
		SummonUseMainFlow flow = Root("GameFlowControl").AddComponent<SummonUseMainFlow>();
		flow.ResultPanel = Panel("ResultPanel");
		Child(flow.ResultPanel, "NextButton").AddComponent<UIButton>().onClick.Add(new EventDelegate(flow, "NextBtnClick"));
	}

	/// <summary>A tween that waits until the code plays it and calls back on its end.</summary>
	static T Tween<T>(GameObject go, MonoBehaviour target, string method) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.duration = 0.3f;
		tween.enabled = false;
		if(target != null)
			tween.onFinished.Add(new EventDelegate(target, method));
		return tween;
	}

	static T Plays<T>(GameObject go, MonoBehaviour target, string method) where T : UITweener
	{
		T tween = Tween<T>(go, target, method);
		tween.enabled = true;
		return tween;
	}

	/// <summary>A tween's end that calls method with the effect, which stands for its clone in each clone.</summary>
	static void Release(UITweener tween, MonoBehaviour target, string method, GameObject effect)
	{
		EventDelegate release = new EventDelegate(target, method);
		release.parameters[0].obj = effect;
		tween.onFinished.Add(release);
	}

	static void Battle()
	{
		GameObject gfc = Root("GameFlowControl");
		BattleMaster battle = gfc.AddComponent<BattleMaster>();
		gfc.AddComponent<BattleImageData>();
		gfc.AddComponent<BattleScriptRetrieve>();
		BattleUseAssignTeamForm form = gfc.AddComponent<BattleUseAssignTeamForm>();
		SpecialEffectCreater effects = gfc.AddComponent<SpecialEffectCreater>();
		BattleUseScriptPanelControl script = gfc.AddComponent<BattleUseScriptPanelControl>();
		BattleUseCoverPanelControl cover = gfc.AddComponent<BattleUseCoverPanelControl>();
		gfc.AddComponent<BattleUseBuffDisplayControl>();
		gfc.AddComponent<BattleUseWaveControl>();
		gfc.AddComponent<BattleUseActionDisplayControl>();
		gfc.AddComponent<BattleUseHealthBarControl>();
		gfc.AddComponent<BattleUseBuffControl>();
		gfc.AddComponent<SkillPerformence>();
		BattleUseWinPanelShow win = gfc.AddComponent<BattleUseWinPanelShow>();
		BattleUseGoNextWaveAnim nextWave = gfc.AddComponent<BattleUseGoNextWaveAnim>();
		gfc.AddComponent<BattleUseButtonAction>();
		gfc.AddComponent<NormalAttackShareScript>();
		gfc.AddComponent<BattleUseButtonPanelShow>();
		gfc.AddComponent<BattleUseHealthMonitor>();
		gfc.AddComponent<BattleDummy>();
		gfc.AddComponent<EffectTest>();

		// The music plays on the sound master; its clips are the scene's sound assets.
		battle.SoundMaster = Root("SoundMaster");
		battle.SoundMaster.AddComponent<AudioSource>();
		BattleSoundMaster sounds = battle.SoundMaster.AddComponent<BattleSoundMaster>();
		foreach(System.Reflection.FieldInfo clip in typeof(BattleSoundMaster).GetFields())
			clip.SetValue(sounds, AudioClip.Create(clip.Name, 44100, 1, 44100, false, false));
		battle.BattleSoundSeed = Host.Prefab(Root("BattleSound"));
		battle.BattleSoundSeed.AddComponent<UIPlaySound>();

		GameObject camera = Root("MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<CameraShake>();

		battle.ScriptPanel = Panel("ScriptPanel");
		Tween<TweenAlpha>(battle.ScriptPanel, script, "do_fade_effect_finished");
		battle.ScriptPanel.SetActive(false);
		battle.CoverPanel = Panel("CoverPanel");
		Tween<TweenPosition>(Child(battle.CoverPanel, "Foreground"), cover, "BattleStartBeginAnimationDropDownFinished");
		battle.WinPanel = Panel("WinPanel");
		Tween<TweenPosition>(battle.WinPanel, win, "panelAnimFinished");
		ProgressBar(battle.WinPanel);
		Hidden(battle.WinPanel, "ButtonPanel");
		Hidden(battle.WinPanel, "Particle System");
		battle.WinPanel.SetActive(false);
		battle.ResultPanel = Panel("ResultPanel");
		foreach(string result in new string[] { "Success", "Draw", "Fail" })
			Hidden(battle.ResultPanel, "BattleResultChallenge" + result + "Sprite");
		battle.ButtonPanel = Panel("ButtonPanel");
		Hidden(battle.ButtonPanel, "ButtonFrontPanel");

		// The heroes: "Hero" clones with their health bar and buff icons, on the hero panel.
		// Not a placeholder: the code makes what it holds, and looks for the enemy area it made.
		battle.HeroPanel = Root("HeroPanel");
		form.targetPanel = battle.HeroPanel;
		form.heroSeed = Host.Prefab(Panel("Hero"));
		form.heroSeed.AddComponent<UIPanel>();
		Child(Child(form.heroSeed, "Progress Bar"), "Middle");
		for(int i = 0; i < 4; i++)
			Child(form.heroSeed.transform.Find("BuffPanel/Grid").gameObject, "Sprite" + i);

		// The banner between waves: the last strip's end loads the next wave.
		nextWave.WaveSplitPanel = Host.Prefab(Panel("WaveSplitPanel"));
		for(int i = 0; i < 3; i++)
		{
			GameObject strip = Child(nextWave.WaveSplitPanel, "Strip" + i);
			Tween<TweenPosition>(strip, null, null);
			strip.AddComponent<TweenColor>();
		}

		// The effects play as soon as they are made and are released at the end of their fade; the
		// round banner's fade in and fade out call back BattleMaster by the names the code gives them.
		effects.effect_seed = Host.Prefab(Panel("Effect"));
		effects.effect_default_buff_seed = Host.Prefab(Panel("BuffEffect"));
		effects.level_up_effect_seed = Host.Prefab(Panel("LevelUpEffect"));
		foreach(GameObject sprite in new GameObject[] { effects.effect_seed, effects.effect_default_buff_seed, effects.level_up_effect_seed })
			sprite.AddComponent<AnimateSprite>();
		effects.ink_brush_effect_seed = Host.Prefab(Panel("InkBrush"));
		GameObject front = Child(effects.ink_brush_effect_seed, "FrontPanel");
		front.AddComponent<UIGrid>();
		Child(front, "Sprite");
		Plays<TweenAlpha>(front, battle, string.Empty);
		TweenAlpha inkOut = Plays<TweenAlpha>(front, battle, string.Empty);
		inkOut.delay = 0.5f;
		inkOut.onFinished.Add(new EventDelegate(battle, string.Empty));
		Release(inkOut, effects, "releaseInkCutIn", effects.ink_brush_effect_seed);
		effects.cut_in_effect_seed = Host.Prefab(Panel("CutIn"));
		Release(Plays<TweenAlpha>(effects.cut_in_effect_seed, null, null), effects, "releaseSkillCutIn", effects.cut_in_effect_seed);
		effects.halo_seed = Host.Prefab(Panel("Halo"));
		Release(Plays<TweenAlpha>(effects.halo_seed, null, null), effects, "releaseHaloCircle", effects.halo_seed);
		effects.alpha_seed = Host.Prefab(Panel("Alpha"));
		Plays<TweenAlpha>(effects.alpha_seed, null, null);
		Release(Plays<TweenAlpha>(effects.alpha_seed, null, null), effects, "releaseAlphaBackground", effects.alpha_seed);
		effects.alert_buff_seed = Host.Prefab(Panel("AlertBuff"));
		effects.alert_buff_seed.tag = "PopHUDTag";
		Plays<TweenAlpha>(effects.alert_buff_seed, effects.alert_buff_seed.AddComponent<PopHUDBuff>(), "finish");
		effects.hud_seed = Host.Prefab(Panel("Hud"));
		effects.hud_seed.tag = "PopHUDTag";
		effects.hud_seed.AddComponent<PopHUDNumeral>().seed = Host.Prefab(Panel("Digit"));
	}
}
