/*
 * Builds the mission map page for one stage group. updateData stores the selection and requests
 * stage details. updatePanel then runs in order: loading panel, delete old pointers, rebuild,
 * finish. Each stage gets a pointer clone placed at its coordinates, keeping one star per passed
 * difficulty and its particle only when none is passed. Star totals drive the progress bar and
 * three chests, which show only for category 0. DIFF_TYPE_QUAN is public and is also read by the
 * detail page to size its per-difficulty arrays.
 */
using UnityEngine;
using System.Collections;

public class MainPageUseMissionMapShow : MonoBehaviour {

	public MainPageUseMainFlow gfc;
	public GameObject recordSeed;
	public GameObject targetPanel;
	
	public string passed_inputstage;
	public int passed_category;
	public int passed_clickedmission;
	
	private string MAP_BG_PIC_PATH = "map_bg/";
	/// <summary>
	/// The EASY/NORMAL/HARD name switches in the detail page cover only indexes 0–2.
	/// </summary>
	public int DIFF_TYPE_QUAN = 3;
	
	void Start () {
		this.gfc = GameObject.Find("GameFlowControl")
			.GetComponent<MainPageUseMainFlow>();
		
		this.targetPanel = gfc.MissionMapPanel;
		
	}
	
	public void updateData(string inputstage, int category, int clickedmission){
		
		this.passed_inputstage = inputstage;
		this.passed_category = category;
		this.passed_clickedmission = clickedmission;
		
		StartCoroutine(gfc.ienum_action.WaitToGetStageDetails(inputstage));
	}
	
	public void updatePanel(){
		StartCoroutine(this.updatePanelProcess());
	}
	
	private IEnumerator updatePanelProcess(){
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		yield return StartCoroutine(delRecord());
		yield return StartCoroutine(updateWholePanelRelated());
		this.updateFinish();
	}
	
