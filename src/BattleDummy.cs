/*
 * Runs the scripted tutorial battles alongside a BattleMaster on the same object. Two static
 * strings hold the battle scripts. Start rewrites four phrases in tut_battle2 when
 * Master.IS_CN_VERSION is set, then caches the BattleMaster. TutorBattle1_hpHardCodeChange sets
 * fixed health-bar values for both sides. TutorBattle1_Tip restyles the mask panel's loading label
 * and raises a flag, after which Update picks a localized tip from the current action on every
 * frame. Start has to run before the other methods, since they all go through the cached gfc.
 */
using System;



using UnityEngine;
public class BattleDummy : MonoBehaviour {
	
	/// <summary>
	/// These scripts are public and static, so the rewrite in Start changes them for every reader.
	/// Running Start again leaves them as they are, because the replaced phrases no longer occur.
	/// </summary>
	public static string tut_battle2 = "[data][bi]tut_battle2;x;tut_battle2[/bi][sh]00224;00200;00208;-1;-1;-1[/sh][pf][w][bg]00006[/bg][mh]-1;0;-1;0;-1;0;-1;0;00201;1;-1;0[/mh][rs][r][pk][atk][lh]0;1;0;0;45[/lh][ae]default[/ae][ce]255;255;255[/ce][th][xx][xi]1;4;-68;0.915;732;0.00[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]0;0;1;0;45[/lh][ae]default[/ae][fe]fe_default[/fe][ce]255;255;255[/ce][th][xx][xi]1;4;-80;0.815;652;0.00[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]0;2;0;0;45[/lh][ae]default[/ae][ce]255;255;255[/ce][th][xx][xi]1;4;-90;0.703;562;0.00[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]1;4;0;0;45[/lh][ae]default[/ae][ce]255;255;255[/ce][th][xx][xi]0;1;-56;0.8;275;0.00[/xi][/xx]{#|~}[/th][/atk]{~|#}[/pk][/r]{|~#}[r][pk][atk][lh]0;1;0;0;45[/lh][ae]default[/ae][ce]255;255;255[/ce][th][xx][xi]1;4;-102;0.575;460;0.00[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]0;2;0;0;45[/lh][ae]default[/ae][ce]255;255;255[/ce][th][xx][xi]1;4;-90;0.463;370;0.00[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]0;0;1;0;45[/lh][ae]default[/ae][fe]fe_default[/fe][ce]255;255;255[/ce][th][xx][xi]1;4;-80;0.363;290;0.00[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]1;4;0;0;45[/lh][ae]default[/ae][ce]255;255;255[/ce][th][xx][xi]0;0;-28;0.9;275;0.00[/xi][/xx]{#|~}[/th][/atk]{~|#}[/pk][/r]{|~#}[r][pk][atk][lh]0;1;0;0;45[/lh][ae]default[/ae][ce]255;255;255[/ce][th][xx][xi]1;4;-68;0.278;222;0.00[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]0;0;1;0;45[/lh][ae]default[/ae][fe]fe_default[/fe][ce]255;255;255[/ce][th][xx][xi]1;4;-80;0.178;142;0.00[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]0;2;0;0;45[/lh][ae]default[/ae][ce]255;255;255[/ce][th][xx][xi]1;4;-90;0.065;52;0.00[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]1;4;0;0;45[/lh][ae]default[/ae][ce]255;255;255[/ce][th][xx][xi]0;2;-22;0.9;275;0.00[/xi][/xx]{#|~}[/th][/atk]{~|#}[/pk][/r]{|~#}[r][pk][atk][lh]0;1;0;0;45[/lh][ae]default[/ae][ce]255;255;255[/ce][th][xx][xi]1;4;-68;-0.020;-16;0.00[/xi][/xx]{#|~}[/th][/atk]{~|#}[/pk][/r]{|~#}[/rs][/w]{~#|}[/pf][cwin][de]\u3000[/de][/cwin][/data]";
	public static string tut_battle1 = "[data][bi]tut_battle1;x;tut_battle1[/bi][sh]00080;00005;00146;00085;00001;00053[/sh][pf][w][bg]00001[/bg][mh]00113;0;00024;0;00123;0;00077;0;00003;1;00139;0[/mh][rs][r][pk][atk][lh]1;0;0;0;45[/lh][ae]ae_sword_path_04[/ae][th][xx][xi]0;0;-105238;0.22;0;0[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]0;3;0;0;45[/lh][ae]ae_sword_path_05[/ae][th][xx][xi]1;5;-123854;0.1;0;0[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]1;1;0;0;45[/lh][ae]ae_thump_02[/ae][th][xx][xi]0;1;-74152;0.19;0;0[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]1;3;4;饮胜！饮胜！;35[/lh][ae]ae_bomb_dark_01[/ae][ce]255;255;255[/ce][th][xx][xi]0;0;-54894;0.12;0;0[/xi][/xx]{#|~}[xx][xi]0;1;-69654;0.09;0;0[/xi][/xx]{#|~}[xx][xi]0;2;-65165;0.13;0;0[/xi][/xx]{#|~}[xx][xi]0;3;-59948;0.16;0;0[/xi][/xx]{#|~}[xx][xi]0;4;-47425;0.46;0;0[/xi][/xx]{#|~}[xx][xi]0;5;-58189;0.25;0;0[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]1;2;4;全面启动;35[/lh][ae]classic[/ae][ce]255;255;255[/ce][th][xx][xi]1;0;0;0.23;0;0[/xi][xb]1;3;5[/xb][/xx]{#|~}[xx][xi]1;1;0;0.33;0;0[/xi][xb]1;3;5[/xb][/xx]{#|~}[xx][xi]1;2;0;0.23;0;0[/xi][xb]1;3;5[/xb][/xx]{#|~}[xx][xi]1;3;0;0.26;0;0[/xi][xb]1;3;5[/xb][/xx]{#|~}[xx][xi]1;4;0;0.46;0;0[/xi][xb]1;3;5[/xb][/xx]{#|~}[xx][xi]1;5;0;0.1;0;0[/xi][xb]1;3;5[/xb][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]0;0;0;过五关斩六将;35[/lh][ae]ae_sword_path_05[/ae][ce]255;255;255[/ce][th][xx][xi]1;0;-104894;0.1;0;0[/xi][/xx]{#|~}[xx][xi]1;1;-109654;0.1;0;0[/xi][/xx]{#|~}[xx][xi]1;2;-105165;0.1;0;0[/xi][/xx]{#|~}[xx][xi]1;3;-109948;0.1;0;0[/xi][/xx]{#|~}[xx][xi]1;4;-109745;0.2;0;0[/xi][/xx]{#|~}[xx][xi]1;5;-108189;0.1;0;0[/xi][/xx]{#|~}[/th][/atk]{~|#}[atk][lh]0;4;2;最后一击;35[/lh][ae]ae_bomb_smoke_02[/ae][ce]255;255;255[/ce][th][xx][xi]1;1;-224954;0;0;0[/xi][/xx]{#|~}[xx][xi]1;0;-241983;0;0;0[/xi][/xx]{#|~}[xx][xi]1;2;-264216;0;0;0[/xi][/xx]{#|~}[xx][xi]1;3;-259468;0;0;0[/xi][/xx]{#|~}[xx][xi]1;4;-203466;0;0;0[/xi][/xx]{#|~}[xx][xi]1;5;-232149;0;0;0[/xi][/xx]{#|~}[/th][/atk]{~|#}[/pk][/r]{|~#}[/rs][/w]{~#|}[/pf][cwin][de]\u3000[/de][/cwin][/data]";

