/*
 * Keeps an ordered list of single-string RevolveMessageRecord entries that callers add, read by
 * index from 0 to getRevolveMsgListLength() - 1, and clear.
 */
using System.Collections;

public class RevolveMessage
{
	private ArrayList RevolveMsgList;
	
	public RevolveMessage() {
		RevolveMsgList = new ArrayList();
	}
	
	public void addRevolveMsgList(RevolveMessageRecord al) {
		RevolveMsgList.Add(al);
	}
	
	public RevolveMessageRecord getRevolveMsgList(int index){
		return (RevolveMessageRecord)RevolveMsgList[index];
	}
	
	public int getRevolveMsgListLength(){
		return RevolveMsgList.Count;
	}
	
	public void clearRevolveMsgList(){
		RevolveMsgList.Clear();
	}
}

public class RevolveMessageRecord{
	private string Msg;
	
	public RevolveMessageRecord(string _Msg) {
		Msg = _Msg;
	}
	
	public string getMsg()
	{
		return Msg;
	}
}
