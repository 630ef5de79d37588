/// <summary>
/// One passive skill of an owned pet, as the server sends it in [passive_data]: name; desc; grade;
/// needed level; active. Active "1" means unlocked; a locked skill shows the level it needs.
/// </summary>
public class PetPassiveSkill{
	private string SkillName = "0";
	private string SkillDesc = "0";
	private string SkillGrade = "0";
	private string NeedsLv = "0";
	private string Activite = "0";
	
	public PetPassiveSkill(string _SkillName, string _SkillDesc, string _SkillGrade, string _NeedsLv, string _Activite){
		SkillName = _SkillName;
		SkillDesc = _SkillDesc;
		SkillGrade = _SkillGrade;
		NeedsLv = _NeedsLv;
		Activite = _Activite;
	}
	
	public string getSkillName()
	{
		return SkillName;
	}
	public string getSkillDesc()
	{
		return SkillDesc;
	}
	/// <summary>
	/// The suffix of the language key main_page_pet_detail_panel_passive_skill_strength_type_.
	/// </summary>
	public string getSkillGrade()
	{
		return SkillGrade;
	}
	public string getNeedsLv()
	{
		return NeedsLv;
	}
	public string getActivite()
	{
		return Activite;
	}
}
