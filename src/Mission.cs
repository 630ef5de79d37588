/*
 * Holds a list of stage groups, each a list of picture-name strings that are appended in order and
 * read back by nested index.
 */
using System.Collections;
 
public class Mission
{
	private ArrayList MissionList;
	
	public Mission ()
	{
		MissionList = new ArrayList ();
	}

	public void addMissionList(MissionStageList al)
	{
		MissionList.Add (al);
	}
	
	public MissionStageList getMissionList(int index)
	{
		return MissionList [index] as MissionStageList;
	}

	public int getMissionListLength()
	{
		return MissionList.Count;
	}

	public void clearMissionList()
	{
		MissionList.Clear ();
	}
}

public class MissionStageList
{	
	private ArrayList PicNameList;

	public MissionStageList ()
	{
		PicNameList = new ArrayList ();
	}
	
	public void addPicNameList(string picname)
	{
		PicNameList.Add (picname);
	}
	
	public string getPicNameList(int index)
	{
		// Only strings are added, so the as cast returns null just for a null name. An index
		// outside the list throws ArgumentOutOfRangeException.
		return PicNameList [index] as string;
	}

	public int getPicNameListLength()
	{
		return PicNameList.Count;
	}

	public void clearPicNameList()
	{
		PicNameList.Clear ();
	}
}
