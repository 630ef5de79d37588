/*
 * Fills a pet detail panel from one pet's data, taken either from a PetRecord through
 * assignDataToPage or from a PetDataRecord through assignDataToEvolvePage. Both methods run the
 * same steps and differ only in the getters that supply the stats. Start finds the flow controller
 * and writes the localized static headings once, while the assign methods set everything that
 * depends on the pet. The portrait and background load in coroutines. The star row is rebuilt by
 * GenStar only when its count changes, and the scroll view is reset last.
 */
using UnityEngine;
using System.Collections;

public class MainPageUsePetDetailShow : MonoBehaviour {

	public MainPageUseMainFlow gfc;
	public UILabel LvLabel, TypeLabel, NameLabel, State1Label, State2Label, SkillLabel;
	public GameObject CharTexture, RaceTexture, ElementTexture, StarGrid, star,DetailScrollView;
	public GameObject BG;
	public GameObject TargetScrollView;
	public UILabel PassiveSkill;
	private int WhichPet;
	/// <summary>
	/// Fixed number of passive skill rows written. A pet with fewer skills is padded with no-skill
	/// rows, and skills past the fifth are not shown.
	/// </summary>
	private int TotalSkillNum = 5;
	
	// Use this for initialization
	void Start () {
		// Looked up by object name, so the scene needs a GameObject called GameFlowControl; if it
		// is missing, Find returns null and GetComponent throws.
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		
		PetDetail_TopBar.text = LanguageSetting.getString("PetDetailPanel_PetDetail_TopBar");
		PetState.text = LanguageSetting.getString("PetDetailPanel_PetState");
		PetDetail_PetStateBlock.text = LanguageSetting.getString("PetDetailPanel_PetDetail_PetStateBlock");
		PetDetail_ActiveSkillBlock.text = LanguageSetting.getString("PetDetailPanel_PetDetail_ActiveSkillBlock");
		PetDetail_PassiveSkillBlock.text = LanguageSetting.getString("PetDetailPanel_PetDetail_PassiveSkillBlock");
		LVTypeLabel.text = LanguageSetting.getString("PetDetailPanel_LVTypeLabel");
	}
	
	/// <summary>
	/// Heading labels whose text Start fills once from LanguageSetting; they do not change from pet
	/// to pet.
	/// </summary>
	public UILabel
		PetDetail_TopBar,
			PetState,
		PetDetail_PetStateBlock,
		PetDetail_ActiveSkillBlock,
		PetDetail_PassiveSkillBlock,
		LVTypeLabel;
	
