/// <summary>
/// The signed-in player, filled from the login answer's player block
/// (MainPageRequestInterface.component_playerDataSplit). Getters taking a bool return the value
/// with thousands separators when it is true; names take the title prefix instead.
/// </summary>
public class Player
{
	/// <summary>
	/// Only the name starts non-null. The other fields stay null until init, so getters that parse
	/// them throw if called earlier.
	/// </summary>
	private string Name = string.Empty;
	private string MoneyGold;
	private string MoneySilver;
	private string CurrBattlePower;
	private string VipType;
	private string VipCurrentPaid;
	private string Sp;
	private string SpMax;
	private string SpRecoveryTimeLeft;
	private string SpRecoveryTotalTime;
	private string Bp;
	private string BpMax;
	private string BpRecoveryTimeLeft;
	private string BpRecoveryTotalTime;
	private string CountNewMail;
	private string CountNewExpireGiftBox;
	private string CountNewNoExpireGiftBox;
	private string TransferCode;
	private string AchieveName;
	private string FriendLimit;

	public ExpCharacter Exp;

	/// <summary>
	/// The block also carries the user id, the new friend request count and six fields that no
	/// screen reads (_Unused1.._Unused6).
	/// </summary>
	public void init(string _UserId, string _Name, string _Exp, string _MoneyGold, string _MoneySilver, string _CurrBattlePower, string _VipType,
		string _Sp, string _SpMax, string _SpRecoveryTimeLeft, string _SpRecoveryTotalTime,
		string _Bp, string _BpMax, string _BpRecoveryTimeLeft, string _BpRecoveryTotalTime, string _VipCurrentPaid,
		string _CountNewMail, string _CountNewExpireGiftBox, string _CountNewNoExpireGiftBox, string _CountNewFriendRequest,
		string _TransferCode, string _AchieveName, string _Unused1, string _Unused2,
		string _Unused3, string _FriendLimit, string _Unused4, string _Unused5, string _Unused6)
	{
		Name = _Name;
		// Experience is held as an ExpCharacter built from the integer in the login block; a
		// non-numeric value makes init throw.
		Exp = new ExpCharacter(int.Parse(_Exp));
		MoneyGold = _MoneyGold;
		MoneySilver = _MoneySilver;
		CurrBattlePower = _CurrBattlePower;
		VipType = _VipType;
		VipCurrentPaid = _VipCurrentPaid;
		Sp = _Sp;
		SpMax = _SpMax;
		SpRecoveryTimeLeft = _SpRecoveryTimeLeft;
		SpRecoveryTotalTime = _SpRecoveryTotalTime;
		Bp = _Bp;
		BpMax = _BpMax;
		BpRecoveryTimeLeft = _BpRecoveryTimeLeft;
		BpRecoveryTotalTime = _BpRecoveryTotalTime;
		// The notification counts are stored through the same method used for later updates, so
		// both paths set them alike.
		updateNotificationCount(_CountNewMail, _CountNewExpireGiftBox, _CountNewNoExpireGiftBox, _CountNewFriendRequest);
		TransferCode = _TransferCode;
		AchieveName = _AchieveName;
		FriendLimit = _FriendLimit;
	}

	public void updateNotificationCount(string _CountNewMail, string _CountNewExpireGiftBox, string _CountNewNoExpireGiftBox, string _CountNewFriendRequest)
	{
		CountNewMail = _CountNewMail;
		CountNewExpireGiftBox = _CountNewExpireGiftBox;
		CountNewNoExpireGiftBox = _CountNewNoExpireGiftBox;
	}

	private static string format(string value, bool addComma)
	{
		return addComma ? StringUtility.addCommaToString(value) : value;
	}

	public string getName(bool withTitle)
	{
		// With the title "Knight" and the name "Player", the result is "【Knight】Player". With the
		// title "0" it is the bare name.
		return withTitle ? getAchieveName(false) + Name : Name;
	}

	public void setName(string _Name)
	{
		Name = _Name;
	}

	/// <summary>
	/// "0" means no title. Unwrapped it is the bare title, as the achievement list names it.
	/// </summary>
	public string getAchieveName(bool unwrapped)
	{
		if(unwrapped)
			return AchieveName;
		// Wrapped, "0" gives an empty string and any other title is framed in 【】.
		return AchieveName.Equals("0") ? string.Empty : "【" + AchieveName + "】";
	}

	public void setAchieveName(string _AchieveName)
	{
		AchieveName = _AchieveName;
	}

	public string getMoneyGold(bool addComma)
	{
		return format(MoneyGold, addComma);
	}

	public string getMoneySilver(bool addComma)
	{
		return format(MoneySilver, addComma);
	}

	public void addMoneyGold(int value)
	{
		// Money is stored as text: the value is parsed, added and written back. A negative amount
		// subtracts, and the result is not bounded.
		MoneyGold = (int.Parse(MoneyGold) + value).ToString();
	}

	public void addMoneySilver(int value)
	{
		MoneySilver = (int.Parse(MoneySilver) + value).ToString();
	}

	public string getCurrBattlePower(bool addComma)
	{
		return format(CurrBattlePower, addComma);
	}

	public int getVipType()
	{
		// Unlike the display getters, the VIP type is returned as a number.
		return int.Parse(VipType);
	}

	public string getVipCurrentPaid(bool addComma)
	{
		return format(VipCurrentPaid, addComma);
	}

	public string getSp(bool addComma)
	{
		return format(Sp, addComma);
	}

	public string getSpMax(bool addComma)
	{
		return format(SpMax, addComma);
	}

	public string getSpRecoveryTimeLeft()
	{
		return SpRecoveryTimeLeft;
	}

	public string getSpRecoveryTotalTime()
	{
		return SpRecoveryTotalTime;
	}

	public float GetCurrFloatSp()
	{
		// Gives a fill ratio: 30 of 120 gives 0.25. Because this is float division, a maximum of
		// "0" yields infinity or NaN instead of throwing.
		return float.Parse(Sp) / float.Parse(SpMax);
	}

	public void addOneSp()
	{
		// Adds one point with no cap, so 120 of 120 becomes 121; keeping Sp within SpMax is up to
		// the caller.
		Sp = (int.Parse(Sp) + 1).ToString();
	}

	public string getBp(bool addComma)
	{
		return format(Bp, addComma);
	}

	public string getBpMax(bool addComma)
	{
		return format(BpMax, addComma);
	}

	public string getBpRecoveryTimeLeft()
	{
		return BpRecoveryTimeLeft;
	}

	public string getBpRecoveryTotalTime()
	{
		return BpRecoveryTotalTime;
	}

	/// <summary>
	/// The same ratio as GetCurrFloatSp, for battle points.
	/// </summary>
	public float GetCurrFloatBp()
	{
		return float.Parse(Bp) / float.Parse(BpMax);
	}

	public void addOneBp()
	{
		// Like addOneSp, this is not capped at BpMax.
		Bp = (int.Parse(Bp) + 1).ToString();
	}

	public bool getHasNewMail()
	{
		// Only mail is reduced to yes or no; the gift box counts are returned as text.
		return int.Parse(CountNewMail) > 0;
	}

	public string getCountNewExpireGiftBox()
	{
		return CountNewExpireGiftBox;
	}

	public string getCountNewNoExpireGiftBox()
	{
		return CountNewNoExpireGiftBox;
	}

	public string getFriendLimit()
	{
		return FriendLimit;
	}

	public string getTransferCode()
	{
		return TransferCode;
	}
}
