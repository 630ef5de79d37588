/// <summary>
/// One piece of equipment the player owns, as the server sent it: DrawEQRecord's fifteen fields,
/// then whether it has evolved and the uuid of the pet wearing it ("0" for none).
/// </summary>
public class EquipmentRecord : DrawEQRecord
{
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
		: base(_EquipID, _OwnerEquipUuid, _EquipName, _EquipType, _EquipDesc, _EquipRare, _EquipLV, _EquipMaxLV, _EquipUpgradePrice,
			_EquipCurrentHP, _EquipCurrentAtk, _EquipCurrentMatk, _EquipCurrentDef, _EquipCurrentMdef, _EquipCurrentCriticalFactor)
	{
		EquipEvolution = _EquipEvolution;
		EquipOwnerID = _EquipOwnerID;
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
}
