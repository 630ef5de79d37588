public enum _PetDetailSetting
{
	/// <summary>
	/// Equipment slots of a pet: weapon, wear, accessory and riding.
	/// </summary>
	EQ_COUNT = 4
}
