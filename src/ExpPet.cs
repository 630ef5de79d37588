using System;

/// <summary>
/// Pet level from the pet's own curve, as the server sends it with each pet: the maximum exp, the
/// maximum level and the curve's power. Level L starts at maxExp * ((L - 1) / (maxLv - 1)) ^ pow,
/// rounded, so level 1 starts at 0 and the maximum level at maxExp.
/// </summary>
public class ExpPet : ExpCalculate
{
	private int MaximumExp;
	private float LVPow;

	public ExpPet(int _CurrExp, int _MaximumExp, int _MaxLV, float _LVPow)
	{
		MaximumExp = _MaximumExp;
		LVPow = _LVPow;
		init(_CurrExp, _MaxLV);
	}

	/// <summary>
	/// The record form: the four fields as the server sent them. Non-numeric text throws.
	/// </summary>
	public ExpPet(string _CurrExp, string _MaximumExp, string _MaxLV, string _LVPow)
		: this(int.Parse(_CurrExp), int.Parse(_MaximumExp), int.Parse(_MaxLV), float.Parse(_LVPow))
	{
	}

	protected override int getLevelStartExp(int level)
	{
		if(level <= 1)
			return 0;
		return (int)Math.Round(MaximumExp * Math.Pow((double)(level - 1) / (MaxLevel - 1), LVPow));
	}
}
