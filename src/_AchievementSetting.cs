public enum _AchievementSetting
{
	/// <summary>
	/// The achievement panel's first tab, the achieved list, which the system menu opens.
	/// </summary>
	CAT_PLAYER = 0
}
