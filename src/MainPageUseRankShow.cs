/*
 * Shows one of three leaderboards from gfc.class_rank, chosen by category: 0 battle power, 1
 * money, 2 challenge. updateData asks ienum_action.WaitToGetRankList for a category's data.
 * updatePanel stores the category and rebuilds: it queues old rows for removal, caches every
 * ranking's name and open flag, and sets the bottom labels and category tags. The row count and
 * seed prefab for that category then go to phm.RecordGenerator, with applyDataToRecord as the
 * per-row callback. Challenge rows use their own seed and layout, and playerBattle starts a "vs"
 * request against a challenge entry.
 */
using UnityEngine;
using System.Collections;

public class MainPageUseRankShow : MonoBehaviour {

	//連結主物件
	public MainPageUseMainFlow gfc;
	//內容物件
	public GameObject recordSeed;
	/// <summary>
	/// Row prefab used only for category 2; categories 0 and 1 share recordSeed.
	/// </summary>
	public GameObject recordChallengeSeed;
	//停靠的面板
	public GameObject targetPanel;
	//一般排行榜排列內部間距
	public int recordSeedHeight = 180;
	//pvp排行榜要預先生成出的紀錄數
	public int fadeAvailableQuan = 5;
	//初始元件位置
	public Vector2 ScrollViewOriginalPos;
	//面板上的排行榜分類及點擊分類所生成出來的排行榜
	public int category;
	//排行榜分類總數
	private int cur_rank_quan = 3;
	//是否重新定位排行榜排列
	private bool needReposition;
	//排行榜目前的屬性字
	private string[] rank_name_str;
	//排行榜屬性能否使用客端
	private bool[] rank_open;

	
	/// <summary>
	/// rank_name_str and rank_open are sized by cur_rank_quan, 3, one slot per category;
	/// customRankPreLoad fills slots 0 to 2.
	/// </summary>
	void Start() {
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.RankPanel;
		ScrollViewOriginalPos = targetPanel.transform.Find("Scroll View").localPosition;
		category = 0;
		needReposition = true;
		rank_name_str = new string[cur_rank_quan];
		rank_open = new bool[cur_rank_quan];
	}

	/// <summary>
	/// Keeps the scroll position for the next rebuild that has rows; that rebuild sets
	/// needReposition back to true.
	/// </summary>
	public void setScrollViewStayPos() {
		needReposition = false;
	}
	
	//從主要更新面板進來前，做資料更新
	public void updateData(int _pass_requseted_category = 0) {
		// Only starts the request for the given category; it does not touch the panel.
		StartCoroutine(gfc.ienum_action.WaitToGetRankList(_pass_requseted_category));
	}
	
	//資料更新後，更新面板內容
	public void updatePanel(int _category = 0) {
		// Every later step branches on this value: the bottom labels, the tags, the row count, the
		// seed and each row's contents.
		category = _category;
		
		updatePanelProcess();
	}
	
