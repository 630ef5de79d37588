/*
 * Builds the PvP leaderboard panel from gfc.class_pvp. updatePanelProcess queues the old rows for
 * removal and hands the record count and applyDataToRecord to gfc.phm.RecordGenerator as a
 * coroutine. It then fills the bottom labels, switches the empty-list alert and closes out the
 * loading state. needReposition works once per build: setScrollViewStayPos clears it for the next
 * build that has records, and that build sets it back to true right after passing it.
 * battleRequest turns a row index into a "vs" battle-info request.
 */
using UnityEngine;
using System.Collections;

public class MainPageUsePvpShow : MonoBehaviour {

	//連結主物件
	public MainPageUseMainFlow gfc;
	//內容物件
	public GameObject recordSeed;
	//停靠的面板
	public GameObject targetPanel;
	//一般排行榜排列內部間距
	public int recordSeedHeight = 150;
	//pvp排行榜要預先生成出的紀錄數
	public int fadeAvailableQuan = 5;
	//初始元件位置
	public Vector2 ScrollViewOriginalPos;
	//是否重新定位排行榜排列
	private bool needReposition;
	
	/// <summary>
	/// gfc is found by scene object name. The Scroll View's starting local position is cached so
	/// RecordGenerator lays out rows from the same origin on every rebuild.
	/// </summary>
	void Start() {
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.PvpPanel;
		ScrollViewOriginalPos = targetPanel.transform.Find("Scroll View").localPosition;
		needReposition = true;
	}
	
	//從主要更新面板進來前，做資料更新
	public void updateData() {
		updatePanel();
	}
	
	//資料更新後，更新面板內容
	public void updatePanel() {
		updatePanelProcess();
	}

	public void setScrollViewStayPos() {
		needReposition = false;
	}
	
	private void updatePanelProcess() {
		// Turns on only the third phm overlay flag while the list is rebuilt; updateFinish sets
		// all four flags back to false.
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		// delRecord is started, not waited on. Its loop runs before its first yield, so the old
		// rows are already queued for destruction when the new ones are generated.
		StartCoroutine(delRecord());
		if(gfc.class_pvp.getRecordLength() > 0) {
			//(參數1：用來顯示的物件；參數2：用來裝入用來顯示的物件的父物件; 參數3:Scroll View物件的初始位置; 參數4：當前所有record物件要填入的資料數; 參數5：把每筆資料要填入的內容做為方法傳給本功能使用; 參數6：是否要顯示產生過程; 參數7：指出在開始時要設done_genrated為幾筆資料產生; 參數8：指出剛開始產生record時，是要以哪個邊作為排序基準;參數9:每一個record要間隔的距離 ; 參數10：控制本次執行是否要重新定位排列（預設是要） ; 參數11：指出pivot為何，預設1（右上）; 參數12：延遲秒數，等前次排行榜排列完成才進行
            StartCoroutine(gfc.phm.RecordGenerator(recordSeed, targetPanel, ScrollViewOriginalPos, gfc.class_pvp.getRecordLength(), applyDataToRecord, true, fadeAvailableQuan, "right", recordSeedHeight, true, needReposition, 1, 200));
			
			//資料顯示
			applyDataToPanel();

			//當沒有資料時用空白欄位顯示提示句
			emptyRecordAlert(false);

			//屬性更新完改變以下為true，此參數為讓pan clamp能更有彈性
			needReposition = true;
			
			updateFinish();
		} else {
			applyDataToPanel();

			//當無紀錄時顯示提示訊息
			emptyRecordAlert(true);

			// updateFinish resets the overlay first, so the no-record message shown right after it
			// stays visible.
			updateFinish();
			
			//沒有次數或時間，顯示等待訊息
			gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_pvp_page_no_record"));
		}
	}
	
	private void updateFinish() {
		gfc.phm.showPanel(false, false, false, false, string.Empty);
		gfc.phm.gotoPage(29, true);
		gfc.phm.launchFadeCoverPanel();
		gfc.MaskPanel.transform.Find("LoadingLabel").gameObject.SetActive(false);
	}
	

