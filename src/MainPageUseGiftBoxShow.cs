/*
 * Fills the gift box panel with one row per gift in the selected category, clearing the old rows
 * first and building new ones through the controller's record generator. updatePanel chooses the
 * category, where 2 means pick one automatically, and decides whether a rebuild is needed.
 * updatePanelProcess shows the loading panel, deletes the rows and sets the tabs. It then either
 * generates rows, which applyDataToRecord fills, or shows the empty alert. Every path ends in
 * updateFinish, which shows page 9. The category and needReposition fields carry state between
 * calls; setScrollViewStayPos clears needReposition for the next non-empty rebuild only.
 */
using UnityEngine;
using System.Collections;

public class MainPageUseGiftBoxShow : MonoBehaviour
{
	public MainPageUseMainFlow gfc;

	public GameObject recordSeed;
	public GameObject targetPanel;
	/// <summary>
	/// Local position of the "Scroll View", captured once in Start and handed to the record
	/// generator on every rebuild.
	/// </summary>
	public Vector2 ScrollViewOriginalPos;

	/// <summary>
	/// Current tab index. It is -1 after Start, so any concrete category requested away from page 9
	/// differs from it and triggers a rebuild.
	/// </summary>
	public int category;
	/// <summary>
	/// Passed to the record generator as its reposition flag and set back to true after each
	/// non-empty rebuild.
	/// </summary>
	private bool needReposition;

	public int recordSeedHeight = 190;
	public int fadeAvailableQuan = 5;
	public GameObject GiftBtn;

	private void Start ()
	{
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.GiftBoxPanel;
		ScrollViewOriginalPos = targetPanel.transform.Find("Scroll View").localPosition;
		
		category = -1;
		needReposition = true;
	}
	
	public void setScrollViewStayPos()
	{
		needReposition = false;
	}

	public void updateData()
	{
		StartCoroutine(gfc.ienum_action.WaitToGetGiftBox());
	}

	/// <summary>
	/// On page 9 the list always rebuilds, keeping the current category unless a concrete one is
	/// passed. Elsewhere it rebuilds only when the category changes: with category 1, a call with 1
	/// only runs updateFinish. A call with 2 always rebuilds, because the old value is replaced by
	/// 2 before the comparison.
	/// </summary>
	public void updatePanel(int _category = 2)
	{
		if(gfc.phm.checkIsTargetPage(9))
		{
			if(_category != 2)
			{
				category = _category;
			}
			
			updatePanelProcess(true);
		}
		else
		{
			int _tmpCategory = category;
			if(_category == 2)
			{
				// Prefers the first non-empty list. If both lists are empty it falls back to 0, so
				// the empty alert shows on that tab.
				if(gfc.class_gb.getGiftBoxListLength(0) > 0)
				{
					_category = 0;
				}
				else if(gfc.class_gb.getGiftBoxListLength(1) > 0)
				{
					_category = 1;
				}
				else
				{
					_category = 0;
				}
				
				_tmpCategory = 2;
			}
			
			category = _category;
			
			updatePanelProcess(_tmpCategory != category);
		}
	}
	
