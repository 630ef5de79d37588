/// <summary>
/// Player level from DataMaster.EXP_CHARACTER_LIST (txt/value_exp): line n is the total experience
/// at which level n starts, so the first line is 0.
/// </summary>
public class ExpCharacter : ExpCalculate
{
	public ExpCharacter(int _CurrExp)
	{
		init(_CurrExp, DataMaster.EXP_CHARACTER_LIST.Length);
	}

	protected override int getLevelStartExp(int level)
	{
		return DataMaster.EXP_CHARACTER_LIST[level - 1];
	}
}
