/*
 * Drives the detail popup for one stage picked on the mission map. init resets the popup and plays
 * its opening tweens, fades in the middle layer and blocks input, then custom fills it from the
 * Stage at split_data[4]. While custom builds each difficulty block it records per-difficulty
 * allow flags, which checkingChallengePass and checkingRaidOncePass read later. Those two methods
 * use processCheckingPass's result code to start a battle, start a skip, offer stamina or show a
 * message. finish closes the popup only after unlock_btn has set canControl, then turns the map
 * particles back on and destroys the drop icons.
 */
using UnityEngine;
using System.Collections;

public class MainPageUseMissionDetailShow : MonoBehaviour {
	
	private MainPageUseMainFlow gfc;
	public GameObject targetPanel;
	
	public GameObject ItemTextureSeed;
	public GameObject ItemDisplayPanel;
	
	public bool canControl;
	
	private Vector3 panelOriginalPos;
	
	/// <summary>
	/// One flag per difficulty index, sized by DIFF_TYPE_QUAN and reallocated in each init. Each
	/// flag copies the enabled state given to its button, so a tap on a locked difficulty is
	/// rejected by the checking methods.
	/// </summary>
	private bool [] challengeBtnAllow;
	private bool [] raidOnceBtnAllow;
	/// <summary>
	/// Number of difficulties opened so far in the current build pass. While it is 0, a difficulty
	/// that has not been passed still opens as the first playable one.
	/// </summary>
	private int avaDiff;
	
	/// <summary>
	/// Stage shown in the popup. custom sets it, and the label refresh and the pass checks read it.
	/// </summary>
	Stage tmps;
	
	public string requested_category;
	public string requested_grid;
	public string requested_map_num_name;
	
	// Use this for initialization
	void Start () {
		// The flow component must sit on this same GameObject; targetPanel and every later call
		// depend on it.
		gfc = base.GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.MissionDetailPanel;
		
		// Cached once so each init can put the panel back where it began before the tweens replay.
		panelOriginalPos = targetPanel.transform.localPosition;
		
		// Placeholders until custom copies the selection from split_data.
		this.requested_category = "0";
		this.requested_grid = "0";
		
	}
	
	public void init(string [] split_data){
		// Stays false until unlock_btn is called, so finish ignores close requests until then.
		this.canControl = false;
		// Fresh arrays on each open, so flags from the previously shown stage cannot carry over;
		// custom writes into them and must run after this.
		this.challengeBtnAllow = new bool[gfc.mpumissionms.DIFF_TYPE_QUAN];
		this.raidOnceBtnAllow = new bool[gfc.mpumissionms.DIFF_TYPE_QUAN];
		
		this.targetPanel.transform.localPosition = this.panelOriginalPos;
		
		this.resetAnim();
		
		targetPanel.SetActive(true);
		gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "in");
		gfc.setBlockPanel(true);
		
