/*
 * Shows the raid reward popup. init raises the mask, disables the OK button, clears old item rows
 * and parses the raiddata string into a BattleResult. It then restarts the pop-in tweens, opens
 * the panel and fills its labels and item rows. Closing is gated in stages: when the scale tween
 * ends, panelAnimFinished starts the exp bar. The bar's completion callback releaseForBtnClick
 * enables OK and sets canControl, and finish closes only while canControl is true and
 * phm.checkNoSituation passes. reduceEveryDayPassLimit separately updates a stage's pass count and
 * the raid ticket count.
 */
using UnityEngine;
using System.Collections;

public class MainPageUseRaidGotShow : MonoBehaviour {

	//連結主物件
	private MainPageUseMainFlow gfc;

	//內容物件
	public GameObject recordSeed;
	//停靠的面板
	public GameObject targetPanel;
	//是否可以操作，當按OK鈕前不能按OK鈕外的地方
	public bool canControl;
	//來自作業的字串
	public string raiddata;

	//主畫面用來轉換的
	private BattleResult raidRes;
	
	void Start() {
		gfc = GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.RaidGotPanel;
		// init parses raiddata, so it must be assigned after this reset and before init. Left
		// empty, parsing is skipped and the default BattleResult is shown.
		raiddata = string.Empty;
	}
	
	/// <summary>
	/// Depth 781 lifts the mask for this popup; finish restores it to 700 after the panel closes.
	/// </summary>
	public void init() {
		//獲得一瓶水面板將遮罩特別設定，因為獎勵的PopUp面板比第2層遮罩還上層
		gfc.BlockPanel.GetComponent<UIPanel>().depth = 781;
		gfc.setBlockPanel(true);
		//先把OK開頭的按鈕的isEnable關掉，否則有時頗會造成顯示後沒有時間反應就直接按掉下一步
		targetPanel.transform.Find("FadeUsePanel/OkButton").GetComponent<UIButton>().isEnabled = false;
		//刪除上一次的
		StartCoroutine(delRecord());
		
		//先鎖住點擊（指動畫跑完前不能按）
		canControl = false;
		//資料產生，用翻譯看有那些物件需要處理
		splitRaidData();
		//建立資料後才能動畫
		resetAnim();
		
		//打開面板
		targetPanel.SetActive(true);
		gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "in");
		
