/*
 * Fills the atlas grid with pet icons, either every pet slot (category 0) or only owned pets
 * (category 1), four per row. updateData fetches atlas data through gfc.ienum_action; updatePanel
 * then clears the grid, redraws the tabs and starts gfc.phm.RecordGenerator with applyDataToRecord
 * as the per-cell callback. Icons load asynchronously by path, and delRecord destroys those loaded
 * textures along with the cells.
 */
using UnityEngine;
using System.Collections;

public class MainPageUseAtlasShow : MonoBehaviour
{
	public MainPageUseMainFlow gfc;
	public GameObject recordSeed;
	public GameObject targetPanel;
	public Vector2 ScrollViewOriginalPos;
	
	public int category;
	/// <summary>
	/// Cleared by setScrollViewStayPos for one generation only; updatePanelProcess sets it back to
	/// true.
	/// </summary>
	private bool needReposition;
	public Texture default_icon;
	
	public int recordSeedHeight = 180;
	public int recordSeedWidth = 160;
	public int fadeAvailableQuan = 20;
	
	// Use this for initialization
	void Start ()
	{
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.AtlasPanel;
		ScrollViewOriginalPos = (Vector2)(targetPanel.transform.Find("Scroll View").localPosition);
		category = 0;
		needReposition = true;
	}

	public void setScrollViewStayPos()
	{
		needReposition = false;
	}
	
	public void updateData()
	{
		StartCoroutine(gfc.ienum_action.WaitToGetAtlas());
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
	
		// The cell count is getTotalPet for the full list and getAtlasDetailLength for owned pets;
		// unlike the achievement panel, a zero count still goes through generation and
		// emptyRecordAlert(false).
		StartCoroutine(gfc.phm.RecordGenerator(recordSeed, targetPanel, ScrollViewOriginalPos, 
							category == 0 ? gfc.class_atlas.getTotalPet() : gfc.class_atlas.getAtlasDetailLength(), 
							applyDataToRecord, false, fadeAvailableQuan, "bottom", recordSeedHeight, true, needReposition, 4, recordSeedWidth));
		emptyRecordAlert(false);
		//Need Reset ScrollView Position
		needReposition = true;
		updateFinish();
	}
	
	private void customTagEnableHandler()
	{
		gfc.phm.TagHandle(targetPanel, new string[]{LanguageSetting.getString("main_page_atlas_tag_full_pet"), 
							   					    LanguageSetting.getString("main_page_atlas_tag_owned_pet")}, category);
	}
	
	private void emptyRecordAlert(bool enable)
	{
		targetPanel.transform.Find("EmptyAlertLabel").GetComponent<UILabel>().text = enable ? LanguageSetting.getString("main_page_atlas_no_record") : string.Empty;
		targetPanel.transform.Find("Scroll View").GetComponent<UIScrollView>().verticalScrollBar.alpha = enable ? 0 : 1;
	}
	
	private void updateFinish()
	{
		//UI UNLOCK
		gfc.phm.showPanel(false, false, false, false, string.Empty);
		gfc.phm.gotoPage(27, true);
	}
	
	void applyDataToRecord(int count, GameObject tmp)
	{
		//just Type 2 need style like this
		if(category.Equals(1))
		{
			PetRecord record = gfc.class_atlas.getAtlasDetail(count);
			(tmp.name) = (recordSeed.name) + "_" + record.getPetID();
			applyDataToRecordObject(tmp, record.getPetID(), record.getFrameName(), true, "owned");
		}
		else if(category.Equals(0))
		{
			// In the full list a null record marks a pet slot with no record, drawn with
			// default_icon and no button.
			PetRecord record = gfc.class_atlas.getPetRecordArray(count);
			if(record != null)
			{
				applyDataToRecordObject(tmp, count.ToString(), record.getFrameName(), true, "full");
			}
			else
			{
				applyDataToRecordObject(tmp, count.ToString(), string.Empty, false, "full");
			}
		}
	}
	
	private void applyDataToRecordObject(GameObject tmp, string petid, string frameName, bool displayHeroIcon, string method)
	{
		int switchedPetId = -1;
		// Full-list rows pass zero-based indexes, so 1 is added: count 0 becomes pet 1 and the
		// name ends in intPadZeroToString(1, 5). Owned rows already carry the pet id, and any
		// other method leaves -1.
		if(method.Equals("full"))
		{
			switchedPetId = int.Parse(petid) + 1;
		}
		else if(method.Equals("owned"))
		{
			switchedPetId = int.Parse(petid);
		}
		
		(tmp.name) = (recordSeed.name) + "_" + StringUtility.intPadZeroToString(switchedPetId, 5);
		tmp.transform.Find("Label").GetComponent<UILabel>().text = switchedPetId.ToString();
		
		if(displayHeroIcon)
		{
			loadIcon(tmp, "icon_hero/" + 
								  StringUtility.intPadZeroToString(switchedPetId, 5));
		}
		else
		{
			tmp.transform.Find("Background").GetComponent<UITexture>().mainTexture = default_icon;
			// Removing UIButton and UIPlaySound leaves the placeholder cell unclickable and
			// silent.
			Destroy(tmp.GetComponent<UIButton>());
			Destroy(tmp.GetComponent<UIPlaySound>());
		}
	}
	
	public void loadIcon(GameObject tmp, string Path)
	{
		StartCoroutine(LoadWWWUtility.loadImg(Path, 
			tmp.transform.Find("Background").GetComponent<UITexture>()));
	}
	
	public IEnumerator delRecord()
	{
		Transform target = targetPanel.transform.Find("Scroll View/Grid");
		for(int child = 0; child < target.childCount; child++)
        {
			// Textures from loadIcon are separate objects that outlive their cell unless destroyed
			// here; default_icon is shared by cells and is skipped.
			if(target.GetChild(child).Find("Background").GetComponent<UITexture>().mainTexture != default_icon)
			{
				Destroy(target.GetChild(child).Find("Background").GetComponent<UITexture>().mainTexture);
				target.GetChild(child).Find("Background").GetComponent<UITexture>().mainTexture = null;
			}
			Destroy(target.GetChild(child).gameObject);
		}		
		yield return null;
	}
	
	public int findOutDataCueOfPet(int petid)
	{
		// Returns the position of petid in the owned list, or -1 if absent; each stored id is
		// parsed with int.Parse.
		for(int i = 0; i < gfc.class_atlas.getAtlasDetailLength(); i++)
		{
			if(petid == int.Parse(gfc.class_atlas.getAtlasDetail(i).getPetID()))
			{
				return i;
			}
		}
		return -1;
	}
}
