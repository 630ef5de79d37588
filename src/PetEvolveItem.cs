/*
 * Holds pet data for the evolve screen: PetEvolveItem is an ordered list of PetDataRecord entries,
 * and each PetDataRecord carries its stats as strings plus its own lists of EvolveItemRecord
 * requirements and PetEvolvePassiveSkill entries. Callers fill the lists with the add methods and
 * read them back by index, using the matching length method as the bound. A pet's level is not
 * stored; it comes from an ExpPet built once in the PetDataRecord constructor from the experience,
 * maximum experience, maximum level and level power strings.
 */
using System.Collections;

public class PetEvolveItem
{
	/// <summary>
	/// Keeps insertion order, so index 0 is the first record added. Only PetDataRecord objects
	/// enter through addPetData, which is why getPetData can cast without a check.
	/// </summary>
	private ArrayList PetData;
	public PetEvolveItem() {
		PetData = new ArrayList();
	}
	
	public void addPetData(PetDataRecord al) {
		PetData.Add(al);
	}
	
	/// <summary>
	/// Valid indexes run from 0 to getPetDataLength() - 1; any other index makes the ArrayList
	/// throw ArgumentOutOfRangeException.
	/// </summary>
	public PetDataRecord getPetData(int index){
		return (PetDataRecord)PetData[index];
	}
	
	public int getPetDataLength(){
		return PetData.Count;
	}
	
	public void clearPetData(){
		PetData.Clear();
	}
}


/// <summary>
/// One item that an evolution needs; all three values, including the needed amount, are kept as the
/// strings they were given.
/// </summary>
public class EvolveItemRecord{
	private string ItemId;
	private string ItemName;
	private string ItemNeedsAmount;
	
	public EvolveItemRecord(string _ItemId , string _ItemName , string _ItemNeedsAmount){
		ItemId = _ItemId;
		ItemName = _ItemName;
		ItemNeedsAmount = _ItemNeedsAmount;
	}
	
	public string getItemId()
	{
		return  ItemId;
	}
	public string getItemName()
	{
		return  ItemName;
	}
	public string getItemNeedsAmount()
	{
		return  ItemNeedsAmount;
	}
}

public class PetDataRecord{
	private string PetId;
	private string PetName;
	private string PetRace;
	private string PetAttackType;
	private string PetElement;
	private string PetDesc;
	private string PetRare;
	private string PetExp = "0";
	private string PetMaxLV;
	private string PetMaximumExp;
	private string PetLVPow;
	private string PetHp;
	private string PetAtk;
	private string PetMagicAtk;
	private string PetDef;
	private string PetMagicDef;
	private string PetSpeed;
	private string PetCriticalFactor;
	private string PetCriticalRate;
	private string SkillName = "0";
	private string SkillDetail = "0";
	
	private ArrayList EvolveItem;
	private ArrayList PetSkill;
	
	/// <summary>
	/// Built once from the constructor's strings. No method changes PetExp or the other inputs, so
	/// getPetLv returns the same level for the whole life of the record.
	/// </summary>
	private ExpPet exp;
	
	public PetDataRecord(string _PetId, string _PetName, string _PetRace, string _PetAttackType, string _PetElement, string _PetDesc, string _PetRare, string _PetExp, string _PetMaxLV, string _PetMaximumExp, string _PetLVPow, string _PetHp, string _PetAtk, string _PetMagicAtk, string _PetDef, string _PetMagicDef, string _PetSpeed, string _PetCriticalFactor, string _PetCriticalRate, string _SkillName, string _SkillDetail){
		PetId = _PetId;
		PetName = _PetName;
		PetRace = _PetRace;
		PetAttackType = _PetAttackType;
		PetElement = _PetElement;
		PetDesc = _PetDesc;
		PetRare = _PetRare;
		PetExp = _PetExp;
		PetMaxLV = _PetMaxLV;
		PetMaximumExp = _PetMaximumExp;
		PetLVPow = _PetLVPow;
		PetHp = _PetHp;
		PetAtk = _PetAtk;
		PetMagicAtk = _PetMagicAtk;
		PetDef = _PetDef;
		PetMagicDef = _PetMagicDef;
		PetSpeed = _PetSpeed;
		PetCriticalFactor = _PetCriticalFactor;
		PetCriticalRate = _PetCriticalRate;
		SkillName = _SkillName;
		SkillDetail = _SkillDetail;
		
		EvolveItem = new ArrayList();
		PetSkill = new ArrayList();
		
		// Runs after the field assignments, so ExpPet receives the stored experience, maximum
		// experience, maximum level and level power values, in that order.
		exp = new ExpPet( PetExp , PetMaximumExp , PetMaxLV , PetLVPow );
	}
	