	/// <summary>
	/// gfc is set in Start. Every other method dereferences it, so calling any of them before Start
	/// throws a NullReferenceException.
	/// </summary>
	BattleMaster gfc;
	
	void Start () {
		
				if(Master.IS_CN_VERSION)
				{
						tut_battle2 = tut_battle2.Replace("飲勝！飲勝！","饮胜！饮胜！");
						tut_battle2 = tut_battle2.Replace("全面啟動","全面启动");
						tut_battle2 = tut_battle2.Replace("過五關斬六將","过五关斩六将");
						tut_battle2 = tut_battle2.Replace("最後一擊","最后一击");
				}
		gfc = gameObject.GetComponent<BattleMaster>();
	}
	
	public void TutorBattle1_hpHardCodeChange()
	{
				// Both sides get six slots each, indices 0 to 5. The true and false calls differ
				// only in the values they set for slots 0, 4 and 5.
				gfc.health_bar_control.initChange(true, 0, 0.43f); 	
				gfc.health_bar_control.initChange(true, 1, 0.33f);
				gfc.health_bar_control.initChange(true, 2, 0.23f);
				gfc.health_bar_control.initChange(true, 3, 0.26f); 	
				gfc.health_bar_control.initChange(true, 4, 0.56f);
				gfc.health_bar_control.initChange(true, 5, 0.35f);
				
				gfc.health_bar_control.initChange(false, 0, 0.23f);
				gfc.health_bar_control.initChange(false, 1, 0.33f);
				gfc.health_bar_control.initChange(false, 2, 0.23f);
				gfc.health_bar_control.initChange(false, 3, 0.26f); 	
				gfc.health_bar_control.initChange(false, 4, 0.46f);
				gfc.health_bar_control.initChange(false, 5, 0.25f);
	}
	
