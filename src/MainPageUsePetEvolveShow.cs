/*
 * Fills the evolve screen, showing a pet as it is now beside the pet it becomes, with up to five
 * cost items, and then opens the page. btnNum must be set before updateData, because it picks the
 * evolve result in gfc.class_pei. The current pet comes from gfc.class_pd, through the index that
 * gfc.mputs.GenWhichPet holds for the shown pet. EvolveID and PetUuid are stored for the confirm
 * step to read. Both star rows are rebuilt by GenStar from one shared star template.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Use pet evolve show.
/// </summary>
public class MainPageUsePetEvolveShow : MonoBehaviour {
	public MainPageUseMainFlow gfc;
	
	//share
	public GameObject CharPic,StarGrid,star,state1,state2,Frame,PetName;
	/// <summary>
	/// Index into the evolve result list, set by the caller before updateData.
	/// </summary>
	public int btnNum;
	//result
	public GameObject ECharPic,EStarGrid,Estate1,Estate2,EPetName,EFrame;
	//Cost
	public GameObject[] ItemPic = new GameObject[5]; 
	/// <summary>
	/// Parallel slot arrays: index i in ItemPic, ItemName and ItemNum belongs to the same cost
	/// item.
	/// </summary>
	public GameObject[] ItemName = new GameObject[5];
	public GameObject[] ItemNum = new GameObject[5];
	//Input
	public string PetUuid;
	//For Confirm
	public string EvolveID;
	
	public UILabel PetALabel,PetBLabel;
	// Use this for initialization
	void Start () {
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private int PetNum;
	
	public void updateData(){
		updatePanel();
	}
	public void updatePanel(){
		updatePanelProcess();
	}
	
	private void updatePanelProcess(){
		PetALabel.text = LanguageSetting.getString("PetEvolvePanel_DataState");
		PetBLabel.text = LanguageSetting.getString("PetEvolvePanel_DataState");
		
		string HP,MagicATK,MagicDef,ATK,Def,Crit;
		//EvolveResult
		HP			= gfc.class_pei.getPetData(btnNum).getPetHp();
		MagicATK	= gfc.class_pei.getPetData(btnNum).getPetMagicAtk();
		MagicDef	= gfc.class_pei.getPetData(btnNum).getPetMagicDef();
		ATK			= gfc.class_pei.getPetData(btnNum).getPetAtk();
		Def			= gfc.class_pei.getPetData(btnNum).getPetDef();
		Crit		= gfc.class_pei.getPetData(btnNum).getPetCriticalFactor();
		
		Debug.Log("EFrameName"+gfc.class_pei.getPetData(btnNum).getFrameName());
		EvolveID = gfc.class_pei.getPetData(btnNum).getPetId();
		EPetName.GetComponent<UILabel>().text	= gfc.class_pei.getPetData(btnNum).getPetName();
		
		StartCoroutine
			(loadImgIcon(EvolveID,ECharPic));
		
		// Stats show three per label, HP, ATK and DEF, then magic attack, magic defense and
		// critical factor, with no speed row.
		Estate1.GetComponent<UILabel>().text	= 
			HP +
				"\n"+ATK+
				"\n"+Def
				;
		
		Estate2.GetComponent<UILabel>().text	= 
			MagicATK +
				"\n"+MagicDef+
				"\n"+Crit;
		
		//Star
		int starnum	= int.Parse(gfc.class_pei.getPetData(btnNum).getPetRare());
		// The row is rebuilt only when the count differs, and the template is hidden after GenStar
		// has added its clones.
		if(starnum != EStarGrid.transform.childCount)
		{
			StartCoroutine(GenStar(starnum,EStarGrid));
			star.SetActive(false);
		}
		//Before
		PetNum			= gfc.mputs.GenWhichPet[gfc.mputs.ShowWhichPet];
		string HP0,MagicATK0,MagicDef0,ATK0,Def0,Crit0;
		HP0			= gfc.class_pd.getPetDetail(PetNum).getPetCurrentHP();
		MagicATK0	= gfc.class_pd.getPetDetail(PetNum).getPetCurrentMagicATK();
		MagicDef0	= gfc.class_pd.getPetDetail(PetNum).getPetCurrentMagicDef();
		ATK0		= gfc.class_pd.getPetDetail(PetNum).getPetCurrentATK();
		Def0		= gfc.class_pd.getPetDetail(PetNum).getPetCurrentDef();
		Crit0		= gfc.class_pd.getPetDetail(PetNum).getCriticalFactor();
		
		string CharID	= gfc.class_pd.getPetDetail(PetNum).getPetID();
		
		PetName.GetComponent<UILabel>().text	= gfc.class_pd.getPetDetail(PetNum).getPetName();
		
		
		StartCoroutine(loadImgIcon(CharID,CharPic));
		state1.GetComponent<UILabel>().text		= HP0+"\n"+ATK0+"\n"+Def0;
		state2.GetComponent<UILabel>().text		= MagicATK0+"\n"+MagicDef0+"\n"+Crit0;
		PetUuid = gfc.class_pd.getPetDetail(PetNum).getPetUuid();
		
		//Star
		starnum	= int.Parse(gfc.class_pd.getPetDetail(PetNum).getPetRare());
		if(starnum != StarGrid.transform.childCount)
		{
			StartCoroutine(GenStar(starnum,StarGrid));
			star.SetActive(false);
		}
		
		
		gfc.phm.showPanel(false,false,true,false, string.Empty);
		// Fills one slot per required item and clears the rest. A pet needing three items leaves
		// slots 3 and 4 blank rather than showing the previous pet's items. Items past the fifth
		// are not shown.
		for( int i=0;i<ItemPic.Length;i++)
		{
			if(i<gfc.class_pei.getPetData(btnNum).getEvolveItemLength())
			{
				StartCoroutine(loadImgItem(gfc.class_pei.getPetData(btnNum).getEvolveItem(i).getItemId(),ItemPic[i]));
				
				ItemName[i].GetComponent<UILabel>().text = gfc.class_pei.getPetData(btnNum).getEvolveItem(i).getItemName();
				// The required amount is followed by a fixed counter suffix.
				ItemNum[i].GetComponent<UILabel>().text = gfc.class_pei.getPetData(btnNum).getEvolveItem(i).getItemNeedsAmount()+"個";
			}
			else
			{
				ItemPic[i].GetComponent<UITexture>().mainTexture = null;
				ItemName[i].GetComponent<UILabel>().text = string.Empty;
				ItemNum[i].GetComponent<UILabel>().text = string.Empty;
			}
		}
		gfc.phm.showPanel(false,false,false,false, string.Empty);
		// The page opens once every label is set; the images may still be loading.
		gfc.phm.gotoPage(23,true);
	}
	
	/// <summary>
	/// Same rebuild as the detail panel's star row, usable for either grid, with the same
	/// end-of-frame Destroy and one-frame wait before Reposition.
	/// </summary>
	public IEnumerator GenStar(int starnum,GameObject Grid)
	{
		for(int child = 0 ; child < Grid.transform.childCount;child++)
		{
			Destroy(Grid.transform.GetChild (child).gameObject);
		}
		star.SetActive(true);
		for(int i = 0 ; i < starnum; i++)
		{
			NGUITools.AddChild(Grid,star);
		}		
		yield return 0;
		Grid.GetComponent<UIGrid>().Reposition();
	}
	
	
	IEnumerator loadImgIcon(string ID,GameObject tmp){
		// Hero icons load from icon_hero/ and cost items from icon_item/, each into the target's
		// UITexture.
		yield return StartCoroutine(LoadWWWUtility.loadImg("icon_hero/"+ID,tmp.GetComponent<UITexture>()));
	}	
	IEnumerator loadImgItem(string ID,GameObject tmp){
		yield return StartCoroutine(LoadWWWUtility.loadImg("icon_item/"+ID,tmp.GetComponent<UITexture>()));
	}
}
