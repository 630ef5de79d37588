/*
 * Rebuilds an item list panel from the item chest of the chosen category and handles using an
 * item. updatePanel stores the category, deletes the old rows, sets the tabs, and then takes one
 * of two paths: it has gfc.phm generate one row per item, each filled by applyDataToRecord, or it
 * shows an empty alert. Both paths finish by clearing the gfc.phm panel state and calling
 * gotoPage(21). useBehavior checks the category 0 chest for a positive quantity before it picks a
 * message, a name change or a server use request. handleServerReturn reads the public returnShow
 * field to decide what follows a reply, then resets it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MainPageUseItemListShow : MonoBehaviour{
	public GameObject recordSeed;
	public MainPageUseMainFlow gfc;
	public GameObject targetPanel;
	public int recordSeedHeight = 180;
	public int fadeAvailableQuan = 5;
	/// <summary>
	/// Captured once in Start, so every rebuild passes the same unscrolled position to the row
	/// generator.
	/// </summary>
	public Vector2 ScrollViewOriginalPos; 
	public int category; 
	/// <summary>
	/// Cleared by setScrollViewStayPos and set true again after each non-empty rebuild.
	/// </summary>
	bool needReposition;
	/// <summary>
	/// returnShow sentinels: "nth" only clears the panel state, "img" shows the popup and refreshes
	/// everything, and any other string is shown as alert text.
	/// </summary>
	public string returnShowNth = "nth";
	public string returnShowImg = "img";
	public string returnShow;	

	/// <summary>
	/// Must run before updatePanel or updateData, because both dereference gfc.
	/// </summary>
	void Start(){
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.ItemPanel;
		ScrollViewOriginalPos = targetPanel.transform.Find("Scroll View").localPosition;
		category = 0;
		needReposition = true;
		returnShow = returnShowNth;
	}
	public void setScrollViewStayPos(){
		needReposition = false;
	}
	public void updateData(int _pass_requseted_category = 0){
		StartCoroutine(gfc.ienum_action.WaitToGetItemList(_pass_requseted_category));
	}
	public void updatePanel(int _category = 0){
		category = _category;
		updatePanelProcess();
	}
	/// <summary>
	/// The third showPanel flag is set first and cleared in updateFinish, so it spans the rebuild.
	/// </summary>
	void updatePanelProcess(){	
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		// delRecord runs synchronously up to its first yield, so every Destroy call is issued
		// before the new rows are generated.
		StartCoroutine(delRecord());
		customTagEnableHandler();
		// With zero items the generator is skipped and the no-record text appears both in the
		// label and through showPanel.
		if(gfc.class_item.getItemChest(category).getItemCategoryListLength() > 0){
			StartCoroutine(gfc.phm.RecordGenerator(recordSeed, targetPanel, ScrollViewOriginalPos, gfc.class_item.getItemChest(category).getItemCategoryListLength(), applyDataToRecord, true, fadeAvailableQuan, "right", recordSeedHeight, false, true, 1, 200));
			emptyRecordAlert(false);
			needReposition = true;
			updateFinish();
		}else{
			emptyRecordAlert(true);
			updateFinish();
			gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_item_panel_no_record"));
		}
	}
	void customTagEnableHandler(){
		gfc.phm.TagHandle (targetPanel, new string[2]{LanguageSetting.getString("main_page_item_panel_tag_consume_item"), 
			LanguageSetting.getString("main_page_item_panel_tag_resource_item")}, category);	
	}
	void emptyRecordAlert(bool enable){
		targetPanel.transform.Find ("EmptyAlertLabel").GetComponent<UILabel> ().text = enable ? LanguageSetting.getString ("main_page_item_panel_no_record") : string.Empty;
		// Hides the scrollbar while the list is empty and restores it otherwise.
		targetPanel.transform.Find ("Scroll View").GetComponent<UIScrollView> ().verticalScrollBar.alpha = enable ? 0 : 1;
	}
	void updateFinish(){
		gfc.phm.showPanel(false, false, false, false, string.Empty);
		gfc.phm.gotoPage(21, true);		
	}
	void displayQuanLabelSpecialSetting(GameObject tmp, Vector3 lp, int fontSize, NGUIText.Alignment alignment, int width, int height){
		tmp.transform.Find ("DisplayQuanLabel").transform.localPosition = lp;
		tmp.transform.Find ("DisplayQuanLabel").GetComponent<UILabel> ().fontSize = fontSize;
		tmp.transform.Find ("DisplayQuanLabel").GetComponent<UILabel> ().alignment = alignment;
		tmp.transform.Find ("DisplayQuanLabel").GetComponent<UILabel> ().width = width;
		tmp.transform.Find ("DisplayQuanLabel").GetComponent<UILabel> ().height = height;
	}
	/// <summary>
	/// Row callback: count indexes the current category's list. In category 0, type "18" to "22"
	/// gets a 163x163 texture and any other type, such as "5", gets 111x111. Category 1 uses
	/// 174x174 and hides the use button.
	/// </summary>
	void applyDataToRecord(int count, GameObject tmp){
		Item tmpItem = gfc.class_item.getItemChest(category).getItemCategoryList(count);
		tmp.name = tmp.name + "_" + tmpItem.getItemTypeId();
		if(category == 0){
			tmp.transform.Find ("DisplayDesc").GetComponent<UILabel> ().width = 290;
			tmp.transform.Find ("UseButton").gameObject.SetActive(true);
			string _itemTypeId = tmpItem.getItemTypeId();
			switch(_itemTypeId){
			case "18":
			case "19":
			case "20":
			case "21":
			case "22":
				int _bigTextureWidth = 163;
				tmp.transform.Find ("DisplayTexture").GetComponent<UITexture>().height = _bigTextureWidth;
				tmp.transform.Find ("DisplayTexture").GetComponent<UITexture>().width = _bigTextureWidth;
				break;
			default:
				int _normalTextureWidth = 111;
				tmp.transform.Find ("DisplayTexture").GetComponent<UITexture>().height = _normalTextureWidth;
				tmp.transform.Find ("DisplayTexture").GetComponent<UITexture>().width = _normalTextureWidth;
				break;
			}
			displayQuanLabelSpecialSetting(tmp, new Vector3(-188.00f, -52.00f, 0.00f), 32, NGUIText.Alignment.Right, 103, 32);
		}else if(category == 1){
			tmp.transform.Find ("DisplayDesc").GetComponent<UILabel> ().width = 290;
			tmp.transform.Find ("UseButton").gameObject.SetActive(false);
			int _bigTextureWidth = 174;
			tmp.transform.Find ("DisplayTexture").GetComponent<UITexture>().height = _bigTextureWidth;
			tmp.transform.Find ("DisplayTexture").GetComponent<UITexture>().width = _bigTextureWidth;
			displayQuanLabelSpecialSetting(tmp, new Vector3(291.00f, -5.80f, 0.00f), 58, NGUIText.Alignment.Center, 109, 50);
		}
		// The extra info "0000-00-00" is replaced by an empty string, leaving only the description
		// and a newline.
		tmp.transform.Find ("DisplayDesc").GetComponent<UILabel> ().text = tmpItem.getItemDesc() + "\n" + (tmpItem.getItemExtraInfo().Equals("0000-00-00") ? string.Empty : tmpItem.getItemExtraInfo());
		tmp.transform.Find ("DisplayNameLabel").GetComponent<UILabel>().text = tmpItem.getItemName();
		tmp.transform.Find ("DisplayQuanLabel").GetComponent<UILabel>().text = tmpItem.getItemTotalQuan();
		// The icon loads asynchronously, so the row can appear before its texture.
		StartCoroutine(LoadWWWUtility.loadImg("icon_item/" + tmpItem.getItemImgLink(), tmp.transform.Find("DisplayTexture").GetComponent<UITexture>()));
	}
	/// <summary>
	/// Each row's texture is destroyed and nulled before the row itself is destroyed. Destroy takes
	/// effect later in the frame, so childCount stays stable while the loop walks the rows by
	/// index.
	/// </summary>
	public IEnumerator delRecord(){
		Transform target = targetPanel.transform.Find("Scroll View/Grid");
		int child = 0;
		for(;child<target.childCount;child++){
			Destroy (target.GetChild(child).Find("DisplayTexture").GetComponent<UITexture>().mainTexture);
			target.GetChild(child).Find("DisplayTexture").GetComponent<UITexture>().mainTexture = null;
			Destroy (target.GetChild(child).gameObject);
		}
		yield return null;
	}
	public void useBehavior(string itemId){
		// The check runs before the id switch, so every id needs a positive quantity in the
		// category 0 chest.
		if(checkReallyHasItem(itemId)){	
			switch(itemId){
			case "1":				
			case "2":
			case "3":
			case "4":
			case "5":
			case "6":
			case "7":
			case "8":
			case "9":
			case "10":
			case "12":
			case "13":
			case "14":
			case "15":
			case "16":
				gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_item_panel_use_resource"));
				break;
			case "18":
			case "19":
			case "20":
			case "21":
			case "22":
				gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_item_panel_use_trainner"));
				break;
			case "28":
			case "29":
			case "30":
				gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_item_panel_use_key"));
				break;
			case "31":
				gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_item_panel_use_stageraid"));
				break;
			case "32":
				gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_item_panel_use_see_through"));
				break;
			case "38":
				RequestChangeName();
				break;
			default:
				// Only ids that match none of the cases above reach the server use request.
				StartCoroutine(gfc.ienum_action.WaitToUseItem(itemId));
				break;
			}	
		}else{
			gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_item_panel_use_quan_0_alert"));
		}
	}
	/// <summary>
	/// Scans only chest 0 and stops at the first matching type id. For example, a total of "0"
	/// returns false. int.Parse throws if the total is not numeric.
	/// </summary>
	bool checkReallyHasItem(string itemTypeId){
		bool hasItem = false;
		for(int i=0; i<gfc.class_item.getItemChest(0).getItemCategoryListLength(); i++){
			if(gfc.class_item.getItemChest(0).getItemCategoryList(i).getItemTypeId().Equals(itemTypeId)){
				if(int.Parse(gfc.class_item.getItemChest(0).getItemCategoryList(i).getItemTotalQuan()) > 0){
					hasItem = true;
				}
				break;
			}
		}
		return hasItem;
	}

	//-----handle server return start
	public void handleServerReturn(){
		if(returnShow.Equals(returnShowImg)){
			gfc.phm.showPanel(false, false, false, false, string.Empty);
			gfc.showPopUpMessage();
			updateAllAfterPurchase();
		}else if(returnShow.Equals(returnShowNth)){
			gfc.phm.showPanel(false, false, false, false, string.Empty);
		}else{
			// The alert action is tagged before the alert opens, so its handler knows it follows
			// an item use.
			gfc.phm.setWhichAlertActionIsWaiting("after_used_item");
			gfc.phm.showPanel(false, true, false, false, returnShow);
		}
		// Reset so that a later reply does nothing unless returnShow is set again.
		returnShow = returnShowNth;
	}
	/// <summary>
	/// Refreshes the mail count, another panel and this list at category 0. This list's
	/// updateFinish clears the flag that is set here.
	/// </summary>
	public void updateAllAfterPurchase(){
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		gfc.mpumls.countNumberOfNewMail();
		gfc.mpubds.updatePanel(true);
		gfc.mpuils.updatePanel(0);		
	}
	//-----handle server return end
	void RequestChangeName()
	{
		// Delegates the name change to gfc.mpucns without any server request from this class.
		gfc.mpucns.init();
	}
}
