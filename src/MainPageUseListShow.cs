/*
 * Fills the shared list panel with one record per pet, equipment piece or evolve entry, chosen by
 * whichever mode flag (PetOn, EQOn, UpgradeOn, EvolveOn) a caller has set. updatePanelProcess
 * clears the grid and hands a hidden template and an apply callback to gfc.phm.RecordGenerator. It
 * then moves to the matching page and clears the flag. Each apply callback reads one record by
 * index and passes its fields to a change…Field method. That method writes labels, toggles buttons
 * and starts coroutines for the star row and the icon texture. Start must run before any update,
 * because it caches gfc, the panel and the scroll view origin that every later step uses.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A caller picks the list to build by setting exactly one mode flag, and SelectEQType as well for
/// equipment, before calling updateData or updatePanel.
/// </summary>
public class MainPageUseListShow : MonoBehaviour {
    public MainPageUseMainFlow gfc;

    public GameObject PetData;
    public GameObject EQData;
    public GameObject EvolveData;
    public GameObject targetPanel;
    /// <summary>
    /// Captured once in Start; since the field is a Vector2, only the scroll view's x and y are
    /// kept.
    /// </summary>
    public Vector2 ScrollViewOriginalPos;
    public bool needUpdate;
    public bool ZeroOn;
    public bool PetOn;
    public bool EQOn;
    public bool UpgradeOn;
    public bool EvolveOn;
    public bool DropOn;
    /// <summary>
    /// Set only when equipment mode finds no items of the selected type; it stops the page change
    /// and makes the flags reset instead.
    /// </summary>
    private bool AlertOn;
    /// <summary>
    /// Read as an int and as a string key: values 0–2 get level, upgrade and evolve handling, and 3
    /// or more get percentage stats with no level.
    /// </summary>
    public int SelectEQType; 

    /// <summary>
    /// Both values are passed unchanged to every RecordGenerator call below.
    /// </summary>
    private int fadeAvailableQuan = 5;
    public int recordSeedHeight = 240;

    public UILabel PetTitle;
	public UILabel PetData_ChangePet_btn;
	public UILabel PetData_DataText;
	public UILabel EQData_DataText;
	public UILabel EQData_ChangeEQ_btn;
	public UILabel EQData_UpgradeEQ_btn;
	public UILabel EQData_EvolveEQ_btn;
	public UILabel EQData_DropEQ_btn;

	public UILabel EvloveData_DataText;
	public UILabel EvloveData_EvolveEQ_btn;

    void Start()
    {
		// Needs a scene object named "GameFlowControl" holding MainPageUseMainFlow; without it
		// Find returns null and the GetComponent call throws.
		gfc = GameObject.Find ("GameFlowControl").GetComponent< MainPageUseMainFlow >();
        targetPanel = gfc.ListPanel;
		// Stored so every rebuild can pass the same starting position to RecordGenerator.
		ScrollViewOriginalPos = targetPanel.transform.Find("Scroll View").localPosition;

		// Only the button and header texts are localized here; the per-record texts are set later
		// when each record is filled.
		PetData_ChangePet_btn.text = LanguageSetting.getString ("ListPanel_PetData_ChangePet_btn");;
		PetData_DataText.text = LanguageSetting.getString ("ListPanel_PetData_DataText");;

		EQData_DataText.text = LanguageSetting.getString ("ListPanel_EQData_DataText");;
		EQData_ChangeEQ_btn.text = LanguageSetting.getString ("ListPanel_EQData_ChangeEQ_btn");;
		EQData_UpgradeEQ_btn.text = LanguageSetting.getString ("ListPanel_EQData_UpgradeEQ_btn");;
		EQData_EvolveEQ_btn.text = LanguageSetting.getString ("ListPanel_EQData_EvolveEQ_btn");;
		EQData_DropEQ_btn.text = LanguageSetting.getString ("ListPanel_EQData_DropEQ_btn");;

		EvloveData_DataText.text = LanguageSetting.getString ("ListPanel_EvloveData_DataText");;
		EvloveData_EvolveEQ_btn.text = LanguageSetting.getString ("ListPanel_EvloveData_EvolveEQ_btn");;
    }

    public void updateData()
    {
        // Page 25 is checked first and rebuilt through gotoPage; pages 17 and 18 reload their data
        // and every other page takes the general panel path.
        if (gfc.phm.checkIsTargetPage(25))
        {

            // for evolve panel data update
            gfc.phm.gotoPage(25, true);
            // The gotoPage call is passed true each time it appears in this class.
            Debug.Log("evolvedata update");
        } else
		if (!gfc.phm.checkIsTargetPage(17) && !gfc.phm.checkIsTargetPage(18)) //mean all other pages
		{
			// Page 25 was already handled above, so this branch covers every page except 17, 18
			// and 25.
			updatePanel();		
			Debug.Log("update panel");
		} else
        if (gfc.phm.checkIsTargetPage(17))
        { 
            // for pet data update
            StartCoroutine(gfc.ienum_action.WaitToPetData()); 
            Debug.Log("petdata update");
        } else
		if (gfc.phm.checkIsTargetPage(18))
		{		
			// for eq data update
			StartCoroutine(gfc.ienum_action.WaitToEQData());
		}
    }

	/// <summary>
	/// Public entry for rebuilding the list; it builds for whichever mode flag is set at the time
	/// of the call.
	/// </summary>
	public void updatePanel(){
        // for general list panel page
		updatePanelProcess();				
	}

	private void updatePanelProcess(){		
		gfc.phm.showPanel(false,false,true,false,string.Empty);
		// Clears the grid before new records are generated, so records from the last mode do not
		// stay.
		StartCoroutine(delRecord());
		if(PetOn){
			PetTitle.text = LanguageSetting.getString("Main_Page_Pet_Title_AddPet");			
			if (gfc.class_pd.getPetDetailLength() > 0){
				// RecordGenerator gets the template, the panel, the saved origin, the pet count
				// and applyDataToPetData, which fills one record by its index.
				StartCoroutine(gfc.phm.RecordGenerator(PetData, targetPanel,ScrollViewOriginalPos,gfc.class_pd.getPetDetailLength(),applyDataToPetData,true,fadeAvailableQuan,"right",recordSeedHeight,true,true,1,200));
			}		
		}else if(EQOn){
			PetTitle.text = LanguageSetting.getString("Main_Page_Pet_Title_ChangeEQ");	
			if (gfc.class_ed.getTypeDataLength(SelectEQType.ToString()) > 0){
                // Tells mpuequgs which equipment type this list is for, before the records are
                // built.
                gfc.mpuequgs.WhichType = SelectEQType.ToString();
				DropOn = false;                
				StartCoroutine(gfc.phm.RecordGenerator(EQData, targetPanel,ScrollViewOriginalPos,gfc.class_ed.getTypeDataLength(SelectEQType.ToString()),applyDataToEQData,true,fadeAvailableQuan,"right",recordSeedHeight,true,true,1,200));
			}else{				
				AlertOn = true;
				gfc.phm.showPanel(false,true,false,false,LanguageSetting.getString("Main_Page_Pet_NoEQ"));
			}		
		}else if(UpgradeOn){
			PetTitle.text = LanguageSetting.getString("Main_Page_Pet_Title_Upgrade");	
			if (gfc.class_pd.getPetDetailLength() > 0){
				StartCoroutine(gfc.phm.RecordGenerator(PetData, targetPanel,ScrollViewOriginalPos,gfc.class_pd.getPetDetailLength(),applyDataToUpgrade,true,fadeAvailableQuan,"right",recordSeedHeight,true,true,1,200));
			}			
		}else if (EvolveOn)
		{
			PetTitle.text = LanguageSetting.getString("Main_Page_Pet_Title_Evolve");						
			if (gfc.class_pei.getPetDataLength() > 0){
				StartCoroutine(gfc.phm.RecordGenerator(EvolveData, targetPanel,ScrollViewOriginalPos,gfc.class_pei.getPetDataLength(),applyDataToEvolve,true,fadeAvailableQuan,"right",recordSeedHeight,true,true,1,200));
			}
		}
		// The three templates are hidden on every path, including the alert path and the paths
		// where the list is empty.
		PetData.SetActive(false);
		EQData.SetActive(false);
        EvolveData.SetActive(false);        
		// The mode is run from here on, so needUpdate is cleared whether or not an alert appeared.
		needUpdate = false;
		if(!AlertOn){
			// PetOn, EQOn and UpgradeOn go to pages 17, 18 and 20, and only the first set flag is
			// used and cleared.
			if(PetOn){
				gfc.phm.gotoPage(17,true);
				PetOn = false;
			}else if(EQOn){
				gfc.phm.gotoPage(18,true);
				EQOn = false;
			}else if(UpgradeOn){
				gfc.phm.gotoPage(20,true);
				UpgradeOn = false;
			}
			// This is a separate if, not part of the chain above, so EvolveOn is checked and
			// cleared even when another flag was also set.
			if (EvolveOn) {
				gfc.phm.gotoPage(25, true);
				EvolveOn = false;
			}
			gfc.phm.showPanel(false,false,false,false,string.Empty);
		}else{		
			// After an alert there is no page change; every flag is cleared, so the next call
			// starts with no mode selected.
			AlertOn = false;
			PetOn = false;
			EQOn = false;
			UpgradeOn = false;
			EvolveOn = false;
		}		
	}

    public IEnumerator delRecord()
    {
        Transform target = targetPanel.transform.Find("Scroll View/Grid");
        for (int child = 0; child < target.childCount; child++)
        {
            // Destroy is deferred to the end of the frame, so childCount stays the same during the
            // loop and each child is reached.
            Destroy(target.GetChild(child).gameObject);
        }
        yield return null;
    }

    /// <summary>
    /// The count argument is the record's index into class_pd's pet list.
    /// </summary>
    private void applyDataToPetData(int count, GameObject tmp)
    {
		PetRecord pr = gfc.class_pd.getPetDetail(count);
	
		changePetDataField(tmp,
			pr,
		   pr.getPetName(),
		   pr.getPetLv(),
           pr.getPetCurrentHP(),
           pr.getPetCurrentATK(),
           pr.getPetCurrentMagicATK(),
           pr.getPetCurrentDef(),
           pr.getPetCurrentMagicDef(),
           pr.getPetCurrentSpeed(),
           pr.getPetRare(),
           pr.getPetID(),
		   pr.getTeam(),
		   pr.getFrameName()
		);		
    }

    private void applyDataToEQData(int count, GameObject tmp)
    {		
		// Looks up the item by index within the selected type's list, the same list whose length
		// set the record count.
		EquipmentRecord er = gfc.class_ed.getTypeData(SelectEQType.ToString(),count);
		
		changeEQDataField(tmp,
			er,
			er.getEquipID(),
			er.getEquipName(),
			er.getEquipLV(),
			er.getEquipCurrentHP(),
			er.getEquipCurrentAtk(),
			er.getEquipCurrentMatk(),
			er.getEquipCurrentDef(),
			er.getEquipCurrentMdef(),
			er.getEquipCurrentCriticalFactor(),
			er.getEquipRare(),
			er.getEquipEvolution(),
			er.getEquipOwnerID(),
			er.getEquipType(),
			er.getEquipMaxLV (),
			er.getFrameName()
			);		
    }

    private void applyDataToUpgrade(int count, GameObject tmp)
    {
		PetRecord pr = gfc.class_pd.getPetDetail(count);

	    changeUpgradeField(tmp,
           pr.getPetName(),
		   pr.getPetLv(),
           pr.getPetCurrentHP(),
           pr.getPetCurrentATK(),
           pr.getPetCurrentMagicATK(),
           pr.getPetCurrentDef(),
           pr.getPetCurrentMagicDef(),
           pr.getPetCurrentSpeed(),
           pr.getPetRare(),
           pr.getPetID(),
		   pr.getTeam(),
		   pr.getPetLock(),
		   pr.getPetUuid(),
		   pr.getFrameName(),
		   pr.getIsFeed()
		   );	
    }

    private void applyDataToEvolve(int count, GameObject tmp)
    {
		PetDataRecord pr = gfc.class_pei.getPetData(count);
		
		changeEvolveField(tmp,
			pr,
			pr.getPetName(),
			pr.getPetHp(),
			pr.getPetAtk(),
			pr.getPetMagicAtk(),
			pr.getPetDef(),
			pr.getPetMagicDef(),
			pr.getPetCriticalFactor(),
			pr.getPetRare(),
			pr.getFrameName (),
			pr.getPetId()
		);		
    }
	
	private void changeEvolveField(GameObject tmp, PetDataRecord dataSource,string PetName,string PetHP,string PetATK,string PetMATK,string PetDEF,string PetMDEF,string PetCf,string PetStarNum,string PetFrame,string PetID){
		// int.Parse throws FormatException if the rarity string is not numeric; the parsed value
		// is how many stars GenStar adds.
		StartCoroutine(GenStar(int.Parse(PetStarNum),tmp.transform.FindChild("StarPanel").FindChild("Star").gameObject,tmp.transform.FindChild("StarPanel").FindChild("Grid").gameObject));
		StartCoroutine(loadImgCharIcon(PetID, tmp));		
		tmp.transform.Find("NameLabel").GetComponent<UILabel>().text = PetName;
		// Each column is one label with three lines: HP, magic attack and magic defence on the
		// left, and attack, defence and the factor value on the right.
		tmp.transform.Find("State1").GetComponent<UILabel>().text = PetHP + "\n" + PetMATK + "\n" + PetMDEF;
		tmp.transform.Find("State2").GetComponent<UILabel>().text = PetATK + "\n" + PetDEF + "\n" + PetCf;
	}
	
	private void changePetDataField(GameObject tmp, PetRecord dataSource,string PetName,string PetLv, string PetHP, string PetATK, string PetMATK, string PetDEF, string PetMDEF, string PetSpd, string PetStarNum,string PetID,string PetTeam,string PetFrame){
		StartCoroutine(GenStar(int.Parse(PetStarNum),tmp.transform.FindChild("StarPanel").FindChild("Star").gameObject,tmp.transform.FindChild("StarPanel").FindChild("Grid").gameObject));		
		// Destroy on the record is deferred to the end of the frame, so the label writes below
		// still run on the object; fed pets skip the icon load.
		if (dataSource.getIsFeed()) {
			Destroy(tmp.gameObject);
		} else {
			StartCoroutine(loadImgCharIcon(PetID, tmp));
		}
		tmp.transform.Find("NameLabel").GetComponent<UILabel>().text = PetName;
		tmp.transform.Find("LVLabel").GetComponent<UILabel>().text = "LV:" + PetLv;
		tmp.transform.Find("State1").GetComponent<UILabel>().text = PetHP + "\n" + PetMATK + "\n" + PetMDEF;
		tmp.transform.Find("State2").GetComponent<UILabel>().text = PetATK +  "\n" + PetDEF + "\n" + PetSpd;
		// A pet whose team value is not "0" loses its change button and shows the localized
		// ListPetData text.
		if(PetTeam != "0"){
			tmp.transform.Find("ChangePet_btn").gameObject.SetActive(false);
			tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = LanguageSetting.getString("ListPetData");
		}else{
			tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = string.Empty;
		}
	}
	
	private void changeEQDataField(GameObject tmp, EquipmentRecord dataSource,string EQID, string EQName, string EQLv, string EQHP, string EQATK, string EQMATK, string EQDEF, string EQMDEF, string EQCF, string EQStarNum,string EQEvolve,string EQOwnerID,string EQType,string EQMaxLv,string EQFrame){				
		StartCoroutine(GenStar(int.Parse(EQStarNum),tmp.transform.FindChild("StarPanel").FindChild("Star").gameObject,tmp.transform.FindChild("StarPanel").FindChild("Grid").gameObject));	
		StartCoroutine(loadImgEQIcon(EQID, tmp));
		tmp.transform.Find("NameLabel").GetComponent<UILabel>().text = EQName;
		tmp.transform.Find("Frame").GetComponent<UISprite>().spriteName = EQFrame;
		// The drop button starts hidden and is shown again only by the owner check below.
		tmp.transform.Find("DropEQ_btn").gameObject.SetActive(false);
		// For types 0–2, a level equal to the max (e.g. "10" and "10") hides the upgrade button
		// and keeps evolve; a lower level hides evolve instead.
		if(SelectEQType > 2){
			tmp.transform.Find("UpgradeEQ_btn").gameObject.SetActive(false);
		}else{
			if(EQLv == EQMaxLv)
				tmp.transform.Find("UpgradeEQ_btn").gameObject.SetActive(false);
			else
				tmp.transform.Find("EvolveEQ_btn").gameObject.SetActive(false);
		}		
		string Attr;
		// Any evolution value other than "0" hides both the upgrade and evolve buttons and moves
		// the change button 40 units down.
		if(EQEvolve != "0"){
			tmp.transform.Find("EvolveEQ_btn").gameObject.SetActive(false);
			tmp.transform.Find("UpgradeEQ_btn").gameObject.SetActive(false);
			Attr = LanguageSetting.getString("EQListEvolve");
			tmp.transform.Find("ChangeEQ_btn").localPosition = new Vector3(tmp.transform.Find("ChangeEQ_btn").localPosition.x, tmp.transform.Find("ChangeEQ_btn").localPosition.y - 40.0f, tmp.transform.Find("ChangeEQ_btn").localPosition.z);			
		}else{
			Attr = LanguageSetting.getString("EQListNotEvolve");
		}		
		if(SelectEQType < 3){ // equipment data update
			tmp.transform.Find("LVLabel").GetComponent<UILabel>().text = "LV:" + EQLv;
			tmp.transform.Find("State1").GetComponent<UILabel>().text = EQHP + "\n" + EQMATK + "\n" + EQMDEF + "\n" + Attr;
			tmp.transform.Find("State2").GetComponent<UILabel>().text = EQATK +  "\n" + EQDEF + "\n" + EQCF + "%";
		}else{
			tmp.transform.Find("LVLabel").GetComponent<UILabel>().text = string.Empty;
			// Types 3 and up show every stat except HP with a percent sign; types 0–2 show only
			// the factor as a percent.
			tmp.transform.Find("State1").GetComponent<UILabel>().text = EQHP + "\n" + EQMATK + "%\n" + EQMDEF + "%\n" + Attr;
			tmp.transform.Find("State2").GetComponent<UILabel>().text = EQATK +  "%\n" + EQDEF + "%\n" + EQCF + "%";
		}
		
		string EquipTarget = string.Empty;
		UnityEngine.Debug.Log("EQOwnerID: " + EQOwnerID);
		// An owner value of "0" means nobody has it equipped, so the text is cleared.
		if(EQOwnerID != "0"){			
			for(int count=0;count<gfc.class_pd.getPetDetailLength();count++){
				// Owner ids are compared with pet uuids; if more than one pet matched, the last
				// match in the list would set the name.
				if(gfc.class_pd.getPetDetail(count).getPetUuid() == EQOwnerID){					
					UnityEngine.Debug.Log("Owner " + gfc.class_pd.getPetDetail(count).getPetUuid() + "    " + EQOwnerID);
					EquipTarget = gfc.class_pd.getPetDetail(count).getPetName();					
				}
				// When the owner is the pet shown at mputs.GenWhichPet[ShowWhichPet], the change
				// button is swapped for the drop button.
				if(gfc.class_pd.getPetDetail(gfc.mputs.GenWhichPet[gfc.mputs.ShowWhichPet]).getPetUuid() == EQOwnerID){					//if current equipment had equip by champion
					tmp.transform.Find("ChangeEQ_btn").gameObject.SetActive(false);
					tmp.transform.Find("DropEQ_btn").gameObject.SetActive(true);
				}
			}
			// The text is a fixed label around the owner's name; if no uuid matches, the name part
			// stays empty.
			tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = "已被" + EquipTarget + "裝備";
		}else{
			tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = string.Empty;
		}
	}
	
	private void changeUpgradeField(GameObject tmp,string PetName, string PetLv, string PetHP, string PetATK, string PetMATK, string PetDEF, string PetMDEF, string PetSpd, string PetStarNum,string PetID,string PetTeam,string PetLock,string PetUuid,string PetFrame,bool IsFeed){
		StartCoroutine(GenStar(int.Parse(PetStarNum),tmp.transform.FindChild("StarPanel").FindChild("Star").gameObject,tmp.transform.FindChild("StarPanel").FindChild("Grid").gameObject));
		if (IsFeed) {
			// A fed record loads its image from the item icon folder and shows "Max" in place of
			// its level.
			StartCoroutine(loadImgItem(PetID, tmp));
			PetLv = "Max";
		} else {
			StartCoroutine(loadImgCharIcon(PetID, tmp));
		}
		tmp.transform.Find("NameLabel").GetComponent<UILabel>().text = PetName;
		tmp.transform.Find("LVLabel").GetComponent<UILabel>().text = "LV:" + PetLv;
		tmp.transform.Find("State1").GetComponent<UILabel>().text = PetHP + "\n" + PetMATK + "\n" + PetMDEF;
		tmp.transform.Find("State2").GetComponent<UILabel>().text = PetATK + "\n" + PetDEF + "\n" + PetSpd;
		// The button is shown and the text cleared first; each check below can then hide it, and a
		// later check replaces the text from an earlier one.
		tmp.transform.Find("ChangePet_btn").gameObject.SetActive(true);
		tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = string.Empty;
		// Pets in the team mputs.WhichTeam cannot be chosen.
		for(int count=0;count<gfc.class_td.getTeamDetail(gfc.mputs.WhichTeam).getTeamPetUuIdLength();count++){
			if(gfc.class_td.getTeamDetail(gfc.mputs.WhichTeam).getTeamPetUuId(count) == PetUuid){
				tmp.transform.Find("ChangePet_btn").gameObject.SetActive(false);
				tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = LanguageSetting.getString("ListUpgradeData_CantUseTeam");
			}
		}
		// Pets already listed in mpuus.PetUuid are marked as selected.
		for(int count=0;count<gfc.mpuus.PetUuid.Length;count++){
			if(gfc.mpuus.PetUuid[count] == PetUuid){
				tmp.transform.Find("ChangePet_btn").gameObject.SetActive(false);
				tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = LanguageSetting.getString("ListUpgradeData_Selected");
			}
		}			
		// The lock and self checks come last, so their text wins; e.g. a locked team member shows
		// the lock text, not the team text.
		if(PetLock == "1"){
			tmp.transform.Find("ChangePet_btn").gameObject.SetActive(false);
			tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = LanguageSetting.getString("ListUpgradeData_LockChamp");
		}else if(PetUuid == gfc.class_pd.getPetDetail(gfc.mputs.GenWhichPet[gfc.mputs.ShowWhichPet]).getPetUuid()){
			tmp.transform.Find("ChangePet_btn").gameObject.SetActive(false);
			tmp.transform.Find("TextLabel").GetComponent<UILabel>().text = LanguageSetting.getString("ListUpgradeData_Youself");
		}
	}

	/// <summary>
	/// Turns on the template star, clones it starnum times into StarGrid (3 gives three stars),
	/// waits a frame, lays out the grid and hides the template again; nothing happens if either
	/// object is null.
	/// </summary>
	public IEnumerator GenStar(int starnum,GameObject star,GameObject StarGrid){
		if(star != null && StarGrid != null){
			star.SetActive(true);
			for(int count=0;count<starnum;count++){
				NGUITools.AddChild(StarGrid,star);
			}
			// Reposition runs a frame later, after the clones added above exist.
			yield return 0;
			StarGrid.GetComponent<UIGrid>().Reposition();
			star.SetActive(false);
		}
	}

	/// <summary>
	/// Each icon loader differs only in its path prefix (icon_hero, icon_item, icon_equipment) and
	/// writes to the record's "charicon" texture.
	/// </summary>
	private IEnumerator loadImgCharIcon(string ID,GameObject tmp){	
		yield return StartCoroutine (LoadWWWUtility.loadImg ("icon_hero/" + ID, tmp.transform.Find ("charicon").GetComponent<UITexture> ()));		
	}

    private IEnumerator loadImgItem(string ID, GameObject tmp) {
        yield return StartCoroutine(LoadWWWUtility.loadImg("icon_item/" + ID, tmp.transform.Find("charicon").GetComponent<UITexture>()));
    }

    private IEnumerator loadImgEQIcon(string ID,GameObject tmp){
        yield return StartCoroutine(LoadWWWUtility.loadImg("icon_equipment/" + ID, tmp.transform.Find("charicon").GetComponent<UITexture>()));
    }			
}
