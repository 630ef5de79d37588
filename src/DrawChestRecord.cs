/*
 * Holds draw data as a three-level tree: a list of draw pools, each pool a list of draw records,
 * and each record a list of expected items it may yield. Each level keeps its children in an
 * untyped ArrayList behind typed add, get-by-index, length and clear methods, so callers fill the
 * tree top-down and read it by nested indices. The top list holds three empty pools after
 * construction and after every clear, so pools 0 to 2 can be fetched before anything is added.
 */
using System.Collections;

public class DrawPoolList
{
	private ArrayList DrawPoolArray;

	public DrawPoolList ()
	{
		DrawPoolArray = new ArrayList ();

		// Seeds three empty pools, so a new list has length 3 and getDrawPoolArray(0) to (2)
		// return empty pools instead of throwing.
		addDrawPoolArray (new DrawPool ());
		addDrawPoolArray (new DrawPool ());
		addDrawPoolArray (new DrawPool ());
	}
	
	public void addDrawPoolArray(DrawPool al)
	{
		DrawPoolArray.Add (al);
	}
	public DrawPool getDrawPoolArray(int index)
	{
		// An index outside the list throws ArgumentOutOfRangeException. The add method accepts
		// only DrawPool, so the as cast returns null only for a null entry.
		return DrawPoolArray [index] as DrawPool;
	}
	public int getDrawPoolArrayLength()
	{
		return DrawPoolArray.Count;
	}
	public void clearDrawPoolArray()
	{
		// After clearing, the same three empty pools are seeded again, so callers indexing pools 0
		// to 2 keep working. Any pools added beyond the first three are dropped.
		DrawPoolArray.Clear ();

		addDrawPoolArray (new DrawPool ());
		addDrawPoolArray (new DrawPool ());
		addDrawPoolArray (new DrawPool ());
	}
}

public class DrawPool
{
	private ArrayList Pool;

	public DrawPool ()
	{
		Pool = new ArrayList ();
	}

	public void addPool(DrawPoolRecord al)
	{
		Pool.Add (al);
	}
	
	public DrawPoolRecord getPool(int index)
	{
		return Pool [index] as DrawPoolRecord;
	}

	public int getPoolLength()
	{
		return Pool.Count;
	}

	public void clearPool()
	{
		Pool.Clear ();
	}
}

public class DrawPoolRecord
{
	private string TypeId;
	private string Name;
	private string Desc;
	private string PicPath;
	private string ReqMoneyCoin;
	private string ReqMoneyIngot;
	private string ReqVipType;
	private string StartDate;
	private string EndDate;

	private ArrayList DrawExpectedItemList;

	public DrawPoolRecord (string _TypeId, string _Name, string _Desc, string _PicPath, string _ReqMoneyCoin, string _ReqMoneyIngot, string _ReqVipType, string _StartDate, string _EndDate)
	{
		TypeId = _TypeId;
		Name = _Name;
		Desc = _Desc;
		PicPath = _PicPath;
		ReqMoneyCoin = _ReqMoneyCoin;
		ReqMoneyIngot = _ReqMoneyIngot;
		ReqVipType = _ReqVipType;
		StartDate = _StartDate;
		EndDate = _EndDate;

		// Each record starts with an empty expected-item list, which is filled afterwards through
		// addDrawExpectedItemList.
		DrawExpectedItemList = new ArrayList ();
	}

	public string getTypeId()
	{
		return TypeId;
	}

	public string getName()
	{
		return Name;
	}

	public string getDesc()
	{
		return Desc;
	}

	public string getPicPath()
	{
		return PicPath;
	}
	
	public string getReqMoneyCoin()
	{
		return ReqMoneyCoin;
	}
	
	public string getReqMoneyIngot()
	{
		return ReqMoneyIngot;
	}
	
	public string getReqVipType()
	{
		return ReqVipType;
	}

	public string getStartDate()
	{
		return StartDate;
	}

	public string getEndDate()
	{
		return EndDate;
	}

	public void addDrawExpectedItemList(DrawExpectedItem al)
	{
		DrawExpectedItemList.Add (al);
	}
	
	public DrawExpectedItem getDrawExpectedItemList(int index)
	{
		return DrawExpectedItemList [index] as DrawExpectedItem;
	}
	
	public int getDrawExpectedItemListLength()
	{
		return DrawExpectedItemList.Count;
	}
	
	public void clearDrawExpectedItemList()
	{
		DrawExpectedItemList.Clear ();
	}
}

public class DrawExpectedItem
{
	private string PicName;
	private string ObjType;
	private string StarRare;
	private string ObjName;

	public DrawExpectedItem (string _PicName, string _ObjType, string _StarRare, string _ObjName)
	{
		PicName = _PicName;
		ObjType = _ObjType;
		StarRare = _StarRare;
		ObjName = _ObjName;
	}

	public string getPicName()
	{
		return PicName;
	}

	public string getObjType()
	{
		return ObjType;
	}

	public string getStarRare()
	{
		return StarRare;
	}

	public string getObjName()
	{
		return ObjName;
	}
}
