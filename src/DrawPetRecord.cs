/// <summary>
/// Carries one pet entry as strings: identity, race, combat traits, rarity, experience figures,
/// current stats, team slot and lock flag, all set once by the constructor and read back through
/// getters. The level is not stored as a field. Instead, the constructor hands the experience,
/// maximum experience, level cap and level-power strings to an ExpPet, and getPetLv asks it for the
/// level on each call. The rarity string also chooses the frame sprite name, using the same bands
/// as the equipment record.
/// </summary>
public class DrawPetRecord
{
	/// <summary>
	/// The only source of the level. It is built from four field values at construction, and the
	/// record has no setters, so it is never rebuilt afterwards.
	/// </summary>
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
	private string PetLock = "0";

	public DrawPetRecord (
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
		string _PetLock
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
		PetLock = _PetLock;
		// This must stay after the assignments above. Before them, PetExp, PetMaximumExp, PetMaxLV
		// and PetLVPow still hold their "0" defaults, and ExpPet would be built from those.
		exp = new ExpPet(PetExp, PetMaximumExp, PetMaxLV, PetLVPow);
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

	public string getPetAttackRange()
	{
		return PetAttackRange;
	}
	
	public string getPetElement()
	{
		return PetElement;
	}
	
	public string getPetSuitablePosition()
	{
		return PetSuitablePosition;
	}

	public string getPetDesc()
	{
		return PetDesc;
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

	public string getCriticalRate()
	{
		return CriticalRate;
	}
	
	public string getUsedForUpdate()
	{
		return UsedForUpdate;
	}
	
	public string getTeam()
	{
		return Team;
	}

	public string getPetLock()
	{
		return PetLock;
	}
	
	public string getPetLv()
	{
		// The level comes from ExpPet's GetLevel and is turned into a string here, to match the
		// string getters around it.
		return exp.GetLevel().ToString();
	}

	public string getFrameName()
	{
		// Uses the same bands as the equipment frame: rarity below 3 is copper, 3 or 4 is silver,
		// and 5 or more is gold. For example, "5" gives "icon_gold_frame". A non-numeric rarity
		// throws FormatException, since it is parsed on every call.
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
