/*
 * Holds one caravan team's state as text: name, merchant, destination, times, item, level, rate,
 * dates, status and pet. All are returned unchanged except the remaining seconds, which is parsed
 * to an integer on each read.
 */
using UnityEngine;

public class CaravanTeamDetailVar
{
	private string TeamName = "0";
	private string MerchantUuid = "0";
	private string Destination = "0";
	private string NeedTime = "0";
	private string RemainSecond = "0";
	private string MerchantItem = "0";
	private string NeedLv = "0";
	private string SuccessRate = "0";
	private string StartDate = "0";
	private string EndDate = "0";
	private string Status = "0";
	private string PetID = "0";
	
	/// <summary>
	/// Arguments are positional strings in the same order as the fields; all twelve are assigned,
	/// replacing the "0" defaults.
	/// </summary>
	public CaravanTeamDetailVar(string _TeamName, string _MerchantUuid,string _Destination,string _NeedTime,string _RemainSecond,string _MerchantItem,string _NeedLv,string _SuccessRate,string _StartDate,string _EndDate,string _Status,string _PetID)
	{
		TeamName = _TeamName;
		MerchantUuid = _MerchantUuid;
		Destination = _Destination;
		NeedTime = _NeedTime;
		RemainSecond = _RemainSecond;
		MerchantItem = _MerchantItem;
		NeedLv = _NeedLv;
		SuccessRate = _SuccessRate;
		StartDate = _StartDate;
		EndDate = _EndDate;
		Status = _Status;
		PetID = _PetID;
	}
	
	public string getTeamName()
	{
		return TeamName;
	}
	
	public string getMerchantUuid()
	{
		return MerchantUuid;
	}
	
	public string getDestination()
	{
		return Destination;
	}
	
	public string getNeedTime()
	{
		return NeedTime;
	}
	
	public int getRemainSecond()
	{
		// int.Parse throws on null, non-numeric or out-of-range text, so "90" gives 90 but "1.5"
		// throws.
		return int.Parse(RemainSecond);
	}
	
	public string getMerchantItem()
	{
		return MerchantItem;
	}
	
	public string getNeedLv()
	{
		// Returned as raw text without parsing.
		return NeedLv;
	}
	
	public string getSuccessRate()
	{
		return SuccessRate;
	}
	
	public string getStartDate()
	{
		return StartDate;
	}
	
	public string getEndDate()
	{
		return EndDate;
	}
	
	public string getStatus()
	{
		return Status;
	}
	
	public string getPetID()
	{
		return PetID;
	}
}