	/// <summary>
	/// Writes every field of the panel from a PetRecord, whose values are all strings. A code that
	/// matches no case in the switches below leaves that label or sprite as the previous pet set
	/// it.
	/// </summary>
	public void assignDataToPage(PetRecord pr)
	{
		NameLabel.text = pr.getPetName();
		// Image loads run as coroutines, so the portrait and background appear after this method
		// has returned.
		StartCoroutine(loadImgChar(pr.getPetID(),CharTexture));
		LvLabel.text = pr.getPetLv();
		StartCoroutine(loadImgBG( "y_bg",BG ));
		
		switch(pr.getPetAttackType())
		{
		case "0":
			TypeLabel.text = LanguageSetting.getString("petdetail_pettype_0");
			break;
		case "1":
			TypeLabel.text = LanguageSetting.getString("petdetail_pettype_1");
			break;
		}
		
		
		// Race and element codes map directly to the sprite names race_N and element_N; only codes
		// 1 to 3 and 1 to 6 are handled.
		switch(pr.getPetRace())
		{
		case "1":
			RaceTexture.GetComponent<UISprite>().spriteName = "race_1";
			break;
		case "2":
			RaceTexture.GetComponent<UISprite>().spriteName = "race_2";
			break;
		case "3":
			RaceTexture.GetComponent<UISprite>().spriteName = "race_3";
			break;
		}
		switch(pr.getPetElement())
		{
		case "1":
			ElementTexture.GetComponent<UISprite>().spriteName = "element_1";
			break;
		case "2":
			ElementTexture.GetComponent<UISprite>().spriteName = "element_2";
			break;
		case "3":
			ElementTexture.GetComponent<UISprite>().spriteName = "element_3";
			break;
		case "4":
			ElementTexture.GetComponent<UISprite>().spriteName = "element_4";
			break;
		case "5":
			ElementTexture.GetComponent<UISprite>().spriteName = "element_5";
			break;
		case "6":
			ElementTexture.GetComponent<UISprite>().spriteName = "element_6";
			break;
		}
		
		// Builds one text block for all passive skill rows. Example with two skills, the first
		// active and the second inactive with needs level "10": the first line holds the first
		// skill's name and localized grade, the second line its description. Then come a blank
		// line and the begin text, 10 and end text, and finally three blank-plus-no-skill pairs
		// for slots 2 to 4.
		string passiveskilldetail  = string.Empty;
		// 工數技能
		for(int i = 0 ; i <TotalSkillNum;i++)
		{
			if(i<pr.getPetSkillDetailLength())
			{
				
				// An activity flag of "1" shows the skill itself; any other value shows its unlock
				// level instead.
				if(pr.getPetSkillDetail(i).getActivite() =="1")
				{
					// The grade is appended to a key prefix, so each grade value needs its own
					// LanguageSetting entry.
					passiveskilldetail +=pr.getPetSkillDetail(i).getSkillName()+"("+ LanguageSetting.getString("main_page_pet_detail_panel_passive_skill_strength_type_"+pr.getPetSkillDetail(i).getSkillGrade())+") : \n";
					passiveskilldetail +=  pr.getPetSkillDetail(i).getSkillDesc()+"\n";
				}
				else
				{
					// int.Parse turns the level string into a number, so "05" shows as 5. A
					// non-numeric level throws FormatException, and the rest of the page is then
					// left unfilled.
					passiveskilldetail+="\n"+ LanguageSetting.getString("main_page_pet_detail_panel_passive_skill_show_req_lv_begin")+int.Parse(pr.getPetSkillDetail(i).getNeedsLv())+LanguageSetting.getString("main_page_pet_detail_panel_passive_skill_show_req_lv_end")+"\n";
				}
				
			}
			else
			{
				passiveskilldetail +="\n"+ LanguageSetting.getString("main_page_pet_detail_panel_passive_skill_show_no_skill")+"\n";
			}					
		}
		PassiveSkill.text = passiveskilldetail;
		
		// 數值技能
		State1Label.text = pr.getTotalHP()+"\n"+pr.getTotalATK()+"\n"+pr.getTotalDEF()+"\n"+pr.getTotalSpeed();
		State2Label.text = pr.getTotalMATK()+"\n"+pr.getTotalMDEF()+"\n"+pr.getTotalCriticalFactor()+"%";
		
		// star
		int starnum = int.Parse(pr.getPetRare());	
		// skill
		if(pr.getSkillName()!="0")
		{
			// A skill name of "0" marks a pet with no active skill, which gets the localized
			// no-skill text instead.
			SkillLabel.text = pr.getSkillName()+":\n"+pr.getSkillDetail();
		}
		else
		{
			SkillLabel.text = LanguageSetting.getString("main_page_pet_detail_show_hero_no_skill");
		}
		// star
		if(starnum != StarGrid.transform.childCount)
		{
			// GenStar runs synchronously up to its first yield, so the clones are added while the
			// star template is still active. Hiding the template afterwards keeps it out of the
			// row without hiding the clones. When the count already matches, the existing stars
			// are kept.
			StartCoroutine(GenStar(starnum));
			star.SetActive(false);
		}
		
		// Done last, so the scroll view shows the newly filled text from its start.
		DetailScrollView.GetComponent<UIScrollView>().ResetPosition();
	}
	
