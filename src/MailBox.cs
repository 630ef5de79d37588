/*
 * Keeps the received mail records, a separate list of read-mail id strings, and a new-mail
 * counter. Read state lives on each MailRecord, and outputRecordSave walks the mail list to write
 * the ids of read records into a tagged string. The read-id list is loaded and edited by callers
 * through initMailReadList and removeMailReadRecord, and nothing here ties it to the mail list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class MailBox
{
	private ArrayList MailBoxList;
	private List<string> MailReadList;
	//save int type number of new mail
	private int NumberOfNewMail;

	public MailBox ()
	{
		MailBoxList = new ArrayList();
		MailReadList = new List<string>();
		NumberOfNewMail = 0;
	}
	
	public List<string> getMailReadWholeList()
	{
		// Returns the live list, not a copy, so a caller's edits change this mailbox.
		return MailReadList;
	}
	
	public void addMailBoxList(MailRecord al)
	{
		MailBoxList.Add (al);
	}
	public MailRecord getMailBoxList(int index)
	{
		return MailBoxList [index] as MailRecord;
	}
	public int getMailBoxListLength()
	{
		return MailBoxList.Count;
	}
	public void clearMailBoxList()
	{
		MailBoxList.Clear ();
	}
	
	
	
	public void clearMailReadList()
	{
		MailReadList.Clear ();
	}
	public int getMailReadListLength()
	{
		return MailReadList.Count;
	}
	public void initMailReadList(List<string> _MailReadList)
	{
		// Empties the old list object in place before switching references, so anyone still
		// holding the old list sees it cleared.
		clearMailReadList ();
		MailReadList = _MailReadList;
	}
	public string getMailReadList(int index)
	{
		return MailReadList[index];
	}
	
	public void removeMailBoxList(int index)
	{
		MailBoxList.RemoveAt(index);
	}
	
	public void removeMailReadRecord(int index)
	{
		MailReadList.RemoveAt(index);
	}
	
	public string outputRecordSave()
	{
		string line = "[readmail]";
		// Each read id is followed by a semicolon, the last one included. For example, ids 5 and 7
		// read with 6 unread gives "[readmail]5;7;[/readmail]", and nothing read gives
		// "[readmail][/readmail]".
		for(int i = 0; i < getMailBoxListLength(); i++){
			if(getMailBoxList(i).getHasRead()){
				line += getMailBoxList(i).getRecordID() + ";";
			}
		}
		if(line.Equals(string.Empty)) line.Substring(0,line.Length-1);
		line += "[/readmail]";
		
		return line;
	}
	
	
	
	
	//[S] -mail box
	public int getNumberOfNewMail(bool get3digit = false)
	{
		// Caps the value at 99 for display. For example, 120 new mails returns 99, while 42
		// returns 42.
		return NumberOfNewMail > 99 ? 99 : NumberOfNewMail;

	}

	public void setNumberOfNewMail(int _NumberOfNewMail)
	{
		NumberOfNewMail = _NumberOfNewMail;
	}

	public void reduceNumberOfNewMail()
	{
		NumberOfNewMail--;
	}
	//[E] -mail box
}

//MailRecord
public class MailRecord
{
	private string RecordID = "0";
	private string SenderShowID = "0"; //must be 3x4
	private string SenderName = "0";
	private string Title = "0";
	private string Content = "0";
	private string CreateDate = "0";
	private string ExpireDate = "0";
	/// <summary>
	/// The constructor does not set this, so each record keeps "0" until setHasRead replaces it
	/// with StringUtility's string for true.
	/// </summary>
	private string Readed = "0";


	public MailRecord (string _RecordID, string _SenderShowID, string _SenderName, string _Title,
	                   string _Content, string _CreateDate, string _ExpireDate)
	{
		RecordID = _RecordID;
		SenderShowID = _SenderShowID;
		SenderName = _SenderName;
		Title = _Title;
		Content = _Content;
		CreateDate = _CreateDate;
		ExpireDate = _ExpireDate;
	}

	
	public string getRecordID()
	{
		return RecordID;
	}

	public string getSenderShowID()
	{
		return SenderShowID;
	}

	public string getSenderName()
	{
		return SenderName;
	}

	public string getTitle()
	{
		return Title;
	}
	
	public string getContent()
	{
		return Content;
	}

	public string getCreateDate()
	{
		return CreateDate;
	}

	public string getExpireDate()
	{
		return ExpireDate;
	}
	
	public bool getHasRead()
	{
		return StringUtility.StringToBool(Readed);
	}
	
	public void setHasRead()
	{
		Readed = StringUtility.BoolToString(true);
	}
}
