/// <summary>
/// One passive skill of an owned pet, as the server sends it in [passive_data]: the same five
/// fields as an evolving pet's passive skill (name; desc; grade; needed level; active "1").
/// </summary>
public class PetPassiveSkill : PetEvolvePassiveSkill
{
	public PetPassiveSkill(string _SkillName, string _SkillDesc, string _SkillGrade, string _NeedsLv, string _Activite)
		: base(_SkillName, _SkillDesc, _SkillGrade, _NeedsLv, _Activite)
	{
	}
}
