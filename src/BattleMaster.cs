/*
 * Plays back one pre-computed battle in a Unity scene. Start reads settings and a battle
 * description string, parses it into the shared static data and caches the sibling components.
 * Update then calls MainFlow every frame. MainFlow walks a chain of finished_* flags in fixed
 * order (cover panel, enemy approach, opening script, round cut-in, buff display, attacks) and
 * starts a stage only when the earlier ones are done. Starting a stage sets
 * finished_check_point_once_break to idle later frames; the matching func_finished_* callback
 * clears that gate and marks the stage done. Actions advance within rounds and rounds within
 * waves, and after the last wave a win panel or result sprite is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleMaster : MonoBehaviour {

	/// <summary>
	/// Static so other components can reach the parsed battle. InitValues reads it right after
	/// BattleRetrieveData.retrieveProcess runs in Start, so it must be filled by then.
	/// </summary>
	public static BattleData data;
	public static float MinTimeScale = 1.0f;
	public static float MaxTimeScale = 2.0f;
	/// <summary>
	/// Copied into Time.timeScale on every Update, so changing this static changes game speed from
	/// the next frame on.
	/// </summary>
	public static float TimeScale = MinTimeScale;
	/// <summary>
	/// While true, MainFlow starts no new stage, but Update still applies TimeScale.
	/// </summary>
	public static bool Pause = false;
	
	public GameObject DataMasterGameObject;
	public GameObject SoundMaster;
	public static bool isTutorial = false;
	
	public static string AE_SETTING;
	public static string FE_SETTING;
	
	public static int BUFF_QUAN = 14;
	/// <summary>
	/// Sizes the per-team slot arrays built by MateCount, so slot indices run from 0 to 5.
	/// </summary>
	public static int TEAM_MEMBER_MAX = 6;
	public static int BUFF_DISPLAY_QUAN = 4;
	public static int TALENT_SKILL_LIMIT_QUAN = 5;
	public static int TALENT_SKILL_SHOW_ALERT_GAP = 42;
	public static int TALENT_SKILL_SHOW_ALERT_OFFSET = 50;
	public static float BUFF_DISPLAY_GAP_SECOND = 2.0f;
	public static float SCRIPT_DISPLAY_GAP_SECOND = 0.5f;
	public static int WIN_SHOW_GAIN_ITEM_LIMIT = 6;
	public static int ROUND_LIMIT = 40;
	/// <summary>
	/// Evaluated once when the class is initialised, using TimeScale's starting value of 1.0, so it
	/// equals 0.5 and does not follow later TimeScale changes.
	/// </summary>
	public static float SKILL_CUT_IN_EFFECT_FADE_EFFECT_DURATION = 0.5f * TimeScale;
	public static int SKILL_PERFORM_CHAR_OFFSET = 45;
	
	public static bool VIP_ScriptPass = false;
	/// <summary>
	/// These tags are how ToggleHideHeroInfoDisplay finds each hero object on each side.
	/// </summary>
	public string TagNameSelfTeam = "BattleHeroSelfTeam";
	public string TagNameEnemyTeam = "BattleHeroEnemyTeam";
	
	public BattleImageData image_data;
	public BattleScriptRetrieve script_data;
	public BattleUseAssignTeamForm code_assign_form;
	public BattleUseScriptPanelControl script_panel_control;
	public BattleUseCoverPanelControl cover_panel_control;
	public BattleUseWaveControl wave_control;
	public BattleUseBuffDisplayControl buff_display_control;
	public BattleUseActionDisplayControl action_display_control;
	public BattleUseHealthBarControl health_bar_control;
	public BattleUseBuffControl buff_control;
	public BattleUseWinPanelShow win_panel_control;
	public BattleUseGoNextWaveAnim go_next_wave_anim_control;
	public BattleUseButtonAction btn_action;
	public BattleUseButtonPanelShow btn_panel_show;
	public BattleUseHealthMonitor health_monitor;
	public BattleDummy dummy;
	public BattleSoundMaster bsm;
	public SpecialEffectCreater code_effect_creater;
	public SkillPerformence skill_performence;
	public NormalAttackShareScript attack_share_script;
	public EffectTest et;

	/// <summary>
	/// Current* fields are zero-based indices and Max* fields are counts, so a stage continues
	/// while Current + 1 &lt; Max.
	/// </summary>
	public int CurrentWave = 0;
	public int MaxWave = 0;
	public int CurrentRound = 0;
	public int MaxRound = 0;
	public int CurrentAction = 0;
	public int MaxAction = 0;
	
	public int CurrSelfMateCount = 0;
	public int CurrEnemyMateCount = 0;
	
	/// <summary>
	/// Slot i holds that hero's image id, or "0" when the slot is empty; the parallel bool array
	/// holds the boss flag.
	/// </summary>
	public string[] CurrSelfMateArray = null;
	public bool[] CurrSelfMateBossArray = null;
	
	public string[] CurrEnemyMateArray = null;
	public bool[] CurrEnemyMateBossArray = null;
	
	public int PlayerVipType = 0;
	public string BattleType;
	public string ReturnStr;
	public string ReturnStageNumName;
	public string ReturnCategory;
	public string ReturnGrid;
	
	public bool isStart = false;
	public bool StatusShow = false;
	
	public GameObject BgPanel;
	public GameObject ScriptPanel;
	public GameObject CoverPanel;
	public GameObject HeroPanel;
	public GameObject WinPanel;
	public GameObject ResultPanel;
	public GameObject MaskPanel;
	public GameObject SoundPanel;
	public GameObject ButtonPanel;
	
	/// <summary>
	/// Gate that keeps MainFlow idle while a started stage is running; each func_finished_*
	/// callback clears it.
	/// </summary>
	public bool finished_check_point_once_break = false;
	public bool finished_cover_panel_control = false;
	public bool finished_enemy_approach = false;
	public bool finished_script_display = false;
	public bool finished_start_wave_cut_in = false;
	public bool finished_buff_show_before_round = false;
	public bool finished_round_attack = false;
	public bool finished_one_wave_and_script_display = false;
	
	public bool finished_win_panel_pop_up = false;
	
	public GameObject BattleSoundSeed;

    // Use this for initialization
    void Start () {
		LoadExternalDataUtility.getExpCharList();
		
		// Line breaks are stripped so each setting ends up as a single-line string.
		AE_SETTING = LoadWWWUtility.loadIntenalDoc("txt/ae", true).Trim().Replace("\r\n", string.Empty);
		FE_SETTING = LoadWWWUtility.loadIntenalDoc("txt/fe", true).Trim().Replace("\r\n", string.Empty);
		
		LanguageSetting.getSetting();
		
		bsm = SoundMaster.GetComponent<BattleSoundMaster>();
		
		// Without a "Master" object the scene runs on the fixed defaults in the else branch, with
		// a "vs" battle type and no return target.
		GameObject __gameobject = GameObject.Find("Master");
		if (null != __gameobject) {
			string __extra_str = string.Empty;
			// On replay the saved detail string is reused, and the replay flag is cleared so the
			// next battle reads fresh stage details.
			if (!DataMaster.BattleReplay) {
				__extra_str = Master.sfm.getStageExtraDetail();
				GameObject __gameobject2 = GameObject.Find("DataMaster");
				if (null != __gameobject2) {
					DataMaster.BattleStageExtraDetailForReplay = __extra_str;
				}
			} else {
				DataMaster.BattleReplay = false;
				__extra_str = DataMaster.BattleStageExtraDetailForReplay;
			}
			
			// Expected field order: 0 battle type, 1 return string, 2 volume as float, 3 sound-on
			// flag (mute is its inverse), 4 VIP type as int, 5 stage name, 6 category, 7 grid.
			// Fewer than eight fields throws IndexOutOfRangeException, and a non-numeric field 2
			// or 4 throws FormatException.
			string[] __extra_arr = SplitUtility.SplitString(__extra_str);
			NGUITools.soundVolume = float.Parse(__extra_arr[2]);
			bsm.setMute(!StringUtility.StringToBool(__extra_arr[3]));
			PlayerVipType = int.Parse(__extra_arr[4]);
			BattleType = __extra_arr[0];
			ReturnStr = __extra_arr[1];
			// Any type containing "tutor" counts, so both "tutor1" and "tutor2" set isTutorial.
			isTutorial = BattleType.Contains("tutor");
			ReturnStageNumName = __extra_arr[5];
			ReturnCategory = __extra_arr[6];
			ReturnGrid = __extra_arr[7];
		} else {
			isTutorial = false;
			NGUITools.soundVolume = 1.0f;
			bsm.setMute(false);
			PlayerVipType = 10;
			BattleType = "vs";
			ReturnStr = string.Empty;
			ReturnStageNumName = "0";
			ReturnCategory = "0";
			ReturnGrid = "0";
		}
		
		string __str = string.Empty;
		
		// Built-in battle string in the same tagged format the parser reads. It is used only when
		// the battle is not a tutorial and no DataMaster object exists.
		string __default_str = string.Empty +
		"[data]" +
		"[bi]battleuuid;music;99999[/bi]" +
		"[sh]00002;00017;00053;00032;00086;00111[/sh]" +
		"[pf][w][bg]00001[/bg]" +
		"[mh]00036;0;00036;0;00036;0;00036;0;00113;1;00036;0[/mh]" +
		"[rs][r][b]0_0_1;0_0_11_-10_1[/b][t]0_5_金鐘罩;0_5_金身護體;0_5_體力上升;0_2_防禦上升[/t]" +
		"[pk][atk][lh]0;0;0;0;45[/lh][ae]ae_sword_path_01[/ae][th][xx][xi]1;4;-651;0.9;0;1[/xi][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]0;1;1;0;45[/lh][ae]ae_sword_path_02[/ae][fe]fe_default[/fe][th][xx][xi]1;4;-651;0.8;0;1[/xi][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]0;2;0;0;45[/lh][ae]ae_sword_path_03[/ae][fe]fe_default[/fe][th][xx][xi]1;4;-651;0.7;0;1[/xi][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]0;3;0;0;45[/lh][ae]ae_sword_path_03[/ae][fe]fe_default[/fe][th][xx][xi]1;0;-651;0.7;0;1[/xi][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]0;4;2;威震八方;45[/lh][ae]ae_sword_path_01[/ae][fe]fe_default[/fe][th][xx][xi]1;1;-851;0.5;0;1[/xi][xb]2[/xb][/xx]{#|~}[xx][xi]1;0;-851;0.5;0;1[/xi][xb]2[/xb][/xx]{#|~}[xx][xi]1;2;-851;0.5;0;1[/xi][xb]2[/xb][/xx]{#|~}[xx][xi]1;3;-851;0.5;0;1[/xi][xb]2[/xb][/xx]{#|~}[xx][xi]1;5;-851;0.5;0;1[/xi][xb]2[/xb][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]0;5;3;萬箭齊發;45[/lh][ae]ae_sword_path_03[/ae][fe]fe_default[/fe][th][xx][xi]1;1;-551;0.3;0;1[/xi][xb]2[/xb][/xx]{#|~}[xx][xi]1;0;-551;0.3;0;1[/xi][xb]2[/xb][/xx]{#|~}[xx][xi]1;2;-551;0.3;0;1[/xi][xb]2[/xb][/xx]{#|~}[xx][xi]1;3;-551;0.3;0;1[/xi][xb]2[/xb][/xx]{#|~}[xx][xi]1;5;-551;0.3;0;1[/xi][xb]2[/xb][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]1;4;4;大回復術;45[/lh][ae]default[/ae][fe]fe_default[/fe][ce]0;255;0[/ce][th][xx][xi]1;1;251;0.5;0;1[/xi][xb]1[/xb][/xx]{#|~}[xx][xi]1;0;251;0.5;0;1[/xi][xb]1[/xb][/xx]{#|~}[xx][xi]1;2;251;0.5;0;1[/xi][xb]1[/xb][/xx]{#|~}[xx][xi]1;3;251;0.5;0;1[/xi][xb]1[/xb][/xx]{#|~}[xx][xi]1;5;251;0.5;0;1[/xi][xb]1[/xb][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]1;1;0;0;45[/lh][ae]ae_bomb_hit_01[/ae][th][xx][xi]0;0;-651;0.7;0;0.5[/xi][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]1;2;0;0;45[/lh][ae]ae_bomb_hit_02[/ae][th][xx][xi]0;0;-651;0.6;0;0.5[/xi][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]1;3;0;0;45[/lh][ae]ae_bomb_hit_03[/ae][th][xx][xi]0;0;-901;0.45;0;0.5[/xi][/xx]{#|~}[/th][/atk]{~|#}" +
		"[/pk][/r]{|~#}" +
		"[r][pk][atk][lh]0;0;0;五連擊;45[/lh][ae]default[/ae][fe]fe_default[/fe][th][xx][xi]1;4;-252;0.6;0;1[/xi][/xx]{#|~}[xx][xi]1;4;-252;0.5;0;1[/xi][/xx]{#|~}[xx][xi]1;4;-252;0.4;0;1[/xi][/xx]{#|~}[xx][xi]1;4;-252;0.3;0;1[/xi][/xx]{#|~}[xx][xi]1;4;-252;0.2;0;1[/xi][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]0;5;0;0;45[/lh][ae]default[/ae][fe]fe_default[/fe][th][xx][xi]1;1;-552;0;0;1[/xi][xb]2;13[/xb][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]1;4;4;大回復術;45[/lh][ae]default[/ae][fe]fe_default[/fe][ce]0;255;0[/ce][th][xx][xi]1;0;252;0.6;0;0.2[/xi][xb]1[/xb][/xx]{#|~}[xx][xi]1;2;252;0.6;0;0.2[/xi][xb]1[/xb][/xx]{#|~}[xx][xi]1;3;252;0.6;0;0.2[/xi][xb]1[/xb][/xx]{#|~}[xx][xi]1;5;252;0.6;0;0.2[/xi][xb]1[/xb][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]1;3;0;0;45[/lh][ae]default[/ae][th][xx][xi]0;0;-902;0.1;0;0.5[/xi][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]1;2;0;0;45[/lh][ae]default[/ae][th][xx][xi]0;0;-902;0;0;0.5[/xi][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]1;5;0;左穿右插;45[/lh][ae]default[/ae][th][xx][xi]0;5;-302;0.5;0;1[/xi][/xx]{#|~}[xx][xi]0;4;-302;0.5;0;1[/xi][/xx]{#|~}[xx][xi]0;3;-902;0;0;1[/xi][/xx]{#|~}[/th][/atk]{~|#}" +
		"[atk][lh]0;1;2;無敵風火輪;45[/lh][ae]default[/ae][fe]fe_default[/fe][th][xx][xi]1;0;-552;0;0;1[/xi][xb]2[/xb][/xx]{#|~}[xx][xi]1;2;-552;0;0;1[/xi][xb]2[/xb][/xx]{#|~}[xx][xi]1;3;-552;0;0;1[/xi][xb]2[/xb][/xx]{#|~}[xx][xi]1;5;-552;0;0;1[/xi][xb]2[/xb][/xx]{#|~}[/th][/atk]{~|#}" +
		"[/pk][/r]{|~#}" +
		"[r][pk][atk][lh]0;2;0;一棍嘔死佢;45[/lh][ae]default[/ae][th][xx][xi]1;4;-2252;0;0;1[/xi][/xx]{#|~}[/th][/atk]{~|#}[/pk][/r]{|~#}" + 
		"[/rs][/w]{~#|}" +
		"[/pf][win][it]1_00001_明將_11_0[/it][xp]780;200[/xp][m]0;100;0[/m][de]共赴巫山 (困難);睇下有咩EXTRA描述[/de][/win]" +
		"[/data]";
		
		// Source priority: the two tutorial scripts held by BattleDummy, then the DataMaster
		// string, then the built-in default.
		if (BattleType.Equals("tutor2")) {
			__str = BattleDummy.tut_battle2;
		} else if (BattleType.Equals("tutor1")) {
			__str = BattleDummy.tut_battle1;
		} else if (null != GameObject.Find("DataMaster")) {
			__str = DataMaster.BattleStrData;
		} else {
			__str = __default_str;
		}
		
		// Parsing has to come before InitValues, which reads the wave count from data.
		gameObject.AddComponent<BattleRetrieveData>().retrieveProcess(__str);
		InitValues();
		
		// All of these components must sit on this same GameObject; a missing one leaves its field
		// null.
		image_data = gameObject.GetComponent<BattleImageData>();
		script_data = gameObject.GetComponent<BattleScriptRetrieve>();
		code_assign_form = gameObject.GetComponent<BattleUseAssignTeamForm>();
		code_effect_creater = gameObject.GetComponent<SpecialEffectCreater>();
		
		script_panel_control = gameObject.GetComponent<BattleUseScriptPanelControl>();
		cover_panel_control = gameObject.GetComponent<BattleUseCoverPanelControl>();
		buff_display_control = gameObject.GetComponent<BattleUseBuffDisplayControl>();
		wave_control = gameObject.GetComponent<BattleUseWaveControl>();
		action_display_control = gameObject.GetComponent<BattleUseActionDisplayControl>();
		health_bar_control = gameObject.GetComponent<BattleUseHealthBarControl>();
		buff_control = gameObject.GetComponent<BattleUseBuffControl>();
		skill_performence = gameObject.GetComponent<SkillPerformence>();
		win_panel_control = gameObject.GetComponent<BattleUseWinPanelShow>();
		go_next_wave_anim_control = gameObject.GetComponent<BattleUseGoNextWaveAnim>();
		btn_action = gameObject.GetComponent<BattleUseButtonAction>();
		attack_share_script = gameObject.GetComponent<NormalAttackShareScript>();
		btn_panel_show = gameObject.GetComponent<BattleUseButtonPanelShow>();
		health_monitor = gameObject.GetComponent<BattleUseHealthMonitor>();
		dummy = gameObject.GetComponent<BattleDummy>();
		et = gameObject.GetComponent<EffectTest>();
		
		// Loads the dialogue for this stage, chosen by background stage number, win flag and
		// detail result.
		script_data.LoadBattleScript(data.getBgStageNum(), data.getResult().getWin(), data.getResult().getDetailResult());
		
		// isStart becomes true only here, after InitValues set it false, so MainFlow does nothing
		// until setup has finished.
		Time.timeScale = MinTimeScale;
		isStart = true;
    }

	void InitValues() {
		isStart = false;
		
		CurrentWave = 0;
		// Number of waves in the battle; MainFlow stops looping waves when CurrentWave + 1 reaches
		// it.
		MaxWave = data.getBattleProcessLength();
		
		CurrentRound = 0;
		MaxRound = 0;
		
		CurrSelfMateCount = 0;
		CurrEnemyMateCount = 0;
		
		StatusShow = false;
		
		MaskPanel.transform.Find("LoadingLabel").GetComponent<UILabel>().text = LanguageSetting.getString("battle_data_retrieving");
		
		ButtonPanel.transform.Find("ButtonFrontPanel/SpeedUpButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("battle_btn_spd_up_text");
	}
	
	/// <summary>
	/// Runs in strict order: hero and script images, then the wave background, then hides the
	/// loading label, then the cover panel's start process. MainFlow stays gated until
	/// func_finished_cover_panel_control is called.
	/// </summary>
	IEnumerator preload() {
		yield return StartCoroutine(preloadImg());
		yield return StartCoroutine(loadImgBg());
		MaskPanel.transform.Find("LoadingLabel").gameObject.SetActive(false);
		yield return StartCoroutine(cover_panel_control.BattleStartProcess());
	}

	/// <summary>
	/// The else-if chain runs at most one branch per frame, always the first stage not yet
	/// finished, and only while the gate is open.
	/// </summary>
	void MainFlow() {
		if (isStart == true && Pause == false && finished_check_point_once_break == false) {
			// Only in tutorial 1 does the tutorial foreground on the cover panel stay visible.
			if (finished_cover_panel_control == false) {
				if (BattleType.Equals("tutor1") == false) {
					CoverPanel.transform.Find("ForegroundTutorial").gameObject.SetActive(false);
				}
				finished_check_point_once_break = true;
				
				CurrentRound = 0;
				
				// Slot arrays are rebuilt each wave because the enemy lineup depends on
				// CurrentWave.
				MateCount(true);
				MateCount(false);
				// The first wave loads everything through preload; later waves replay the
				// next-wave animation instead.
				if (CurrentWave == 0) {
					StartCoroutine(preload());
				} else {
					go_next_wave_anim_control.reactiveAnim();
				}
			} else if (finished_enemy_approach == false) {
				// Switches to the boss music only if it is not already playing, so the track does
				// not restart on later waves.
				if (bsm.getCurrAudioClip().Equals(bsm.battle_bgm_boss_clip.name) == false) {
					bsm.setAudioClip(bsm.battle_bgm_boss_clip, true);
				}
				finished_check_point_once_break = true;
				
				code_assign_form.EnemyApproach();
			} else if (finished_script_display == false) {
				finished_check_point_once_break = true;
				
				script_panel_control.ScriptPanelControl("battle_begin");
				script_panel_control.StartDisplay(func_finished_script_display);
			} else if (finished_start_wave_cut_in == false) {
				finished_check_point_once_break = true;
				
				if (BattleType.Equals("tutor1")) {
					StatusShow = true;
					ToggleHideHeroInfoDisplay();
					
					// Tutorial 1 passes -1 as the round number.
					// DisplayBuffAndTalentBeforeRoundStart is handed over as a second callback
					// alongside the stage-finished one.
					code_effect_creater.initInkCutInDisplayRound(-1, func_finished_start_wave_cut_in, DisplayBuffAndTalentBeforeRoundStart);
				} else {
					// The round shown is 1-based, so CurrentRound 0 is shown as round 1.
					code_effect_creater.initInkCutInDisplayRound(CurrentRound + 1, func_finished_start_wave_cut_in, DisplayBuffAndTalentBeforeRoundStart);
				}
				
// Limits for the round loop are read when each round's cut-in starts, and the action index
// restarts at 0 for the new round.
MaxRound = data.getBattleProcess(CurrentWave).getRoundsLength();
MaxAction = data.getBattleProcess(CurrentWave).getRounds(CurrentRound).getHeroActionLength();
CurrentAction = 0;

if (BattleType.Equals("tutor1")) {
	dummy.TutorBattle1_hpHardCodeChange();
}
			} else if (finished_buff_show_before_round == false) {
				finished_check_point_once_break = true;
				// This stage finishes at once by calling its own callback, which reopens the gate
				// so the attack stage starts on the next frame.
				func_finished_buff_show_before_round();
				if (BattleType.Equals("tutor1")) {
					dummy.TutorBattle1_Tip();
				}
			} else if (finished_round_attack == false) {
				finished_check_point_once_break = true;
				
				// Plays the hero action at CurrentAction; func_finished_round_attack reopens the
				// gate when it is done.
				wave_control.RoundActionControl();
			} else if ((CurrentAction + 1) < MaxAction) {
				CurrentAction ++;
				finished_round_attack = false;
			} else if ((CurrentRound + 1) < MaxRound) {
				CurrentRound ++;
				finished_start_wave_cut_in = false;
				finished_round_attack = false;
			} else {
				btn_panel_show.PanelClose();
				// The first pass ends the wave: hides bars and buff panels, clears enemy objects
				// and plays the "battle_end" dialogue.
				if (finished_one_wave_and_script_display == false) {
					Debug.Log("Alert: No More Rounds, end wave, and show win or lose");
					finished_check_point_once_break = true;
					if (BattleType.Equals("tutor1")) {
						dummy.TutorBattle1_Tip_Apply(string.Empty, false);
					}
					
					StatusShow = false;
					ToggleHideHeroInfoDisplay();
					
					image_data.clearEnemyThingsWhenWaveEnd();
		
					script_panel_control.ScriptPanelControl("battle_end");
					script_panel_control.StartDisplay(func_finished_one_wave_and_script_display);
				} else {
					// More waves remain: the index moves on, and the gate stays shut until
					// RestAllCheckPointProcess clears every flag after its delay, so the wave loop
					// restarts from the cover-panel stage.
					if ((CurrentWave+1) < MaxWave) {
						Debug.Log("Has More Wave to show");
						CurrentWave ++;
						finished_check_point_once_break = true;
						
						RestAllCheckPoint();
						Debug.Log("CheckWave| CurrentWave: "+CurrentWave+"| MaxWave:"+MaxWave);
					} else {
						Debug.Log("Has No More Wave to show");
						if (finished_win_panel_pop_up == false) {
							finished_check_point_once_break = true;
							
							// Drops any speed-up so the result screens run at normal speed.
							TimeScale = 1;
							
							// A win opens the win panel. Otherwise "cwin" and "cdraw" show the
							// challenge success or draw sprite, and any other detail shows the
							// fail sprite, each labelled with the extra description.
							if (data.getResult().getWin()) {
								StartCoroutine(win_panel_control.initPanel());
							} else {
								if (BattleType.Equals("tutor1") == false) {
									if (data.getResult().getDetailResult().Equals("cwin")) {
										ResultPanel.transform.Find("BattleResultChallengeSuccessSprite").gameObject.SetActive(true);
										ResultPanel.transform.Find("BattleResultChallengeSuccessSprite/Label").GetComponent<UILabel>().text = data.getResult().getExtraDesc();
										bsm.setAudioClip(bsm.battle_win_clip, false);
									} else if (data.getResult().getDetailResult().Equals("cdraw")) {
										ResultPanel.transform.Find("BattleResultChallengeDrawSprite").gameObject.SetActive(true);
										ResultPanel.transform.Find("BattleResultChallengeDrawSprite/Label").GetComponent<UILabel>().text = data.getResult().getExtraDesc();
										bsm.setAudioClip(null, false);
									} else {
										ResultPanel.transform.Find("BattleResultChallengeFailSprite").gameObject.SetActive(true);
										ResultPanel.transform.Find("BattleResultChallengeFailSprite/Label").GetComponent<UILabel>().text = data.getResult().getExtraDesc();
										bsm.setAudioClip(bsm.battle_lose_clip, false);
									}
								} else {
									// A lost tutorial 1 skips the result sprites and goes straight
									// to the lose-confirm action.
									btn_action.Lose_ok();
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Every callback follows the same pattern: reopen the gate and mark its own stage done, so
	/// MainFlow moves to the next stage on the following frame.
	/// </summary>
	public void func_finished_cover_panel_control() {
		finished_check_point_once_break = false;
		finished_cover_panel_control = true;
	}
	
	public void func_finished_enemy_approach() {
		finished_check_point_once_break = false;
		finished_enemy_approach = true;
	}
	
	public void func_finished_script_display() {
		finished_check_point_once_break = false;
		finished_script_display = true;
	}
	
	public void func_finished_start_wave_cut_in() {
		finished_check_point_once_break = false;
		finished_start_wave_cut_in = true;
	}
	
	public void func_finished_buff_show_before_round() {
		finished_check_point_once_break = false;
		finished_buff_show_before_round = true;
	}
	
	public void func_finished_round_attack() {
		finished_check_point_once_break = false;
		finished_round_attack = true;
	}
	
	public void func_finished_one_wave_and_script_display() {
		finished_check_point_once_break = false;
		finished_one_wave_and_script_display = true;
	}
	
	public void func_finished_win_panel_pop_up() {
		finished_check_point_once_break = false;
		finished_win_panel_pop_up = true;
	}

    // Update is called once per frame
    void Update () {
		// Applied before MainFlow so any stage started this frame already runs at the current
		// speed.
		Time.timeScale = TimeScale;
		
		MainFlow();
    }
	
	void RestAllCheckPoint() {
		StartCoroutine(RestAllCheckPointProcess());
	}
	
		/// <summary>
		/// WaitForSeconds uses scaled time, so at TimeScale 2 this pause lasts about half a real
		/// second. The gate stays shut during the wait, and since it also clears
		/// finished_win_panel_pop_up and finished_buff_show_before_round, the next wave replays
		/// every stage.
		/// </summary>
		IEnumerator RestAllCheckPointProcess() {
			yield return new WaitForSeconds(1f);
			finished_check_point_once_break = false;
			finished_cover_panel_control = false;
			finished_enemy_approach = false;
			finished_script_display = false;
			finished_start_wave_cut_in = false;
			finished_round_attack = false;
			finished_one_wave_and_script_display = false;
			
			finished_cover_panel_control = false;
			finished_enemy_approach = false;
			finished_script_display = false;
			finished_start_wave_cut_in = false;
			finished_buff_show_before_round = false;
			finished_round_attack = false;
			finished_one_wave_and_script_display = false;
			finished_win_panel_pop_up = false;
			btn_panel_show.PanelClose();
		}
	
	/// <summary>
	/// Duration is multiplied by TimeScale and strength divided by it; at TimeScale 2 the defaults
	/// become 1.4 and 0.5.
	/// </summary>
	public void ApplyCameraShake(float shakeTime = 0.7f, float shakeAmount = 1) {
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraShake>().Shake(shakeTime * TimeScale, shakeAmount / TimeScale, true);
	}
	
	/// <summary>
	/// Win-item images and the self-team layout are loaded only for the first wave, since the
	/// player's team is the same for the whole battle; enemy images, enemy layout and script images
	/// are loaded for every wave.
	/// </summary>
	public IEnumerator preloadImg() {
		if (CurrentWave == 0) {
			yield return StartCoroutine(image_data.preLoadImg_winGotItem());
		}
		yield return StartCoroutine(image_data.preLoadImg_selfHero_forWholeBattle());
		yield return StartCoroutine(image_data.preLoadImg_enemyHero_forOneWave());
		if (CurrentWave == 0) {
			yield return StartCoroutine(code_assign_form.Assign(true, CurrSelfMateArray, CurrSelfMateBossArray));
		}
		yield return StartCoroutine(code_assign_form.Assign(false, CurrEnemyMateArray, CurrEnemyMateBossArray));
		yield return StartCoroutine(image_data.preLoadImg_script_forOneWave());
		// Bars and buff panels stay hidden until the round's cut-in callback shows them.
		StatusShow = false;
		ToggleHideHeroInfoDisplay();
	}
	
	/// <summary>
	/// Runs as the cut-in's extra callback: applies the round's buffs, refreshes their icons, then
	/// shows bars and buff panels.
	/// </summary>
	public void DisplayBuffAndTalentBeforeRoundStart() {
		wave_control.RoundBuffControl();
		buff_display_control.UpdateState();
		StatusShow = true;
		ToggleHideHeroInfoDisplay();
	}
	
	/// <summary>
	/// Each hero object must have "Progress Bar" and "BuffPanel" children; if either is missing,
	/// Transform.Find returns null and the SetActive call throws.
	/// </summary>
	public void ToggleHideHeroInfoDisplay() {
		GameObject[] hero_lists = GameObject.FindGameObjectsWithTag(TagNameSelfTeam);
		foreach (GameObject __gm in hero_lists) {
			__gm.transform.Find("Progress Bar").gameObject.SetActive(StatusShow);
			__gm.transform.Find("BuffPanel").gameObject.SetActive(StatusShow);
		}
		
		hero_lists = GameObject.FindGameObjectsWithTag(TagNameEnemyTeam);
		foreach (GameObject __gm in hero_lists) {
			__gm.transform.Find("Progress Bar").gameObject.SetActive(StatusShow);
			__gm.transform.Find("BuffPanel").gameObject.SetActive(StatusShow);
		}
	}
	
	/// <summary>
	/// Example: with only slots 0 and 2 active, the count becomes 2 and the array is [img0, "0",
	/// img2, "0", "0", "0"]. Self-team boss flags are always false, while enemy boss flags come
	/// from the current wave's data.
	/// </summary>
	void MateCount(bool is_self_team) {
		if (is_self_team == true) {
			CurrSelfMateCount = 0;
			CurrSelfMateArray = new string[TEAM_MEMBER_MAX];
			CurrSelfMateBossArray = new bool[TEAM_MEMBER_MAX];
			
			for (int i = 0; i < TEAM_MEMBER_MAX; i ++) {
				if (data.getSelfHeroList(i).getIsActive()) {
					CurrSelfMateCount ++;
					CurrSelfMateArray[i] = data.getSelfHeroList(i).getImage();
					CurrSelfMateBossArray[i] = false;
				} else {
					CurrSelfMateArray[i] = "0";
					CurrSelfMateBossArray[i] = false;
				}
			}
			
		} else {//false
			CurrEnemyMateCount = 0;
			CurrEnemyMateArray = new string[TEAM_MEMBER_MAX];
			CurrEnemyMateBossArray = new bool[TEAM_MEMBER_MAX];
			
			for (int i = 0; i < TEAM_MEMBER_MAX; i ++) {
				if (data.getBattleProcess(CurrentWave).getEnemyHeroLists(i).getIsActive()) {
					CurrEnemyMateCount ++;
					CurrEnemyMateArray[i] = data.getBattleProcess(CurrentWave).getEnemyHeroLists(i).getImage();
					CurrEnemyMateBossArray[i] = data.getBattleProcess(CurrentWave).getEnemyHeroLists(i).getIsBoss();
				} else {
					CurrEnemyMateArray[i] = "0";
					CurrEnemyMateBossArray[i] = false;
				}
			}
		}
	}
	
	/// <summary>
	/// The file path is "battle_bg/" plus the current wave's background name, loaded into the
	/// background panel's texture.
	/// </summary>
	public IEnumerator loadImgBg() {
		yield return StartCoroutine(LoadWWWUtility.loadImg("battle_bg/"+data.getBattleProcess(CurrentWave).getBgImage(), BgPanel.transform.Find("Texture").GetComponent<UITexture>()));
	}
	
	public void ClearScene() {
		ReleaseBackground();
	}
	
	public void EndScene() {
	}
	
	/// <summary>
	/// Destroys the loaded texture itself before dropping the reference, so the image memory is
	/// released and not just detached.
	/// </summary>
	void ReleaseBackground() {
		Destroy(BgPanel.transform.Find("Texture").GetComponent<UITexture>().mainTexture);
		BgPanel.transform.Find("Texture").GetComponent<UITexture>().mainTexture = null;
	}
	
	/// <summary>
	/// Only the texture reference is cleared before the hero object is destroyed; the texture asset
	/// itself is not destroyed here.
	/// </summary>
	public void RemoveHero(GameObject obj) {
		obj.transform.Find("Texture").GetComponent<UITexture>().mainTexture = null;
		Destroy(obj);
	}
}
