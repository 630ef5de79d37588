/*
 * Fills the equipment upgrade page for the item picked by WhichType and WhichEQ. updateData looks
 * up that item's uuid and starts WaitToEQUpgradeState, and assignDataToPage then combines EQData
 * with the item's current values, so it must run after EQData is filled. Items that can still
 * level up show the stat gains and the price. The others show evolution materials from class_eqei,
 * or a completed label once evolved. Stars are rebuilt only when the rarity count changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPageUseEQUpgradeShow : MonoBehaviour
{
	public MainPageUseMainFlow gfc;

	public GameObject targetPanel1;

	//直接連動
	public GameObject EQTexture;
	public GameObject EvolveText;
	public GameObject CostText;
	public GameObject CompleteText;
	public GameObject OKBtn;

	/// <summary>
	/// Five material slots; any material entries beyond the fifth are not shown.
	/// </summary>
	public GameObject[] NeedItem = new GameObject[5];
	public GameObject StarGrid;
	public GameObject star;
	//數值直接連動
	public UILabel NameLabel;
	public UILabel State1Label;
	public UILabel State2Label;
	public UILabel PriceLabel;
	public UILabel StateLabel;
	public UILabel ConfirmBtn;
	public UILabel Cost_text;
	public UILabel Evolve_text;
	public UILabel Complete_text;

	public int SelectedEQ;
	public int WhichEQ;
	public string WhichType;
	
	private string Lv;
	private string HP;
	private string Atk;
	private string Def;
	private string Matk;
	private string Mdef;
	private string Cf;
	private string Price;
	
	public bool UpgradeOn;
	
	/// <summary>
	/// Index 0 is the price, and indexes 1 to 6 are the gains for HP, Atk, Matk, Def, Mdef and
	/// critical factor, in the order assignDataToPage reads them.
	/// </summary>
	public string[] EQData = new string[7];
	public string SelectedEQUuid = "0";

	private void Start ()
	{
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		StateLabel.text = LanguageSetting.getString("EQUpgradePanel_StateLabel");
		ConfirmBtn.text = LanguageSetting.getString("EQUpgradePanel_ConfirmBtn");
		Cost_text.text = LanguageSetting.getString("EQUpgradePanel_Cost_text");
		Evolve_text.text = LanguageSetting.getString("EQUpgradePanel_Evolve_text");
		Complete_text.text = LanguageSetting.getString("EQUpgradePanel_Complete_text");
	}

	public void updateData () {
		SelectedEQUuid = gfc.class_ed.getTypeData (WhichType, WhichEQ).getOwnerEquipUuid ();
		StartCoroutine (gfc.ienum_action.WaitToEQUpgradeState (SelectedEQUuid));
	}

	public void assignDataToPage () {
		NameLabel.text = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipName ();

		/// loadEQImg
		StartCoroutine (loadImgEQ (gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipID (), EQTexture));
		
		OKBtn.SetActive(true);
		CompleteText.SetActive(false);

		// Only types below 3 can level up, and only while below the maximum level. For example,
		// level 9 of max 10 shows 9(+1), while level 10 switches to the evolve view.
		if(int.Parse(WhichType) < 3) {
			if(int.Parse(gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipLV()) < int.Parse(gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipMaxLV())) {
				UpgradeOn = true;
			} else {
				UpgradeOn = false;
			}
		} else {
			UpgradeOn = false;
		}
		if(UpgradeOn == true) {
			
			Lv = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipLV () + "(+1)";
			PriceLabel.text = EQData [0]; //price
			// Each stat shows its current value with the EQData gain in brackets; the critical
			// factor also gets percent signs.
			HP = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipCurrentHP() + " (+" + EQData [1] + ")";
			Atk = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipCurrentAtk() + " (+" + EQData [2] + ")";
			Matk = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipCurrentMatk() + " (+" + EQData [3] + ")";
			Def = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipCurrentDef() + " (+" + EQData [4] + ")";
			Mdef = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipCurrentMdef() + " (+" + EQData [5] + ")";
			Cf = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipCurrentCriticalFactor() + "% (+" + EQData [6] + "%)";
			

			EvolveText.SetActive(false);
			CostText.SetActive(true);
			
			for(int i = 0; i < NeedItem.Length; i++) {
				NeedItem[i].SetActive(false);
			}
			
		} else {
			
			Lv = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipLV ();
			PriceLabel.text = EQData [0]; //price
			HP = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipCurrentHP();
			Atk = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipCurrentAtk();
			Matk = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipCurrentMatk();
			Def = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipCurrentDef();
			Mdef = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipCurrentMdef();
			Cf = gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipCurrentCriticalFactor();
			
			CostText.SetActive(false);
			EvolveText.SetActive(true);
			
			// Each slot with a matching class_eqei entry shows that material's icon, name and
			// required amount, and the remaining slots are hidden.
			for(int i = 0; i < NeedItem.Length; i++) {
				if(i < gfc.class_eqei.getEQDataLength()) {
					NeedItem[i].SetActive(true);
					StartCoroutine(loadImgItem(gfc.class_eqei.getEQData(i).getItemId(), NeedItem[i]));
					NeedItem[i].transform.Find("ItemName").GetComponent<UILabel>().text = gfc.class_eqei.getEQData(i).getItemName();
					NeedItem[i].transform.Find("ItemNum").GetComponent<UILabel>().text = gfc.class_eqei.getEQData(i).getItemNeedsAmount();
				} else {
					NeedItem[i].SetActive(false);
				}
			}
		}
		
		// An item that can't level up and whose evolution value is "1" has its button and evolve
		// text hidden, and the completed label shown instead.
		if(UpgradeOn == false && gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipEvolution() == "1") {
			EvolveText.SetActive(false);
			OKBtn.SetActive (false);
			CompleteText.SetActive (true);
		}
		
		// Level, HP, Atk and Def go in the first column; Matk, Mdef and critical factor go in the
		// second.
		State1Label.text = Lv + "\n" + HP + "\n" + Atk + "\n" + Def;
		State2Label.text = Matk + "\n" + Mdef + "\n" + Cf;
		
		int StarNum = int.Parse(gfc.class_ed.getTypeData (WhichType, WhichEQ).getEquipRare());
		if(StarNum != StarGrid.transform.childCount) {
			// GenStar runs synchronously up to its first yield, so the star template is switched
			// on while the clones are made and is hidden again on the next line.
			StartCoroutine(GenStar(StarNum));
			star.SetActive(false);
		}

		gfc.phm.gotoPage((int)GamePageEnum.indexElem.EquipLevelUp, true);
	}
	
	/// <summary>
	/// Destroy is deferred, so the loop reaches every old star. The template is then activated so
	/// its clones start active, and the grid is repositioned one frame later.
	/// </summary>
	public IEnumerator GenStar(int starnum) {
		int child = 0;
		while (child < StarGrid.transform.childCount) {
			Object.Destroy(StarGrid.transform.GetChild(child).gameObject);
			child ++;
		}
		star.SetActive(true);
		for(int i = 0; i < starnum; i ++) {
			NGUITools.AddChild (StarGrid, star);
		}
		yield return 0;
		StarGrid.GetComponent<UIGrid>().Reposition ();	
	}

	/// <summary>
	/// Both loaders wait for LoadWWWUtility.loadImg to finish, each reading from its own icon
	/// folder.
	/// </summary>
	private IEnumerator loadImgEQ(string ID, GameObject tmp) {
		yield return StartCoroutine(LoadWWWUtility.loadImg("icon_equipment/" + ID, tmp.GetComponent<UITexture>()));
	}

	private IEnumerator loadImgItem(string ID, GameObject tmp) {
		yield return StartCoroutine(LoadWWWUtility.loadImg("icon_item/" + ID, tmp.GetComponent<UITexture>()));
	}
}