	// Evolve
	public void assignDataToEvolvePage(PetDataRecord pr)
	{
		// Runs the same steps as assignDataToPage, here for the PetDataRecord used on the evolve
		// screen. Both methods must change together for the panel to stay consistent.
		NameLabel.text = pr.getPetName();
		StartCoroutine(loadImgChar(pr.getPetId(),CharTexture));
		LvLabel.text = pr.getPetLv();
		StartCoroutine(loadImgBG( "y_bg",BG ));
		
		switch(pr.getPetAttackType())
		{
		case "0":
			TypeLabel.text = LanguageSetting.getString("petdetail_pettype_0");
			break;
		case "1":
			TypeLabel.text = LanguageSetting.getString("petdetail_pettype_1");
			break;
		}
		
		
		switch(pr.getPetRace())
		{
		case "1":
			RaceTexture.GetComponent<UISprite>().spriteName = "race_1";
			break;
		case "2":
			RaceTexture.GetComponent<UISprite>().spriteName = "race_2";
			break;
		case "3":
			RaceTexture.GetComponent<UISprite>().spriteName = "race_3";
			break;
		}
		switch(pr.getPetElement())
		{
		case "1":
			ElementTexture.GetComponent<UISprite>().spriteName = "element_1";
			break;
		case "2":
			ElementTexture.GetComponent<UISprite>().spriteName = "element_2";
			break;
		case "3":
			ElementTexture.GetComponent<UISprite>().spriteName = "element_3";
			break;
		case "4":
			ElementTexture.GetComponent<UISprite>().spriteName = "element_4";
			break;
		case "5":
			ElementTexture.GetComponent<UISprite>().spriteName = "element_5";
			break;
		case "6":
			ElementTexture.GetComponent<UISprite>().spriteName = "element_6";
			break;
		}
		
		// 工數技能
		string passiveskilldetail  = string.Empty;
		for(int i = 0 ; i <TotalSkillNum;i++)
		{
			if(i<pr.getPetSkillDetailLength())
			{
				if(pr.getPetSkillDetail(i).getActivite() =="1")
				{
					passiveskilldetail +=pr.getPetSkillDetail(i).getSkillName()+"("+ LanguageSetting.getString("main_page_pet_detail_panel_passive_skill_strength_type_"+pr.getPetSkillDetail(i).getSkillGrade())+") : \n";
					passiveskilldetail +=  pr.getPetSkillDetail(i).getSkillDesc()+"\n";
				}
				else
				{
					passiveskilldetail+="\n"+ LanguageSetting.getString("main_page_pet_detail_panel_passive_skill_show_req_lv_begin")+int.Parse(pr.getPetSkillDetail(i).getNeedsLv())+LanguageSetting.getString("main_page_pet_detail_panel_passive_skill_show_req_lv_end")+"\n";
				}
			}
			else
			{
				passiveskilldetail +="\n"+ LanguageSetting.getString("main_page_pet_detail_panel_passive_skill_show_no_skill")+"\n";
			}					
		}
		PassiveSkill.text = passiveskilldetail;
		
		// 數值技能
		
		State1Label.text = pr.getPetHp()+"\n"+pr.getPetAtk()+"\n"+pr.getPetDef()+"\n"+pr.getPetSpeed();
		State2Label.text = pr.getPetMagicAtk()+"\n"+pr.getPetMagicDef()+"\n"+pr.getPetCriticalFactor()+"%";
		
		// star
		int starnum = int.Parse(pr.getPetRare());	
		
		// skill
		if(pr.getSkillName()!="0")
		{
			SkillLabel.text = pr.getSkillName()+":\n"+pr.getSkillDetail();
		}
		else
		{
			SkillLabel.text = LanguageSetting.getString("main_page_pet_detail_show_hero_no_skill");
		}
		// star
		if(starnum != StarGrid.transform.childCount)
		{
			StartCoroutine(GenStar(starnum));
			star.SetActive(false);
		}

		
		DetailScrollView.GetComponent<UIScrollView>().ResetPosition();
		
	}
	
	/// <summary>
	/// Rebuilds the row under StarGrid with starnum copies of the template. Destroy takes effect
	/// only at the end of the frame, so childCount stays fixed while the loop removes the old
	/// stars. The one-frame wait lets them disappear before Reposition lays out the new ones. A
	/// starnum of zero gives an empty row.
	/// </summary>
	public IEnumerator GenStar(int starnum)
	{
		for(int child = 0 ; child < StarGrid.transform.childCount;child++)
		{
			Destroy(StarGrid.transform.GetChild (child).gameObject);
		}
		star.SetActive(true);
		for(int i = 0 ; i < starnum; i++)
		{
			NGUITools.AddChild(StarGrid,star);
		}	
		yield return 0;
		StarGrid.GetComponent<UIGrid>().Reposition();
	
	
	}

	// Custom Function
	
	IEnumerator loadImgChar(string ID,GameObject tmp){
		// The path gets a folder prefix, char/ for portraits and background/ for backgrounds,
		// before LoadWWWUtility loads it into the target's UITexture.
		yield return StartCoroutine(LoadWWWUtility.loadImg("char/"+ID,tmp.GetComponent<UITexture>()));
	}		
	IEnumerator loadImgBG(string ID,GameObject tmp){
		yield return StartCoroutine(LoadWWWUtility.loadImg("background/"+ID,tmp.GetComponent<UITexture>()));
	} 
}
