/*
 * Keeps an ordered list of item requirements, each made of an item id, a name and a needed amount,
 * all as strings. Records are appended and read back by position.
 */
using System.Collections;

public class EQEvolveItem
{
	private ArrayList EQData;	
	
	public EQEvolveItem ()
	{
		EQData = new ArrayList ();
	}
	
	public void addEQData(EQEvolveItemRecord al)
	{
		EQData.Add (al);
	}
	public EQEvolveItemRecord getEQData(int index)
	{
		// An index outside 0 to length minus 1 throws ArgumentOutOfRangeException. The as cast
		// returns null only for a null entry.
		return EQData [index] as EQEvolveItemRecord;
	}
	public int getEQDataLength()
	{
		return EQData.Count;
	}
	public void clearEQData()
	{
		EQData.Clear ();
	}	
}

public class EQEvolveItemRecord
{
	private string ItemId;
	private string ItemName;
	private string ItemNeedsAmount;
	
	public EQEvolveItemRecord (string _ItemId, string _ItemName, string _ItemNeedsAmount)
	{
		ItemId = _ItemId;
		ItemName = _ItemName;
		ItemNeedsAmount = _ItemNeedsAmount;
	}
	
	public string getItemId()
	{
		return ItemId;
	}
	
	public string getItemName()
	{
		return ItemName;
	}
	
	public string getItemNeedsAmount()
	{
		return ItemNeedsAmount;
	}
}