	private void updatePanelProcess(bool needUpdate)
	{
		if(needUpdate == true)
		{
			gfc.phm.showPanel(false, false, true, false, string.Empty);
			// Old rows are destroyed before the generator adds new ones. Unity's Destroy only
			// takes effect at the end of the frame.
			StartCoroutine(delRecord());
			customTagEnableHandler();
			if(gfc.class_gb.getGiftBoxListLength(category) > 0)
			{
				StartCoroutine(gfc.phm.RecordGenerator(recordSeed, targetPanel, ScrollViewOriginalPos, 
			                                       gfc.class_gb.getGiftBoxListLength(category), applyDataToRecord, 
			                                       true, fadeAvailableQuan, "right", recordSeedHeight, true, needReposition));
			
				emptyRecordAlert(false);
				
				// The stay-in-place request from setScrollViewStayPos therefore lasts for one
				// non-empty rebuild only.
				needReposition = true;
				
				updateFinish();
			}
			else
			{
				emptyRecordAlert(true);

				updateFinish();
				
				// This runs after updateFinish has hidden the loading panel, so the no-record
				// message is what stays visible.
				gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("giftbox_retrieve_no_record"));
			}
			
			displayNewGiftNotification();
		}
		else
		{
			updateFinish();
		}
	}
	
	/// <summary>
	/// This is the common ending of every updatePanelProcess path, so page 9 is shown even when
	/// nothing was rebuilt.
	/// </summary>
	private void updateFinish()
	{
		gfc.mpubds.updatePanel(false);
		gfc.phm.showPanel(false, false, false, false, string.Empty);
		gfc.phm.gotoPage(9, true);
	}
	
	/// <summary>
	/// Callback for the record generator, where count is the row index into the current category's
	/// list. A value of 1 or less leaves the quantity label empty: 1 shows nothing and 3 shows "3".
	/// int.Parse throws if the value is not a whole number.
	/// </summary>
	public void applyDataToRecord(int count, GameObject tmp)
	{
		GiftBoxRecord tmpData = gfc.class_gb.getGiftBoxList(category, count);
		
		int tmpInt = int.Parse(tmpData.getGiftRecordValue());
		tmp.transform.Find("DisplayQuanLabel").GetComponent<UILabel>().text = 1 < tmpInt ? tmpInt.ToString() : string.Empty;
		tmp.transform.Find("DisplayTitleLabel").GetComponent<UILabel>().text = tmpData.getGiftRecordTitle();
		tmp.transform.Find("DisplayDesc").GetComponent<UILabel>().text = tmpData.getGiftDesc() + "\n" + customGiftBoxCheckLimit(tmpData);
		StartCoroutine(LoadWWWUtility.loadImg(tmpData.getGiftImgPath(), tmp.transform.Find("DisplayTexture").GetComponent<UITexture>()));
	}

	/// <summary>
	/// A remaining date of "0" means the gift has no limit. Any other value is read as yyyy-MM-dd
	/// HH:mm:ss and turned into a days-left text. Both texts are wrapped in NGUI colour tags so
	/// they show in red.
	/// </summary>
	private string customGiftBoxCheckLimit(GiftBoxRecord tmpData)
	{
		return (tmpData.getGiftRecordRemainDate().Equals("0")) ? 
			"[ff0000]" + LanguageSetting.getString("giftbox_unlimit_box") + "[-]" : 
				"[ff0000]" + ConverterUtility.getHowManyDaysLater(tmpData.getGiftRecordRemainDate(), "yyyy-MM-dd HH:mm:ss") + LanguageSetting.getString("giftbox_day_after_will_del") + "[-]";
	}

	/// <summary>
	/// The order of the labels matches the category index passed with them: the first label is tab
	/// 0 and the second is tab 1.
	/// </summary>
	private void customTagEnableHandler()
	{
		gfc.phm.TagHandle(targetPanel, 
		                  new string[] {
						LanguageSetting.getString("main_page_tag_gift_box_unlimit"),
						LanguageSetting.getString("main_page_tag_gift_box_limit")
						}, 
		                  category);
	}

	/// <summary>
	/// Each row's texture is destroyed and unset before the row itself, because Unity does not free
	/// a texture when the GameObject showing it is destroyed. Indexing up to childCount works
	/// because Destroy is deferred to the end of the frame.
	/// </summary>
	public IEnumerator delRecord()
	{
		Transform target = targetPanel.transform.Find("Scroll View/Grid");

		for(int child = 0; child < target.childCount; child++)
		{
			Destroy(target.GetChild(child).Find("DisplayTexture").GetComponent<UITexture>().mainTexture);
			target.GetChild(child).Find("DisplayTexture").GetComponent<UITexture>().mainTexture = null;
			Destroy(target.GetChild(child).gameObject);
		}
		
		yield return null;
	}
	
	/// <summary>
	/// The badge is visible when either new-gift count is positive. Its label shows the sum of both
	/// counts, capped at 99: 70 and 45 show 99.
	/// </summary>
	public void displayNewGiftNotification()
	{
		UISprite tmp = GiftBtn.transform.Find("NewSprite").GetComponent<UISprite>();
		tmp.alpha = (0 < int.Parse(DataMaster.PlayerData.getCountNewExpireGiftBox()) || 0 < int.Parse(DataMaster.PlayerData.getCountNewNoExpireGiftBox())) ? 1 : 0;
		
		int tmpInt = int.Parse(DataMaster.PlayerData.getCountNewExpireGiftBox()) + int.Parse(DataMaster.PlayerData.getCountNewNoExpireGiftBox());
		GiftBtn.transform.Find("NewSprite/Label").GetComponent<UILabel>().text = (99 < tmpInt ? 99 : tmpInt).ToString();
	}
	
	/// <summary>
	/// Called with true only when the current category has no gifts.
	/// </summary>
	private void emptyRecordAlert(bool enable)
	{
		targetPanel.transform.Find("EmptyAlertLabel").GetComponent<UILabel>().text = 
			enable ? LanguageSetting.getString("giftbox_retrieve_no_record") : string.Empty;
		targetPanel.transform.Find("Scroll View").GetComponent<UIScrollView>().verticalScrollBar.alpha = 
			enable ? 0 : 1;
	}
}
