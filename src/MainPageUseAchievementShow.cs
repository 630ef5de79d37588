/*
 * Builds the achievement list panel for one of two tabs, achieved or not yet achieved, and handles
 * taps on each record's button. updatePanel sets category, which returnAch and applyDataToRecord
 * later read, so it must be set before rows are generated. updatePanelProcess locks the UI, clears
 * the old rows, draws the tabs and hands applyDataToRecord to gfc.phm.RecordGenerator as the
 * per-row callback. Each row's button title is chosen from the achievement's state, and
 * AchieveRecordBtnClick later reads that same title to decide which request to start.
 */
using UnityEngine;
using System.Collections;

public class MainPageUseAchievementShow : MonoBehaviour
{
	public MainPageUseMainFlow gfc;
	public GameObject recordSeed;
	public GameObject targetPanel;
	public Vector2 ScrollViewOriginalPos;
	
	public int category;
	/// <summary>
	/// One-shot flag: setScrollViewStayPos clears it so the next generation keeps the scroll
	/// position, and each successful generation sets it back to true.
	/// </summary>
	private bool needReposition;
	
	public int recordSeedHeight = 190;
	public int fadeAvailableQuan = 5;
	
	public string returnShow;
	
	// Use this for initialization
	void Start ()
	{
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.AchievementPanel;
		ScrollViewOriginalPos = (Vector2)(targetPanel.transform.Find("Scroll View").localPosition);
		category = 0;
		needReposition = true;
		returnShow = string.Empty;
	}

	public void setScrollViewStayPos()
	{
		needReposition = false;
	}
	
	public void updatePanel(int _category = 0)
	{
		category = _category;
		updatePanelProcess();
	}
	