	public void addPetSkill(PetEvolvePassiveSkill ps) {
		PetSkill.Add(ps);
	}
	
	public PetEvolvePassiveSkill getPetSkillDetail(int index){
		return (PetEvolvePassiveSkill)PetSkill[index];
	}
	
	public int getPetSkillDetailLength(){
		return PetSkill.Count;
	}
	
	public void addEvolveItem(EvolveItemRecord al) {
		EvolveItem.Add(al);
	}
	
	public EvolveItemRecord getEvolveItem(int index){
		return (EvolveItemRecord)EvolveItem[index];
	}
	
	public string getPetRare()
	{
		return PetRare;
	}
	
	/// <summary>
	/// Maps rarity to a frame sprite name: below 3 gives copper, 3 or 4 gives silver, and 5 or more
	/// gives gold. For example, "4" returns "icon_silver_frame", and "0" or a negative value
	/// returns copper. PetRare must parse as an int, or int.Parse throws.
	/// </summary>
	public string getFrameName()
	{
		int rare = int.Parse(PetRare);
		if(rare < 3)		return  "icon_copper_frame";
		else if(rare < 5)	return  "icon_silver_frame";
		else				return  "icon_gold_frame";
	}
	
	public int getEvolveItemLength(){
		return EvolveItem.Count;
	}
	
	
	public string getPetId()
	{
		return  PetId;
	}
	public string getPetName()
	{
		return  PetName;
	}
	
	public string getPetHp()
	{
		return  PetHp;
	}
	public string getPetAtk()
	{
		return  PetAtk;
	}
	public string getPetMagicAtk()
	{
		return  PetMagicAtk;
	}
	public string getPetDef()
	{
		return  PetDef;
	}
	public string getPetMagicDef()
	{
		return  PetMagicDef;
	}
	public string getPetSpeed()
	{
		return  PetSpeed;
	}
	public string getPetCriticalFactor()
	{
		return  PetCriticalFactor;
	}
	public string getPetCriticalRate()
	{
		return  PetCriticalRate;
	}
	public string getPetRace()
	{
		return  PetRace;
	}
	public string getPetAttackType()
	{
		return  PetAttackType;
	}
	public string getPetElement()
	{
		return  PetElement;
	}
	public string getPetDesc()
	{
		return  PetDesc;
	}
	public string getPetMaxLV()
	{
		return  PetMaxLV;
	}
	public string getPetMaximumExp()
	{
		return  PetMaximumExp;
	}
	public string getPetLVPow()
	{
		return  PetLVPow;
	}

	public string getSkillName()
	{
		return  SkillName;
	}
	public string getSkillDetail()
	{
		return  SkillDetail;
	}
	
	public string getPetExp()
	{
		return PetExp;
	}
	/// <summary>
	/// Turns the level from exp into a string so it matches the other string getters.
	/// </summary>
	public string getPetLv()
	{
		return exp.GetLevel().ToString();
	}
}

/// <summary>
/// A passive skill tied to a pet; the required level and the active flag are kept as strings and
/// are never parsed here.
/// </summary>
public class PetEvolvePassiveSkill{
	private string SkillName = "0";
	private string SkillDesc = "0";
	private string SkillGrade = "0";
	private string NeedsLv = "0";
	private string Activite = "0";
	
	public PetEvolvePassiveSkill(string _SkillName, string _SkillDesc, string _SkillGrade, string _NeedsLv, string _Activite){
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
