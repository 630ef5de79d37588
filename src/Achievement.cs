/// <summary>
/// One achievement, whose name is also a title the player can wear. The server sends the reward
/// value before its type; the request interface swaps them into this constructor's order.
/// </summary>
public class Achievement{
	private string RecordId;
	private string Name;
	private string Desc;
	private string RewardType;
	private string RewardValue;
	private string HasAchieved;
	private string GotGift;
	
	public Achievement(string _RecordId, string _Name, string _Desc, string _RewardType, string _RewardValue, string _HasAchieved, string _GotGift){
		RecordId = _RecordId;
		Name = _Name;
		Desc = _Desc;
		RewardType = _RewardType;
		RewardValue = _RewardValue;
		HasAchieved = _HasAchieved;
		GotGift = _GotGift;
	}
	
	/// <summary>
	/// Sent to achievementrewardget and achievementset.
	/// </summary>
	public string getRecordId()
	{
		return RecordId;
	}
	public string getName()
	{
		return Name;
	}
	public string getDesc()
	{
		return Desc;
	}
	public string getRewardType()
	{
		return RewardType;
	}
	public string getRewardValue()
	{
		return RewardValue;
	}
	public bool getBoolHasAchieved()
	{
		return StringUtility.StringToBool( HasAchieved );
	}
	public bool getBoolGotGift()
	{
		return StringUtility.StringToBool( GotGift );
	}
}