	private void updatePanelProcess()
	{
		//UI LOCK
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		StartCoroutine(delRecord());
		customTagEnableHandler();
		
		// Category 0 uses the achieved list and 1 the not-achieved list; an empty list or any
		// other category value falls to the empty-alert branch.
		if(category.Equals(0) && gfc.class_ach.getHasAchieveListLength() > 0)
		{
			//Generate
			StartCoroutine(gfc.phm.RecordGenerator(recordSeed, targetPanel, ScrollViewOriginalPos, gfc.class_ach.getHasAchieveListLength(), applyDataToRecord, true, fadeAvailableQuan, "right", recordSeedHeight, false, needReposition, 1, 200));
			// RecordGenerator runs as a coroutine, so these lines run once it reaches its first
			// yield, not after all rows exist.
			emptyRecordAlert(false);
			//Need Reset ScrollView Position
			needReposition = true;
			updateFinish();
		}else if(category.Equals(1) && gfc.class_ach.getHasNotAchieveListLength() > 0)
		{
			//Generate
			StartCoroutine(gfc.phm.RecordGenerator(recordSeed, targetPanel, ScrollViewOriginalPos, gfc.class_ach.getHasNotAchieveListLength(), applyDataToRecord, true, fadeAvailableQuan, "right", recordSeedHeight, false, needReposition, 1, 200));
			emptyRecordAlert(false);
			//Need Reset ScrollView Position
			needReposition = true;
			updateFinish();
		}
		else
		{
			// After updateFinish, showPanel is called again with the no-record text.
			emptyRecordAlert(true);
			updateFinish();
			//UI UNLOCK
			gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("main_page_achievement_no_record"));
		}
	}
	
	private void customTagEnableHandler()
	{
		gfc.phm.TagHandle(targetPanel, new string[]{LanguageSetting.getString("main_page_achievement_tag_finished"), 
							   					    LanguageSetting.getString("main_page_achievement_tag_not_finish")}, category);
	}
	
	private void emptyRecordAlert(bool enable)
	{
		targetPanel.transform.Find("EmptyAlertLabel").GetComponent<UILabel>().text = enable ? LanguageSetting.getString("main_page_achievement_no_record") : string.Empty;
		targetPanel.transform.Find("Scroll View").GetComponent<UIScrollView>().verticalScrollBar.alpha = enable ? 0 : 1;
	}
		
	private void updateFinish()
	{
		//Gen Ok
		gfc.phm.showPanel(false, false, false, false, string.Empty);
		gfc.phm.gotoPage(26, true);
	}
	
	/// <summary>
	/// Maps a row index to the achievement in the list chosen by category; the index must be below
	/// that list's length.
	/// </summary>
	private Achievement returnAch(int count)
	{
		if(category.Equals(0))
			return gfc.class_ach.getHasAchieveList(count);
		else
			return gfc.class_ach.getHasNotAchieveList(count);
	}
	
	void applyDataToRecord(int count, GameObject tmp)
	{
			//Asign Name Data And Record Data
			Achievement cAch = returnAch(count);
			
			//Asign Value Data
			tmp.transform.Find("DisplayNameLabel").GetComponent<UILabel>().text = "[ff0000]" + cAch.getName() + "[-]";
			tmp.transform.Find("DisplayDesc").GetComponent<UILabel>().text = "【條件】: " + cAch.getDesc() + "\n【獎勵】: " + cAch.getRewardType() + " " + cAch.getRewardValue();
			
			//Status Hadle
			if(!cAch.getBoolHasAchieved())
				{Destroy(tmp.transform.Find("FinishedChop").gameObject);Destroy(tmp.transform.Find("UseButton").gameObject);}
			else
			{
				// Achieved rows get one of three button titles, and AchieveRecordBtnClick compares
				// the title text with these same localized strings, so the title is the only state
				// the row keeps.
				if(!cAch.getBoolGotGift())
				{
					tmp.transform.Find("UseButton/Title").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_achievement_get_gift");
					tmp.transform.Find("UseButton/Background").GetComponent<UISprite>().color = new Color32(65, 255, 0, 255);
				}
				else
				{
					// A gifted achievement whose name equals the player's current achieve name
					// offers to unuse it; any other gifted one offers to use it.
					if(cAch.getName().Equals(DataMaster.PlayerData.getAchieveName(true)))
					{
						tmp.transform.Find("UseButton/Title").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_achievement_unuse_this_neckname");
						tmp.transform.Find("UseButton/Background").GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
					}
					else
					{
						tmp.transform.Find("UseButton/Title").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_achievement_use_this_neckname");
						tmp.transform.Find("UseButton/Background").GetComponent<UISprite>().color = new Color32(255, 70, 255, 255);
					}
				}
			}
	}
	
	public IEnumerator delRecord()
	{
		Transform target = targetPanel.transform.Find("Scroll View/Grid");
		// Destroy is deferred to the end of the frame, so childCount does not shrink during the
		// loop and every child is reached.
		for(int child = 0; child < target.childCount; child++)
        {
			Destroy(target.GetChild(child).gameObject);
		}		
		yield return null;
	}
	
	public void AchieveRecordBtnClick(GameObject record)
	{
		string buttonType = record.transform.Find("UseButton/Title").GetComponent<UILabel>().text;
		// Expects the record's name to carry the list index as its second '_'-separated part, e.g.
		// "Record_3" gives 3; int.Parse throws if that part is missing or not a number.
		int index = int.Parse(SplitUtility.SplitString(record.name, "_")[1]);

		// Only rows of achieved items keep a UseButton, and the index is read from the achieved
		// list.
		string recordIdStr = gfc.class_ach.getHasAchieveList(index).getRecordId();
		if(buttonType.Equals(LanguageSetting.getString("main_page_achievement_get_gift")))//into chapter
		{
			StartCoroutine(gfc.ienum_action.WaitToGotAchieveGift(recordIdStr));
		}
		else if(buttonType.Equals(LanguageSetting.getString("main_page_achievement_use_this_neckname")))//Use Achieve
		{
			StartCoroutine(gfc.ienum_action.WaitToAchieveNameChange(recordIdStr));
		}
		else if(buttonType.Equals(LanguageSetting.getString("main_page_achievement_unuse_this_neckname")))//Unuse Achieve
		{
			// "0" is sent as the id for clearing the nickname; AchieveFindAchieveNameById returns
			// the same "0" when no id matches.
			StartCoroutine(gfc.ienum_action.WaitToAchieveNameChange("0"));
		}
	}
	
	private string AchieveFindAchieveNameById(string id)
	{
		for(int i = 0; i < gfc.class_ach.getHasAchieveListLength(); i++)
		{
			if(id.Equals(gfc.class_ach.getHasAchieveList(i).getRecordId()))
				return gfc.class_ach.getHasAchieveList(i).getName();
		}
		
		return "0";
	}
	
	public void AchieveTempChangePlayerClassAchieveName(string id)
	{
		// Sets the player's achieve name locally from the record id; applyDataToRecord compares
		// row names against it on the next redraw.
		DataMaster.PlayerData.setAchieveName(AchieveFindAchieveNameById(id));
	}
}
