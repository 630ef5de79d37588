/// <summary>
/// Carries one equipment entry as strings for display: identity, owner link, name, type,
/// description, rarity, level and cap, upgrade price and current stats. All of these are passed
/// once to the constructor and read back through getters. The "0" field defaults are replaced by
/// whatever the constructor receives, null included. The only derived value is the frame sprite
/// name, which getFrameName picks from the rarity.
/// </summary>
public class DrawEQRecord
{
	private string EquipID = "0";
	private string OwnerEquipUuid = "0";
	private string EquipName = "0";
	private string EquipType = "0";
	private string EquipDesc = "0";
	private string EquipRare = "0";
	private string EquipLV = "0";
	private string EquipMaxLV = "0";
	private string EquipUpgradePrice = "0";
	private string EquipCurrentHP = "0";
	private string EquipCurrentAtk = "0";
	private string EquipCurrentMatk = "0";
	private string EquipCurrentDef = "0";
	private string EquipCurrentMdef = "0";
	private string EquipCurrentCriticalFactor = "0";

	public DrawEQRecord(
		string _EquipID,
		string _OwnerEquipUuid, 
		string _EquipName, 
		string _EquipType,
		string _EquipDesc,
		string _EquipRare,
		string _EquipLV,
		string _EquipMaxLV,
		string _EquipUpgradePrice,
		string _EquipCurrentHP,
		string _EquipCurrentAtk,
		string _EquipCurrentMatk,
		string _EquipCurrentDef,
		string _EquipCurrentMdef,
		string _EquipCurrentCriticalFactor
		)
	{
		EquipID = _EquipID;
		OwnerEquipUuid = _OwnerEquipUuid;
		EquipName = _EquipName;
		EquipType = _EquipType;
		EquipDesc = _EquipDesc;
		EquipRare = _EquipRare;
		EquipLV = _EquipLV;
		EquipMaxLV = _EquipMaxLV;
		EquipUpgradePrice = _EquipUpgradePrice;
		EquipCurrentHP = _EquipCurrentHP;
		EquipCurrentAtk = _EquipCurrentAtk;
		EquipCurrentMatk = _EquipCurrentMatk;
		EquipCurrentDef = _EquipCurrentDef;
		EquipCurrentMdef = _EquipCurrentMdef;
		EquipCurrentCriticalFactor = _EquipCurrentCriticalFactor;
	}

	public string getEquipID()
	{
		return EquipID;
	}

	public string getOwnerEquipUuid()
	{
		return OwnerEquipUuid;
	}

	public string getEquipName()
	{
		return EquipName;
	}

	public string getEquipType()
	{
		return EquipType;
	}

	public string getEquipDesc()
	{
		return EquipDesc;
	}

	public string getEquipRare()
	{
		return EquipRare;
	}
	
	public string getEquipLV()
	{
		return EquipLV;
	}
	
	public string getEquipMaxLV()
	{
		return EquipMaxLV;
	}

	public string getEquipUpgradePrice()
	{
		return EquipUpgradePrice;
	}
	
	public string getEquipCurrentHP()
	{
		return EquipCurrentHP;
	}
	
	public string getEquipCurrentAtk()
	{
		return EquipCurrentAtk;
	}
	
	public string getEquipCurrentMatk()
	{
		return EquipCurrentMatk;
	}
	
	public string getEquipCurrentDef()
	{
		return EquipCurrentDef;
	}
	
	public string getEquipCurrentMdef()
	{
		return EquipCurrentMdef;
	}

	public string getEquipCurrentCriticalFactor()
	{
		return EquipCurrentCriticalFactor;
	}

	public string getFrameName()
	{
		// The rarity is parsed on every call, so a non-numeric value throws FormatException and
		// null throws ArgumentNullException. The bands are: below 3 is copper, 3 or 4 is silver,
		// and 5 and up is gold. For example, "4" gives "icon_silver_frame", while "0" or any
		// negative value gives copper.
		int EquipRareMord = int.Parse(EquipRare);
		if(EquipRareMord < 3){
			return "icon_copper_frame";
		}else if(EquipRareMord < 5){
			return "icon_silver_frame";
		}else{
			return "icon_gold_frame";
		}
	}
}
