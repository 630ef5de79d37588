/*
 * Each frame, shows a caravan team's remaining time or arrival text in the RemainTime label. The
 * team index comes from this object's name, the time from gfc.mpues.RemainTime and the status from
 * gfc.class_cd. timeDisplayerChinese turns whole seconds into localized day, hour and minute
 * parts.
 */
using UnityEngine;
using System;

public class CaravanCountDown : MonoBehaviour {

	public float cur_time;
	
	public UILabel Status;
	public UILabel RemainTime;
	
	private string NowStatus = "";
	
	private int CarNum;
	
	public MainPageUseMainFlow gfc;

	void Update () 
	{
		if (this.name != "CaravanRecord")
		{
			// The index is the second "_"-separated piece of the object name, so "Car_2" reads
			// entry 2. A name without "_", or with a non-numeric piece, throws.
			cur_time = gfc.mpues.RemainTime[int.Parse(SplitUtility.SplitString(this.name, "_")[1])];
			
			CarNum = int.Parse(SplitUtility.SplitString(this.name, "_")[1]);
			
			NowStatus = gfc.class_cd.getCaravanTeamDetailList(CarNum).getStatus();
			
			if (cur_time > 0 && NowStatus == "START")
			{
				RemainTime.text = LanguageSetting.getString("caravan_timeleft")+timeDisplayerChinese(CountDownTime(cur_time));
			
			}
			else if (gfc.class_cd.getCaravanTeamDetailList(int.Parse(SplitUtility.SplitString(this.name, "_")[1])).getStatus() != "FREE")
			{
				RemainTime.text = LanguageSetting.getString("caravan_arrive");
			
			}
			
		}
	}
	
	public int CountDownTime(float _cur_time)
	{
		return (int)_cur_time;
	}
	
	public string timeDisplayerChinese(int inputSec){
				
		string return_str=string.Empty;
		
		// Above 60, leftover seconds are dropped: 3725 gives 1 hour 2 minutes. Exactly 60 shows as
		// seconds, and 0 or less returns empty.
		if(inputSec>60){
			//Day
			if(inputSec/(60*60*24)>=1){
				return_str=return_str+((inputSec-(inputSec%(60*60*24)))/(60*60*24))+LanguageSetting.getString("DATE_DAY")+" ";
				inputSec=inputSec%(60*60*24);
			}
			//Hour
			if(inputSec/(60*60)>=1){
				return_str=return_str+((inputSec-(inputSec%(60*60)))/(60*60))+LanguageSetting.getString("DATE_HOUR")+" ";
				inputSec=inputSec%(60*60);
			}
			//Min
			if(inputSec/60>=1){
				return_str=return_str+((inputSec-(inputSec%60))/60)+LanguageSetting.getString("DATE_MINUTE")+" ";
				inputSec=inputSec%60;
			}
		}else if(inputSec>=1){
			return_str=return_str+inputSec+LanguageSetting.getString("DATE_SECOND")+" ";
		}
		
		if(return_str.Equals(string.Empty)){
			return_str=string.Empty;
		}
		
		return return_str;
	}
}
