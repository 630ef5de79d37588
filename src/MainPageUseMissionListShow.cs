/*
 * Shows the mission list page for one category tab. updateData asks the flow's coroutine to fetch
 * the list, and updatePanel then stores the category and rebuilds. A rebuild shows the loading
 * panel, deletes old rows, refreshes the tabs and has RecordGenerator clone one row per picture
 * name, with applyDataToRecord loading each chapter icon. A non-empty request_next_click_text in
 * "stage_index" form sends the flow straight on to the map page instead of finishing here.
 */
using UnityEngine;
using System.Collections;

public class MainPageUseMissionListShow : MonoBehaviour {
	public MainPageUseMainFlow gfc;
	/// <summary>
	/// Passed to RecordGenerator. setScrollViewStayPos clears it for a single rebuild, and a
	/// non-empty rebuild sets it back to true.
	/// </summary>
	private bool needReposition;
	
	public GameObject recordSeed;
	public int recordSeedHeight = 190;
	
	public GameObject targetPanel;
	
	public Vector2 ScrollViewOriginalPos;
	
	public int fadeAvailableQuan = 5;
	
	public int category;
	
	void Start(){
		this.gfc = GameObject.Find("GameFlowControl")
			.GetComponent<MainPageUseMainFlow>();
		
		this.targetPanel = this.gfc.MissionPanel;
		this.ScrollViewOriginalPos = this.targetPanel.transform.Find("Scroll View").localPosition;
		
		this.category = 0;
		this.needReposition = true;
	}
	
	public void setScrollViewStayPos(){
		this.needReposition = false;
	}
	
	public void updateData(int _pass_requseted_category = 0, string request_next_click_text =""){
		StartCoroutine(gfc.ienum_action.WaitToGetMissionList(_pass_requseted_category, request_next_click_text));
	}
	
	public void updatePanel(int _category = 0, string request_next_click_text =""){
		this.category = _category;
		this.updatePanelProcess(request_next_click_text);
	}
	
	private void updatePanelProcess(string request_next_click_text =""){
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		
		StartCoroutine(delRecord());
		customTagEnableHandler();

		// The row count comes from the picture-name list, so a category with no pictures counts as
		// empty.
		if(gfc.class_mission.getMissionList(this.category).getPicNameListLength() > 0){
			StartCoroutine(gfc.phm.RecordGenerator(this.recordSeed,
			                                     	this.targetPanel,
			                                     	this.ScrollViewOriginalPos,
			                                     	gfc.class_mission.getMissionList(this.category).getPicNameListLength(), 
			                                     	applyDataToRecord, 
			                                       	true,
			                                     	this.fadeAvailableQuan,
			                                     	"right",
			                                     	recordSeedHeight,
			                                     	true, // user defined spacing
			                                     	this.needReposition,
			                                     	1,
			                                     	200
			                                       	));
			this.emptyRecordAlert(false);
			this.needReposition = true;
			// On the forwarding path updateFinish is not called here, so the loading panel stays
			// up.
			if(request_next_click_text.Equals(string.Empty)){
				this.updateFinish();
			}else{
				// Example: "12_3" calls mpumissionms.updateData("12", category, 3); only the first
				// two parts are read.
				string [] request_split = SplitUtility.SplitString(request_next_click_text, "_");
				this.gfc.mpumissionms.updateData(request_split[0], this.category, int.Parse(request_split[1]));
			}
		}else{
			this.emptyRecordAlert(true);
			this.updateFinish();
			if(request_next_click_text.Equals(string.Empty)){
				this.gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_mission_list_no_record"));
			}else{
				this.gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_mission_list_no_record"));
			}
		}
	}
	
	private void updateFinish(){
		gfc.phm.showPanel(false, false, false, false, string.Empty);
		// Page 14 is passed as a literal.
		gfc.phm.gotoPage(14, true);
		gfc.phm.launchFadeCoverPanel();
		gfc.MaskPanel.transform.Find("LoadingLabel").gameObject.SetActive(false);
	}
	
	public void applyDataToRecord(int count, GameObject tmp){
		StartCoroutine(
				LoadWWWUtility.loadImg(
					"chapter_icon/"+gfc.class_mission.getMissionList(this.category).getPicNameList(count), 
					tmp.transform.Find("Background").GetComponent<UITexture>()));
		
	}
	
	private void customTagEnableHandler(){
		gfc.phm.TagHandle(this.targetPanel, 
			new string[]{
				LanguageSetting.getString("main_page_mission_list_tag_main_mission"),
				LanguageSetting.getString("main_page_mission_list_tag_special_mission"),
				LanguageSetting.getString("main_page_mission_list_tag_activity_mission")
			}, 
			this.category);
	}
	
	/// <summary>
	/// Textures are destroyed before their rows; Unity defers Destroy to the end of the frame, so
	/// childCount stays stable through the loop.
	/// </summary>
	public IEnumerator delRecord(){
		Transform target = this.targetPanel.transform.Find("Scroll View/Grid");
		for(int child = 0;child<target.childCount;child++){
			Destroy(target.GetChild(child).Find("Background").GetComponent<UITexture>().mainTexture);
			target.GetChild(child).Find("Background").GetComponent<UITexture>().mainTexture = null;
			Destroy(target.GetChild(child).gameObject);
		}
		yield return null;
	}
	
	/* problem fixing related */
	private void emptyRecordAlert(bool enable){
		this.targetPanel.transform.Find("EmptyAlertLabel").GetComponent<UILabel>().text =
			(enable)?LanguageSetting.getString("main_page_mission_list_no_record"):string.Empty;
		// The scrollbar is hidden (alpha 0) when the list is empty and shown otherwise.
		this.targetPanel.transform.Find("Scroll View").GetComponent<UIScrollView>().verticalScrollBar.alpha =
			(enable)?0:1;
	}
}