		/// <summary>
		/// Nothing in this class clears this flag, so once it is set the tips keep updating for the
		/// rest of the battle.
		/// </summary>
		public bool TutorBattle1_Tip_Active;
		public void TutorBattle1_Tip()
		{	
				TutorBattle1_Tip_Active = true;
				// Find looks up the path under MaskPanel on each call. If a child is missing, Find
				// returns null and the GetComponent call on it throws.
				gfc.MaskPanel.transform.Find("LoadingLabel/Sprite").GetComponent<UISprite>().width = 800;
				gfc.MaskPanel.transform.Find("LoadingLabel/Sprite").GetComponent<UISprite>().height = 128;
				// The text is blanked here. The next Update fills it in, as long as
				// finished_round_attack is false.
				gfc.MaskPanel.transform.Find("LoadingLabel").GetComponent<UILabel>().text = "";
				gfc.MaskPanel.transform.Find("LoadingLabel").GetComponent<UILabel>().fontSize = 36;
		}
		
		private void TutorBattle1_Tip_Process()
		{
				if(TutorBattle1_Tip_Active){
						// While finished_round_attack is true, the label keeps whatever the last
						// update set.
						if(!gfc.finished_round_attack){
								// Actions map to tips: 0–1 give the first tip, 2 the second, 3–4
								// the third and 5–6 the fourth. Any other action, such as 7,
								// blanks and hides the label.
								switch(gfc.CurrentAction){
										case 0:
										case 1:
												TutorBattle1_Tip_Apply(LanguageSetting.getString("battle_tutor1_tips_1"),true);
												break;
										case 2:
												TutorBattle1_Tip_Apply(LanguageSetting.getString("battle_tutor1_tips_2"),true);
												break;
										case 3:
										case 4:
												TutorBattle1_Tip_Apply(LanguageSetting.getString("battle_tutor1_tips_3"),true);
												break;
										case 5:
										case 6:
												TutorBattle1_Tip_Apply(LanguageSetting.getString("battle_tutor1_tips_4"),true);
												break;										
										default:
												TutorBattle1_Tip_Apply("",false);
												break;
								}
						}
				}
		}
	
		/// <summary>
		/// With the default arguments this empties the label and hides it.
		/// </summary>
		public void TutorBattle1_Tip_Apply(string content = "",bool on = false){
				gfc.MaskPanel.transform.Find("LoadingLabel").GetComponent<UILabel>().text = content;
				gfc.MaskPanel.transform.Find("LoadingLabel").gameObject.SetActive(on);
		}
   
		void Update () {
				// Runs on every frame with no check of BattleMaster.Pause, unlike the movement
				// scripts.
				TutorBattle1_Tip_Process();
		}
	
}
