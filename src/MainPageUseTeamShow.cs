/*
 * Shows the team currently in use as two linked lists: hero icons in the first panel and full
 * character images in the second. A detail area shows the pet centered in the second grid.
 * updatePanelProcess finds the in-use team, packs its valid pet slots into GenWhichPet and
 * TeamPetID, and has RecordGenerator build both lists from those arrays. Update then polls Grid2's
 * centered record every frame on the team and pet-detail pages. When the centered index changes or
 * needUpdate is set, it refills the name, level, stats, star row and equipment icons. Record names
 * ending in _N carry the slot index that ties the grids to the arrays.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class MainPageUseTeamShow : MonoBehaviour {
    public MainPageUseMainFlow gfc;
    public GameObject targetPanel1, targetPanel2;
    public GameObject recordSeed, recordSeed2;
    public GameObject StarGrid, star;
	public Vector2 ScrollViewOriginalPos1;
    public Vector2 ScrollViewOriginalPos2;
    private int recordSeedHeight = 500;
    public UICenterOnChild Grid1,Grid2;

    public UILabel NameLabel,LVLabel,HPLabel,ATKLabel,MATKLabel,DEFLabel,MDEFLabel;
    public int WhichTeam = 1;
    public GameObject Btn7;

    /// <summary>
    /// Maps each packed team slot to an index in the pet detail list. It is filled by
    /// updatePanelProcess and read by Update.
    /// </summary>
    public int[] GenWhichPet = new int[_PetSetting.TEAM_PET_COUNT_MAX];
    /// <summary>
    /// Slot index of the pet whose details are shown. Update compares it every frame with the index
    /// of the centered record.
    /// </summary>
    public int ShowWhichPet = 1;
    /// <summary>
    /// needUpdate forces one refresh of the detail area in Update. EQNoNeedUpdate, when set before
    /// updatePanel, skips deleting and regenerating the records for that single call and is then
    /// cleared.
    /// </summary>
    public bool needUpdate,EQNoNeedUpdate;
    public string[] TeamPetID = new string[_PetSetting.TEAM_PET_COUNT_MAX] { _PetSetting.PET_INVALID_ID, _PetSetting.PET_INVALID_ID, _PetSetting.PET_INVALID_ID, _PetSetting.PET_INVALID_ID, _PetSetting.PET_INVALID_ID, _PetSetting.PET_INVALID_ID };
    public string[] TeamPetFrame = new string[_PetSetting.TEAM_PET_COUNT_MAX] { _PetSetting.PET_INVALID_ID, _PetSetting.PET_INVALID_ID, _PetSetting.PET_INVALID_ID, _PetSetting.PET_INVALID_ID, _PetSetting.PET_INVALID_ID, _PetSetting.PET_INVALID_ID };
    public UILabel TitleLabel,StatusLabel;
    public GameObject [] EQTypePic = new GameObject[(int)_PetDetailSetting.EQ_COUNT];
    public UILabel Upgrade_Btn,Detail_Btn,Evolve_Btn;
    /// <summary>
    /// Seconds left in the window during which ForceCenter keeps recentering on the first record.
    /// </summary>
    private float TimeLeft = 1.0f;

    public bool FirstBlood;

    void Start () {
        gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
        ScrollViewOriginalPos1 = targetPanel1.transform.Find("Scroll View").localPosition;
        ScrollViewOriginalPos2 = targetPanel2.transform.Find("Scroll View").localPosition;
        TitleLabel.text = LanguageSetting.getString("TeamPanel_TitleLabel");
        StatusLabel.text = LanguageSetting.getString("TeamPanel_StatusLabel");
        Upgrade_Btn.text = LanguageSetting.getString("TeamPanel_Upgrade_Btn");
        Detail_Btn.text = LanguageSetting.getString("TeamPanel_Detail_Btn");
        Evolve_Btn.text = LanguageSetting.getString("TeamPanel_Evolve_Btn");
        EQTypePic[0].transform.parent.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("TeamPanel_type_weapon");
        EQTypePic[1].transform.parent.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("TeamPanel_type_wear");
        EQTypePic[2].transform.parent.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("TeamPanel_type_accessory");
        EQTypePic[3].transform.parent.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("TeamPanel_type_riding");
    }
    public void GoToCenter(GameObject BtnName)
    {
        // The element after the first underscore in the pressed button's name picks the record, so
        // a button named HeroButton_3 centers Grid2 on HeroButton_3.
        int Which = int.Parse(SplitUtility.SplitString(BtnName.name, "_")[1]);
        Grid2.CenterOn(Grid2.transform.FindChild("HeroButton_" + Which));
    }
    void Update()
    {
        ForceCenter();
        if (gfc.phm.checkIsTargetPage((int)PAGE_CONTROL_TAG.PAGE_TEAM) || 
            gfc.phm.checkIsTargetPage((int)PAGE_CONTROL_TAG.PAGE_PETDETAIL) || 
            gfc.phm.checkIsTargetPage((int)PAGE_CONTROL_TAG.PAGE_PETDETAIL_ADJ) || 
            gfc.phm.checkIsTargetPage((int)PAGE_CONTROL_TAG.PAGE_PETDETAIL_EXC) || 
            gfc.phm.checkIsTargetPage((int)PAGE_CONTROL_TAG.PAGE_PETDETAIL_EQP)
            ) {
                if (Grid2.centeredObject != null) {
                    // A centered record named HeroButton_2 yields slot 2. Any difference from
                    // ShowWhichPet triggers a refresh.
                    if (ShowWhichPet != int.Parse(SplitUtility.SplitString(Grid2.centeredObject.name, "_")[1])) {
                        needUpdate = true;
                    }

                    if (needUpdate == true) {
                        ShowWhichPet = int.Parse(SplitUtility.SplitString(Grid2.centeredObject.name, "_")[1]);
                        NameLabel.text = gfc.class_pd.getPetDetail(GenWhichPet[ShowWhichPet]).getPetName();
                        LVLabel.text = gfc.class_pd.getPetDetail(GenWhichPet[ShowWhichPet]).getPetLv();
                        HPLabel.text = gfc.class_pd.getPetDetail(GenWhichPet[ShowWhichPet]).getTotalHP();
                        ATKLabel.text = gfc.class_pd.getPetDetail(GenWhichPet[ShowWhichPet]).getTotalATK();
                        MATKLabel.text =gfc.class_pd.getPetDetail(GenWhichPet[ShowWhichPet]).getTotalMATK();
                        DEFLabel.text = gfc.class_pd.getPetDetail(GenWhichPet[ShowWhichPet]).getTotalDEF();
                        MDEFLabel.text = gfc.class_pd.getPetDetail(GenWhichPet[ShowWhichPet]).getTotalMDEF();
                        // Stars are rebuilt only when the rarity differs from the number of
                        // children currently in StarGrid.
                        int tmpStar =int.Parse (gfc.class_pd.getPetDetail(GenWhichPet[ShowWhichPet]).getPetRare());

                        if(tmpStar != StarGrid.transform.childCount)
                        {
                            StartCoroutine(GenStar(tmpStar));
                            // GenStar runs up to its first yield immediately, activating the star
                            // template and cloning it. Hiding the template afterwards leaves only
                            // the clones visible.
                            star.SetActive(false);
                        }
                        for(int X=0; X < EQTypePic.Length; X++)
                        {
                            // An equipment id of "0" marks an empty slot, which loads the icon
                            // named 00000 instead.
                            if(gfc.class_pd.getPetDetail(GenWhichPet[ShowWhichPet]).getEq(X) != "0")
                            {
                                StartCoroutine(loadImgItemIcon(gfc.class_pd.getPetDetail(GenWhichPet[ShowWhichPet]).getEq(X), EQTypePic[X]));

                            }
                            else{
                                StartCoroutine(loadImgItemIcon("00000", EQTypePic[X]));
                            }
                        }
                        needUpdate = false;
                    }
                }
                else if (Grid2.transform.childCount != 0)
                {
                    // When nothing is centered yet but records exist, the first record is centered
                    // so the next frame has a pet to show.
                    Grid2.CenterOn(Grid2.transform.FindChild("HeroButton_0"));
                }
            }
    }

    void ForceCenter()
    {
        // For one second after a rebuild (FirstBlood is set by updatePanelProcess), Grid2 is
        // recentered on HeroButton_0 every frame. After that the flag clears and the timer returns
        // to 1 for the next rebuild.
        if (FirstBlood)
        {
            if (TimeLeft > 0)
            {
                Grid2.CenterOn(Grid2.transform.FindChild("HeroButton_0"));
                TimeLeft -= Time.deltaTime;
            }
            else
            {
                FirstBlood = false;
                TimeLeft = 1.0f;
            }
        }
    }
    public IEnumerator GenStar(int starnum)
    {
        // Destroy is deferred to the end of the frame, so the loop sees a fixed childCount. The
        // grid is repositioned one frame later, after the old stars are gone.
        for (int child = 0; child < StarGrid.transform.childCount; child++)
        {
            Destroy(StarGrid.transform.GetChild(child).gameObject);
        }
        star.SetActive(true);
        for (int i = 0; i < starnum; i++)
        {
            NGUITools.AddChild(StarGrid, star);
        }
        yield return 0;
        StarGrid.GetComponent<UIGrid>().Reposition();
    }
    public void updatePanel() { // player request to open team panel
        updatePanelProcess();
    }
    public void updateData() {
        StartCoroutine(gfc.ienum_action.WaitToPetALLData(true));
    }
    private void updateFinish() { // if targetPanel data is ready, process this
        gfc.phm.showPanel(false, false, false, false, string.Empty);
        gfc.phm.gotoPage((int)PAGE_CONTROL_TAG.PAGE_TEAM, true);
    }

    /// <summary>
    /// Clears both grids and resets every TeamPetID slot to invalid. In the icon grid, the child
    /// named HeroButton_7 is kept.
    /// </summary>
    public IEnumerator delRecord() {
        Transform target = targetPanel1.transform.Find("Scroll View/Grid");
        for (int child = 0; child < target.childCount; child++)
        {
            if (target.GetChild(child).name != "HeroButton_7")
            {
                target.GetChild(child).transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = null;
                Destroy(target.GetChild(child).gameObject);
            }
        }

        target = targetPanel2.transform.Find("Scroll View/Grid");
        for (int child = 0; child < target.childCount; child++)
        {
            target.GetChild(child).GetComponent<UITexture>().mainTexture = null;
            Destroy(target.GetChild(child).gameObject);
        }
        for(int i=0;i<TeamPetID.Length;i++)
        {
            TeamPetID[i] = _PetSetting.PET_INVALID_ID;
        }
        yield return null;
    }

    private void updatePanelProcess() {
        // 若須更新則將Record Panel淡入出、目標類別所有物品更新，淡入和隱藏的時間軸有重
        gfc.phm.showPanel(false, false, true, false, string.Empty);
        Btn7.SetActive(false);

        if (EQNoNeedUpdate == false)
        {
            StartCoroutine(delRecord());
        } 


        gfc.phm.gotoPage((int)PAGE_CONTROL_TAG.PAGE_TEAM, true);
        int petchecker = 0;
        // The last team whose last-use value equals CURRENT_IN_USE wins. If none matches,
        // WhichTeam keeps its previous value, which starts at 1.
        for (int i = 0; i < gfc.class_td.getTeamDetailLength(); i++)
        {
            if (gfc.class_td.getTeamDetail(i).getLastUse() == _PetSetting.CURRENT_IN_USE)
            {
                WhichTeam = i;
            }
        }
        // Valid slots are packed to the front. With slot uuids [A, invalid, B], petchecker ends at
        // 2, and entries 0 and 1 hold A's and B's pet index, ID and frame. A uuid with no matching
        // pet still counts but leaves its entry unchanged.
        for (int i = 0; i < gfc.class_td.getTeamDetail(WhichTeam).getTeamPetUuIdLength(); i++) {
            if (gfc.class_td.getTeamDetail(WhichTeam).getTeamPetUuId(i) != _PetSetting.PET_INVALID_ID)
            {
                petchecker++;
                for (int j = 0; j < gfc.class_pd.getPetDetailLength(); j++) {
                    if (gfc.class_pd.getPetDetail(j).getPetUuid() == gfc.class_td.getTeamDetail(WhichTeam).getTeamPetUuId(i))
                    {
                        GenWhichPet[petchecker-1] = j;
                        TeamPetID[petchecker - 1] = gfc.class_pd.getPetDetail(j).getPetID();
                        TeamPetFrame[petchecker - 1] = gfc.class_pd.getPetDetail(j).getFrameName();
                    }
                }

            }
        }
        if (EQNoNeedUpdate == false)
        {
            // Both lists get petchecker records. The icon list uses applyDataToRecord2 and the
            // character list uses applyDataToRecord, and each reads TeamPetID by record index.
            StartCoroutine(gfc.phm.RecordGenerator(recordSeed, targetPanel1, ScrollViewOriginalPos1, petchecker, applyDataToRecord2, false, 5, "right", 0, false, true, 1, 200));
            StartCoroutine(gfc.phm.RecordGenerator(recordSeed2, targetPanel2, ScrollViewOriginalPos2, petchecker, applyDataToRecord, false, 5, "right", recordSeedHeight, false, true, 1, 200));
        } 


        // Btn7 is shown when any of the TEAM_PET_COUNT_MAX slots is still invalid, meaning the
        // team has a free place.
        for (int i = 0; i < _PetSetting.TEAM_PET_COUNT_MAX; i++)
        {
            if (TeamPetID[i] == _PetSetting.PET_INVALID_ID)
            {
                Btn7.SetActive(true);
                break;
            }
            
        }
        gfc.phm.showPanel(false, false, false, false, string.Empty);
        // needUpdate makes the next Update refill the detail area. FirstBlood starts ForceCenter's
        // one-second recentering on the first pet.
        needUpdate = true;
        EQNoNeedUpdate = false;
        gfc.phm.gotoPage((int)PAGE_CONTROL_TAG.PAGE_TEAM, true);
        gfc.PetDetailPanel.GetComponent<UIPanel>().Refresh();
        FirstBlood = true;
    }
    public void applyDataToRecord(int count, GameObject tmp) {
        StartCoroutine(loadImgChar(TeamPetID[count], tmp));
    }
    public void applyDataToRecord2(int count, GameObject tmp) {
        StartCoroutine(loadImgCharIcon(TeamPetID[count], tmp));
    }
    /// <summary>
    /// The three loaders differ only in folder prefix and target: char/ loads into the record's own
    /// texture, icon_hero/ into its child Texture, and icon_equipment/ into the given object's
    /// texture.
    /// </summary>
    private IEnumerator loadImgChar(string ID, GameObject tmp) {
        yield return StartCoroutine(LoadWWWUtility.loadImg(
        "char/" + ID, 
        tmp.GetComponent<UITexture>()));
    }
    private IEnumerator loadImgCharIcon(string ID, GameObject tmp) {
        yield return StartCoroutine(LoadWWWUtility.loadImg(
        "icon_hero/" + ID, 
        tmp.transform.Find("Texture").GetComponent<UITexture>()));
    }
    private IEnumerator loadImgItemIcon(string ID, GameObject tmp) {
        yield return StartCoroutine(LoadWWWUtility.loadImg(
        "icon_equipment/" + ID, 
        tmp.GetComponent<UITexture>()));
    }
}
