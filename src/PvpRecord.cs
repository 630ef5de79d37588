/*
 * Holds one opponent entry of a PVP list, with every value stored as a string; the display name
 * and the challenge flag are derived on read rather than stored.
 */
using System;

public class PvpRecord{
	private string AchieveName;
	private string UserId;
	private string UserName;
	private string ShowId;
	private string Icon;
	private string UserExp;
	private string BattlePower;
	private string Score;
	private string CanChallenge;
	
	
	public PvpRecord(string _UserId, string _UserName, string _ShowId, string _Icon, string _UserExp, string _BattlePower, string _Score, string _CanChallenge, string _AchieveName){
		UserId = _UserId;
		UserName = _UserName;
		ShowId = _ShowId;
		Icon = _Icon;
		UserExp = _UserExp;
		BattlePower = _BattlePower;
		Score = _Score;
		CanChallenge = _CanChallenge;
		AchieveName = _AchieveName;
	}
	
	public string getCanChallenge()
	{
		return CanChallenge;
	}
	public bool getBoolCanChallenge()
	{
		return StringUtility.StringToBool( CanChallenge );
	}
	
	public string getUserId()
	{
		return UserId;
	}
	/// <summary>
	/// Prepends the bracketed achievement: AchieveName "A" with UserName "B" gives "【A】B", while an
	/// AchieveName of "0" gives just "B".
	/// </summary>
	public string getUserName()
	{
		return getAchieveName()+UserName;
	}
	public string getShowId()
	{
		return ShowId;
	}
	public string getIcon()
	{
		return Icon;
	}
	public string getUserExp()
	{
		return UserExp;
	}
	public string getBattlePower()
	{
		return BattlePower;
	}
	public string getScore()
	{
		return Score;
	}
	/// <summary>
	/// "0" means no achievement; AchieveName must not be null, because Equals is called on it.
	/// </summary>
	public string getAchieveName()
	{
		return AchieveName.Equals("0") ? string.Empty : "【"+AchieveName+"】";
	}
}