	/// <summary>
	/// Callback for RecordGenerator, which passes the zero-based record index and the spawned row.
	/// The score line is wrapped in NGUI colour tags so it shows green, and the icon loads
	/// asynchronously into PlayerIcon.
	/// </summary>
	public void applyDataToRecord(int count, GameObject tmp) {
		//panel顯示資料，name
		tmp.transform.Find("DisplayTitleLabel").GetComponent<UILabel>().text				= gfc.class_pvp.getRecord(count).getUserName();
		tmp.transform.Find("DisplayDesc").GetComponent<UILabel>().text						= LanguageSetting.getString("rank_challenge_desc1_battle_power") + " " + StringUtility.addCommaToString(gfc.class_pvp.getRecord(count).getBattlePower()) + "\n" 
			+ "[00ff00]" + LanguageSetting.getString("rank_challenge_desc2_score") + " " + StringUtility.addCommaToString(gfc.class_pvp.getRecord(count).getScore()) + "[-]";
		//icon
		StartCoroutine(LoadWWWUtility.loadImg("icon_hero/" + gfc.class_pvp.getRecord(count).getIcon(), tmp.transform.Find("PlayerIcon").GetComponent<UITexture>()));
	}
	
	private void applyDataToPanel() {
		gfc.PvpPanel.transform.Find("SelectionTagSprite/TitleLabel").GetComponent<UILabel>().text 				= LanguageSetting.getString("main_page_pvp_page_title_text");
		gfc.PvpPanel.transform.Find("BottomSprite/RankLabel").GetComponent<UILabel>().text						= gfc.class_pvp.getCurRank();
		gfc.PvpPanel.transform.Find("BottomSprite/ScoreLabel").GetComponent<UILabel>().text						= gfc.class_pvp.getCurScore();
		gfc.PvpPanel.transform.Find("BottomSprite/YourRankLabel").GetComponent<UILabel>().text					= LanguageSetting.getString("main_page_pvp_page_your_rank_text") + ":";
		gfc.PvpPanel.transform.Find("BottomSprite/YourScoreLabel").GetComponent<UILabel>().text					= LanguageSetting.getString("main_page_pvp_page_your_score_text") + ":";
	}
	
	/// <summary>
	/// Clears nothing while phm.checkIsTargetPage(5) is true. Each icon texture is destroyed before
	/// its row, since destroying the row alone leaves a loaded texture alive. Destroy is deferred
	/// to the end of the frame, so indexing up to childCount still reaches every child.
	/// </summary>
	public IEnumerator delRecord() {
		//當前頁面不是在主控台
		if (!gfc.phm.checkIsTargetPage(5)) {
			Transform target = targetPanel.transform.Find("Scroll View/Grid");
			for (int child=0; child<target.childCount; ++child) {
				//因為是快取加入貼圖到元件上，所以要先刪除資料再刪元件
				Destroy(target.GetChild(child).Find("PlayerIcon").GetComponent<UITexture>().mainTexture);
				target.GetChild(child).Find("PlayerIcon").GetComponent<UITexture>().mainTexture = null;
				Destroy(target.GetChild(child).gameObject);
			}
		}
		yield return null;
	}

	private void emptyRecordAlert(bool enable) {
		targetPanel.transform.Find("EmptyAlertLabel").GetComponent<UILabel>().text		= enable ? LanguageSetting.getString("main_page_pvp_page_no_record") : string.Empty;
		targetPanel.transform.Find("Scroll View").GetComponent<UIScrollView>().verticalScrollBar.alpha = enable ? 0 : 1;
	}
	
	public void battleRequest(GameObject record, int record_num) {
		StartCoroutine(gfc.ienum_action.WaitToGetBattleInfo("vs", gfc.class_pvp.getRecord(record_num).getShowId(), "-1"));
	}

}
