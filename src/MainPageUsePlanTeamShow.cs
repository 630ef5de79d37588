/*
 * Builds the team planning page and tracks where the player places team members.
 * updatePanelProcess clears the previous icons and arrays, copies the chosen team from gfc.mputs
 * and gfc.class_td, and spawns one icon per occupied slot into GenGrid. Each icon is named after
 * the template plus its source slot index. Update and sortTeam read that index back from the first
 * child of each Grid slot, to label the slot and to build newPetUuID in slot order. Only the first
 * six Grid entries are labeled and checked; delRecord clears all seven.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Use plan team show.
/// </summary>

public class MainPageUsePlanTeamShow : MonoBehaviour {

	public MainPageUseMainFlow gfc;
		
	public GameObject TeamMember,GenGrid;
	public GameObject[] Grid = new GameObject[7];
	public UILabel[] TeamMemberName = new UILabel[6];
	public string[] PetID= new string[6],PetUuID=new string[6];
	/// <summary>
	/// Index of each team member in gfc.class_pd, which Update uses for the name and level.
	/// </summary>
	public int[] PetNum= new int[6];
	public string[] newPetUuID = new string[6];
	
	/// <summary>
	/// Frame name per slot, "0" when unset.
	/// </summary>
	public string[] TeamPetFrame = new string[]
	{
		"0","0","0","0","0","0"
	};
	// Use this for initialization
	void Start () {
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
	}
	
	// Update is called once per frame
	void Update () {
		for(int i = 0 ; i < Grid.Length - 1;i++)
		{ 
			if(Grid[i].transform.childCount>0)
			{
				// An icon named like TeamMember_3 yields 3, its source team slot, so the label
				// shows that member's name and level wherever the icon is placed.
				int j = int.Parse(SplitUtility.SplitString(Grid[i].transform.GetChild(0).name,"_")[1]);
				TeamMemberName[i].text = gfc.class_pd.getPetDetail(PetNum[j]).getPetName()+"\n"+"Lv "+gfc.class_pd.getPetDetail(PetNum[j]).getPetLv();
			}
			else
			{
				TeamMemberName[i].text = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Removes every icon from the slots and from GenGrid, destroys the textures they loaded, and
	/// resets all per-slot arrays to "0" or 0.
	/// </summary>
	public IEnumerator delRecord(){
		for(int i= 0;i<Grid.Length;i++)
		{
			if(Grid[i].transform.childCount>0)
			{
				for ( int j = 0 ; j < Grid[i].transform.childCount;j++)
				{
					// A texture loaded at runtime is an object of its own and is not freed with
					// its GameObject, hence the separate Destroy.
					Destroy(Grid[i].transform.GetChild(j).Find("Texture").GetComponent<UITexture>().mainTexture);
					Destroy(Grid[i].transform.GetChild(j).gameObject);
				}
			}
		}
		
		for ( int j = 0 ; j < GenGrid.transform.childCount;j++)
		{
			Destroy(GenGrid.transform.GetChild(j).Find("Texture").GetComponent<UITexture>().mainTexture);
			// Hidden at once, so the grid lays out only the new icons.
			GenGrid.transform.GetChild(j).gameObject.SetActive(false);
			Destroy(GenGrid.transform.GetChild(j).gameObject);
		}
		
		for(int i =0;i<newPetUuID.Length;i++)
		{
			newPetUuID[i] = 	"0";
			PetID[i]	=	"0";
			PetUuID[i]	=	"0";
			PetNum[i] 	= 	0;
			TeamPetFrame[i] = "0";
		}
		
		PCount = 0;
		
		yield return null;
	}
	
	private void UpdateData(){
	}
	/// <summary>
	/// Writes newPetUuID in slot order: slot i gets the UUID of the member placed there, or "0"
	/// when it is empty. Example: if the member from team slot 2 sits in slot 0, newPetUuID[0]
	/// becomes PetUuID[2].
	/// </summary>
	public void sortTeam(){
		//Change Grid to newPetUuID
		for(int i = 0 ;i<PetID.Length ; i++)
		{
			if(Grid[i].transform.childCount!=0)
			{
				int j = int.Parse(SplitUtility.SplitString(Grid[i].transform.GetChild(0).name,"_")[1]);
				newPetUuID[i] = PetUuID[j];
			}
			else
			{
				newPetUuID[i] = "0";
			}
		}
	}

	private int PCount = 0;
	
	public void updatePanelProcess(){
		gfc.phm.showPanel(false,false,true,false, string.Empty);
		
		gfc.PlanTeamPanel.transform.Find("Label").GetComponent<UILabel>().text
			= LanguageSetting.getString("main_page_plan_team_title_text");
		
		gfc.PlanTeamPanel.transform.Find("PlanTeamBtn/Label").GetComponent<UILabel>().text
			= LanguageSetting.getString("main_page_plan_team_confirm_btn_text");
		
		// delRecord destroys the old icons only at the end of the frame, so they still sit in the
		// grids, hidden in the pool, while the new ones are added.
		StartCoroutine(delRecord());
		
		gfc.phm.gotoPage(24,true);
		
		// The template is active while clones are made, so they come out active, and it is hidden
		// again afterwards.
		TeamMember.SetActive(true);
		
		PCount = 0;
		
		for(int i = 0 ; i < gfc.mputs.TeamPetID.Length;i++)
		{
			PetID[i]	= gfc.mputs.TeamPetID[i];
			PetUuID[i]	= gfc.class_td.getTeamDetail(gfc.mputs.WhichTeam).getTeamPetUuId(i);
			PetNum[i]	= gfc.mputs.GenWhichPet[i];
			TeamPetFrame[i] = gfc.mputs.TeamPetFrame[i];
			// A UUID of "0" marks an empty team slot, which gets no icon.
			if(PetUuID[i]!="0")//有英雄
			{
				// GenChar adds the icon before its first yield, so every icon exists by the
				// Reposition call below.
				StartCoroutine
					(
					 GenChar(GenGrid, TeamMember, i, PCount)
					);
				PCount++;
			}
			
			
		}
		
		GenGrid.GetComponent<UIGrid>().Reposition();
		TeamMember.SetActive(false);
		gfc.phm.showPanel(false,false,false,false, string.Empty);
		gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel,"in");
		gfc.setBlockPanel(true);
	
	}
	
	/// <summary>
	/// Returns true when none of the six labeled slots holds a member.
	/// </summary>
	public bool checkZero(){
		for(int i = 0 ; i < Grid.Length - 1;i++)
		{
			if(Grid[i].transform.childCount>0)
			{
				return false;
			}
		}
		return true;
	}
	
	// Use to Produce 
	
	private IEnumerator GenChar(GameObject targetGrid,GameObject seed,int no,int PC)
	{
		GameObject tmp = NGUITools.AddChild( targetGrid,seed );
		tmp.name = seed.name+"_"+no;
		StartCoroutine(loadImgCharIcon(PetID[no],tmp.transform.Find("Texture").gameObject));
		
		yield return 0;
	}
	
	IEnumerator loadImgCharIcon(string ID,GameObject tmp){
		yield return StartCoroutine(LoadWWWUtility.loadImg("icon_hero/"+ID,tmp.GetComponent<UITexture>()));
	}
	
}
