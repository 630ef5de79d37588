/*
 * Holds an ordered list of title-and-description entries, each also carrying a list of integers
 * that is supplied after construction.
 */
using System.Collections;
using System.Collections.Generic;

public class GameInfo
{
	public ArrayList GameInfoList;
	
	public GameInfo ()
	{
		GameInfoList = new ArrayList();
	}
	
	public void addGameInfoTitleList(GameInfoDesc al)
	{
		GameInfoList.Add (al);
	}
	public GameInfoDesc getGameInfoTitleList(int index)
	{
		return GameInfoList [index] as GameInfoDesc;
	}
	public int getGameInfoTitleListLength()
	{
		return GameInfoList.Count;
	}
	public void clearGameInfoTitleList()
	{
		GameInfoList.Clear ();
	}
}

public class GameInfoDesc
{
	private string Title;
	private string Desc;
	
	/// <summary>
	/// Starts empty, so getLayerStackLength returns 0 before setLayerStack is called. That setter
	/// keeps the caller's list rather than a copy.
	/// </summary>
	private List<int> LayerStack = new List<int>();

	public GameInfoDesc (string _Title, string _Desc)
	{
		Title = _Title;
		Desc = _Desc;
	}
	
	public string getTitle()
	{
		return Title;
	}
	
	public string getDesc()
	{
		return Desc;
	}

	public int getLayerStackLength()
	{
		return LayerStack.Count;
	}
	
	public int getLayerStackInsideByIndex(int index)
	{
		return LayerStack[index];
	}

	public void setLayerStack(List<int> _LayerStack)
	{
		LayerStack = _LayerStack;
	}
}
