/// <summary>
/// VIP level from the total paid, against DataMaster.VIP_REQUIRED_LIST (txt/vip): entry n - 1 is
/// the total paid at which VIP level n starts, as the exp list is for ExpCharacter, so the last
/// entry is the highest level. The amounts shown are what is still to pay for the next level,
/// and the fraction is the part of this level's span still to pay (the VIP panel draws
/// 1 - GetCurrFloatPaid()).
/// </summary>
public class VipCalculate : ExpCalculate
{
	public VipCalculate(int _CurrPaid)
	{
		init(_CurrPaid, DataMaster.VIP_REQUIRED_LIST.Count);
	}

	/// <summary>
	/// Takes Player.getVipCurrentPaid(false), the plain digits.
	/// </summary>
	public void setVipCalculate(string _CurrPaid)
	{
		init(int.Parse(_CurrPaid), DataMaster.VIP_REQUIRED_LIST.Count);
	}

	protected override int getLevelStartExp(int level)
	{
		return DataMaster.VIP_REQUIRED_LIST[level - 1];
	}

	/// <summary>
	/// Still to pay before the next level; 0 at the highest level.
	/// </summary>
	public int GetRequirePaid()
	{
		return getReqTotalEXP() - getRequireEXP();
	}

	/// <summary>
	/// The paid amount from this level's start to the next level's start.
	/// </summary>
	public int GetReqTotalPaid()
	{
		return getReqTotalEXP();
	}

	public float GetCurrFloatPaid()
	{
		return 1f - GetCurrFloatExp();
	}
}
