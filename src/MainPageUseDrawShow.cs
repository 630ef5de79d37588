/*
 * Runs the draw screen: a list of draw pools for each category, and a detail page for a single
 * pool. updateData only starts a fetch coroutine, while updatePanel either rebuilds the list
 * through RecordGenerator, with applyDataToRecord loading each record's icon, or opens the detail
 * page directly. On the detail page one preview is spawned per expected item, and Update keeps the
 * star row and the name label in step with whichever preview is centered. The category and pool
 * fields are shared by the list, detail and summon-page paths, so they must be set before those
 * paths read them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPageUseDrawShow : MonoBehaviour
{
	public MainPageUseMainFlow gfc;
	public GameObject recordSeed;
	public GameObject targetPanel;

	public Vector2 ScrollViewOriginalPos;
	public int recordSeedHeight = 200;
	public int fadeAvailableQuan = 5;

	public int category;
	public int pool;

	/// <summary>
	/// Cleared by setScrollViewStayPos for a single rebuild; updatePanelProcess passes it to
	/// RecordGenerator and then sets it back to true.
	/// </summary>
	private bool needReposition;
	
	public GameObject PossibleDrawOutputTextureSeed;
	public GameObject PossibleDrawOutputTextureTargetPanel;
	public GameObject PossibleDrawOutputStarSeed;
	public GameObject PossibleDrawOutputStarTargetPanel;
	
	private UICenterOnChild PossibleDrawOutputDisplayGrid;

	private string HERO_PIC_PATH = "char/";
	private string EQ_PIC_PATH = "icon_equipment/";
	
	private void Start () {
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.DrawPanel;
		// Kept so every rebuild can hand RecordGenerator the scroll view's starting position.
		ScrollViewOriginalPos = (Vector2)targetPanel.transform.Find("Scroll View").localPosition;
		category = 0;
		needReposition = true;
	}
	
	public void setScrollViewStayPos() {
		needReposition = false;
	}
	
	/// <summary>
	/// Only starts the fetch; all four arguments are forwarded unchanged to WaitToGetPoolData.
	/// </summary>
	public void updateData(int _pass_requseted_category = 0, bool _pass_need_go_deep = false, int _pass_pool = 0, string _pass_prev_uuid = "") {
		StartCoroutine (gfc.ienum_action.WaitToGetPoolData (_pass_requseted_category , _pass_need_go_deep , _pass_pool , _pass_prev_uuid));
	} 
	
	/// <summary>
	/// Goes to the detail page only when going deep and the pool at _pass_pool in this category
	/// still has type id _pass_prev_uuid. For example, with category 1, pool 2 and a matching id,
	/// pool 2's details are shown; with a different id the list is rebuilt instead.
	/// </summary>
	public void updatePanel(int _category = 0, bool _need_go_deep = false, int _pass_pool = 0, string _pass_prev_uuid = "") {
		category = _category;
		if(!_need_go_deep) {
			updatePanelProcess();
		}
		else if(_need_go_deep && _pass_prev_uuid.Equals(gfc.class_dpl.getDrawPoolArray(category).getPool(_pass_pool).getTypeId())) {
			DrawDetailPanelDataDisplay(_pass_pool);
			gfc.phm.showPanel(false , false , false , false , string.Empty);
		}
		else {
			updatePanelProcess();
		}
	}

	/// <summary>
	/// Old records are cleared and the tags refreshed first. Records are generated only when the
	/// category has pools; an empty category shows the empty alert and the no-record message
	/// instead.
	/// </summary>
	private void updatePanelProcess() {
		gfc.phm.showPanel(false , false , true , false , string.Empty);
		StartCoroutine(delRecord());
		customTagEnableHandler();
		if(gfc.class_dpl.getDrawPoolArray(category).getPoolLength() > 0) {
			StartCoroutine(gfc.phm.RecordGenerator(recordSeed,
			                                       targetPanel,
			                                       ScrollViewOriginalPos,
			                                       gfc.class_dpl.getDrawPoolArray(category).getPoolLength(),
			                                       applyDataToRecord,
			                                       true,
			                                       fadeAvailableQuan,
			                                       "right",
			                                       recordSeedHeight,
			                                       true,
			                                       needReposition,
			                                       1,
			                                       200));
			emptyRecordAlert(false);
			// Restored after the call, so a stay-position request affects only this one rebuild.
			needReposition = true;
			updateFinish();
		}
		else {
			needReposition = true;
			emptyRecordAlert(true);
			updateFinish();
			gfc.phm.showPanel(false , true , false , false , LanguageSetting.getString("draw_retrieve_no_record"));
		}
	}
	private void updateFinish() {
		gfc.phm.showPanel(false, false, false, false, string.Empty);
		gfc.phm.gotoPage((int)GamePageEnum.indexElem.Draw, true);
	}

	/// <summary>
	/// Callback for RecordGenerator: count is the record's index into the current category's pool
	/// array and selects which pool icon to load.
	/// </summary>
	public void applyDataToRecord(int count, GameObject tmp) {
		StartCoroutine(LoadWWWUtility.loadImg("draw_icon/" + gfc.class_dpl.getDrawPoolArray(category).getPool(count).getPicPath(), tmp.transform.Find("Background").GetComponent<UITexture>()));
	}

	private void customTagEnableHandler() {
		gfc.phm.TagHandle(targetPanel
			, new string[]{LanguageSetting.getString("main_page_tag_draw_hero")
				, LanguageSetting.getString("main_page_tag_draw_eq")
				, LanguageSetting.getString("main_page_tag_draw_combine")}
			, category
		);
	}

	/// <summary>
	/// Unity defers Destroy to the end of the frame, so childCount stays fixed during the loop and
	/// every child is visited. Each texture is destroyed on its own, because destroying the record
	/// object does not free its loaded texture.
	/// </summary>
	public IEnumerator delRecord() {
		Transform target = targetPanel.transform.Find ("Scroll View/Grid");
		int child = 0;
		while (child < target.childCount) {
			Object.Destroy (target.GetChild (child).Find("Background").GetComponent<UITexture>().mainTexture);
			target.GetChild (child).Find("Background").GetComponent<UITexture>().mainTexture = null;
			Object.Destroy (target.GetChild (child).gameObject);
			child ++;
		}
		yield return null;
	}
	
	private void emptyRecordAlert(bool enable) {
		targetPanel.transform.Find("EmptyAlertLabel").GetComponent<UILabel>().text = enable ? LanguageSetting.getString("draw_retrieve_no_record") : string.Empty;
		// The vertical scroll bar is hidden while the list is empty and shown again when it has
		// records.
		targetPanel.transform.Find("Scroll View").GetComponent<UIScrollView>().verticalScrollBar.alpha = enable ? 0 : 1;
	}

	/// <summary>
	/// index is stored as pool so that Update and goToSummonPage later read the same pool.
	/// </summary>
	public void DrawDetailPanelDataDisplay(int index) {
		pool = index;
		DrawPoolRecord tmpData = gfc.class_dpl.getDrawPoolArray(category).getPool(index);

		///生成物件及貼圖
		StartCoroutine(DrawDetailPanel_LoopPossibleResult_Preview(tmpData));

		/// 抽獎名稱
		gfc.DrawDetailPanel.transform.Find("TopBgSprite/TitleLabel").GetComponent<UILabel>().text = tmpData.getName();

		/// 抽獎類型
		string descString = "[ff0000]【" + (category == 0 ? LanguageSetting.getString("draw_type1_name") + LanguageSetting.getString("draw_type_string") : (category == 1 ? LanguageSetting.getString("draw_type2_name") + LanguageSetting.getString("draw_type_string") : LanguageSetting.getString("draw_type3_name") + LanguageSetting.getString("draw_type_string"))) + "】[-]\n";
		descString += tmpData.getDesc();

		/// 活動結束時間
		if(!tmpData.getEndDate().Equals("0000-00-00 00:00:00")) {
			descString += "\n[00ff00]" + tmpData.getEndDate() + LanguageSetting.getString("draw_end_to_string") + "[-]";	
		}
		gfc.DrawDetailPanel.transform.Find("DescBgSprite/Label").GetComponent<UILabel>().text = descString;

		/// 花費(寶石 or 金幣) CostPanel/
		DrawDetailPanelCostDisplay(tmpData);
		
		gfc.phm.gotoPage((int)GamePageEnum.indexElem.DrawDetail, true);
		gfc.phm.launchFadeCoverPanel();
		gfc.MaskPanel.transform.Find("LoadingLabel").gameObject.SetActive(false);
	}
	
	/// 抽獎物品  DrawDetailPanel/MiddleCharPanel
	private IEnumerator DrawDetailPanel_LoopPossibleResult_Preview(DrawPoolRecord tmpData) {
		// Each preview is named after the seed, followed by its index padded to the digit count of
		// the list length (with 12 items the width is 2). Update parses this suffix back to find
		// the matching item.
		if(tmpData.getDrawExpectedItemListLength() > 0) {
			int count = 0;
			while(count < tmpData.getDrawExpectedItemListLength()) {
				GameObject tmp = NGUITools.AddChild(PossibleDrawOutputTextureTargetPanel, PossibleDrawOutputTextureSeed);
				tmp.name = PossibleDrawOutputTextureSeed.name + "_" + StringUtility.intPadZeroToString(count, tmpData.getDrawExpectedItemListLength().ToString().Length);
				// Pet previews load from the character folder at the texture's existing size;
				// equipment previews are resized to 160 by 160 first. Any other type gets no
				// image.
				if(tmpData.getDrawExpectedItemList(count).getObjType().Equals("pet")) {
					StartCoroutine(LoadWWWUtility.loadImg(HERO_PIC_PATH + tmpData.getDrawExpectedItemList(count).getPicName() , tmp.GetComponent<UITexture>()));
				}
				else if(tmpData.getDrawExpectedItemList(count).getObjType().Equals("equip")) {
					tmp.GetComponent<UITexture>().width = 160;
					tmp.GetComponent<UITexture>().height = 160;
					StartCoroutine(LoadWWWUtility.loadImg(EQ_PIC_PATH + tmpData.getDrawExpectedItemList(count).getPicName() , tmp.GetComponent<UITexture>()));
				}
				tmp.SetActive(true);
				count ++;
			}
		}
		// Grid layout, scrolling setup and the scroll reset all run one frame after the children
		// are added.
		yield return null;
		PossibleDrawOutputTextureTargetPanel.GetComponent<UIGrid>().Reposition();
		DrawDetailPanel_LoopPossibleResult_AddScrolling();
		PossibleDrawOutputTextureTargetPanel.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		/// 中央可視物件標示
		PossibleDrawOutputDisplayGrid = PossibleDrawOutputTextureTargetPanel.GetComponent<UICenterOnChild>();

		// Centering the first preview gives Update a centered object as soon as the page opens.
		if(PossibleDrawOutputTextureTargetPanel.transform.childCount > 0) {
			PossibleDrawOutputDisplayGrid.CenterOn(PossibleDrawOutputTextureTargetPanel.transform.GetChild(0));
		}
	}

	/// <summary>
	/// Any existing ScrollViewRecordScrolling on the scroll view is removed before a new one is
	/// added and bound to CharScrollView.
	/// </summary>
	private void DrawDetailPanel_LoopPossibleResult_AddScrolling() {
		if(PossibleDrawOutputTextureTargetPanel.transform.parent.gameObject.GetComponent<ScrollViewRecordScrolling>() != null) {
			Destroy(PossibleDrawOutputTextureTargetPanel.transform.parent.gameObject.GetComponent<ScrollViewRecordScrolling>());
		}
		PossibleDrawOutputTextureTargetPanel.transform.parent.gameObject.AddComponent<ScrollViewRecordScrolling>().Init(gfc.DrawDetailPanel.transform.Find("MiddleCharPanel/CharScrollView").gameObject);
	}

	/// <summary>
	/// The stars follow the same naming scheme as the previews and are laid out one frame after
	/// they are created.
	/// </summary>
	private IEnumerator DrawDetailPanel_LoopPossibleResult_StarRare(int star_count) {
		if(star_count > 0) {
			int count = 0;
			while(count < star_count) {
				GameObject tmp = NGUITools.AddChild(PossibleDrawOutputStarTargetPanel, PossibleDrawOutputStarSeed);
				tmp.name = PossibleDrawOutputStarSeed.name + "_" + StringUtility.intPadZeroToString(count, star_count.ToString().Length);
				tmp.SetActive(true);
				count ++;
			}
		}
		yield return null;
		PossibleDrawOutputStarTargetPanel.GetComponent<UIGrid>().Reposition();
	}

	/// 抽獎物品displaypanel偵測
	private void Update() {
		// Runs every frame but does nothing unless the detail page is showing and a preview is
		// centered.
		DrawDetailPanel_DisplayCurrPossibleResultData();
	}

	/// <summary>
	/// The centered preview's name suffix after the underscore is parsed as the item index in the
	/// current pool. Stars are rebuilt only when their count differs from that item's rarity, so a
	/// still view does not recreate them every frame.
	/// </summary>
	private void DrawDetailPanel_DisplayCurrPossibleResultData() {
		if(gfc.phm.checkIsTargetPage((int)GamePageEnum.indexElem.DrawDetail) && PossibleDrawOutputDisplayGrid != null && PossibleDrawOutputDisplayGrid.centeredObject != null) {
			/// update display panel
			// 獲取 grid中目前顯示的可能抽中物件並回傳dataObj
			DrawExpectedItem tmpData = gfc.class_dpl.getDrawPoolArray(category).getPool(pool).getDrawExpectedItemList(int.Parse(SplitUtility.SplitString(PossibleDrawOutputDisplayGrid.centeredObject.name , "_")[1]));
			
			/// 將星星數量依現顯示的物件作更改
			if(PossibleDrawOutputStarTargetPanel.transform.childCount != int.Parse(tmpData.getStarRare())) {
				StartCoroutine(DrawDetail_DisplayPreview_DelStar());
				StartCoroutine(DrawDetailPanel_LoopPossibleResult_StarRare(int.Parse(tmpData.getStarRare())));
			}

			/// 將中央物件名稱依現顯示的物件作更改
			gfc.DrawDetailPanel.transform.Find("MiddleCharPanel/Char_Name_BG/Char_Name").GetComponent<UILabel>().text = tmpData.getObjName();
		}
	}
	
	private void DrawDetailPanelCostDisplay(DrawPoolRecord tmpData) {
		// The ingot cost wins whenever it is above zero; otherwise the coin cost is shown with the
		// second sprite. For example, ingot 0 and coin 1500 give money_2 and labels built from
		// 1500, 7500 and 15000.
		string moneySprite = int.Parse(tmpData.getReqMoneyIngot()) > 0 ? "money_1" : "money_2";
		int costQuan = int.Parse(int.Parse(tmpData.getReqMoneyIngot()) > 0 ? tmpData.getReqMoneyIngot() : tmpData.getReqMoneyCoin());

		gfc.DrawDetailPanel.transform.Find("CostPanel/Cost1/Sprite").GetComponent<UISprite>().spriteName =
			gfc.DrawDetailPanel.transform.Find("CostPanel/Cost5/Sprite").GetComponent<UISprite>().spriteName =
				gfc.DrawDetailPanel.transform.Find("CostPanel/Cost10/Sprite").GetComponent<UISprite>().spriteName =
					moneySprite;
		
		gfc.DrawDetailPanel.transform.Find("CostPanel/Cost1/Label").GetComponent<UILabel>().text = StringUtility.addCommaToString(costQuan);
		gfc.DrawDetailPanel.transform.Find("CostPanel/Cost5/Label").GetComponent<UILabel>().text = StringUtility.addCommaToString(costQuan * 5);
		gfc.DrawDetailPanel.transform.Find("CostPanel/Cost10/Label").GetComponent<UILabel>().text = StringUtility.addCommaToString(costQuan * 10);
	}

	/// <summary>
	/// Clears the previews and their textures the same way delRecord does, then removes the
	/// scrolling helper from CharScrollView; the star row is left untouched.
	/// </summary>
	public IEnumerator DrawDetailPanelDel() {
		Transform target = PossibleDrawOutputTextureTargetPanel.transform;
		int child = 0;
		while (child < target.childCount) {
			Object.Destroy (target.GetChild (child).GetComponent<UITexture>().mainTexture);
			target.GetChild (child).GetComponent<UITexture>().mainTexture = null;
			Object.Destroy (target.GetChild (child).gameObject);
			child ++;
		}
		if(gfc.DrawDetailPanel.transform.Find("MiddleCharPanel/CharScrollView").GetComponent<ScrollViewRecordScrolling>() != null) {
			Destroy(gfc.DrawDetailPanel.transform.Find("MiddleCharPanel/CharScrollView").GetComponent<ScrollViewRecordScrolling>());
		}
		yield return null;
	}

	private IEnumerator DrawDetail_DisplayPreview_DelStar() {
		Transform target = PossibleDrawOutputStarTargetPanel.transform;
		int child = 0;
		while (child < target.childCount) {
			Object.Destroy (target.GetChild (child).gameObject);
			child ++;
		}
		yield return null;
	}

	/// <summary>
	/// The tutorial path requests only the draw button category. Otherwise the request also packs
	/// the detail page, category, pool and type id, separated by ';' and '_'; for example, category
	/// 1 and pool 3 give the Draw value, ';', the DrawDetail value, then _1_3_ and the type id.
	/// </summary>
	public void goToSummonPage(bool isTutor = false) {
		if(isTutor) {
			Master.sfm.setRequestLevel((int)GamePageEnum.indexElem.Summon, (int)SummonButtonCategoryEnum.Draw + string.Empty);
		}
		else {
			Master.sfm.setRequestLevel((int)GamePageEnum.indexElem.Summon, (int)SummonButtonCategoryEnum.Draw + ";" + (int)GamePageEnum.indexElem.DrawDetail + "_" + category + "_" + pool + "_" + gfc.class_dpl.getDrawPoolArray(category).getPool(pool).getTypeId());
		}
		gfc.phm.GoToNextScene();
	}
}
