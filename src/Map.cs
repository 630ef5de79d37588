/*
 * Holds one map: header strings set by init, a raid-ticket count kept as a string, and an ordered
 * list of stages. Each Stage carries its position, name, preferred level, remaining pass count and
 * description, plus a list of expected drop items and a list of per-difficulty details. Counters
 * such as the ticket count and the passes left are decremented by parsing the string, subtracting,
 * and writing the result back.
 */
using System.Collections;

public class Map
{
	private ArrayList MapStage;
	private string MapStageName = string.Empty;
	private string MapStageCount = string.Empty;
	private string MapPicBgName = string.Empty;
	private string CurrRaidTicketQuan = string.Empty;

	public Map ()
	{
		MapStage = new ArrayList();
	}
	
	//ex. : "12" : how many stages
	public void init(string _MapStageName, string _MapStageCount, string _MapPicBgName)
	{
		MapStageName = _MapStageName;
		MapStageCount = _MapStageCount;
		MapPicBgName = _MapPicBgName;
	}

	public void setCurrRaidTicketQuan(string _CurrRaidTicketQuan)
	{
		CurrRaidTicketQuan = _CurrRaidTicketQuan;
	}

	public void reduceCurrRaidTicketQuan(int reduce)
	{
		// Needs setCurrRaidTicketQuan to be called first, because the field starts empty and
		// parsing an empty string throws FormatException. For example, "5" with reduce 2 becomes
		// "3". The result is stored whatever its sign.
		CurrRaidTicketQuan = (int.Parse(CurrRaidTicketQuan) - reduce).ToString();
	}

	public string getCurrRaidTicketQuan()
	{
		return CurrRaidTicketQuan;
	}
	
	public string getMapStageName()
	{
		return MapStageName;
	}
	
	public string getMapStageCount()
	{
		return MapStageCount;
	}
	
	public string getMapPicBgName()
	{
		return MapPicBgName;
	}

	public void addMapStage(Stage al)
	{
		MapStage.Add (al);
	}

	public Stage getMapStage(int index)
	{
		return MapStage [index] as Stage;
	}
	public int getMapStageLength()
	{
		return MapStage.Count;
	}
	public void clearMapStage()
	{
		// Resets the stage list and the header, but leaves CurrRaidTicketQuan as it was.
		MapStage.Clear();
		
		MapStageName = string.Empty;
		MapStageCount = string.Empty;
		MapPicBgName = string.Empty;
	}
}

public class Stage
{
	private string PosX;
	private string PosY;
	private string StageName;
	private string PreferLevel;
	private string CanPassLeft;
	private string ExtraDesc;
	
	private ArrayList ExpectedDropItem;

	private ArrayList DiffList;

	public Stage (string _PosX, string _PosY, string _StageName, string _PreferLevel, string _CanPassLeft, string _ExtraDesc)
	{
		PosX = _PosX;
		PosY = _PosY;
		StageName = _StageName;
		PreferLevel = _PreferLevel;
		CanPassLeft = _CanPassLeft;
		ExtraDesc = _ExtraDesc;

		ExpectedDropItem = new ArrayList ();

		DiffList = new ArrayList ();
	}

	public void addDiffList(StageEachDiffcultyDetail al)
	{
		DiffList.Add (al);
	}
	
	public StageEachDiffcultyDetail getDiffList(int index)
	{
		return DiffList [index] as StageEachDiffcultyDetail;
	}

	public int getDiffListLength()
	{
		return DiffList.Count;
	}

	public void clearDiffList()
	{
		DiffList.Clear ();
	}

	public bool getHasDiffListBool(int index)
	{
		// Tests for a null entry at the index. An index past the list still throws
		// ArgumentOutOfRangeException rather than returning false.
		return DiffList [index] == null ? false : true;
	}
	
	public string getPosX()
	{
		return PosX;
	}
	
	public string getPosY()
	{
		return PosY;
	}
	
	public string getStageName()
	{
		return StageName;
	}

	public string getPreferLevel()
	{
		return PreferLevel;
	}
	
	public string getCanPassLeft()
	{
		return CanPassLeft;
	}
	
	public void setCanPassLeft(int reduce = 1)
	{
		// Subtracts one pass by default. For example, "3" becomes "2", or "1" after
		// setCanPassLeft(2); a non-numeric value throws FormatException.
		CanPassLeft = (int.Parse(CanPassLeft)-reduce).ToString();
	}
	
	public string getExtraDesc()
	{
		return ExtraDesc;
	}
	
	public void addExpectedDropItem(ExpectedDropItemRecord al)
	{
		ExpectedDropItem.Add (al);
	}

	public ExpectedDropItemRecord getExpectedDropItem(int index)
	{
		return ExpectedDropItem [index] as ExpectedDropItemRecord;
	}

	public int getExpectedDropItemLength()
	{
		return ExpectedDropItem.Count;
	}
	
	public void clearExpectedDropItem()
	{
		ExpectedDropItem.Clear ();
	}
}

//StageEachDiffcultyDetail
public class StageEachDiffcultyDetail
{
    private string StageId;
	/// <summary>
	/// Unlike the string fields elsewhere in this file, these are ints and bools passed in ready to
	/// use, so nothing is parsed when they are read.
	/// </summary>
	private int ReqAp;
	private int ReqBp;
	private bool CanRaid;
	private bool HasPassed;

	public StageEachDiffcultyDetail (string _StageId, int _ReqAp, int _ReqBp, bool _CanRaid, bool _HasPassed)
	{
        StageId = _StageId;
		ReqAp = _ReqAp;
		ReqBp = _ReqBp;
		CanRaid = _CanRaid;
		HasPassed = _HasPassed;
	}

    public string getStageId(){
        return StageId;
    }

	public int getReqAp(){
		return ReqAp;
	}
	
	public int getReqBp(){
		return ReqBp;
	}

	public bool getCanRaid(){
		return CanRaid;
	}
	
	public bool getHasPassed(){
		return HasPassed;
	}
}

//ExpectedDropItemRecord
public class ExpectedDropItemRecord
{
	private string PicName;
	private string ItemName;

	public ExpectedDropItemRecord (string _PicName, string _ItemName)
	{
		PicName = _PicName;
		ItemName = _ItemName;
	}
	
	public string getPicName(){
		return PicName;
	}

	public string getItemName(){
		return ItemName;
	}	
}
