using System.Collections;

/// <summary>
/// One pet the player owns (or, in the atlas, one species at its maximum), as the server sent it:
/// the [pet_data] fields in DrawPetRecord's order, the four equipment slots, the active skill, the
/// totals with equipment ([final_data], or [max_data] in the atlas), the feed exp and what selling
/// it gives. Passive skills are added after construction.
/// </summary>
public class PetRecord : DrawPetRecord
{
	/// <summary>
	/// Picture ids of the equipment in the slots weapon, wear, accessory and riding; "0" is empty.
	/// </summary>
	private string[] Eq = {"0","0","0","0"};
	private string SkillName = "0";
	private string SkillDetail = "0";
	private string TotalHP = "0";
	private string TotalATK = "0";
	private string TotalMATK = "0";
	private string TotalDEF = "0";
	private string TotalMDEF = "0";
	private string TotalSpeed = "0";
	private string TotalCriticalFactor = "0";
	private string FeedExp = "0";
	/// <summary>
	/// What selling the pet gives: silver first, then the sixteen kinds of soul.
	/// </summary>
	private string[] SellData;

	private ArrayList PetSkill;

	public PetRecord (
		string _PetID, 
		string _PetUuid, 
		string _PetName,
		string _PetRace,
		string _PetAttackType,
		string _PetAttackRange,
		string _PetElement,
		string _PetSuitablePosition,
		string _PetDesc,
		string _PetRare,
		string _PetExp,
		string _PetMaxLV,
		string _PetMaximumExp,
		string _PetLVPow,
		string _PetCurrentHP,
		string _PetCurrentATK,
		string _PetCurrentMagicATK,
		string _PetCurrentDef,
		string _PetCurrentMagicDef,
		string _PetCurrentSpeed,
		string _CriticalFactor,
		string _CriticalRate,
		string _UsedForUpdate,
		string _team,
		string[] _Eq,
		string _PetLock,
		string _SkillName,
		string _SkillDetail,
		string _TotalHP,
		string _TotalATK,
		string _TotalMATK,
		string _TotalDEF,
		string _TotalMDEF,
		string _TotalSpeed,
		string _TotalCriticalFactor,
		string _FeedExp,
		string[] _SellData
		)
		: base(_PetID, _PetUuid, _PetName, _PetRace, _PetAttackType, _PetAttackRange, _PetElement, _PetSuitablePosition, _PetDesc,
			_PetRare, _PetExp, _PetMaxLV, _PetMaximumExp, _PetLVPow, _PetCurrentHP, _PetCurrentATK, _PetCurrentMagicATK,
			_PetCurrentDef, _PetCurrentMagicDef, _PetCurrentSpeed, _CriticalFactor, _CriticalRate, _UsedForUpdate, _team, _PetLock)
	{
		// Stored by reference, as TeamDataRecord stores its slots.
		Eq = _Eq;
		SkillName = _SkillName;
		SkillDetail = _SkillDetail;
		TotalHP = _TotalHP;
		TotalATK = _TotalATK;
		TotalMATK = _TotalMATK;
		TotalDEF = _TotalDEF;
		TotalMDEF = _TotalMDEF;
		TotalSpeed = _TotalSpeed;
		TotalCriticalFactor = _TotalCriticalFactor;
		FeedExp = _FeedExp;
		SellData = _SellData;

		PetSkill = new ArrayList();
	}
	
	public void addPetSkill(PetPassiveSkill ps) {
		PetSkill.Add(ps);
	}
	
	public PetPassiveSkill getPetSkillDetail(int index){
		return (PetPassiveSkill)PetSkill[index];
	}
	
	public int getPetSkillDetailLength(){
		return PetSkill.Count;
	}

	/// <summary>
	/// A feed pet (UsedForUpdate other than "0") is only upgrade material: lists show it with an
	/// item icon and no level, and it has no detail page.
	/// </summary>
	public bool getIsFeed()
	{
		return StringUtility.StringToBool(getUsedForUpdate());
	}
	
	public string getEq(int slot)
	{
		return Eq[slot];
	}

	/// <summary>
	/// "0" means the pet has no active skill.
	/// </summary>
	public string getSkillName()
	{
		return SkillName;
	}

	public string getSkillDetail()
	{
		return SkillDetail;
	}

	public string getTotalHP()
	{
		return TotalHP;
	}

	public string getTotalATK()
	{
		return TotalATK;
	}

	public string getTotalMATK()
	{
		return TotalMATK;
	}

	public string getTotalDEF()
	{
		return TotalDEF;
	}

	public string getTotalMDEF()
	{
		return TotalMDEF;
	}

	public string getTotalSpeed()
	{
		return TotalSpeed;
	}

	public string getTotalCriticalFactor()
	{
		return TotalCriticalFactor;
	}

	/// <summary>
	/// The exp the pet gives when it is fed to another.
	/// </summary>
	public string getFeedExp()
	{
		return FeedExp;
	}

	/// <summary>
	/// Amount of sell reward kind index (0 is silver). Non-numeric text throws.
	/// </summary>
	public int getSell(int index)
	{
		return int.Parse(SellData[index]);
	}
}
