/// <summary>
/// What sent the player to the summon level; it leads the level's detail string. The code gives
/// no value, so Draw is the first.
/// </summary>
public enum SummonButtonCategoryEnum
{
	Draw = 0
}
