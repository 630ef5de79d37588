public static class _PetSetting
{
	/// <summary>
	/// Pets in a team: the team block has six slots.
	/// </summary>
	public const int TEAM_PET_COUNT_MAX = 6;

	/// <summary>
	/// An empty team slot, as the server sends it and the team page writes it back.
	/// </summary>
	public const string PET_INVALID_ID = "0";

	/// <summary>
	/// TeamDataRecord.getLastUse() of the team in use.
	/// </summary>
	public const string CURRENT_IN_USE = "1";
}