		this.custom(split_data);
		
	}
	
	/// <summary>
	/// Rewrites only the passes-left and raid-ticket labels. It reads tmps, so it is valid only
	/// after custom has set the stage.
	/// </summary>
	public void updateSpecificLabel(){
		
		targetPanel.transform.Find("FadeUsePanel/UpperSprite/CanPassLabel")
		           .GetComponent<UILabel>().text = LanguageSetting.getString("main_page_mission_desc_detail_today_can_pass_count")+tmps.getCanPassLeft();
		
		targetPanel.transform.Find("FadeUsePanel/UpperSprite/RaidTicketSprite/Label")
		           .GetComponent<UILabel>().text = LanguageSetting.getString("main_page_mission_desc_raid_ticket_have_text")+gfc.class_map.getCurrRaidTicketQuan()+"";
		
	}
	
	private void custom(string [] split_data){
		
		targetPanel.transform.Find("FadeUsePanel/CancelButton/Label")
			       .GetComponent<UILabel>().text = LanguageSetting.getString("main_page_mission_desc_detail_back_btn");
		
		// split_data layout: index 1 is the map name, 2 the category, 3 the grid, and 4 the stage
		// index into the map's stage list. Index 0 is not read.
		this.requested_map_num_name = split_data[1];
		this.requested_category = split_data[2];
		this.requested_grid = split_data[3];
		
		tmps = gfc.class_map.getMapStage(int.Parse(split_data[4]));
		
		targetPanel.transform.Find("FadeUsePanel/TitleSprite/Label")
			       .GetComponent<UILabel>().text = tmps.getStageName();
		
		updateSpecificLabel();
		
		targetPanel.transform.Find("FadeUsePanel/UpperSprite/PreferLevelLabel")
			       .GetComponent<UILabel>().text = tmps.getPreferLevel();
		targetPanel.transform.Find("FadeUsePanel/UpperSprite/ExtraDetailLabel")
					.GetComponent<UILabel>().text = tmps.getExtraDesc();
	
		// Cleared before the loop because custom_handle_difficulty_choose_block increments it for
		// each difficulty it opens.
		this.avaDiff = 0;
		
		for(int i = 0; i < gfc.mpumissionms.DIFF_TYPE_QUAN; i++){
			string inputStarSpriteName = "star_off";
			custom_handle_difficulty_choose_block(i);
			
			// A star is lit only for a difficulty that exists and has been passed. For example,
			// with easy and normal passed and hard not, Star1 and Star2 are on and Star3 is off.
			if(tmps.getHasDiffListBool(i) && tmps.getDiffList(i).getHasPassed()){
				inputStarSpriteName = "star_on";
			}else{
				inputStarSpriteName = "star_off";
			}
			
			targetPanel.transform.Find("FadeUsePanel/UpperSprite/StarPanel/Star"+(i+1))
					   .GetComponent<UISprite>().spriteName = inputStarSpriteName;
			
		}
		
		// Map pointer particles stay off while the popup is open; finish turns them back on.
		custom_control_particle_system(false);
		custom_item_texture_panel(tmps);
		
	}
	
	/// <summary>
	/// Unlock rules: a passed difficulty opens challenge, and also raid if the stage allows it. The
	/// first unpassed difficulty after a passed one, or any unpassed one while avaDiff is 0, opens
	/// challenge only and is labelled new. Anything else is dimmed. Trace with all three present
	/// and only easy passed: 0 opens with raid (avaDiff 1), 1 opens as new (avaDiff 2), 2 is
	/// locked.
	/// </summary>
	private void custom_handle_difficulty_choose_block(int counter){
		Transform eachPanel = targetPanel.transform.
			Find("FadeUsePanel/Scroll View/Grid/DiffChoosePanel_"+counter);
		
		eachPanel.transform.Find("DiffFrameBg/Label1")
				 .GetComponent<UILabel>().text = LanguageSetting.getString("main_page_mission_desc_detail_ap_req");
		eachPanel.transform.Find("DiffFrameBg/Label2")
		         .GetComponent<UILabel>().text = LanguageSetting.getString("main_page_mission_desc_detail_bp_req");
		targetPanel.transform.Find("FadeUsePanel/UpperSprite/StarPanel")
			       .gameObject.SetActive(true);
		
		UIButton raidOnceBtn = eachPanel.transform.Find("Raid_once_btn")
				 .GetComponent<UIButton>();
		UIButton challengeBtn = eachPanel.transform.Find("Challenge_btn")
				 .GetComponent<UIButton>();
		if(tmps.getHasDiffListBool(counter)){
			
			raidOnceBtn.gameObject.SetActive(true);
			challengeBtn.gameObject.SetActive(true);
			
			eachPanel.transform.Find("DiffFrameBg/Label1_ans")
				     .GetComponent<UILabel>().text = tmps.getDiffList(counter).getReqAp()+"";
			eachPanel.transform.Find("DiffFrameBg/Label2_ans")
		         	 .GetComponent<UILabel>().text = tmps.getDiffList(counter).getReqBp()+"";
			
			// With buttons shown, Label3 sits at y -55; the missing-difficulty branch moves it
			// back to 0.
			eachPanel.transform.Find("DiffFrameBg/Label3").transform.localPosition 
				= new Vector2(eachPanel.transform.Find("DiffFrameBg/Label3").transform.localPosition.x, -55f);
			// The [ff0000]…[-] wrapper is NGUI colour markup, so the no-raid notice shows in red.
			if(!tmps.getDiffList(counter).getCanRaid()){
				eachPanel.transform.Find("DiffFrameBg/Label3")
				     .GetComponent<UILabel>().text = "[ff0000]"+LanguageSetting.getString("main_page_mission_desc_difficulty_no_raid")+"[-]";
			}else{
				eachPanel.transform.Find("DiffFrameBg/Label3")
				     .GetComponent<UILabel>().text = string.Empty;
			}
			
			if(tmps.getDiffList(counter).getHasPassed()){
				challengeBtn.isEnabled = true;
				this.challengeBtnAllow[counter] = true;
				if(tmps.getDiffList(counter).getCanRaid()){
					raidOnceBtn.isEnabled = true;
					this.raidOnceBtnAllow[counter] = true;
				}else{
					raidOnceBtn.isEnabled = false;
					this.raidOnceBtnAllow[counter] = false;
				}
				
				avaDiff++;
				
				custom_dim_difficulty_choose_block(eachPanel, false);
			}else{
				// For counter 0 there is no earlier difficulty, so the else branch always opens
				// it.
				if((counter-1) >= 0){
					if(tmps.getHasDiffListBool(counter-1) 
						&& tmps.getDiffList(counter-1).getHasPassed()){
						challengeBtn.isEnabled = true;
						this.challengeBtnAllow[counter] = true;
						custom_dim_difficulty_choose_block(eachPanel, false);
						eachPanel.transform.Find("DiffFrameBg/Label3")
				     			 .GetComponent<UILabel>().text = "[00ff00]"+LanguageSetting.getString("main_page_mission_desc_difficulty_is_new")+"[-]";
						avaDiff++;
					}else if(avaDiff == 0){
						challengeBtn.isEnabled = true;
						this.challengeBtnAllow[counter] = true;
						custom_dim_difficulty_choose_block(eachPanel, false);
						eachPanel.transform.Find("DiffFrameBg/Label3")
				     			 .GetComponent<UILabel>().text = "[00ff00]"+LanguageSetting.getString("main_page_mission_desc_difficulty_is_new")+"[-]";
						avaDiff++;
					}else{
						challengeBtn.isEnabled = false;
						this.challengeBtnAllow[counter] = false;
						custom_dim_difficulty_choose_block(eachPanel, true);
					}
				}else{
					challengeBtn.isEnabled = true;
					this.challengeBtnAllow[counter] = true;
					custom_dim_difficulty_choose_block(eachPanel, false);
					eachPanel.transform.Find("DiffFrameBg/Label3")
				     	     .GetComponent<UILabel>().text = "[00ff00]"+LanguageSetting.getString("main_page_mission_desc_difficulty_is_new")+"[-]";
					avaDiff++;
				}
				
				// Raid is never enabled for an unpassed difficulty; its allow flag keeps the false
				// value it was given in init.
				raidOnceBtn.isEnabled = false;
			}
		}else{
			
			eachPanel.transform.Find("DiffFrameBg/Label3").transform.localPosition 
				= new Vector2(eachPanel.transform.Find("DiffFrameBg/Label3").transform.localPosition.x, 0f);
			
			raidOnceBtn.gameObject.SetActive(false);
			challengeBtn.gameObject.SetActive(false);
			
			eachPanel.transform.Find("DiffFrameBg/Label1_ans").GetComponent<UILabel>().text = 
					"-";
			eachPanel.transform.Find("DiffFrameBg/Label2_ans").GetComponent<UILabel>().text = 
					"-";
			
			custom_dim_difficulty_choose_block(eachPanel, true);
			
			raidOnceBtn.isEnabled = false;
			
			this.raidOnceBtnAllow[counter] = false;
			
			challengeBtn.isEnabled = false;
			this.challengeBtnAllow[counter] = false;
			
			eachPanel.transform.Find("DiffFrameBg/Label3")
				     .GetComponent<UILabel>().text = "[00ff00]"+LanguageSetting.getString("main_page_mission_desc_difficulty_no_this_diff")+"[-]";
			targetPanel.transform.Find("FadeUsePanel/UpperSprite/StarPanel")
			       .gameObject.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Clones ItemTextureSeed under ItemDisplayPanel once per expected drop and loads each picture
	/// in a coroutine, so the name label appears before the image. The grid and the parent
	/// UIScrollView are then re-laid out; the icons remain until delRecord removes them.
	/// </summary>
	private void custom_item_texture_panel(Stage s){
		
		for(int i = 0; i < s.getExpectedDropItemLength(); i++){
			GameObject t = NGUITools.AddChild(this.ItemDisplayPanel, this.ItemTextureSeed);
			
			StartCoroutine(LoadWWWUtility.loadImg(
				s.getExpectedDropItem(i).getPicName(), 
				t.GetComponent<UITexture>()));
			
			t.transform.Find("Label").GetComponent<UILabel>().text 
				= s.getExpectedDropItem(i).getItemName();
			
			t.SetActive(true);
		}
		this.ItemDisplayPanel.GetComponent<UIGrid>().Reposition();
		this.ItemDisplayPanel.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		
	}
	
	private void custom_dim_difficulty_choose_block(Transform tmp, bool needDim){
		// Dimmed blocks are tinted grey (70,70,70). Label1 and Label2 change effectColor, while
		// the answer labels and frame change their main color.
		Color32 dimColor = new Color32(70, 70, 70, 255);
		Color32 normalColor = Color.white;
		Color32 affectColor = (needDim)?dimColor:normalColor;
		
		tmp.transform.Find("DiffFrameBg")
			.GetComponent<UISprite>().color = affectColor;
		tmp.transform.Find("DiffFrameBg/Label1")
			.GetComponent<UILabel>().effectColor = affectColor;
		tmp.transform.Find("DiffFrameBg/Label2")
			.GetComponent<UILabel>().effectColor = affectColor;
		
		tmp.transform.Find("DiffFrameBg/Label1_ans")
			.GetComponent<UILabel>().color = affectColor;
		tmp.transform.Find("DiffFrameBg/Label2_ans")
			.GetComponent<UILabel>().color = affectColor;
		
	}
	
	/// <summary>
	/// Pointer children without a "Particle System" child are skipped; the map page destroys that
	/// child on stages with any star.
	/// </summary>
	public void custom_control_particle_system(bool turn){
		
		Transform tran = this.gfc.MissionMapPanel.transform.Find("MapPointerPanel");
		for(int i = 0; i < tran.childCount; i++){
			if(tran.GetChild(i).transform.Find("Particle System") != null){
				tran.GetChild(i).transform.Find("Particle System").gameObject.SetActive(turn);
			}
		}
		
	}
	
	/// <summary>
	/// Rewinds each tween before playing so every open animates from its start state, not from
	/// where the last close left it.
	/// </summary>
	private void resetAnim(){
		targetPanel.GetComponent<TweenPosition>().ResetToBeginning();
		targetPanel.GetComponent<TweenPosition>().PlayForward();
		targetPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		targetPanel.GetComponent<TweenAlpha>().PlayForward();
		
		targetPanel.transform.Find("FadeUsePanel").GetComponent<TweenAlpha>().ResetToBeginning();
		targetPanel.transform.Find("FadeUsePanel").GetComponent<TweenAlpha>().PlayForward();
		
	}
	
	public void unlock_btn(){
		this.canControl = true;
	}
	
	public void finish(){
		
		// Both the unlock flag and phm.checkNoSituation must pass. Clearing canControl first makes
		// a repeated call a no-op until the next unlock.
		if(this.canControl && this.gfc.phm.checkNoSituation()){
			this.canControl = false;
			
			this.gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "out");
			targetPanel.SetActive(false);
			this.gfc.setBlockPanel(false);
			custom_control_particle_system(true);
			
			StartCoroutine(delRecord());
		}
		
	}
	
	/*help function*/
	
	public IEnumerator delRecord(){
		// Each loaded texture is destroyed before its GameObject. Unity defers Destroy to the end
		// of the frame, so childCount does not shrink during the loop.
		Transform target = this.ItemDisplayPanel.transform;
		for(int child = 0;child<target.childCount;child++){
			Destroy(target.GetChild(child).GetComponent<UITexture>().mainTexture);
			target.GetChild(child).GetComponent<UITexture>().mainTexture = null;
			Destroy(target.GetChild(child).gameObject);
		}
		yield return null;
	}
	
	/// <summary>
	/// Checks run in order: allow flag, then raid tickets above 0, then processCheckingPass. Code 0
	/// starts one skip, 2 or 3 offer stamina, 1 reports no passes left, and anything else reports
	/// an error.
	/// </summary>
	public void checkingRaidOncePass(int counter){
		if(this.raidOnceBtnAllow[counter]){
			//then, check the raid ticket
			if(int.Parse(gfc.class_map.getCurrRaidTicketQuan()) > 0){
				int tmpCount = this.processCheckingPass(counter);
				if(tmpCount == 0){
					
					this.gfc.phm.showPanel(false, false, true, false, string.Empty);
					Debug.Log("counter: "+counter);
					string diff = string.Empty;
					// Counters 0–2 map to EASY, NORMAL and HARD; any other counter leaves diff
					// empty.
					switch(counter){
						case 0:
							diff = "EASY";
							break;
						case 1:
							diff = "NORMAL";
							break;
						case 2:
							diff = "HARD";
							break;
						default:
							break;
					}
					this.skipBattle(this.tmps.getDiffList(counter).getStageId(), diff, counter, 1);
					
					
				}else if(tmpCount == 2 || tmpCount == 3){
					this.askingPlayerBuyStamina();
				}else if(tmpCount == 1){
					this.gfc.phm.showPanel(false, true, false, false, 
						LanguageSetting.getString("main_page_mission_desc_no_pass_limit_left"));
				}else{
					this.gfc.phm.showPanel(false, true, false, false, 
						LanguageSetting.getString("main_page_mission_desc_request_error"));
				}
				
			}else{
				this.gfc.phm.showPanel(false, true, false, false, 
					LanguageSetting.getString("main_page_mission_desc_no_raid_ticket"));
			}
			
		}else{
			this.gfc.phm.showPanel(false, true, false, false, 
					LanguageSetting.getString("main_page_mission_desc_request_error"));
		}
	}
	
	/// <summary>
	/// Same flow as the raid check, without the ticket step; it starts a "story" battle request. A
	/// disallowed counter does nothing here and shows no message.
	/// </summary>
	public void checkingChallengePass(int counter){
		
		if(this.challengeBtnAllow[counter]){
			
			int tmpCount = this.processCheckingPass(counter);
			if(tmpCount == 0){
				this.gfc.phm.showPanel(false, false, true, false, string.Empty);
				string diff = string.Empty;
				switch(counter){
					case 0:
						diff = "EASY";
						break;
					case 1:
						diff = "NORMAL";
						break;
					case 2:
						diff = "HARD";
						break;
					default:
						break;
				}
				StartCoroutine(
					this.gfc.ienum_action.WaitToGetBattleInfo("story", this.tmps.getDiffList(counter).getStageId(), diff)
					);
				
			}else if(tmpCount == 2 || tmpCount == 3){
				this.askingPlayerBuyStamina();
			}else if(tmpCount == 1){
				this.gfc.phm.showPanel(false, true, false, false, 
					LanguageSetting.getString("main_page_mission_desc_no_pass_limit_left"));
			}else{
				this.gfc.phm.showPanel(false, true, false, false, 
					LanguageSetting.getString("main_page_mission_desc_request_error"));
			}
			
		}
	}
	
	private void askingPlayerBuyStamina(){
		// The pending action key is stored before the confirm panel appears, so the confirm
		// response can be tied to the stamina purchase.
		this.gfc.phm.setWhichConfirmActionIsWaiting("asking_need_to_buy_stamina");
		this.gfc.phm.showPanel(false, false, false, true, 
											LanguageSetting.getString("main_page_mission_desc_difficulty_asking_buy_stamina"));
	}

	/// <summary>
	/// Checks in order: difficulty exists, SP at least ReqAp, BP at least ReqBp, passes left above
	/// 0. The first failure decides the code, so SP 10 against ReqAp 12 returns 3 whatever the BP.
	/// </summary>
	private int processCheckingPass(int counter){
		if(tmps.getHasDiffListBool(counter)){
			if(int.Parse(DataMaster.PlayerData.getSp(false)) >= tmps.getDiffList(counter).getReqAp()){
				if(int.Parse(DataMaster.PlayerData.getBp(false)) >= tmps.getDiffList(counter).getReqBp()){
					if(int.Parse(tmps.getCanPassLeft()) > 0){
						return 0; //pass 可以通關
					}else{
						return 1; //rest of 無剩餘
					}
				}else{
						return 2; //rest of BP不夠
				}
			}else{
				return 3; //rest of AP不夠
			}
		}else{
			return 4; //not have that diff
		}
	}
	
	/// <summary>
	/// Builds a semicolon-separated request: mode, 2, sound flag ("1" if volume &gt; 0), BGM flag,
	/// VIP type, then map name, category and grid for "story" or "0" for each otherwise. Example:
	/// "story;2;1;…;…;name;cat;grid".
	/// </summary>
	public void goToBattlePage(string mode){
		
		Master.sfm.setRequestLevel((int)SceneFlowManager.stageNum.s_battlePage, 
			mode+";"+
			2+";"+
			((NGUITools.soundVolume > 0)?"1":"0")+";"+
			StringUtility.BoolToString(SoundSetting.getBGMEnable())+";"+
			DataMaster.PlayerData.getVipType()+";"+
			((mode.Equals("story"))?this.requested_map_num_name:"0")+";"+
			((mode.Equals("story"))?this.requested_category:"0")+";"+
			((mode.Equals("story"))?this.requested_grid:"0"));
			gfc.phm.GoToNextScene();
	}
	
	public void skipBattle(string storyNum, string difficult, int diff_in_int, int skipCount){
		StartCoroutine(this.gfc.ienum_action.WaitToUseBattleSkip(storyNum, difficult, diff_in_int, skipCount));
	}
}
