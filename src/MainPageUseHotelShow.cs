/*
 * Drives the hotel screens: a mode menu on page 30, a grid of pet rows on page 31 and a pop-up
 * listing what selling the chosen pets gives. OpenPanel labels the menu. updatePanelProcess
 * rebuilds the grid through the controller's record generator, and applyDataToRecord keeps or
 * destroys each row depending on Mode and whether the pet is a feed pet. Mode also sets the button
 * layout and whether rows start unblocked. SentSellPet collects the unblocked rows into Type, Uuid
 * and WhatGet, then calls init to open the pop-up; finish closes it. canControl is set only by
 * unlock_click and cleared by init and finish.
 */
using UnityEngine;
using System.Collections;

public class MainPageUseHotelShow : MonoBehaviour
{
	public MainPageUseMainFlow gfc;
	
	public GameObject targetPanel;
	public GameObject targetGrid;
	
	public GameObject BtnName;

	public GameObject AskPanel;
	public GameObject AskScrollView;
	
	public Vector2 ScrollViewOriginalPos;

	public GameObject Record;
	/// <summary>
	/// Hotel mode, 1 to 3. It is set before updatePanel and also picks the "Hotel_Btn" title text.
	/// </summary>
	public int Mode;
	/// <summary>
	/// SentSellPet sizes Type and Uuid from this value and writes one entry per unblocked row, so
	/// it must be at least that row count when SentSellPet runs.
	/// </summary>
	public int SellPetCount;
	public string[] Type = new string[1];
	public string[] Uuid = new string[1];
	/// <summary>
	/// Per-kind sell totals over the selected pets. Index j matches getSell(j) and the "SellUse_" +
	/// j text key.
	/// </summary>
	public int[] WhatGet = new int[17];
	
	public int recordSeedHeight = 180;
	public int recordSeedWidth = 160;
	public int fadeAvailableQuan = 20;
	/// <summary>
	/// Saved in Start and restored by init, so each opening of the pop-up starts from the same
	/// position.
	/// </summary>
	private Vector3 panelOriginalPos;
	public bool canControl;

	public GameObject AskPanelShowLabel;
	public GameObject AskPanelBtnLabel;

	public GameObject AskShowDetail;

	public GameObject Btn1Label;
	public GameObject Btn2Label;
	public GameObject Btn3Label;

	/// <summary>
	/// Rows kept in the current grid; counted by applyDataToRecord.
	/// </summary>
	public int PetCount;

	private void Start ()
	{
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		ScrollViewOriginalPos = targetPanel.transform.Find("Scroll View").localPosition;
		panelOriginalPos = AskPanel.transform.localPosition;
	}
	
