/*
 * Fills the shared list panel with one row per pet, per equipment piece of the selected type, per
 * upgrade candidate or per evolve entry, depending on which of PetOn, EQOn, UpgradeOn and EvolveOn
 * is set. updateData either starts a coroutine on gfc.ienum_action or calls updatePanel.
 * updatePanelProcess clears the old rows, gives gfc.phm.RecordGenerator a template row and a fill
 * callback, then hides the templates and moves to the matching page. Each callback reads one
 * record by index and passes its string fields to a change...Field method, which sets the row's
 * labels, buttons, stars and icon. Start must run first, because it sets gfc, targetPanel and the
 * scroll view position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPageUseListShow2 : MonoBehaviour {
	public MainPageUseMainFlow gfc;
	public GameObject PetData ;
	public GameObject EQData ;
	public GameObject EvolveData ;
	public GameObject targetPanel ;
	/// <summary>
	/// Captured once in Start, before any rebuild, and passed unchanged to every RecordGenerator
	/// call.
	/// </summary>
	public Vector2 ScrollViewOriginalPos;
	public bool needUpdate;
	public bool ZeroOn;
	public bool PetOn;
	public bool EQOn;
	public bool UpgradeOn;
	public bool EvolveOn;
	/// <summary>
	/// Its string form is the class_ed type key used for both the row count and each row's record.
	/// Its number sets the layout in changeEQDataField: below 3 shows flat stats, 3 and above shows
	/// percentages, and above 3 hides the upgrade button.
	/// </summary>
	public int SelectEQType;

	/// <summary>
	/// Both values are passed as they are to every RecordGenerator call.
	/// </summary>
	int fadeAvailableQuan = 5 ;
	int recordSeedHeight = 240 ;

	// Use this for initialization
	void Start () {
		// Needs an object named GameFlowControl that carries MainPageUseMainFlow; otherwise Find
		// returns null and the GetComponent call throws.
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>() ;
		
		targetPanel = gfc.ListPanel ;
		ScrollViewOriginalPos = (Vector2)targetPanel.transform.Find("Scroll View").localPosition ;

	}
	
	public void updateData(){
		// The checks run in priority order. Page 25 comes first, and its pet is
		// GenWhichPet[ShowWhichPet], the one currently shown. Any page other than 17 or 18 is
		// rebuilt at once. Pages 17 and 18 each start their own ienum_action coroutine instead of
		// rebuilding.
		if (gfc.phm.checkIsTargetPage(25)) {
			StartCoroutine(gfc.ienum_action.WaitToPetEvolveNeedsItem(gfc.class_pd.getPetDetail(gfc.mputs.GenWhichPet[gfc.mputs.ShowWhichPet]).getPetUuid())) ;
		} else if (!gfc.phm.checkIsTargetPage(17) && !gfc.phm.checkIsTargetPage(18) ) {
			updatePanel() ;
		} else if( gfc.phm.checkIsTargetPage(17) ) {
			StartCoroutine(gfc.ienum_action.WaitToPetData()) ;
		} else if( gfc.phm.checkIsTargetPage(18) ) {
			StartCoroutine(gfc.ienum_action.WaitToEQData()) ;
		}
	}
		
	
	public void updatePanel(){
		updatePanelProcess() ;
	}
	
	
	/// <summary>
	/// The first flag that is set chooses the rows, in the order PetOn, EQOn, UpgradeOn, EvolveOn.
	/// An empty source builds no rows but still hides the templates, clears the flag and changes
	/// page. Pet and upgrade lists share the PetData template and differ only in their callback.
	/// </summary>
	void updatePanelProcess(){
		gfc.phm.showPanel(false, false, true, false, string.Empty) ;
		
		// delRecord runs synchronously up to its yield, so the old rows are already queued for
		// destruction before generation starts.
		StartCoroutine(delRecord()) ;
		if (PetOn) {
			if (gfc.class_pd.getPetDetailLength() > 0) {
				StartCoroutine(gfc.phm.RecordGenerator(PetData, targetPanel, ScrollViewOriginalPos, gfc.class_pd.getPetDetailLength(), applyDataToPetData, true, fadeAvailableQuan, "right", recordSeedHeight, true, true, 1, 200)) ;
			}
		} else if (EQOn) {
			if( gfc.class_ed.getTypeDataLength(SelectEQType.ToString())>0 ){
				gfc.mpuequgs.WhichType = SelectEQType.ToString() ;
				StartCoroutine(gfc.phm.RecordGenerator(EQData, targetPanel, ScrollViewOriginalPos, gfc.class_ed.getTypeDataLength(SelectEQType.ToString()), applyDataToEQData, true, fadeAvailableQuan, "right", recordSeedHeight, true, true, 1, 200)) ;
			}
		} else if (UpgradeOn) {
			if( gfc.class_pd.getPetDetailLength()>0 ){
				StartCoroutine(gfc.phm.RecordGenerator(PetData, targetPanel, ScrollViewOriginalPos, gfc.class_pd.getPetDetailLength(), applyDataToUpgrade, true, fadeAvailableQuan, "right", recordSeedHeight, true, true, 1, 200)) ;
			}
		} else if (EvolveOn) {
			if (gfc.class_pei.getPetDataLength() > 0) {
				StartCoroutine(gfc.phm.RecordGenerator(EvolveData, targetPanel, ScrollViewOriginalPos, gfc.class_pei.getPetDataLength(), applyDataToEvolve, true, fadeAvailableQuan, "right", recordSeedHeight, true, true, 1, 200)) ;
			}
		}
		PetData.SetActive(false) ;
		EQData.SetActive(false) ;
		EvolveData.SetActive(false) ;
		needUpdate = false ;
		gfc.phm.showPanel(false, false, false, false, string.Empty) ;
		if (PetOn) {
			gfc.phm.gotoPage(17, true) ;
			PetOn = false ;
		} else if (EQOn) {
			gfc.phm.gotoPage(18, true) ;
			EQOn = false ;
		} else if (UpgradeOn) {
			gfc.phm.gotoPage(20, true) ;
			UpgradeOn = false ;
		}
		// EvolveOn is tested on its own, outside the chain above. If PetOn and EvolveOn are both
		// set, the pet list is built, then pages 17 and 25 are both visited in turn and both flags
		// are cleared.
		if(EvolveOn){
			gfc.phm.gotoPage(25, true) ;
			EvolveOn = false ;
		}
	}

	
	public IEnumerator delRecord(){
		// Destroy only takes effect at the end of the frame, so childCount stays fixed during the
		// loop and every child is reached.
		Transform target = targetPanel.transform.Find("Scroll View/Grid") ;
		for (int child = 0; child < target.childCount; child++) {
			Destroy (target.GetChild (child).gameObject);
		}
		yield return null ;
	}

	/// <summary>
	/// count is the row index into class_pd; every stat arrives as the record's string value.
	/// </summary>
	void applyDataToPetData(int count, GameObject tmp){
		PetRecord tmpPR_Data = gfc.class_pd.getPetDetail(count);
		changePetDataField( tmp, tmpPR_Data,
		                    tmpPR_Data.getPetName(), tmpPR_Data.getPetLv(), tmpPR_Data.getPetCurrentHP(),
		                    tmpPR_Data.getPetCurrentATK(), tmpPR_Data.getPetCurrentMagicATK(), tmpPR_Data.getPetCurrentDef(), tmpPR_Data.getPetCurrentMagicDef(), tmpPR_Data.getPetCurrentSpeed(),
		                    tmpPR_Data.getPetRare(), tmpPR_Data.getPetID(), tmpPR_Data.getTeam(), tmpPR_Data.getFrameName()
		                    );
	}
	
	/// <summary>
	/// The record is read from the list of the current SelectEQType. This is the same key whose
	/// length sized the list, so SelectEQType must not change while rows are being filled.
	/// </summary>
	void applyDataToEQData(int count, GameObject tmp){
		EquipmentRecord tmpER_Data = gfc.class_ed.getTypeData( SelectEQType.ToString(), count) ;
		changeEQDataField( tmp, tmpER_Data,
		                  tmpER_Data.getEquipID(), tmpER_Data.getEquipName(), tmpER_Data.getEquipLV(), tmpER_Data.getEquipCurrentHP(),
		                  tmpER_Data.getEquipCurrentAtk(), tmpER_Data.getEquipCurrentMatk(), tmpER_Data.getEquipCurrentDef(), tmpER_Data.getEquipCurrentMdef(), tmpER_Data.getEquipCurrentCriticalFactor(),
		                  tmpER_Data.getEquipRare(), tmpER_Data.getEquipEvolution(), tmpER_Data.getEquipOwnerID(), tmpER_Data.getEquipType(), tmpER_Data.getEquipMaxLV(), tmpER_Data.getFrameName()
		                  ) ;
	}
	void applyDataToUpgrade(int count, GameObject tmp){
		PetRecord tmpPR_Data = gfc.class_pd.getPetDetail(count);
		changeUpgradeField( tmp,
		                   tmpPR_Data.getPetName(), tmpPR_Data.getPetLv(), tmpPR_Data.getPetCurrentHP(),
		                   tmpPR_Data.getPetCurrentATK(), tmpPR_Data.getPetCurrentMagicATK(), tmpPR_Data.getPetCurrentDef(), tmpPR_Data.getPetCurrentMagicDef(), tmpPR_Data.getPetCurrentSpeed(),
		                   tmpPR_Data.getPetRare(), tmpPR_Data.getPetID(), tmpPR_Data.getTeam(), tmpPR_Data.getPetLock(), tmpPR_Data.getPetUuid(), tmpPR_Data.getFrameName(),
		                   tmpPR_Data.getIsFeed()
		                   );
	}
	void applyDataToEvolve(int count, GameObject tmp){
		PetDataRecord tmpPD_Data = gfc.class_pei.getPetData(count);
		changeEvolveField( tmp, tmpPD_Data,
		                  tmpPD_Data.getPetName(), tmpPD_Data.getPetHp(), tmpPD_Data.getPetAtk(), tmpPD_Data.getPetMagicAtk(),
		                  tmpPD_Data.getPetDef(), tmpPD_Data.getPetMagicDef(), tmpPD_Data.getPetCriticalFactor(),
		                  tmpPD_Data.getPetRare(), tmpPD_Data.getFrameName(), tmpPD_Data.getPetId()
		                  ) ;
	}
	
	
	
	private void changeEvolveField(GameObject tmp, PetDataRecord dataSource,
	                         string PetName, string PetHP, string PetATK, string PetMATK,
	                         string PetDEF, string PetMDEF, string PetCf, string PetStarNum, string PetFrame, string PetID
	                         )
	{
		// The star count comes from the rarity string. int.Parse throws on a non-number, and the
		// rest of this row is then never filled.
		StartCoroutine(GenStar(int.Parse(PetStarNum), tmp.transform.FindChild("StarPanel").FindChild("Star").gameObject, tmp.transform.FindChild("StarPanel").FindChild("Grid").gameObject)) ;
		StartCoroutine(loadImgCharIcon(PetID, tmp));
		
		tmp.transform.Find("NameLabel").GetComponent<UILabel>().text = PetName;
		tmp.transform.Find("State1").GetComponent<UILabel>().text = PetHP + "\n" + PetMATK + "\n" + PetMDEF;
		tmp.transform.Find("State2").GetComponent<UILabel>().text = PetATK + "\n" + PetDEF + "\n" + PetCf;
	}
	
	private void changePetDataField( GameObject tmp, PetRecord dataSource,
	                         string PetName, string PetLv, string PetHP, string PetATK, string PetMATK,
	                         string PetDEF, string PetMDEF, string PetSpd, string PetStarNum, string PetID, string PetTeam, string PetFrame
	                        )
		
	{
		StartCoroutine(GenStar(int.Parse(PetStarNum), tmp.transform.FindChild("StarPanel").FindChild("Star").gameObject, tmp.transform.FindChild("StarPanel").FindChild("Grid").gameObject)) ;
		// A fed pet shows the item icon instead of the character icon, displays its level as "Max"
		// and hides its change button.
		if( dataSource.getIsFeed() ){
			StartCoroutine(loadImgItem(PetID, tmp));
			PetLv = "Max" ;
			tmp.transform.Find("ChangePet_btn").gameObject.SetActive(false);
		} else {
			StartCoroutine(loadImgCharIcon(PetID, tmp));
		}
		// These are buttons on the panel, not on the row. Pet rows turn ChangeChamp on and
		// ChangeEQ off, and equipment rows do the reverse.
		targetPanel.transform.Find("ChangeEQ").gameObject.SetActive(false);
		targetPanel.transform.Find("ChangeChamp").gameObject.SetActive(true);
		tmp.transform.Find("NameLabel").GetComponent<UILabel>().text = PetName;
		tmp.transform.Find("LVLabel").GetComponent<UILabel>().text = "LV:" + PetLv;
		tmp.transform.Find("State1").GetComponent<UILabel>().text = PetHP + "\n" + PetMATK + "\n" + PetMDEF;
		tmp.transform.Find("State2").GetComponent<UILabel>().text = PetATK + "\n" + PetDEF + "\n" + PetSpd;
		// Any team value other than "0" hides the change button and shows the ListPetData text.
		// Otherwise only the text is cleared.
		if (PetTeam != "0") {
			tmp.transform.Find("ChangePet_btn").gameObject.SetActive(false);
			tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = LanguageSetting.getString("ListPetData") ;
		} else {
			tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = string.Empty ; 
		} 
	}
	
	private void changeEQDataField( GameObject tmp, EquipmentRecord dataSource,
	                                string EQID, string EQName, string EQLv, string EQHP, string EQATK, string EQMATK,
	                                string EQDEF, string EQMDEF, string EQCF, string EQStarNum, string EQEvolve, string EQOwnerID, string EQType, string EQMaxLv,
	                                string EQFrame
	                               )
	{
		StartCoroutine(GenStar(int.Parse(EQStarNum), tmp.transform.FindChild("StarPanel").FindChild("Star").gameObject, tmp.transform.FindChild("StarPanel").FindChild("Grid").gameObject)) ;
		StartCoroutine(loadImgEQIcon(EQID, tmp));
		targetPanel.transform.Find("ChangeEQ").gameObject.SetActive(true);
		targetPanel.transform.Find("ChangeChamp").gameObject.SetActive(false);
		tmp.transform.Find("NameLabel").GetComponent<UILabel>().text = EQName;
		tmp.transform.Find("Frame").GetComponent<UISprite>().spriteName = EQFrame;
		
		// For a type above 3, only the upgrade button is hidden. For other types, a level equal to
		// the maximum hides upgrade and any other level hides evolve. Levels are compared as
		// strings. For example, type 2 at level "10" with a maximum of "10" keeps evolve and loses
		// upgrade.
		if (SelectEQType > 3) {
			tmp.transform.Find("UpgradeEQ_btn").gameObject.SetActive(false);
		} else {
			if( EQLv == EQMaxLv ){
				tmp.transform.Find("UpgradeEQ_btn").gameObject.SetActive(false);
			} else {
				tmp.transform.Find("EvolveEQ_btn").gameObject.SetActive(false);
			}
		}
		
		string evolvestate ;
		// An evolve value other than "0" hides both buttons, whatever was chosen above, and moves
		// ChangeEQ_btn 40 units down from where it currently stands.
		if( EQEvolve != "0" ){
			tmp.transform.Find("EvolveEQ_btn").gameObject.SetActive(false);
			tmp.transform.Find("UpgradeEQ_btn").gameObject.SetActive(false);
			evolvestate = LanguageSetting.getString("EQListEvolve") ;
			tmp.transform.Find("ChangeEQ_btn").localPosition = new Vector3(tmp.transform.Find("ChangeEQ_btn").localPosition.x, tmp.transform.Find("ChangeEQ_btn").localPosition.y - 40, tmp.transform.Find("ChangeEQ_btn").localPosition.z) ;
		} else {
			evolvestate = LanguageSetting.getString("EQListNotEvolve") ;
		}
		
		// Types below 3 show a level and flat values. Type 3 and above clear the level and add %
		// to every stat except HP. The critical value always gets %, so a critical value of 12
		// reads "12%".
		if( SelectEQType < 3 ){
			tmp.transform.Find("LVLabel").GetComponent<UILabel>().text = "LV:" + EQLv;
			tmp.transform.Find("State1").GetComponent<UILabel>().text = EQHP + "\n" + EQMATK + "\n" + EQMDEF + "\n" + evolvestate ;
			tmp.transform.Find("State2").GetComponent<UILabel>().text = EQATK + "\n" + EQDEF + "\n" + EQCF + "%";
		} else {
			tmp.transform.Find("LVLabel").GetComponent<UILabel>().text = string.Empty ;
			tmp.transform.Find("State1").GetComponent<UILabel>().text = EQHP + "\n" + EQMATK + "%\n" + EQMDEF + "%\n" + evolvestate ;
			tmp.transform.Find("State2").GetComponent<UILabel>().text = EQATK + "%\n" + EQDEF + "%\n" + EQCF + "%";
		}
		
		// The owner id is compared with every pet's uuid and the last match supplies the name.
		// With no match the name stays empty, but the equipped text is still shown.
		string whoHasThis = string.Empty ;
		if (EQOwnerID != "0") {
			for( int i=0; i<gfc.class_pd.getPetDetailLength() ; i++ ){
				if( gfc.class_pd.getPetDetail(i).getPetUuid() == EQOwnerID ){
					whoHasThis = gfc.class_pd.getPetDetail(i).getPetName() ;
				}
			}
			tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = "已被" + whoHasThis + "裝備" ;
		} else {
			tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = string.Empty ;
		}
	}
	
	
	private void changeUpgradeField(GameObject tmp, string PetName, string PetLv, string PetHP, string PetATK, string PetMATK,
	                                string PetDEF, string PetMDEF, string PetSpd, string PetStarNum, string PetID, string PetTeam, string PetLock, string PetUuid,
	                                string PetFrame, bool IsFeed
	                                ){
		// As in changePetDataField, a fed pet gets the item icon and a "Max" level, but here the
		// feed flag does not hide the change button.
		StartCoroutine(GenStar(int.Parse(PetStarNum), tmp.transform.FindChild("StarPanel").FindChild("Star").gameObject, tmp.transform.FindChild("StarPanel").FindChild("Grid").gameObject)) ;
		if( IsFeed ){
			StartCoroutine(loadImgItem(PetID, tmp));
			PetLv = "Max" ;
		} else {
			StartCoroutine(loadImgCharIcon(PetID, tmp));
		}
		
		targetPanel.transform.Find("ChangeEQ").gameObject.SetActive(false);
		targetPanel.transform.Find("ChangeChamp").gameObject.SetActive(true);
		tmp.transform.Find("NameLabel").GetComponent<UILabel>().text = PetName;
		tmp.transform.Find("LVLabel").GetComponent<UILabel>().text = "LV:" + PetLv;
		tmp.transform.Find("State1").GetComponent<UILabel>().text = PetHP + "\n" + PetMATK + "\n" + PetMDEF;
		tmp.transform.Find("State2").GetComponent<UILabel>().text = PetATK + "\n" + PetDEF + "\n" + PetSpd;
		
		//Button state init
		tmp.transform.Find("ChangePet_btn").gameObject.SetActive(true);
		tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = string.Empty ;
		
		//check
		for( int i = 0; i<gfc.class_td.getTeamDetail(gfc.mputs.WhichTeam).getTeamPetUuIdLength(); i++ ){
			// Every uuid in the team at mputs.WhichTeam is checked; a match hides the button and
			// sets the CantUseTeam text.
			if( gfc.class_td.getTeamDetail(gfc.mputs.WhichTeam).getTeamPetUuId(i) == PetUuid ){
				tmp.transform.Find("ChangePet_btn").gameObject.SetActive(false);
				tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = LanguageSetting.getString("ListUpgradeData_CantUseTeam") ;
			}
		}
		
		//check
		for( int i = 0; i<gfc.mpuus.PetUuid.Length; i++ ){
			if( gfc.mpuus.PetUuid[i] == PetUuid ){
				tmp.transform.Find("ChangePet_btn").gameObject.SetActive(false);
				tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = LanguageSetting.getString("ListUpgradeData_Selected") ;
			}
		}
		
		//block lock champ
		if (PetLock == "1") {
			// All the checks write the same label, so the last one that applies is the one shown:
			// lock overrides selected, and selected overrides team. The own-pet check runs only
			// for unlocked pets.
			tmp.transform.Find("ChangePet_btn").gameObject.SetActive(false);
			tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = LanguageSetting.getString("ListUpgradeData_LockChamp") ;
		} else {
			// 防呆排除升級自己
			if (PetUuid == gfc.class_pd.getPetDetail(gfc.mputs.GenWhichPet[gfc.mputs.ShowWhichPet]).getPetUuid()) {
				tmp.transform.Find("ChangePet_btn").gameObject.SetActive(false);
				tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = LanguageSetting.getString("ListUpgradeData_Youself") ;
			}
		}
	}
	
	/// <summary>
	/// The template star is switched on so its copies are active, then copied starnum times under
	/// StarGrid; zero or a negative count adds none. After one frame the grid repositions and the
	/// template is hidden again. If either object is null, nothing happens.
	/// </summary>
	public IEnumerator GenStar(int starnum, GameObject star, GameObject StarGrid) {
		if (star != null && StarGrid != null) {
			star.SetActive(true) ;
			for (int i = 0; i < starnum; i++) {
				NGUITools.AddChild (StarGrid, star);
			}
			yield return 0;
			StarGrid.GetComponent<UIGrid>().Reposition ();
			star.SetActive (false);
		}
	}


	
	/// <summary>
	/// Each loader builds a path from a folder and the ID and loads the image into the row's
	/// charicon texture through LoadWWWUtility.loadImg. Yielding the nested coroutine makes this
	/// one end only when the load ends. Item and equipment icons use the same charicon target.
	/// </summary>
	IEnumerator loadImgCharIcon(string ID, GameObject tmp){
		yield return StartCoroutine(LoadWWWUtility.loadImg("icon_hero/" + ID, tmp.transform.Find("charicon").GetComponent<UITexture>())) ;
	}
	
	IEnumerator loadImgItem(string ID, GameObject tmp){
		yield return StartCoroutine(LoadWWWUtility.loadImg("icon_item/" + ID, tmp.transform.Find("charicon").GetComponent<UITexture>())) ;
	}
	
	IEnumerator loadImgEQIcon(string ID, GameObject tmp){
		yield return StartCoroutine(LoadWWWUtility.loadImg("icon_equipment/" + ID, tmp.transform.Find("charicon").GetComponent<UITexture>())) ;
	}
	
	
	

}
