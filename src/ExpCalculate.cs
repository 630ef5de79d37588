using UnityEngine;

/// <summary>
/// Level and progress from a total experience value. Subclasses give the total experience at
/// which each level starts; the last level has no next threshold, so its bar stays full.
/// </summary>
public abstract class ExpCalculate
{
	protected int CurrExp;
	protected int Level;
	protected int MaxLevel;

	protected void init(int _CurrExp, int _MaxLevel)
	{
		CurrExp = _CurrExp;
		MaxLevel = _MaxLevel;
		Level = 1;
		while(Level < MaxLevel && getLevelStartExp(Level + 1) <= CurrExp)
		{
			Level++;
		}
	}

	protected abstract int getLevelStartExp(int level);

	public int GetLevel()
	{
		return Level;
	}

	protected int getRequireEXP()
	{
		return CurrExp - getLevelStartExp(Level);
	}

	protected int getReqTotalEXP()
	{
		return Level < MaxLevel ? getLevelStartExp(Level + 1) - getLevelStartExp(Level) : getRequireEXP();
	}

	public string GetRequireEXPinString(bool addComma)
	{
		return addComma ? StringUtility.addCommaToString(getRequireEXP()) : getRequireEXP().ToString();
	}

	public string GetReqTotalEXPinString(bool addComma)
	{
		return addComma ? StringUtility.addCommaToString(getReqTotalEXP()) : getReqTotalEXP().ToString();
	}

	public float GetCurrFloatExp()
	{
		return getReqTotalEXP() > 0 ? (float)getRequireEXP() / getReqTotalEXP() : 1f;
	}

	public string GetCurrPercentageExp()
	{
		return Mathf.FloorToInt(GetCurrFloatExp() * 100) + "%";
	}
}
