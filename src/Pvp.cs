/*
 * Stores the player's current PVP score and rank with a list of PvpRecord entries. The getters
 * turn a "0" value into a localized no-value text and pass any other value through
 * StringUtility.addCommaToString.
 */
using System;
using System.Collections;

public class Pvp
{
	private ArrayList Record;
	private string CurScore = "0";
	private string CurRank = "0";
	
	public Pvp(){
		Record = new ArrayList();
	}
	
	/// <summary>
	/// Until this is called, both values stay "0", so both getters return the no-value text.
	/// </summary>
	public void setPvp(string _CurScore, string _CurRank){
		CurScore = _CurScore;
		CurRank = _CurRank;
	}
	
	public string getCurScore(){
		return CurScore.Equals("0") ? LanguageSetting.getString("main_page_pvp_page_no_text") : StringUtility.addCommaToString(CurScore);
	}
	
	public string getCurRank(){
		return CurRank.Equals("0") ? LanguageSetting.getString("main_page_pvp_page_no_text") : StringUtility.addCommaToString(CurRank);
	}
	
	public void addRecord(PvpRecord al) {
		Record.Add(al);
	}
	
	public PvpRecord getRecord(int index){
		return (PvpRecord)Record[index];
	}
	
	public int getRecordLength(){
		return Record.Count;
	}
	
	public void clearRecord(){
		Record.Clear();
	}
}