	private void updatePanelProcess() {
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		StartCoroutine(delRecord());
		// Names must be cached before customTagEnableHandler passes them to TagHandle.
		customRankPreLoad();
		applyDataToPanel();
		customTagEnableHandler();
		int record_quan											= 0;
		GameObject seedToUse									= null;
		switch(category) {
			case 0: record_quan = gfc.class_rank.getBattlePowerRankingLength(); 					seedToUse = recordSeed; break;
			case 1: record_quan = gfc.class_rank.getMoneyRankingLength(); 							seedToUse = recordSeed; break;
			case 2: record_quan = gfc.class_rank.getChallengeRankingLength(); 						seedToUse = recordChallengeSeed; break;
		}
		// Same generator call as the PvP panel apart from the chosen seed and count.
		// needReposition is read by that call, then set back to true below.
		if(record_quan > 0) {
			//(參數1：用來顯示的物件；參數2：用來裝入用來顯示的物件的父物件; 參數3:Scroll View物件的初始位置; 參數4：當前所有record物件要填入的資料數; 參數5：把每筆資料要填入的內容做為方法傳給本功能使用; 參數6：是否要顯示產生過程; 參數7：指出在開始時要設done_genrated為幾筆資料產生; 參數8：指出剛開始產生record時，是要以哪個邊作為排序基準;參數9:每一個record要間隔的距離 ; 參數10：控制本次執行是否要重新定位排列（預設是要） ; 參數11：指出pivot為何，預設1（右上）; 參數12：延遲秒數，等前次排行榜排列完成才進行
			StartCoroutine(gfc.phm.RecordGenerator(seedToUse, targetPanel, ScrollViewOriginalPos, record_quan, applyDataToRecord, true, fadeAvailableQuan, "right", recordSeedHeight, true, needReposition, 1, 200));
			emptyRecordAlert(false);

			needReposition = true;
			updateFinish();
		} else {
			emptyRecordAlert(true);
			
			// updateFinish clears the overlay first, so the no-record message shown next remains.
			updateFinish();
			
			//沒有次數或時間，顯示等待訊息
			gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("rank_retrieve_no_record"));
		}
	}
	
	/// <summary>
	/// Ends the rebuild by resetting the overlay and moving to page 13, with no fade cover or
	/// loading label change.
	/// </summary>
	private void updateFinish() {
		gfc.phm.showPanel(false, false, false, false, string.Empty);
		gfc.phm.gotoPage(13, true);
	}

	private void customRankPreLoad() {
		rank_open[0]															= gfc.class_rank.getBattlePowerRankingInfo().getHasOpenBool();
		rank_open[1]															= gfc.class_rank.getMoneyRankingInfo().getHasOpenBool();
		rank_open[2]															= gfc.class_rank.getChallengeRankingInfo().getHasOpenBool();
		
		rank_name_str[0]														= gfc.class_rank.getBattlePowerRankingInfo().getRankName();
		rank_name_str[1]														= gfc.class_rank.getMoneyRankingInfo().getRankName();
		rank_name_str[2]														= gfc.class_rank.getChallengeRankingInfo().getRankName();
	}
	
	private void applyDataToPanel() {
		string rankName															= string.Empty;
		string curRank															= string.Empty;
		string lastUpdateTime													= string.Empty;
		RankInfo curClass														= null;
		switch(category) {
			case 0: curClass													= gfc.class_rank.getBattlePowerRankingInfo(); 						break;
			case 1: curClass													= gfc.class_rank.getMoneyRankingInfo(); 							break;
			case 2: curClass													= gfc.class_rank.getChallengeRankingInfo();							break;
		}
		rankName																= curClass.getRankName();
		// A rank of "0" means the player is outside the ranking and is replaced by localized text;
		// "12" is shown as is.
		curRank																	= curClass.getCurRank(false).Equals("0") ? LanguageSetting.getString("rank_show_player_cur_rank_is_outside_ranking") : curClass.getCurRank(false);
		lastUpdateTime															= curClass.getUpdateTime();

		targetPanel.transform.Find("BottomSprite/QuanLabel").GetComponent<UILabel>().text					= curRank;
		// The title is a localized prefix, the ranking's own name and a localized suffix.
		targetPanel.transform.Find("BottomSprite/TitleLabel").GetComponent<UILabel>().text					= LanguageSetting.getString("rank_show_player_cur_rank_begin") + rankName + LanguageSetting.getString("rank_show_player_cur_rank_end");
		targetPanel.transform.Find("BottomSprite/UpdateLabel").GetComponent<UILabel>().text					= lastUpdateTime;
	}
	
	/// <summary>
	/// count is the zero-based row index from RecordGenerator, so it equals the rank minus one.
	/// Rows 0, 1 and 2 get gold, silver and copper backgrounds and number gradients, and every
	/// later row gets the normal style. Row 0 is labelled "1".
	/// </summary>
	public void applyDataToRecord(int count, GameObject tmp) {
		UISprite rankColor = tmp.transform.Find("Background").GetComponent<UISprite>();
		UILabel rankNum = tmp.transform.Find("RankNumLabel").GetComponent<UILabel>();

		switch(count) {
			case 0: rankColor.spriteName = "record_gold_bg"; 	rankNum.gradientTop = new Color32(255,255,0,255); rankNum.gradientBottom = new Color32(255,121,0,255); break;
			case 1: rankColor.spriteName = "record_silver_bg"; 	rankNum.gradientTop = new Color32(255,255,255,255); rankNum.gradientBottom = new Color32(178,178,178,255); break;
			case 2: rankColor.spriteName = "record_copper_bg";	rankNum.gradientTop = new Color32(255,112,45,255); rankNum.gradientBottom = new Color32(255,175,80,255); break;
			default: rankColor.spriteName = "record_normal_bg"; rankNum.gradientTop = new Color32(146,255,126,255); rankNum.gradientBottom = new Color32(0,242,0,255); break;
		}
		rankNum.text																						= (count+1).ToString();
		
		// Each category reads its own list at the same index. Battle power rows show
		// getBattlePower with power_icon, money rows show getUsedGold with icon_jinbi, and
		// challenge rows show both battle power and score.
		switch(category) {
			case 0:
			StartCoroutine(applyDataToRecordInsideCategoryNormal(tmp, 
			gfc.class_rank.getBattlePowerRanking(count).getUserName(),
			gfc.class_rank.getBattlePowerRanking(count).getShowId(),
			gfc.class_rank.getBattlePowerRanking(count).getIcon(),
			gfc.class_rank.getBattlePowerRanking(count).getUserExp(),
			gfc.class_rank.getBattlePowerRanking(count).getBattlePower(),
			"power_icon"
			)
			);
			break;

			case 1:
			StartCoroutine(applyDataToRecordInsideCategoryNormal(tmp, 
			gfc.class_rank.getMoneyRanking(count).getUserName(),
			gfc.class_rank.getMoneyRanking(count).getShowId(),
			gfc.class_rank.getMoneyRanking(count).getIcon(),
			gfc.class_rank.getMoneyRanking(count).getUserExp(),
			gfc.class_rank.getMoneyRanking(count).getUsedGold(),
			"icon_jinbi"
			)
			);
			break;

			case 2:
			StartCoroutine(applyDataToRecordInsideCategoryChallenge(tmp,
			gfc.class_rank.getChallengeRanking(count).getUserName(),
			gfc.class_rank.getChallengeRanking(count).getShowId(),
			gfc.class_rank.getChallengeRanking(count).getIcon(),
			gfc.class_rank.getChallengeRanking(count).getUserExp(),
			gfc.class_rank.getChallengeRanking(count).getBattlePower(),
			gfc.class_rank.getChallengeRanking(count).getScore()			
			)
			);
			break;
		}

	}

	/// <summary>
	/// Fills the text fields first, then waits on the icon download, so the coroutine ends only
	/// after the image is loaded. special is comma-formatted, and the show id is passed through
	/// addHypenEvery3Digit.
	/// </summary>
	private IEnumerator applyDataToRecordInsideCategoryNormal(GameObject tmp, string name, string showid, string icon, string exp, string special, string spriteName) {
		tmp.transform.Find("DisplayNameLabel").GetComponent<UILabel>().text									= name;
		tmp.transform.Find("DisplayShowIdLabel").GetComponent<UILabel>().text 								= StringUtility.addHypenEvery3Digit(showid, true);
		tmp.transform.Find("TypeIconSprite").GetComponent<UISprite>().spriteName							= spriteName;
		tmp.transform.Find("DisplayDesc").GetComponent<UILabel>().text 										= StringUtility.addCommaToString(special); 

		yield return StartCoroutine(LoadWWWUtility.loadImg("icon_hero/" + icon, tmp.transform.Find("PlayerIcon").GetComponent<UITexture>()));

	}
	
	private IEnumerator applyDataToRecordInsideCategoryChallenge(GameObject tmp, string name, string showid, string icon, string exp, string special1, string special2) {
		tmp.transform.Find("DisplayNameLabel").GetComponent<UILabel>().text									= name;
		tmp.transform.Find("DisplayShowIdLabel").GetComponent<UILabel>().text 								= StringUtility.addHypenEvery3Digit(showid, true);
		// The score caption follows NGUI's red colour tag; the two numbers go to separate labels
		// under SpriteUp and SpriteDown.
		tmp.transform.Find("DisplayDesc0").GetComponent<UILabel>().text 									= LanguageSetting.getString("rank_challenge_desc1_battle_power") + "\n"
			+ "[ff0000]" + LanguageSetting.getString("rank_challenge_desc2_score");
		tmp.transform.Find("SpriteUp/DisplayDesc1").GetComponent<UILabel>().text 							= StringUtility.addCommaToString(special1); 
		tmp.transform.Find("SpriteDown/DisplayDesc2").GetComponent<UILabel>().text 							= StringUtility.addCommaToString(special2); 
		yield return StartCoroutine(LoadWWWUtility.loadImg("icon_hero/" + icon, tmp.transform.Find("PlayerIcon").GetComponent<UITexture>()));
	}
	
	private void customTagEnableHandler() {
		gfc.phm.TagHandle(targetPanel, rank_name_str, category);
	}
	
    #region - & Mono Style & -
	/// <summary>
	/// Clears rows on every call, with no page check. Each PlayerIcon texture is destroyed before
	/// its row, and because Destroy is deferred the childCount loop visits every child.
	/// </summary>
	public IEnumerator delRecord() {
		Transform target																	= targetPanel.transform.Find("Scroll View/Grid");

		for (int child=0; child<target.childCount; ++child) {
			//因為是快取加入貼圖到元件上，所以要先刪除資料再刪元件
			Destroy(target.GetChild(child).Find("PlayerIcon").GetComponent<UITexture>().mainTexture);
			target.GetChild(child).Find("PlayerIcon").GetComponent<UITexture>().mainTexture				= null;
			Destroy(target.GetChild(child).gameObject);
		}

		yield return null;
	}
    #endregion
	
	private void emptyRecordAlert(bool enable) {
		targetPanel.transform.Find("EmptyAlertLabel").GetComponent<UILabel>().text							= enable ? LanguageSetting.getString("rank_retrieve_no_record") : string.Empty;
		// Alpha 0 hides the scroll bar while the empty message shows.
		targetPanel.transform.Find("Scroll View").GetComponent<UIScrollView>().verticalScrollBar.alpha		= enable ? 0 : 1;
	}
	
	public void playerBattle(int count) {
		// Always reads the challenge list, whatever category is shown.
		StartCoroutine(gfc.ienum_action.WaitToGetBattleInfo("vs", gfc.class_rank.getChallengeRanking(count).getShowId(), "-1"));
	}
}
