public static class _SoundSetting
{
	/// <summary>
	/// What SoundSetting.getSEEnable() and getBGMEnable() return when the sound is on.
	/// </summary>
	public const bool ON = true;
}
