/*
 * Keeps the friend list together with a running count of records still waiting, plus one
 * pending-delete slot. The count arrives with setFriendList. After that, removeFriendListRecord
 * and changeFriendListRecordStatusAsFd keep it in step, lowering it only when the touched record
 * has status "0" or "2". The pending-delete slot only stores an index and a record id between
 * setWaitingForDelRecord and clearWaitingForDelData; nothing here acts on it.
 */
using System;
using System.Collections;

public class Friend
{
	private ArrayList FriendList;
	private int WaitingForDelIndex;
	private string WaitingForDelRecordID;
	private int WaitingAcceptRecordCount;

	public Friend ()
	{
		WaitingAcceptRecordCount = 0;
		FriendList = new ArrayList();
		
		// Starts the pending-delete slot empty. An index of -1 and a null id mean nothing is
		// marked.
		clearWaitingForDelData ();
	}	
	public void addFriendList(FriendRecord al)
	{
		FriendList.Add (al);
	}

	public void setFriendList(ArrayList _FriendList, int _WaitingAcceptRecordCount)
	{
		// Stores the caller's ArrayList itself, so later changes through either reference,
		// clearFriendList included, are seen by both. The count is taken as given and not
		// recomputed from statuses.
		FriendList = _FriendList;
		WaitingAcceptRecordCount = _WaitingAcceptRecordCount;
	}
	
	public FriendRecord getFriendList(int index)
	{
		return FriendList [index] as FriendRecord;
	}
	public int getFriendListLength()
	{
		return FriendList.Count;
	}
	public void clearFriendList()
	{
		WaitingAcceptRecordCount = 0;
		FriendList.Clear ();
	}
	
	public string getWaitingForDelRecordID()
	{
		return WaitingForDelRecordID;
	}
	
	public int getWaitingForDelIndex()
	{
		return WaitingForDelIndex;
	}
	
	public void setWaitingForDelRecord(int _WaitingForDelIndex, string _WaitingForDelRecordID)
	{
		WaitingForDelRecordID = _WaitingForDelRecordID;
		WaitingForDelIndex = _WaitingForDelIndex;
	}
	
	public void clearWaitingForDelData()
	{
		WaitingForDelRecordID = null;
		WaitingForDelIndex = -1;
	}
	
	public void removeFriendListRecord(int index)
	{
		// The count is adjusted before RemoveAt because it reads the status at this index. In the
		// other order, it would check whichever record had shifted into that slot.
		reduceWaitingAcceptRecordCountWhenUpdate(index);
		FriendList.RemoveAt(index);
	}
	
	public void changeFriendListRecordStatusAsFd(int index)
	{
		// Adjusting first and then setting status "1" means a repeated call on the same record
		// finds "1" and leaves the count unchanged.
		reduceWaitingAcceptRecordCountWhenUpdate(index);
		getFriendList(index).setStatusAsFd ();
	}
	
	public int getWaitingAcceptRecordCount()
	{
		return WaitingAcceptRecordCount;
	}
	
	/// <summary>
	/// Lowers the count when the record is a waiting one, status "0" or "2", as the loader counts
	/// them.
	/// </summary>
	private void reduceWaitingAcceptRecordCountWhenUpdate(int index)
	{
		if(getFriendList(index).getStatus().Equals("0") || getFriendList(index).getStatus().Equals("2")){
			WaitingAcceptRecordCount--;
		}
	}
}

public class FriendRecord
{
	private string AchieveName;
	private string RecordID;
	private string UserID;
	private string UserName;
	private string BattlePower;
	private string LastLogin;
	private string Status;
	private string UserIcon;
	private string Exp;

	public FriendRecord (string _RecordID, string _UserID, string _UserName, string _BattlePower, string _LastLogin, string _Status, string _UserIcon, string _Exp, string _AchieveName)
	{
		RecordID = _RecordID;
		UserID = _UserID;
		UserName = _UserName;
		BattlePower = _BattlePower;
		LastLogin = _LastLogin;
		Status = _Status;
		UserIcon = _UserIcon;
		Exp = _Exp;
		AchieveName = _AchieveName;
	}
	public string getAchieveName()
	{
		// An achievement of "0" means none and gives an empty prefix; any other value is wrapped
		// in brackets. For example, achievement "Ace" with name "Bo" makes getUserName return
		// "【Ace】Bo".
		return AchieveName.Equals("0") ? string.Empty : "【" + AchieveName + "】";
	}
	
	public string getExp()
	{
		return Exp;
	}
	
	public string getUserIcon()
	{
		return UserIcon;
	}
	
	public string getRecordID()
	{
		return RecordID;
	}
	
	public string getUserID(bool showAs3Digit = false)
	{
		if(showAs3Digit){
			return StringUtility.addHypenEvery3Digit(UserID, true);
		}else{
			return UserID;
		}
	}
	
	public string getUserName()
	{
		return getAchieveName() + UserName;
	}
	
	public string getBattlePower(bool showAsCommaNum = false)
	{
		if(showAsCommaNum){
			return StringUtility.addCommaToString(BattlePower);
		}else{
			return BattlePower;
		}
	}
	
	public string getLastLogin(bool showAsDaysAgo = false)
	{
		if(showAsDaysAgo){
			return ConverterUtility.getOnlineHowManyDaysAgo(LastLogin);
		}else{
			return LastLogin;
		}
	}

	public string getStatus()
	{
		return Status;
	}

	public void setStatusAsFd()
	{
		Status = "1"; //only 0,1 value
	}
}