	private IEnumerator updateWholePanelRelated(){
		// Waits one frame before building.
		yield return 0;
		yield return StartCoroutine(
				LoadWWWUtility.loadImg(
					this.MAP_BG_PIC_PATH + this.gfc.class_map.getMapPicBgName(), 
					this.targetPanel.transform.Find("Background").GetComponent<UITexture>()));
		
		this.targetPanel.transform.Find("TopBgSprite/TitleLabel").GetComponent<UILabel>().text =
				this.gfc.class_map.getMapStageName();
		
		int totalCurrStar = 0;
		
		for(int i = 0; i < gfc.class_map.getMapStageLength(); i++){
			Stage tmpStage = gfc.class_map.getMapStage(i);
			
			GameObject tmp = NGUITools.AddChild(
				(this.targetPanel.transform.Find("MapPointerPanel")).gameObject
					, this.recordSeed);
			
			// The name joins the seed name, the selection and a stage index zero-padded to the
			// digit count of the stage total, in the same order the detail page reads indexes 1–4.
			// With 12 stages, index 3 becomes "03".
			tmp.name = recordSeed.name+"_"+passed_inputstage+"_"+passed_category+"_"+passed_clickedmission+"_"+
						StringUtility.intPadZeroToString(i,gfc.class_map.getMapStageLength().ToString().Length);
			
			tmp.transform.localPosition = new Vector2(float.Parse(tmpStage.getPosX()), float.Parse(tmpStage.getPosY()));
			tmp.transform.localScale = Vector3.zero;
			tmp.transform.Find("StageNameBg/StageNameLabel").GetComponent<UILabel>().text =
					tmpStage.getStageName();
			
			tmp.transform.Find("Particle System").renderer.sortingOrder = 1;
			bool needLightingPs = true;
			
			int currCountStar = 0;
			for(int j = 0; j < DIFF_TYPE_QUAN; j++){
				if(tmpStage.getHasDiffListBool(j) && tmpStage.getDiffList(j).getHasPassed()){
					currCountStar++;
					needLightingPs = false;
				}
			}
			
			totalCurrStar += currCountStar;
			
			// u can handle the destory func here
			for(int k = 0; k < DIFF_TYPE_QUAN-currCountStar; k++){
				Destroy(tmp.transform.Find("StarContainer/Star"+(DIFF_TYPE_QUAN-k)).gameObject);
			}
			
			// and the reposition func
			tmp.transform.Find("StarContainer").GetComponent<UIGrid>().Reposition();
			
			//and the good dead particle system func
			if(!needLightingPs){
				Destroy(tmp.transform.Find("Particle System").gameObject);
			}else{
				tmp.transform.Find("Particle System").gameObject.SetActive(true);
			}
			
			tmp.SetActive(true);
		}
		
		// Max stars counts every stage at all three difficulties, even if a stage lacks some; with
		// 0 stages the progress is 0 and no chest opens.
		int totalStar = int.Parse(this.gfc.class_map.getMapStageCount())*DIFF_TYPE_QUAN;
		this.targetPanel.transform.Find("BottomBgPanel/BottomBgSprite/Label")
				.GetComponent<UILabel>().text = totalCurrStar + "/" + totalStar;
		
		this.targetPanel.transform.Find("BottomBgPanel/BottomBgSprite/Progress Bar")
				.GetComponent<UIProgressBar>().value = totalStar > 0 ? (float)totalCurrStar/(float)totalStar : 0;
		
		for(int i = 0; i < DIFF_TYPE_QUAN; i++){
			// Chest thresholds are multiples of the stage count. With 4 stages they are 4, 8 and
			// 12, so 9 stars open chests 1 and 2. A count of 0 keeps every chest closed.
			int requireStar = (i+1) * int.Parse(this.gfc.class_map.getMapStageCount());
			if(requireStar > 0 && totalCurrStar >= requireStar){
				this.targetPanel.transform.Find("BottomBgPanel/Chest"+(i+1))
					.GetComponent<UISprite>().spriteName = "mission_map_chest_open";
			}else{
				this.targetPanel.transform.Find("BottomBgPanel/Chest"+(i+1))
					.GetComponent<UISprite>().spriteName = "mission_map_chest_close";
			}
			this.targetPanel.transform.Find("BottomBgPanel/Chest"+(i+1)+"/Label")
				.GetComponent<UILabel>().text = requireStar+"";
		}
		
		// Only category 0 shows chests and the progress bar; other categories show the alternate
		// bottom sprite.
		if(passed_category != 0){
			this.handleBottomBgPanel(false);
		}else{
			this.handleBottomBgPanel(true);
		}
	}
	
	private void handleBottomBgPanel(bool toggle){
		this.targetPanel.transform.Find("BottomBgPanel/BottomBg2Sprite").gameObject.SetActive(!toggle);
		
		this.targetPanel.transform.Find("BottomBgPanel/Chest1").gameObject.SetActive(toggle);
		this.targetPanel.transform.Find("BottomBgPanel/Chest2").gameObject.SetActive(toggle);
		this.targetPanel.transform.Find("BottomBgPanel/Chest3").gameObject.SetActive(toggle);
		
		this.targetPanel.transform.Find("BottomBgPanel/BottomBgSprite").gameObject.SetActive(toggle);
	}
	
	private void updateFinish(){
		// With no stages the finish shows the no-pointer message instead of clearing the panel;
		// page 15 is passed as a literal.
		if(gfc.class_map.getMapStageLength() == 0){
			gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_mission_map_no_pointer_text"));
		}else{
			gfc.phm.showPanel(false, false, false, false, string.Empty);
		}
		gfc.phm.launchFadeCoverPanel();
		gfc.MaskPanel.transform.Find("LoadingLabel").gameObject.SetActive(false);
		this.gfc.phm.gotoPage(15, true);
	}
	
	/*help processing*/
	
	public IEnumerator delRecord(){
		Transform target = this.targetPanel.transform.Find("MapPointerPanel");
		// Destroy is deferred to the end of the frame, so childCount stays stable and every
		// pointer is removed.
		for(int child = 0;child<target.childCount;child++){
			Destroy(target.GetChild(child).gameObject);
		}
		yield return null;
		
	}
}