		//更新介面
		custom();
	}

	//--獨立方式--
	//把服務器回傳的資料整理成目前需要的格式
	private void splitRaidData() {
		//初始化
		raidRes = new BattleResult(true, "win", string.Empty);

		//解析
		if (!raiddata.Equals(string.Empty)) {
			//各物件的分析
			if (SplitUtility.isTagExist(raiddata, "xp")) {
				// Tag xp carries the original exp, then the gained exp. Tag m carries gold, silver
				// and copper, and tag de carries the stage name and the extra description.
				string[] str = SplitUtility.GetStringListFrom(raiddata, "xp");
				if (str.Length > 0) { raidRes.setWinCharOriginalExp(str[0]); raidRes.setWinCharGainExp(str[1]); }
			}

			if (SplitUtility.isTagExist(raiddata, "m")) {
				string[] str = SplitUtility.GetStringListFrom(raiddata, "m");
				if (str.Length > 0) { raidRes.setWinGainGold(str[0]); raidRes.setWinGainSilver(str[1]); raidRes.setWinGainCopper(str[2]); }
			}
			
			if (SplitUtility.isTagExist(raiddata, "de")) {
				string[] str = SplitUtility.GetStringListFrom(raiddata, "de");
				if (str.Length > 0) { raidRes.setWinStageName(str[0]); raidRes.setExtraDesc(str[1]); }
			}

			if (SplitUtility.isTagExist(raiddata, "it")) {
				string[] str = SplitUtility.GetStringListFrom(raiddata, "it");
				if (str.Length > 0) {
					for (int a=0; a<str.Length; a++) {
						// Each it entry is five underscore-separated fields: an int, two strings,
						// an int and a string, in BattleGetItem's argument order. int.Parse throws
						// if the first or fourth field is not a whole number.
						string[] specifiedItemIDListToAdd = SplitUtility.SplitString(str[a], "_");
						raidRes.addWinItemDropList(new BattleGetItem(int.Parse(specifiedItemIDListToAdd[0]), specifiedItemIDListToAdd[1], specifiedItemIDListToAdd[2], int.Parse(specifiedItemIDListToAdd[3]), specifiedItemIDListToAdd[4]));
					}
				}
			}
		}
	}
	
	//更新並設定面板顯示
	private void custom() {
		targetPanel.transform.Find("FadeUsePanel/TitleLabel").GetComponent<UILabel>().text 					= LanguageSetting.getString("main_page_raid_got_panel_title");
		targetPanel.transform.Find("FadeUsePanel/DescLabel").GetComponent<UILabel>().text					= LanguageSetting.getString("main_page_raid_got_panel_got_text") + ":";
		targetPanel.transform.Find("FadeUsePanel/OkButton/Label").GetComponent<UILabel>().text 				= LanguageSetting.getString("main_page_raid_got_panel_close_btn_text");
		targetPanel.transform.Find("FadeUsePanel/Label").GetComponent<UILabel>().text						= raidRes.getWinStageName();
		targetPanel.transform.Find("FadeUsePanel/DescExtraLabel").GetComponent<UILabel>().text				= raidRes.getExtraDesc();
		targetPanel.transform.Find("FadeUsePanel/DescLabel/Money1/Label").GetComponent<UILabel>().text		= StringUtility.addCommaToString(raidRes.getWinGainGold());
		targetPanel.transform.Find("FadeUsePanel/DescLabel/Money2/Label").GetComponent<UILabel>().text		= StringUtility.addCommaToString(raidRes.getWinGainSilver());
		// releaseForBtnClick is handed to the exp bar as its completion callback, and it is the
		// only path that re-enables the OK button.
		targetPanel.transform.Find("FadeUsePanel/Progress Bar").GetComponent<ExpGlowEffect>().
		init(raidRes.getWinCharOriginalExp(), raidRes.getWinCharGainExp(), null, releaseForBtnClick, true);

		//道具獎勵處裡
		for(int i=0; i<raidRes.getWinItemDropListLength(); i++) {
			// Each reward becomes a child of the Grid, built from recordSeed. After the loop,
			// Reposition lays out the new rows and ResetPosition scrolls back to the start.
			GameObject tmp												= NGUITools.AddChild(targetPanel.transform.Find("FadeUsePanel/Scroll View/Grid").gameObject, recordSeed);
			tmp.transform.Find("Label").GetComponent<UILabel>().text									= raidRes.getWinItemDropList(i).getItemName();
			tmp.transform.Find("QuanLabel").GetComponent<UILabel>().text								= raidRes.getWinItemDropList(i).getGotQuan().ToString();
			StartCoroutine(LoadWWWUtility.loadImg("icon_item/" + raidRes.getWinItemDropList(i).getItemPicName(), tmp.GetComponent<UITexture>()));
			tmp.SetActive(true);
		}
		targetPanel.transform.Find("FadeUsePanel/Scroll View/Grid").GetComponent<UIGrid>().Reposition();
		targetPanel.transform.Find("FadeUsePanel/Scroll View").GetComponent<UIScrollView>().ResetPosition();
	}

	//關卡優先扣除機制
	public void reduceEveryDayPassLimit(string storyNum, int diff_in_int, int passTime) {
		//優先封印，所以會顯示已經通關過
		gfc.class_map.getMapStage(findOutWhichBattleStageIndex(storyNum, diff_in_int)).setCanPassLeft(passTime);
		//可掃蕩數量refresh
		gfc.class_map.reduceCurrRaidTicketQuan(passTime);
		// The stage's remaining pass count was set, not reduced, to passTime, while the ticket
		// count was reduced by passTime; the mission label is refreshed only after both.
		gfc.mpumissionds.updateSpecificLabel();
	}

	//哪個關卡
	private int findOutWhichBattleStageIndex(string storyNum, int diff_in_int) {
		// Returns the first stage whose entry at difficulty diff_in_int has stage id storyNum, or
		// -1 when none does.
		for (int i=0; i<gfc.class_map.getMapStageLength(); i++) {
			if (gfc.class_map.getMapStage(i).getDiffList(diff_in_int).getStageId().Equals(storyNum)) {
				return i;
			}
		}
		return -1;
	}

	//按完進度條動畫後
	private void releaseForBtnClick() {
		unlock_click();
		targetPanel.transform.Find("FadeUsePanel/OkButton").GetComponent<UIButton>().isEnabled = true;
	}
	
	//--POP動畫
	private void resetAnim() {
		targetPanel.GetComponent<TweenScale>().ResetToBeginning();
		targetPanel.GetComponent<TweenScale>().PlayForward();
		targetPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		targetPanel.GetComponent<TweenAlpha>().PlayForward();
		targetPanel.transform.Find("FadeUsePanel").GetComponent<TweenAlpha>().ResetToBeginning();
		targetPanel.transform.Find("FadeUsePanel").GetComponent<TweenAlpha>().PlayForward();
	}

	//動畫結束(scale)，因為一開始縮小，所以action要放這
	public void panelAnimFinished() {
		targetPanel.transform.Find("FadeUsePanel/Progress Bar").GetComponent<ExpGlowEffect>().startAnim();
	}
	
	//動畫跑完了才能按下關閉按紐
	public void unlock_click() {
		canControl = true;
	}
	
	//完成後做的事
	public void finish() {
		// Taps before the exp bar finishes, or while phm reports a situation, are ignored.
		// canControl is cleared at once so a second tap cannot repeat the close.
		if (canControl && gfc.phm.checkNoSituation()) {
			canControl = false;
			//遮罩先漸隱
			gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "out");
			//面板關閉
			targetPanel.SetActive(false);
			//解除遮罩鎖定狀態
			gfc.setBlockPanel(false);
			//處理層排序
			gfc.BlockPanel.GetComponent<UIPanel>().depth = 700;
			//重新掃描關卡
			gfc.mpubds.updatePanel(true);
			//沒有任何情況時才做刪除成就資料
			StartCoroutine(delRecord());
		}
	}
	
	//讓紀錄消失
	public IEnumerator delRecord() {
		// Reward rows carry their UITexture on the row itself, so each texture is destroyed before
		// its row. Destroy is deferred, so the childCount loop visits every row.
		Transform target = targetPanel.transform.Find("FadeUsePanel/Scroll View/Grid");
		for (int child=0; child<target.childCount; ++child) {
			//因為是快取加入貼圖到元件上，所以要先刪除資料再刪元件
			Destroy(target.GetChild(child).GetComponent<UITexture>().mainTexture);
			target.GetChild(child).GetComponent<UITexture>().mainTexture = null;
			Destroy(target.GetChild(child).gameObject);
		}
		yield return null;
	}

}
