/// <summary>
/// One piece of equipment the player owns, as the server sent it: DrawEQRecord's fifteen fields,
/// then whether it has evolved and the uuid of the pet wearing it ("0" for none).
/// </summary>
public class EquipmentRecord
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
	private string EquipEvolution = "0";
	private string EquipOwnerID = "0";

	public EquipmentRecord(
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
		string _EquipCurrentCriticalFactor,
		string _EquipEvolution,
		string _EquipOwnerID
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
		EquipEvolution = _EquipEvolution;
		EquipOwnerID = _EquipOwnerID;
	}

	/// <summary>
	/// The picture id (icon_equipment/...).
	/// </summary>
	public string getEquipID()
	{
		return EquipID;
	}

	/// <summary>
	/// This piece's own uuid, sent in the equip and upgrade requests.
	/// </summary>
	public string getOwnerEquipUuid()
	{
		return OwnerEquipUuid;
	}

	public string getEquipName()
	{
		return EquipName;
	}

	/// <summary>
	/// "1" to "4": weapon, wear, accessory, riding.
	/// </summary>
	public string getEquipType()
	{
		return EquipType;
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

	/// <summary>
	/// "0" before evolving; "1" once evolved, when it can evolve no further.
	/// </summary>
	public string getEquipEvolution()
	{
		return EquipEvolution;
	}

	/// <summary>
	/// The uuid of the pet wearing it, or "0".
	/// </summary>
	public string getEquipOwnerID()
	{
		return EquipOwnerID;
	}

	/// <summary>
	/// Same rarity thresholds as DrawEQRecord.
	/// </summary>
	public string getFrameName()
	{
		int PetRareMord = int.Parse(EquipRare);
		if(PetRareMord < 3){
			return "icon_copper_frame";
		}else if(PetRareMord < 5){
			return "icon_silver_frame";
		}else{
			return "icon_gold_frame";
		}
	}
}
