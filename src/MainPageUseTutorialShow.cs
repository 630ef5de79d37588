/*
 * Runs a scripted tutorial overlay on the main page. init reads the tutorial text resource, picks
 * the section tagged with the script index, and splits it into per-sentence lists of six fields
 * each. Process then draws the sentence at curr_sentence_count, first running any hard-coded step
 * tied to that index, which may open other panels and set holding. Next and
 * BlockedAreaBtnClickNext advance the index. While holding is set, they pass the click to
 * hardCodeFunctionReponse, which decides when to release the hold. When the index passes the last
 * sentence the panel fades out, and FinishedScripts marks completion and fires the callback once.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainPageUseTutorialShow : MonoBehaviour
{
		public bool error = false;
		/// <summary>
		/// Assigned only in Start from the same GameObject; init and every panel step dereference
		/// it, so init must run after Start.
		/// </summary>
		private MainPageUseMainFlow gfc;
		private bool finished = false;

		/// <summary>
		/// The six tmp_ lists are parallel, one entry per sentence, filled in file order by
		/// TutorialSplitScriptContent and indexed by curr_sentence_count.
		/// </summary>
		private List<string> tmp_name;
		private List<string> tmp_script;
		private List<bool> tmp_focus;
		private List<int> tmp_panel_y;
		/// <summary>
		/// Each entry holds four underscore-separated numbers, x_y_scaleX_scaleY, which
		/// applyDataToPanel uses to place and size the background highlight.
		/// </summary>
		private List<string> tmp_mask_pos;
		private List<bool> tmp_need_finger;

		/// <summary>
		/// Entries of the tutN_extra section, read by fixed position in the hard-coded steps:
		/// script 1's steps use indices 0 to 4 and script 2's use index 0.
		/// </summary>
		private List<string> giftdata;
	
		private int script_index = 0;
		/// <summary>
		/// Zero-based index of the sentence on screen; reaching total_sentences means the script is
		/// done.
		/// </summary>
		public int curr_sentence_count = 0;
		public int total_sentences = 0;
		private System.Action callback;

		/// <summary>
		/// While true, clicks go to hardCodeFunctionReponse instead of advancing, and Process draws
		/// nothing.
		/// </summary>
		public bool holding;
		/// <summary>
		/// Copied from the current sentence's need-finger field; when true, Next ignores clicks, so
		/// only BlockedAreaBtnClickNext can advance.
		/// </summary>
		public bool needClick;

		void Start ()
		{
				gfc = base.gameObject.GetComponent<MainPageUseMainFlow> ();

				// Turns on the blocking layer and the background button; step 25 of script 1 hides
				// both and step 26 restores them.
				gfc.ScriptBlockPanel.SetActive (true);

				gfc.ScriptPanel.transform.Find ("BackPanel/BgTexture/Button").gameObject.SetActive (true);
				finished = false;
				holding = false;
				needClick = false;
		}

		public void init (int _script_index = 1, System.Action _callback = null)
		{
				base.StartCoroutine (LoadWWWUtility.loadImg ("char/00001", gfc.ScriptPanel.transform.Find ("ContentPanel/CharPanel/LeftCharTexture").GetComponent<UITexture> ()));

				error = false;
				finished = false;
				holding = false;

				// Selects which tutN section of the file is parsed and which branch of hard-coded
				// steps applies; only 1 and 2 have hard-coded steps.
				script_index = _script_index;

				tmp_name = new List<string> ();
				tmp_script = new List<string> ();
				tmp_panel_y = new List<int> ();
				tmp_mask_pos = new List<string> ();
				tmp_focus = new List<bool> ();
				tmp_need_finger = new List<bool> ();
				giftdata = new List<string> ();

				curr_sentence_count = 0;
				total_sentences = 0;
				
				callback = _callback;

				// Parsing may draw the first sentence at once, or, for an empty section, finish
				// and invoke the callback before init returns.
				LoadTutorialScript ();
		}

		private void Process ()
		{
				// An error or a held step freezes the tutorial here; holding is cleared by
				// hardCodeFunctionReponse or by outside code writing the public field.
				if (!error && !holding) {
						if (curr_sentence_count < total_sentences) {
								applyDataToPanel ();
						} else {
								turnOff ();
						}
				}
		}

		/// <summary>
		/// Runs side effects tied to a specific sentence index before that sentence is drawn; steps
		/// that set holding hand the next click to hardCodeFunctionReponse instead of advancing.
		/// </summary>
		private void hardCodeFunctionStart ()
		{
				if (script_index == 2) {
						switch (curr_sentence_count) {
						case 3:
								holding = true;

								gfc.ScriptPanel.SetActive (false);

								gfc.class_pum.clearPopUpMessageList ();

								// Each gift entry is split into at least five fields for a pop-up
								// record; the fourth is also parsed as the gold amount credited to
								// the player, so a non-numeric value throws here.
								string[] stringToEx1 = SplitUtility.SplitString (giftdata [0]);
								PopUpMessageRecord data1 = new PopUpMessageRecord (stringToEx1 [0], stringToEx1 [1], stringToEx1 [2], stringToEx1 [3], stringToEx1 [4]);
								gfc.class_pum.addPopUpMessageList (data1);
								DataMaster.PlayerData.addMoneyGold (int.Parse (stringToEx1 [3]));
								gfc.mpubds.updatePanel (true);
								gfc.mpupugms.init ();
								break;
						case 4:
								gfc.mpupugms.finish ();
								break;
						case 5:
								holding = true;

								gfc.mpupugms.finish ();

								// No response case handles 5, so holding stays set and clicks no
								// longer advance this script from here.
								base.StartCoroutine (gfc.ienum_action.WaitToFirstDraw ("firstdraw", "1"));
								break;
						}
				} else if (script_index == 1) {
						switch (curr_sentence_count) {
						case 6:
								holding = true;
								gfc.mpuas.finish ();
								gfc.ScriptPanel.SetActive (false);
								gfc.class_pum.clearPopUpMessageList ();

								// Queues the first three gift entries as separate pop-ups; the
								// response for 6 closes them one click at a time until the list is
								// empty.
								string[] stringToEx1 = SplitUtility.SplitString (giftdata [0]);
								PopUpMessageRecord data1 = new PopUpMessageRecord (stringToEx1 [0], stringToEx1 [1], stringToEx1 [2], stringToEx1 [3], stringToEx1 [4]);
								gfc.class_pum.addPopUpMessageList (data1);
								stringToEx1 = SplitUtility.SplitString (giftdata [1]);
								data1 = new PopUpMessageRecord (stringToEx1 [0], stringToEx1 [1], stringToEx1 [2], stringToEx1 [3], stringToEx1 [4]);
								gfc.class_pum.addPopUpMessageList (data1);
								stringToEx1 = SplitUtility.SplitString (giftdata [2]);
								data1 = new PopUpMessageRecord (stringToEx1 [0], stringToEx1 [1], stringToEx1 [2], stringToEx1 [3], stringToEx1 [4]);
								gfc.class_pum.addPopUpMessageList (data1);
								gfc.mpupugms.init ();
								break;
						case 7:
						case 8:
						case 9:
						case 31:
						case 32:
						case 34:
								gfc.mpupugms.finish ();
								break;
						case 11:
								holding = true;
								gfc.ScriptPanel.SetActive (false);
								// Fades the cover in and hides the script panel; the response for
								// 11 fades it out and shows the panel again.
								gfc.phm.fadePanel (gfc.phm.FadeCoverPanel, "in");
								break;
						case 16:
								// Steps 16 and 17 open the team view and a pet detail; their
								// responses clear holding and advance in the same call, so the
								// releasing click also shows the next sentence.
								holding = true;
								gfc.mpuba.BaseTeamBtnClick ();
								break;
						case 17:
								holding = true;
								// Uses the first child of the team grid, so the grid must have at
								// least one pet in it.
								gfc.mpuba.PetDetailBtn (gfc.TeamPanel.transform.Find ("MiddleCharPanel/Scroll View/Grid").GetChild (0).gameObject);
								break;
						case 23:
								gfc.mpuba.PetDetailCloseBtn ();
								break;
						// Turns off the character panel, the plan-close collider, the blocking
						// layer and the background button while the plan team panel is open; step
						// 26 restores each of these.
						case 25:
								gfc.ScriptPanel.transform.Find ("ContentPanel/CharPanel").GetComponent<UIPanel> ().enabled = false;
								gfc.mpuba.PlanTeamBtn ();
								gfc.PlanTeamPanel.transform.Find ("PlanCloseBtn").GetComponent<BoxCollider> ().enabled = false;
								gfc.ScriptBlockPanel.SetActive (false);
								gfc.ScriptPanel.transform.Find ("BackPanel/BgTexture/Button").gameObject.SetActive (false);
								break;
						case 26:
								gfc.ScriptBlockPanel.SetActive (true);
								gfc.PlanTeamPanel.transform.Find ("PlanCloseBtn").GetComponent<BoxCollider> ().enabled = true;
								gfc.mpuba.PlanTeamCloseBtn ();
								gfc.ScriptPanel.transform.Find ("ContentPanel/CharPanel").GetComponent<UIPanel> ().enabled = true;
								gfc.ScriptPanel.transform.Find ("BackPanel/BgTexture/Button").gameObject.SetActive (true);
								break;
						case 27:
								gfc.ScriptBlockPanel.SetActive (true);
								gfc.ScriptPanel.transform.Find ("BackPanel/BgTexture/Button").gameObject.SetActive (true);
								gfc.mpuba.BaseIndexBtnClick ();
								break;
						case 30:
								gfc.class_gb.clearGiftBoxList ();
								string[] stringToEx3 = SplitUtility.SplitString (giftdata [3]);
								// Builds a single gift box entry from giftdata[3], placing its
								// first three fields into the record next to fixed placeholder
								// values.
								gfc.class_gb.addGiftBoxList (0, new GiftBoxRecord ("tutorial_dummy", "tutorial_dummy", stringToEx3 [1], "1", "0000-00-00 00:00:00", "0", stringToEx3 [2], stringToEx3 [0]));
								gfc.mpugbs.updatePanel (2);
								break;
						case 33:
								holding = true;
								gfc.mpupugms.finish ();
								gfc.mpuba.BaseIndexBtnClick ();
								gfc.ScriptPanel.SetActive (false);
								gfc.class_pum.clearPopUpMessageList ();

								string[] stringToEx5 = SplitUtility.SplitString (giftdata [4]);
								PopUpMessageRecord data5 = new PopUpMessageRecord (stringToEx5 [0], stringToEx5 [1], stringToEx5 [2], stringToEx5 [3], stringToEx5 [4]);
								gfc.class_pum.addPopUpMessageList (data5);
								gfc.mpupugms.init ();
								break;
						case 35:
								gfc.mpupugms.finish ();
								gfc.mpuba.BaseTeamBtnClick ();
								break;
						case 38:
								gfc.mpuba.PetUpgradeBtn ();
								gfc.ScriptPanel.transform.Find ("ContentPanel/CharPanel").GetComponent<UIPanel> ().enabled = false;
								break;
						case 39:
								gfc.mpuba.PetDataUpgradeBtn (gfc.UpgradePanel.transform.Find ("Scroll View/FeedBoard").GetChild (0).gameObject);
								break;
						case 41:
								gfc.mpuba.BaseIndexBtnClick ();
								gfc.ScriptPanel.transform.Find ("ContentPanel/CharPanel").GetComponent<UIPanel> ().enabled = true;
								break;
						case 42:
								// The last hard-coded step of script 1 leaves the main page for
								// the battle page with the tutor2 tag.
								gfc.phm.showPanel (false, false, true, false, string.Empty);
								gfc.mpumissionds.goToBattlePage("tutor2");
								break;

						}
				}
		}

		/// <summary>
		/// Handles a click while holding is set, keyed by the same script index and sentence index
		/// as hardCodeFunctionStart; indices without a case leave holding set.
		/// </summary>
		private void hardCodeFunctionReponse ()
		{
				if (script_index == 2) {
						switch (curr_sentence_count) {
						case 3:
								// A non-empty pop-up list means gifts remain, so only the current
								// pop-up is closed; once the list is empty, the script panel
								// returns and the next click advances.
								if (gfc.class_pum.getPopUpMessageListLength () > 0) {
										gfc.mpupugms.finish ();
								} else {
										gfc.mpupugms.finish ();
										gfc.ScriptPanel.SetActive (true);
										holding = false;
								}
								break;
						}
				} else if (script_index == 1) {
						switch (curr_sentence_count) {
						case 33:
						case 6:
								if (gfc.class_pum.getPopUpMessageListLength () > 0) {
										gfc.mpupugms.finish ();
								} else {
										gfc.mpupugms.finish ();
										gfc.ScriptPanel.SetActive (true);
										holding = false;
								}
								break;
						case 11:
								gfc.phm.fadePanel (gfc.phm.FadeCoverPanel, "out");
								gfc.ScriptPanel.SetActive (true);
								holding = false;
								break;
						case 16:
								holding = false;
								curr_sentence_count++;
								Process ();
								break;
						case 17:
								holding = false;
								curr_sentence_count++;
								Process ();
								break;
						case 30:
								holding = false;
								break;
						case 35:
								holding = false;
								break;
						}
				}
		}

		private void applyDataToPanel ()
		{
				// Runs first, so panel changes for this index happen before the text and mask are
				// drawn; even if it sets holding, this sentence is still drawn.
				hardCodeFunctionStart ();

				// %you% becomes the player's name; in the body text it is wrapped in NGUI colour
				// markup so it shows in yellow.
				gfc.ScriptPanel.transform.Find ("ContentPanel/NameLabel").GetComponent<UILabel> ().text = tmp_name [curr_sentence_count].Replace ("%you%", DataMaster.PlayerData.getName (false));
				gfc.ScriptPanel.transform.Find ("ContentPanel/ContentLabel").GetComponent<UILabel> ().text = tmp_script [curr_sentence_count].Replace ("%you%", "[ffff00]" + DataMaster.PlayerData.getName (false) + "[-]");
				
				Vector2 oldPos = gfc.ScriptPanel.transform.Find ("ContentPanel").localPosition;
				gfc.ScriptPanel.transform.Find ("ContentPanel").localPosition = new Vector2 (oldPos.x, tmp_panel_y [curr_sentence_count]);

				changeCharFocus (tmp_focus [curr_sentence_count]);

				if (!tmp_need_finger [curr_sentence_count]) {
						needClick = false;			
				} else {
						needClick = true;
				}

				// Example: "120_-40_1.5_2" moves BgTexture to (120, -40) and scales it 1.5 by 2.
				// The scales are parsed with the invariant culture, so a dot decimal works under
				// any locale. Fewer than four parts throws.
				string[] mask_index = SplitUtility.SplitString (tmp_mask_pos [curr_sentence_count], "_");
				int block_target_x = int.Parse (mask_index [0]);
				int block_target_y = int.Parse (mask_index [1]);
				float block_target_scale_x = float.Parse (mask_index [2], System.Globalization.CultureInfo.InvariantCulture);
				float block_target_scale_y = float.Parse (mask_index [3], System.Globalization.CultureInfo.InvariantCulture);
		
				gfc.ScriptPanel.transform.Find ("BackPanel/BgTexture").localPosition = new Vector2 (block_target_x, block_target_y);
				gfc.ScriptPanel.transform.Find ("BackPanel/BgTexture").localScale = new Vector3 (block_target_scale_x, block_target_scale_y, 1);
		}

		private void LoadTutorialScript ()
		{
				string filename = "tutorial";

				// A null result leaves total_sentences at 0 with no error flag and nothing shown,
				// and the callback is never called.
				string originalContent = LoadWWWUtility.loadIntenalDoc ("txt/" + filename,true);
				if (originalContent != null) {
						// CRLF line breaks are removed before parsing, so the tag and field
						// splitting work on one continuous string.
						TutorialSplitScriptContent (originalContent.Trim ().Replace ("\r\n", string.Empty));
				}
		}

		/// <summary>
		/// Fields per sentence: name, text, focus flag, panel y, need-finger flag, mask string.
		/// </summary>
		private int CONTENT_SIZE = 6;

		private void TutorialSplitScriptContent (string content)
		{
				// A missing section and a field count that is not a multiple of six both set
				// error, which stops Process from drawing anything.
				if (SplitUtility.isTagExist (content, "tut" + script_index)) {
						if (SplitUtility.isTagExist (content, "tut" + script_index + "_extra")) {
								string[] content_list_data = SplitUtility.GetStringListFrom (content, "tut" + script_index + "_extra", "|");
								for (int i = 0; i < content_list_data.Length; i++) {
										giftdata.Add (content_list_data [i]);
								}
						}

						string[] content_list = SplitUtility.GetStringListFrom (content, "tut" + script_index);

						// Example: 18 fields give 3 sentences; 17 or 19 fail this check.
						if ((content_list.Length % CONTENT_SIZE) != 0) {
								Debug.Log ("Error on retrieving tutorial script.");
								gfc.phm.showPanel (true, false, false, false, "Error on retrieving tutorial script.");
								error = true;
						} else {
								total_sentences = content_list.Length / CONTENT_SIZE;

								if (total_sentences > 0) {
										for (int i = 0; i < content_list.Length;) {
												tmp_name.Add (content_list [i]);
												tmp_script.Add (content_list [i + 1]);
												tmp_focus.Add (StringUtility.StringToBool (content_list [i + 2]));
												tmp_panel_y.Add (int.Parse (content_list [i + 3]));
												tmp_need_finger.Add (StringUtility.StringToBool (content_list [i + 4]));
												tmp_mask_pos.Add (content_list [i + 5]);
												i += CONTENT_SIZE;
										}

										turnOn ();
								} else {
										// A section that exists but is empty finishes at once
										// without showing the panel.
										FinishedScripts ();
								}
						}
				} else {
						Debug.Log ("Error on retrieving tutorial script.");
						gfc.phm.showPanel (true, false, false, false, "Error on retrieving tutorial script.");
						error = true;
				}
		}
		
		private void turnOn ()
		{
				// Process runs before the panel is activated, so the first sentence is laid out
				// and any step for index 0 has run before the fade-in starts; a hide done by that
				// step is undone by the SetActive below.
				Process ();
				gfc.ScriptPanel.SetActive (true);

				gfc.ScriptPanel.GetComponent<TweenAlpha> ().PlayForward ();
		}

		private void turnOff ()
		{
				gfc.ScriptPanel.GetComponent<TweenAlpha> ().PlayReverse ();
				// The fade-out is only started; FinishedScripts runs at once without waiting for
				// it to end.
				FinishedScripts ();
		}

		void Update ()
		{
		}

		/// <summary>
		/// Ignored on sentences that require pressing the highlighted area.
		/// </summary>
		public void Next ()
		{
				if (!needClick) {
						if (holding) {
								hardCodeFunctionReponse ();
						} else {
								curr_sentence_count++;
								Process ();
						}		
				}
		}

		/// <summary>
		/// Same as Next but without the needClick check, so it also advances need-finger sentences.
		/// </summary>
		public void BlockedAreaBtnClickNext ()
		{
				if (holding) {
						hardCodeFunctionReponse ();
				} else {
						curr_sentence_count++;
						Process ();
				}
		}

		/// <summary>
		/// With focus, the portrait tweens play forward and its depth rises to 1; without focus,
		/// they play in reverse and the depth drops to 0.
		/// </summary>
		private void changeCharFocus (bool focus)
		{
				Transform t_leftchar = gfc.ScriptPanel.transform.Find ("ContentPanel/CharPanel/LeftCharTexture");

				if (focus) {
						t_leftchar.GetComponent<TweenColor> ().PlayForward ();
						t_leftchar.GetComponent<TweenScale> ().PlayForward ();
						t_leftchar.GetComponent<TweenPosition> ().PlayForward ();
						t_leftchar.GetComponent<UITexture> ().depth = 1;
				} else {
						t_leftchar.GetComponent<TweenColor> ().PlayReverse ();
						t_leftchar.GetComponent<TweenScale> ().PlayReverse ();
						t_leftchar.GetComponent<TweenPosition> ().PlayReverse ();
						t_leftchar.GetComponent<UITexture> ().depth = 0;
				}
		}

		public bool getFinished ()
		{
				return finished;
		}

		/// <summary>
		/// The callback is cleared after one call, so a repeat call only sets finished again and
		/// hides the block panel.
		/// </summary>
		public void FinishedScripts ()
		{
				finished = true;

				if (callback != null) {
						callback ();
						callback = null;
				}

				gfc.ScriptBlockPanel.SetActive (false);
		}
}
