/*
 * Builds a nested help menu from the internal text document txt/info and lets the player browse it
 * one level at a time. Start parses each title-tagged entry into a GameInfoDesc whose layer stack
 * is the index path split on "_", and stores it in class_gi. tmpPageLayer holds the current path.
 * handleBehavior pushes an index, or pops one on -1, and then rebuilds the page.
 * updatePanelProcess selects the entries one level below that path and fills parallel lists of row
 * texts and row kinds (DESC, BTN, BACK). The record generator calls applyDataToRecord once per
 * row, and correctPageCount numbers the BTN rows in order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPageUseInfoShow : MonoBehaviour
{
	public MainPageUseMainFlow gfc;
	
	public GameObject recordSeed;
	public GameObject targetPanel;
	public Vector2 ScrollViewOriginalPos;
	
	/// <summary>
	/// Current path of chosen indexes, one per level; it is empty on the top menu.
	/// </summary>
	private List<int> tmpPageLayer = new List<int>();
	/// <summary>
	/// Row texts and the kind of each row. Both lists are kept at the same length and order so the
	/// same count indexes both.
	/// </summary>
	private List<string> tmpTitleSave = new List<string>();
	private List<string> tmpSlotFunc = new List<string>();
	
	/// <summary>
	/// Running number of BTN rows in one build. It is appended to each button row's name and reset
	/// before every generation.
	/// </summary>
	private int correctPageCount;
	public int recordSeedHeight = 125;
	public int fadeAvailableQuan = 8;

	public Font ttf;
	
	private void Start ()
	{
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.InfoPanel;
		ScrollViewOriginalPos = targetPanel.transform.Find("Scroll View").localPosition;
		
		correctPageCount = 0;

		tmpPageLayer = new List<int>();
		tmpTitleSave = new List<string>();
		tmpSlotFunc = new List<string>();

		retrieveInfoDescData();
	}

	private void retrieveInfoDescData()
	{
		string inputText = LoadWWWUtility.loadIntenalDoc("txt/info", true);
		// When the document does not load, nothing is added and the menu stays empty.
		if(inputText != null)
		{
			string[] tmpStringList = SplitUtility.SplitStringByDefaultSymbol(inputText);
			
			if(0 < tmpStringList.Length)
			{
				for(int i = 0; i < tmpStringList.Length; i++)
				{
					if(SplitUtility.isTagExist(tmpStringList[i], "title"))
					{
						// titleAttr[0] is the index path, for example "2_0"; titleAttr[1] and
						// titleAttr[2] go to the GameInfoDesc constructor.
						string[] titleAttr = SplitUtility.GetStringListFrom(tmpStringList[i], "title");
						GameInfoDesc tmpGameInfoDesc = new GameInfoDesc(titleAttr[1], titleAttr[2]);
						
						string[] infoIndex = SplitUtility.SplitString(titleAttr[0], "_");
						List<int> tmpIndexInfo = new List<int>();
						for(int j = 0; j < infoIndex.Length; j++)
						{
							tmpIndexInfo.Add(int.Parse(infoIndex[j]));
							// Called on every pass. The last call passes the complete path, for
							// example [2, 0] for "2_0".
							tmpGameInfoDesc.setLayerStack(tmpIndexInfo);
						}

						gfc.class_gi.addGameInfoTitleList(tmpGameInfoDesc);

					}
				}
			}
		}
	}

	public void updatePanel()
	{
		tmpPageLayer = new List<int>();
		updatePanelProcess();
	}
	
	/// <summary>
	/// Checks whether the entry's path, without its last element, equals tmpPageLayer. Callers pass
	/// only entries one level deeper, so the lengths match. Entry [2, 0] is inside path [2] but not
	/// inside [1].
	/// </summary>
	private bool isInsideSubTitle(int input)
	{
		bool correctBehavior = true;

		for(int i = 0; i < gfc.class_gi.getGameInfoTitleList(input).getLayerStackLength() - 1; i++)
		{
			if(gfc.class_gi.getGameInfoTitleList(input).getLayerStackInsideByIndex(i) != tmpPageLayer[i])
			{
				correctBehavior = false;
			}
		}
		
		return correctBehavior;
	}
	
	private void updatePanelProcess()
	{
		gfc.phm.showPanel(false, false, true, false, string.Empty);
		StartCoroutine(delRecord());

		int tmpCount = 0;
		bool mayBeDescExist = false;
		bool isTopTitleUpdated = true;
		tmpTitleSave = new List<string>();
		tmpSlotFunc = new List<string>();

		for(int i = 0; i < gfc.class_gi.getGameInfoTitleListLength(); i++)
		{
			// Only entries exactly one level below the current path are candidates. Path [2]
			// considers entries whose path has length 2.
			if(tmpPageLayer.Count + 1 == gfc.class_gi.getGameInfoTitleList(i).getLayerStackLength())
			{
				// Inside a sub-menu, each matching child becomes a button, and the title bar shows
				// the title of the entry the path points to.
				if(0 < tmpPageLayer.Count && isInsideSubTitle(i))
				{
					tmpCount++;
					tmpTitleSave.Add(gfc.class_gi.getGameInfoTitleList(i).getTitle());
					tmpSlotFunc.Add("BTN");
					mayBeDescExist = true;
					isTopTitleUpdated = false;
					
					if(findOutIndex() != -1)
					{
						targetPanel.transform.Find("TopBgSprite/TitleLabel").GetComponent<UILabel>().text = gfc.class_gi.getGameInfoTitleList(findOutIndex()).getTitle();
					}
					else
					{
						targetPanel.transform.Find("TopBgSprite/TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("info_panel_default_title_text");
					}
				}
				else if(tmpPageLayer.Count == 0)
				{
					targetPanel.transform.Find("TopBgSprite/TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("info_panel_default_title_text");
					
					tmpCount++;
					tmpTitleSave.Add(gfc.class_gi.getGameInfoTitleList(i).getTitle());
					tmpSlotFunc.Add("BTN");
					isTopTitleUpdated = false;
				}
			}
		}
		
		// When buttons exist below a sub-menu, the current entry's description goes first and a
		// back row goes last. Two children give DESC, BTN, BTN, BACK with tmpCount 4.
		if(mayBeDescExist)
		{
			tmpCount++;
			List<string> bkupBtnTmpTitleSave = tmpTitleSave;
			tmpTitleSave = new List<string>();
			tmpTitleSave.Add(gfc.class_gi.getGameInfoTitleList(findOutIndex()).getDesc());
			tmpTitleSave.AddRange(bkupBtnTmpTitleSave);

			List<string> bkupBtnTmpSlotFunc = tmpSlotFunc;
			tmpSlotFunc = new List<string>();
			tmpSlotFunc.Add("DESC");
			tmpSlotFunc.AddRange(bkupBtnTmpSlotFunc);
			
			tmpCount++;
			tmpTitleSave.Add(LanguageSetting.getString("info_panel_back_to_prev_page"));
			tmpSlotFunc.Add("BACK");
		}
		
		// No button was added, so the current path is shown as a leaf: its title, its description
		// and a back row.
		if(isTopTitleUpdated)
		{
			targetPanel.transform.Find("TopBgSprite/TitleLabel").GetComponent<UILabel>().text = gfc.class_gi.getGameInfoTitleList(findOutIndex()).getTitle();

			tmpCount += 2;
			tmpTitleSave.Add(gfc.class_gi.getGameInfoTitleList(findOutIndex()).getDesc());
			tmpTitleSave.Add(LanguageSetting.getString("info_panel_back_to_prev_page"));
			tmpSlotFunc.Add("DESC");
			tmpSlotFunc.Add("BACK");
		}

		// Reset before generation so that BTN rows are numbered from 0 in list order.
		correctPageCount = 0;
		StartCoroutine(gfc.phm.RecordGenerator(recordSeed, targetPanel, ScrollViewOriginalPos, 
		                                       tmpCount, applyDataToRecord, 
		                                       true, fadeAvailableQuan, "bottom", recordSeedHeight, false, true));
		gfc.phm.showPanel(false, false, false, false, string.Empty);
		gfc.phm.gotoPage(28, true);
	}
	
	private void applyDataToRecord(int count, GameObject tmp)
	{
		// Description rows grow to fit their text, use the ttf font in white with no effect, and
		// have their collider and background disabled so they cannot be clicked.
		if(tmpSlotFunc[count].Equals("DESC"))
		{
			tmp.transform.Find("Label").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
			tmp.transform.Find("Label").GetComponent<UILabel>().fontSize = 35;
			tmp.transform.Find("Label").GetComponent<UILabel>().text = "\n" + tmpTitleSave[count] + "\n";
			tmp.transform.Find("Label").GetComponent<UILabel>().height = 94;
			tmp.transform.Find("Label").GetComponent<UILabel>().spacingY = 5;
			tmp.transform.Find("Label").GetComponent<UILabel>().color = Color.white;
			tmp.transform.Find("Label").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
			tmp.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = ttf;

			tmp.GetComponent<BoxCollider>().enabled = false;
			tmp.transform.Find("Background").GetComponent<UISprite>().enabled = false;
		}
		else if(tmpSlotFunc[count].Equals("BTN"))
		{
			// The name suffix is the child index of this button within the current level.
			tmp.transform.Find("Label").GetComponent<UILabel>().text = changeBtnShowName(correctPageCount) + " " + tmpTitleSave[count];
			tmp.name = tmp.name + "_" + correctPageCount;
			correctPageCount++;
		}
		else if(tmpSlotFunc[count].Equals("BACK"))
		{
			tmp.transform.Find("Label").GetComponent<UILabel>().text = tmpTitleSave[count];
			// The -1 suffix marks the row that goes up a level, which handleBehavior treats as a
			// pop.
			tmp.name = tmp.name + "_-1";
			tmp.transform.Find("Label").GetComponent<UILabel>().color = new Color32(181, 117, 0, 255);
		}
	}

	/// <summary>
	/// Shows each level and the count one-based: path [2, 0] with count 1 gives "3.1.2".
	/// </summary>
	private string changeBtnShowName(int count)
	{
		string pageString = string.Empty;
		for(int i = 0; i < tmpPageLayer.Count; i++)
		{
			pageString += (tmpPageLayer[i] + 1) + ".";
		}
		pageString += (count + 1);
		
		return pageString;
	}

	/// <summary>
	/// Returns the index of the first entry whose path equals tmpPageLayer exactly, or -1 if no
	/// entry matches.
	/// </summary>
	private int findOutIndex()
	{
		int outIndex = -1;
		for(int i = 0; i < gfc.class_gi.getGameInfoTitleListLength(); i++)
		{
			if(tmpPageLayer.Count == gfc.class_gi.getGameInfoTitleList(i).getLayerStackLength())
			{
				bool found = true;
				for(int j = 0; j < tmpPageLayer.Count; j++)
				{
					if(tmpPageLayer[j] != gfc.class_gi.getGameInfoTitleList(i).getLayerStackInsideByIndex(j))
					{
						found = false;
						break;
					}
				}
				
				if(found)
				{
					outIndex = i;
					break;
				}
			}
		}
		
		return outIndex;
	}
	
	/// <summary>
	/// Rows are only destroyed here, because info rows hold no loaded texture.
	/// </summary>
	public IEnumerator delRecord()
	{
		Transform target = targetPanel.transform.Find("Scroll View/Grid");
		
		for(int child = 0; child < target.childCount; child++)
		{
			Destroy(target.GetChild(child).gameObject);
		}
		
		yield return null;
	}
	
	/// <summary>
	/// An index of -1 removes the last level and any other value adds it; the page is then rebuilt
	/// for the new path.
	/// </summary>
	public void handleBehavior(GameObject record, int index)
	{
		if(index == -1)
		{
			tmpPageLayer.RemoveAt(tmpPageLayer.Count - 1);
		}
		else
		{
			tmpPageLayer.Add(index);
		}

		updatePanelProcess();
	}
}
