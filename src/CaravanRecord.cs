/*
 * Holds one caravan offer as text fields. The identifier, destination, time and item are returned
 * as given, while the level, rate and rewards are parsed into integers on each read.
 */
using UnityEngine;

public class CaravanRecord
{
	private string MerchantUuid = "0";
	private string MerchantDestination = "0";
	private string UsingTime = "0";
	private string MerchantItem = "0";
	private string LvRequire = "0";
	private string SuccessRate = "0";
	private string RewardMoney = "0";
	private string RewardStone = "0";
	
	/// <summary>
	/// Every field is overwritten here, so the "0" defaults never show through this constructor.
	/// </summary>
	public CaravanRecord(string _MerchantUuid,string _MerchantDestination,string _UsingTime,string _MerchantItem,string _LvRequire,string _SuccessRate,string _RewardMoney,string _RewardStone)
	{
		MerchantUuid = _MerchantUuid;
		MerchantDestination = _MerchantDestination;
		UsingTime = _UsingTime;
		MerchantItem = _MerchantItem;
		LvRequire = _LvRequire;
		SuccessRate = _SuccessRate;
		RewardMoney = _RewardMoney;
		RewardStone = _RewardStone;
	}
	
	public string getMerchantUuid()
	{
		return MerchantUuid;
	}
	
	public string getMerchantDestination()
	{
		return MerchantDestination;
	}
	
	public string getUsingTime()
	{
		return UsingTime;
	}
	
	public string getMerchantItem()
	{
		return MerchantItem;
	}
	
	public int getLvRequire()
	{
		// int.Parse throws on null, non-numeric text or values beyond int range; for example "12"
		// gives 12.
		return int.Parse(LvRequire);
	}
	
	public int getSuccessRate()
	{
		return int.Parse(SuccessRate);
	}
	
	public int getRewardMoney()
	{
		return int.Parse(RewardMoney);
	}
	
	public int getRewardStone()
	{
		return int.Parse(RewardStone);
	}
}
