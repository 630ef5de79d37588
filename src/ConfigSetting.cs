public static class ConfigSetting
{
	/// <summary>
	/// A player last seen fewer minutes ago than this counts as online. It only takes effect below
	/// an hour (ConverterUtility reports hours from 60 minutes on).
	/// </summary>
	public const int MINUTES_DETERMINE_ONLINE = 10;
}
