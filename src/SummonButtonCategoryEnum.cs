/// <summary>
/// What sent the player to the summon level; it leads the level's detail string.
/// </summary>
public enum SummonButtonCategoryEnum
{
	Draw = 0
}
