/*
 * Keeps an ordered list of RandomFriendRecord entries that callers add, read by index, remove one
 * at a time, or clear. Each record stores user data as strings and builds its display name from an
 * optional achievement tag.
 */
using System;
using System.Collections;

public class RandomFriend
{
	private ArrayList RandomFriendList;
	public RandomFriend() {
		RandomFriendList = new ArrayList();
	}
	
	public void addRandomFriendList(RandomFriendRecord al) {
		RandomFriendList.Add(al);
	}
	
	public RandomFriendRecord getRandomFriendList(int index){
		return (RandomFriendRecord)RandomFriendList[index];
	}
	
	public int getRandomFriendListLength(){
		return RandomFriendList.Count;
	}
	
	public void clearRandomFriendList(){
		RandomFriendList.Clear();
	}
	
	/// <summary>
	/// Removing shifts every later entry down one place, so a forward loop that removes entries as
	/// it walks skips the entry after each removal.
	/// </summary>
	public void removeRandomFriendListRecord(int index){
		RandomFriendList.RemoveAt(index);
	}
}

public class RandomFriendRecord{
	private string AchieveName;
	private string UserID;
	private string UserName;
	private string Exp;
	private string BattlePower;
	private string LastLogin;
	private string UserIcon;
	
	public RandomFriendRecord(string _UserID , string _UserName , string _Exp , string _BattlePower , string _LastLogin , string _UserIcon, string _AchieveName){
		UserID = _UserID;
		UserName = _UserName;
		Exp = _Exp;
		BattlePower = _BattlePower;
		LastLogin = _LastLogin;
		UserIcon = _UserIcon;
		AchieveName = _AchieveName;
	}
	
	public string getAchieveName()
	{
		// Only the exact string "0" hides the tag; any other value, including an empty one, is
		// wrapped in 【】.
		return AchieveName.Equals("0") ? string.Empty : "【"+AchieveName+"】";
	}
	
	public string getUserIcon()
	{
		return UserIcon;
	}
	public string getUserID()
	{
		return UserID;
	}
	public string getUserName()
	{
		return getAchieveName()+UserName;
	}
	public string getExp()
	{
		return Exp;
	}
	/// <summary>
	/// Returns the raw string by default; pass true to get it formatted by
	/// StringUtility.addCommaToString instead.
	/// </summary>
	public string getBattlePower(bool showAsCommaNum = false)
	{
		if(showAsCommaNum)
			return StringUtility.addCommaToString(BattlePower);
		else
			return BattlePower;
	}
	public string getLastLogin()
	{
		return LastLogin;
	}
}
