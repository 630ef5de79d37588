/*
 * Keeps gift records in two separate lists chosen by a box number: 0 selects the unlimited list
 * and any other value selects the limited one. Every add, get and length call takes that number,
 * so a caller must pass the same number to read back what it stored. clearGiftBoxList empties both
 * lists at once. Each record is a set of strings fixed at construction.
 */
using System.Collections;

public class GiftBox
{
	private ArrayList GiftBoxListUnlimit;
	private ArrayList GiftBoxListLimit;
	
	public GiftBox ()
	{
		GiftBoxListUnlimit = new ArrayList ();
		GiftBoxListLimit = new ArrayList ();
	}
	
	public void addGiftBoxList(int whichBox, GiftBoxRecord al)
	{
		// Only 0 is tested, so 1, 2 or -1 all go to the limited list. For example,
		// addGiftBoxList(2, r) on an empty limited list means getGiftBoxList(1, 0) returns r.
		if(whichBox == 0){
			GiftBoxListUnlimit.Add (al);
		}else{ //1
			GiftBoxListLimit.Add (al);
		}
	}
	
	public GiftBoxRecord getGiftBoxList(int whichBox, int index)
	{
		if(whichBox == 0){
			return GiftBoxListUnlimit [index] as GiftBoxRecord;
		}else{ //1
			return GiftBoxListLimit [index] as GiftBoxRecord;
		}
	}
	
	public int getGiftBoxListLength(int whichBox)
	{
		if(whichBox == 0){
			return GiftBoxListUnlimit.Count;
		}else{ //1
			return GiftBoxListLimit.Count;
		}
	}
	
	public void clearGiftBoxList()
	{
		GiftBoxListUnlimit.Clear();
		GiftBoxListLimit.Clear();
	}
}

public class GiftBoxRecord
{
	/// <summary>
	/// These "0" defaults are overwritten by every constructor argument, null included.
	/// </summary>
	private string GiftRecordID = "0";
	private string GiftRecordType = "0";
	private string GiftRecordTitle = "0";
	private string GiftRecordValue = "0";
	private string GiftRecordCreateDate = "0";
	private string GiftRecordRemainDate = "0";
	private string GiftImgPath = "0";
	private string GiftDesc = "0";

	public GiftBoxRecord (string _GiftRecordID, string _GiftRecordType, string _GiftRecordTitle, string _GiftRecordValue, string _GiftRecordCreateDate, string _GiftRecordRemainDate, string _GiftImgPath, string _GiftDesc)
	{
		GiftRecordID = _GiftRecordID;
		GiftRecordType = _GiftRecordType;
		GiftRecordTitle = _GiftRecordTitle;
		GiftRecordValue = _GiftRecordValue;
		GiftRecordCreateDate = _GiftRecordCreateDate;
		GiftRecordRemainDate = _GiftRecordRemainDate;
		GiftImgPath = _GiftImgPath;
		GiftDesc = _GiftDesc;
	}

	public string getGiftImgPath()
	{
		return GiftImgPath;
	}
	
	public string getGiftDesc()
	{
		return GiftDesc;
	}
		
	public string getGiftRecordID()
	{
		return GiftRecordID;
	}
	
	public string getGiftRecordType()
	{
		return GiftRecordType;
	}
	
	public string getGiftRecordTitle()
	{
		return GiftRecordTitle;
	}
	
	public string getGiftRecordValue()
	{
		return GiftRecordValue;
	}
	
	public string getGiftRecordCreateDate()
	{
		return GiftRecordCreateDate;
	}
	
	public string getGiftRecordRemainDate()
	{
		return GiftRecordRemainDate;
	}
}
