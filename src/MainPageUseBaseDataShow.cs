/*
 * Keeps the top status bar in sync with DataMaster.PlayerData: name, currencies, power, levels,
 * experience and two regenerating resources, Sp and Bp. updatePanel writes all labels once and,
 * when asked, arms countdown timers that add one point per period and re-arm themselves until the
 * value reaches its maximum. Sp values are shown on HpLabel and Bp values on SpLabel, while the Sp
 * timer sits on SpLabel and the Bp timer on HpLabel, so each label's timer counts down for the
 * value shown on the other.
 */
using UnityEngine;

public class MainPageUseBaseDataShow : MonoBehaviour
{
	public MainPageUseMainFlow gfc;
	/// <summary>
	/// Set true in Start, so experience shows as a percentage; when false it shows the required and
	/// total amounts separated by " / ".
	/// </summary>
	public bool expShowPercentage;
	public bool showMethodDefault = true;
	// Use this for initialization
	void Start ()
	{
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		InitValues();
	}
	
	private void InitValues()
	{
		expShowPercentage = true;
	}
	
	public void updatePanel(bool needUpdateTimer = true)
	{
		BasicPanel(needUpdateTimer);
	}
	
	private void BasicPanel(bool needUpdateTimer)
	{
		//Main Info
		gfc.BasePanel.transform.Find("TopPanel/NameLabel").GetComponent<UILabel>().text = DataMaster.PlayerData.getName(true);
		gfc.BasePanel.transform.Find("TopPanel/GoldSprite/GoldCoinLabel").GetComponent<UILabel>().text = DataMaster.PlayerData.getMoneyGold(true);
		gfc.BasePanel.transform.Find("TopPanel/SliverSprite/SliverCoinLabel").GetComponent<UILabel>().text = DataMaster.PlayerData.getMoneySilver(true);
		gfc.BasePanel.transform.Find("TopPanel/PowerSprite/PowerLabel").GetComponent<UILabel>().text = DataMaster.PlayerData.getCurrBattlePower(true);
		gfc.BasePanel.transform.Find("TopPanel/LevelSprite/LvLabel").GetComponent<UILabel>().text = "LV:" + DataMaster.PlayerData.Exp.GetLevel();
		gfc.BasePanel.transform.Find("TopPanel/VipLevelSprite/LvLabel").GetComponent<UILabel>().text = DataMaster.PlayerData.getVipType().ToString();
		
		//Exp
		if(!expShowPercentage)
		{
			gfc.BasePanel.transform.Find("TopPanel/StatePanel/ExpLabel").GetComponent<UILabel>().text = DataMaster.PlayerData.Exp.GetRequireEXPinString(true)
						+ " / " + DataMaster.PlayerData.Exp.GetReqTotalEXPinString(true);
		}
		else
		{
			gfc.BasePanel.transform.Find("TopPanel/StatePanel/ExpLabel").GetComponent<UILabel>().text = DataMaster.PlayerData.Exp.GetCurrPercentageExp();
		}
		
		gfc.BasePanel.transform.Find("TopPanel/StatePanel/ExpBar").GetComponent<UISlider>().value = DataMaster.PlayerData.Exp.GetCurrFloatExp();
		
		//Sp & Bp
		justUpdateSpBp();
		
		DataMaster.PlayerData.getHasNewMail();
		
		gfc.phm.showPanel(false, false, false, false, string.Empty);
		
		// Pass false to refresh labels without restarting the recovery timers already running.
		if(needUpdateTimer)
		{
			handleCalculateSp();
			handleCalculateBp();
		}
		
		gfc.mpugbs.displayNewGiftNotification();
	}
	
	public string outputExpStrToAlertPanel()
	{
		return LanguageSetting.getString("main_page_base_exp_alerts_show") + DataMaster.PlayerData.Exp.GetCurrPercentageExp() 
			+ " (" + DataMaster.PlayerData.Exp.GetRequireEXPinString(true) + " / " + DataMaster.PlayerData.Exp.GetReqTotalEXPinString(true) + ")";
	}
	
	/// <summary>
	/// Toggles between value display and countdown display; justUpdateSpBp restores the values at
	/// once, and Update takes over every frame while showMethodDefault is false.
	/// </summary>
	public void showMethodDefaultChange()
	{
		showMethodDefault = !showMethodDefault;
		
		justUpdateSpBp();
	}
	
