/*
 * Collects team detail entries in insertion order so callers can add them, read one by zero-based
 * index, count them, or empty the list.
 */
using UnityEngine;
using System.Collections;

public class CaravanTeamDetail
{
	private ArrayList CaravanTeamDetailList;

	public CaravanTeamDetail()
	{
		CaravanTeamDetailList = new ArrayList();	
	}

	public void addCaravanTeamDetailList(CaravanTeamDetailVar al)
	{
		CaravanTeamDetailList.Add(al);
	}

	public CaravanTeamDetailVar getCaravanTeamDetailList(int index)
	{
		// An out-of-range index throws.
		return CaravanTeamDetailList[index] as CaravanTeamDetailVar;	
	}

	public int getCaravanTeamDetailListLength()
	{
		return CaravanTeamDetailList.Count;	
	}
	
	public void clearCaravanTeamDetailList()
	{
		CaravanTeamDetailList.Clear();	
	}
}