	/// <summary>
	/// Resets the position and replays both tweens from their start, so the pop-up animates in
	/// every time it opens.
	/// </summary>
	public void init()
	{
		canControl = false;
		AskPanel.transform.localPosition = panelOriginalPos;
		resetAnim();
		AskPanel.SetActive(true);
		gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "in");
		gfc.setBlockPanel(true);
		custom();
	}

	private void custom()
	{
		AskPanelShowLabel.GetComponent<UILabel>().text = LanguageSetting.getString("SellUse_Get");
		AskPanelBtnLabel.GetComponent<UILabel>().text = LanguageSetting.getString("EQUpgradePanel_ConfirmBtn");

		string target = string.Empty;
		// Only reward kinds with a positive total get a line. For example, WhatGet[3] = 1200 adds
		// the "SellUse_3" text, 1200 passed through StringUtility.addCommaToString, and the
		// "SellUse_Much" text.
		for(int i =0 ; i < WhatGet.Length ; i++)
		{
			if(WhatGet[i] > 0)
			{
				target += LanguageSetting.getString("SellUse_" + i) + " " + StringUtility.addCommaToString(WhatGet[i].ToString()) + " " + LanguageSetting.getString("SellUse_Much") + " \n";
			}
		}
		AskShowDetail.GetComponent<UILabel>().text = target;
		// Called after the text changes length, so the list starts from its top.
		AskScrollView.GetComponent<UIScrollView>().ResetPosition();
	}
	
	private void resetAnim()
	{
		AskPanel.GetComponent<TweenScale>().ResetToBeginning();
		AskPanel.GetComponent<TweenScale>().PlayForward();
		
		AskPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		AskPanel.GetComponent<TweenAlpha>().PlayForward();
	}
	
	public void unlock_click()
	{
		canControl = true;
	}
	
	/// <summary>
	/// Closes only when checkNoSituation returns true; otherwise the pop-up stays open and
	/// canControl keeps its value.
	/// </summary>
	public void finish()
	{
		if(gfc.phm.checkNoSituation())
		{
			canControl = false;
			gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "out");
			AskPanel.SetActive(false);
			gfc.setBlockPanel(false);
		}
	}
	
	public void updateData()
	{
		StartCoroutine(gfc.ienum_action.WaitToPetALLData());
	}

	/// <summary>
	/// A row counts as selected when its "Block" child is inactive. Its pet detail index is read
	/// from the row's name, as InnDetailBtn does, since the rows of feed trainers are destroyed.
	/// </summary>
	public void SentSellPet()
	{
		// The arrays are rebuilt on every call, and WhatGet is zeroed in place so totals from an
		// earlier selection do not carry over.
		Type = new string[SellPetCount];
		Uuid = new string[SellPetCount];
		for(int i = 0 ; i < WhatGet.Length ; i ++)
		{
			WhatGet[i] = 0;
		}

		int k = 0;
		for(int i = 0 ; i < targetGrid.transform.childCount ; i ++)
		{
			if(!targetGrid.transform.GetChild(i).Find("Block").gameObject.activeSelf)
			{
				// Element 1 of the row name split on "_" must be an integer pet index, or
				// int.Parse throws.
				int pet = int.Parse(SplitUtility.SplitString(targetGrid.transform.GetChild(i).name, "_")[1]);
				Type[k] = "0";
				Uuid[k] = gfc.class_pd.getPetDetail(pet).getPetUuid();
				k ++;

				for(int j = 0 ; j < WhatGet.Length ; j ++)
				{
					// Only positive sell values are added. Two pets giving 50 and 30 of kind 2
					// make WhatGet[2] = 80.
					if(gfc.class_pd.getPetDetail(pet).getSell(j) > 0)
					{
						WhatGet[j] = WhatGet[j] + gfc.class_pd.getPetDetail(pet).getSell(j);
					}
				}
			}
		}
		
		init();
	}

	public void OpenPanel()
	{
		gfc.phm.showPanel(false, false, false, false, string.Empty);
		gfc.phm.gotoPage(30, true);
		Btn1Label.GetComponent<UILabel>().text = LanguageSetting.getString("Hotel_Btn1");
		Btn2Label.GetComponent<UILabel>().text = LanguageSetting.getString("Hotel_Btn2");
		Btn3Label.GetComponent<UILabel>().text = LanguageSetting.getString("Hotel_Btn3");
		gfc.HotelPanel.transform.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("Hotel_title");
	}
	
	public void updatePanel()
	{
		updatePanelProcess();
	}
	
	private void updatePanelProcess()
	{
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		StartCoroutine(delRecord());
		// Both counters are reset before generation, because applyDataToRecord increments PetCount
		// for each row it keeps.
		SellPetCount = 0;
		PetCount = 0;

		// One row is requested for every pet detail; rows that do not fit the mode are destroyed
		// in applyDataToRecord.
		StartCoroutine(gfc.phm.RecordGenerator(Record, targetPanel, ScrollViewOriginalPos, 
		                                       gfc.class_pd.getPetDetailLength(), applyDataToRecord, 
		                                       false, fadeAvailableQuan, "bottom", recordSeedHeight, true, true, 4, recordSeedWidth));
		GameObject LButton = gfc.ShowAllPetPanel.transform.Find("LButton").gameObject;
		GameObject RButton = gfc.ShowAllPetPanel.transform.Find("RButton").gameObject;
		gfc.ShowAllPetPanel.transform.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("Hotel_Btn" + Mode);
		// Modes 1 and 3 hide the left button and move the right one to x 0. Mode 2 shows both
		// buttons with the right one at x 150. Any other Mode leaves the buttons as they were.
		switch(Mode)
		{
		case 1:
			LButton.SetActive(false);
			RButton.transform.localPosition = new Vector3(0, RButton.transform.localPosition.y, RButton.transform.localPosition.z);
			LButton.transform.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("SellUse_NextStep");
			RButton.transform.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_tag_back");
			break;
		case 2:
			LButton.SetActive(true);
			RButton.transform.localPosition = new Vector3(150, RButton.transform.localPosition.y, RButton.transform.localPosition.z);
			LButton.transform.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("SellUse_NextStep");
			RButton.transform.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_tag_back");
			break;
		case 3:
			LButton.SetActive(false);
			RButton.transform.localPosition = new Vector3(0, RButton.transform.localPosition.y, RButton.transform.localPosition.z);
			LButton.transform.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("SellUse_NextStep");
			RButton.transform.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_tag_back");
			break;
		}
		if(PetCount == 0 && Mode == 3)
		{
			gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("Hotel_dont_have_add_exp_trainer"));
		}
		else
		{
			gfc.phm.showPanel(false, false, false, false, string.Empty);
		}
		gfc.phm.gotoPage(31, true);
	}
	
	/// <summary>
	/// In modes 1 and 3 rows start with Block inactive, which SentSellPet counts as selected; mode
	/// 2 keeps the seed's Block state. Mode 3 keeps only feed pets and the other modes keep only
	/// non-feed pets, so a feed pet in mode 1 is destroyed.
	/// </summary>
	private void applyDataToRecord(int count, GameObject tmp)
	{
		PetRecord tmpData = gfc.class_pd.getPetDetail(count);
		switch(Mode)
		{
			case 1 :
				tmp.transform.Find("Block").gameObject.SetActive(false);
			break;
			case 2 :
			break;
			case 3 :
				tmp.transform.Find("Block").gameObject.SetActive(false);
			break;
		}
		
		if(tmpData.getIsFeed())
		{
			if(Mode != 3)
			{
				Destroy(tmp.gameObject);
			}
			else
			{
				PetCount ++;
				changePetDataField(tmp, tmpData.getPetID(), tmpData.getPetName(), tmpData.getPetRare(), tmpData.getPetLv());
			}
		}
		else
		{
			if(Mode != 3)
			{
				PetCount ++;
				changePetDataField(tmp, tmpData.getPetID(), tmpData.getPetName(), tmpData.getPetRare(), tmpData.getPetLv());
			}
			else
			{
				Destroy(tmp.gameObject);
			}
		}
		
		// This also runs for a row just passed to Destroy, which is only removed at the end of the
		// frame.
		tmp.SetActive(true);
	}
	
	/// <summary>
	/// Mode 3 rows load from the item icon folder and always show "Max" as the level. Other modes
	/// load the hero icon and show the pet's real level.
	/// </summary>
	private void changePetDataField(GameObject tmp, string PetID, string PetName, string rare, string lv)
	{
		if(Mode != 3)
		{
			StartCoroutine(loadImgCharIcon(PetID, tmp));
			tmp.transform.Find("Name").GetComponent<UILabel>().text = PetName;
			tmp.transform.Find("StarNum").GetComponent<UILabel>().text = rare;
			tmp.transform.Find("Lv").GetComponent<UILabel>().text = "Lv: " + lv;
		}else
		{
			StartCoroutine(loadImgItem(PetID, tmp));
			tmp.transform.Find("Name").GetComponent<UILabel>().text = PetName;
			tmp.transform.Find("StarNum").GetComponent<UILabel>().text = rare;
			tmp.transform.Find("Lv").GetComponent<UILabel>().text = "Lv: " + "Max";
		}
	}
	
	/// <summary>
	/// The charicon texture is destroyed and unset before its row, for the same reason as in the
	/// gift box list: destroying a GameObject does not free its texture.
	/// </summary>
	public IEnumerator delRecord()
	{
		Transform target = targetPanel.transform.Find("Scroll View/Grid");

		for(int child = 0; child < target.childCount; child++)
		{
			Destroy(target.GetChild(child).Find("charicon").GetComponent<UITexture>().mainTexture);
			target.GetChild(child).Find("charicon").GetComponent<UITexture>().mainTexture = null;
			Destroy(target.GetChild(child).gameObject);
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Both loaders write into the row's charicon texture; only the folder prefix differs.
	/// </summary>
	private IEnumerator loadImgCharIcon(string ID, GameObject tmp)
	{
		yield return StartCoroutine(LoadWWWUtility.loadImg("icon_hero/" + ID, tmp.transform.Find("charicon").GetComponent<UITexture>()));
	}
	private IEnumerator loadImgItem(string ID, GameObject tmp)
	{
		yield return StartCoroutine(LoadWWWUtility.loadImg("icon_item/" + ID, tmp.transform.Find("charicon").GetComponent<UITexture>()));
	}
}
