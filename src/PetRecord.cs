using System.Collections;

/// <summary>
/// One pet the player owns (or, in the atlas, one species at its maximum), as the server sent it:
/// the [pet_data] fields in DrawPetRecord's order, the four equipment slots, the active skill, the
/// totals with equipment ([final_data], or [max_data] in the atlas), the feed exp and what selling
/// it gives. Passive skills are added after construction.
/// </summary>
public class PetRecord
{
	private ExpPet exp;
	private string PetID = "0";
	private string PetUuid = "0";
	private string PetName = "0";
	private string PetRace = "0";
	private string PetAttackType = "0";
	private string PetAttackRange = "0";
	private string PetElement = "0";
	private string PetSuitablePosition = "0";
	private string PetDesc = "0";
	private string PetRare = "0";
	private string PetExp = "0";
	private string PetMaxLV = "0";
	private string PetMaximumExp = "0";
	private string PetLVPow = "0";
	private string PetCurrentHP = "0";
	private string PetCurrentATK = "0";
	private string PetCurrentMagicATK = "0";
	private string PetCurrentDef = "0";
	private string PetCurrentMagicDef = "0";
	private string PetCurrentSpeed = "0";
	private string CriticalFactor = "0";
	private string CriticalRate = "0";
	private string UsedForUpdate = "0";
	private string Team = "0";
	/// <summary>
	/// Picture ids of the equipment in the slots weapon, wear, accessory and riding; "0" is empty.
	/// </summary>
	private string[] Eq = {"0","0","0","0"};
	private string PetLock = "0";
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
	{
		PetID = _PetID;
		PetUuid = _PetUuid;
		PetName = _PetName;
		PetRace = _PetRace;
		PetAttackType = _PetAttackType;
		PetAttackRange = _PetAttackRange;
		PetElement = _PetElement;
		PetSuitablePosition = _PetSuitablePosition;
		PetDesc = _PetDesc;
		PetRare = _PetRare;
		PetExp = _PetExp;
		PetMaxLV = _PetMaxLV;
		PetMaximumExp = _PetMaximumExp;
		PetLVPow = _PetLVPow;
		PetCurrentHP = _PetCurrentHP;
		PetCurrentATK = _PetCurrentATK;
		PetCurrentMagicATK = _PetCurrentMagicATK;
		PetCurrentDef = _PetCurrentDef;
		PetCurrentMagicDef = _PetCurrentMagicDef;
		PetCurrentSpeed = _PetCurrentSpeed;
		CriticalFactor = _CriticalFactor;
		CriticalRate = _CriticalRate;
		UsedForUpdate = _UsedForUpdate;
		Team = _team;
		// Stored by reference, as TeamDataRecord stores its slots.
		Eq = _Eq;
		PetLock = _PetLock;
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

		// The level helper is built once from the experience fields, as DrawPetRecord does.
		exp = new ExpPet(PetExp, PetMaximumExp, PetMaxLV, PetLVPow);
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

	public string getPetID()
	{
		return PetID;
	}

	public string getPetUuid()
	{
		return PetUuid;
	}

	public string getPetName()
	{
		return PetName;
	}

	public string getPetRace()
	{
		return PetRace;
	}
	
	public string getPetAttackType()
	{
		return PetAttackType;
	}
	
	public string getPetElement()
	{
		return PetElement;
	}

	public string getPetRare()
	{
		return PetRare;
	}

	public string getPetExp()
	{
		return PetExp;
	}
	
	public string getPetMaxLV()
	{
		return PetMaxLV;
	}
	
	public string getPetMaximumExp()
	{
		return PetMaximumExp;
	}

	public string getPetLVPow()
	{
		return PetLVPow;
	}
	
	public string getPetCurrentHP()
	{
		return PetCurrentHP;
	}
	
	public string getPetCurrentATK()
	{
		return PetCurrentATK;
	}

	public string getPetCurrentMagicATK()
	{
		return PetCurrentMagicATK;
	}
	
	public string getPetCurrentDef()
	{
		return PetCurrentDef;
	}

	public string getPetCurrentMagicDef()
	{
		return PetCurrentMagicDef;
	}
	
	public string getPetCurrentSpeed()
	{
		return PetCurrentSpeed;
	}

	public string getCriticalFactor()
	{
		return CriticalFactor;
	}

	/// <summary>
	/// A feed pet (UsedForUpdate other than "0") is only upgrade material: lists show it with an
	/// item icon and no level, and it has no detail page.
	/// </summary>
	public bool getIsFeed()
	{
		return StringUtility.StringToBool(UsedForUpdate);
	}
	
	/// <summary>
	/// "0" means the pet is in no team.
	/// </summary>
	public string getTeam()
	{
		return Team;
	}

	public string getEq(int slot)
	{
		return Eq[slot];
	}

	public string getPetLock()
	{
		return PetLock;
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
	
	public string getPetLv()
	{
		return exp.GetLevel().ToString();
	}

	/// <summary>
	/// Below 3 stars copper, 3 or 4 silver, 5 and up gold, as for DrawPetRecord.
	/// </summary>
	public string getFrameName()
	{
		int PetRareMord = int.Parse(PetRare);
		if(PetRareMord < 3){
			return "icon_copper_frame";
		}else if(PetRareMord < 5){
			return "icon_silver_frame";
		}else{
			return "icon_gold_frame";
		}
	}
}