	void Update()
	{
		//Sp & Bp
		if(!showMethodDefault)
		{
			// While a Sp timer runs on SpLabel, HpLabel shows its time left cast to int, so 12.7
			// shows as 12; with no timer it shows the Sp amounts.
			if(gfc.BasePanel.transform.Find("TopPanel/StatePanel/SpLabel").gameObject.GetComponent<TimeCountDownUtility>() != null)
			{
				gfc.BasePanel.transform.Find("TopPanel/StatePanel/HpLabel").GetComponent<UILabel>().text = 
					 			(int)gfc.BasePanel.transform.Find("TopPanel/StatePanel/SpLabel").gameObject.GetComponent<TimeCountDownUtility>().time_left + ""; 
			}
			else
			{
				gfc.BasePanel.transform.Find("TopPanel/StatePanel/HpLabel").GetComponent<UILabel>().text = 
						DataMaster.PlayerData.getSp(true) + " / " + DataMaster.PlayerData.getSpMax(true);
			}
			
			if(gfc.BasePanel.transform.Find("TopPanel/StatePanel/HpLabel").gameObject.GetComponent<TimeCountDownUtility>() != null)
			{
				gfc.BasePanel.transform.Find("TopPanel/StatePanel/SpLabel").GetComponent<UILabel>().text = 
					 			(int)gfc.BasePanel.transform.Find("TopPanel/StatePanel/HpLabel").gameObject.GetComponent<TimeCountDownUtility>().time_left + ""; 
			}
			else
			{
				gfc.BasePanel.transform.Find("TopPanel/StatePanel/SpLabel").GetComponent<UILabel>().text = 
						DataMaster.PlayerData.getBp(true) + " / " + DataMaster.PlayerData.getBpMax(true);
			}
		}
	}
	
	private void justUpdateSpBp()
	{
		gfc.BasePanel.transform.Find("TopPanel/StatePanel/SpLabel").GetComponent<UILabel>().text = DataMaster.PlayerData.getBp(true) + " / " + DataMaster.PlayerData.getBpMax(true);
		gfc.BasePanel.transform.Find("TopPanel/StatePanel/HpLabel").GetComponent<UILabel>().text = DataMaster.PlayerData.getSp(true) + " / " + DataMaster.PlayerData.getSpMax(true);
		// Bars take the fractional values from GetCurrFloatBp and GetCurrFloatSp, again with Bp on
		// the Sp bar and Sp on the Hp bar.
		gfc.BasePanel.transform.Find("TopPanel/StatePanel/SpBar").GetComponent<UISlider>().value = DataMaster.PlayerData.GetCurrFloatBp();
		gfc.BasePanel.transform.Find("TopPanel/StatePanel/HpBar").GetComponent<UISlider>().value = DataMaster.PlayerData.GetCurrFloatSp();
	}
	
	private void handleCalculateSp()
	{
		if(!DataMaster.PlayerData.getSp(false).Equals(DataMaster.PlayerData.getSpMax(false)))
		{
			// The first period uses the remaining recovery time, and later periods in the callback
			// use the full recovery time. E.g. Sp 3 of 5: the timer fires, Sp becomes 4, a full
			// period is armed, then at Sp 5 the chain stops.
			addTimer("TopPanel/StatePanel/SpLabel", DataMaster.PlayerData.getSpRecoveryTimeLeft(), handleCalculateSpCallBack);
		}
	}
	
	private void handleCalculateSpCallBack()
	{
		if(!DataMaster.PlayerData.getSp(false).Equals(DataMaster.PlayerData.getSpMax(false)))
		{
			DataMaster.PlayerData.addOneSp();
			justUpdateSpBp();
			
			addTimer("TopPanel/StatePanel/SpLabel", DataMaster.PlayerData.getSpRecoveryTotalTime(), handleCalculateSpCallBack);
		}
	}
	
	private void handleCalculateBp()
	{
		if(!DataMaster.PlayerData.getBp(false).Equals(DataMaster.PlayerData.getBpMax(false)))
		{
			addTimer("TopPanel/StatePanel/HpLabel", DataMaster.PlayerData.getBpRecoveryTimeLeft(), handleCalculateBpCallBack);
		}
	}

	private void handleCalculateBpCallBack()
	{
		if(!DataMaster.PlayerData.getBp(false).Equals(DataMaster.PlayerData.getBpMax(false)))
		{
			DataMaster.PlayerData.addOneBp();
			justUpdateSpBp();
			addTimer("TopPanel/StatePanel/HpLabel", DataMaster.PlayerData.getBpRecoveryTotalTime(), handleCalculateBpCallBack);
		}
	}
	
	/// <summary>
	/// Any existing timer on the label is destroyed first so only one chain runs per label; time
	/// must be an integer string or int.Parse throws.
	/// </summary>
	private void addTimer(string objPath, string time, System.Action callback)
	{
		if(gfc.BasePanel.transform.Find(objPath).gameObject.GetComponent<TimeCountDownUtility>() != null)
		{
			Destroy(gfc.BasePanel.transform.Find(objPath).gameObject.GetComponent<TimeCountDownUtility>());
		}
		gfc.BasePanel.transform.Find(objPath).gameObject.AddComponent<TimeCountDownUtility>().init(int.Parse(time), callback);
	}
}
