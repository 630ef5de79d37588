/*
 * Collects a battle's outcome. The win flag and text descriptions come from the constructor.
 * Experience, currency amounts, stage name and dropped items are filled in afterwards through the
 * setters and addWinItemDropList. The numeric setters take strings and parse them.
 */
using UnityEngine;
using System.Collections;

public class BattleResult {
	
	private bool Win;
	
	private ArrayList WinItemDropList;
	private int WinCharOriginalExp;
	private int WinCharGainExp;
	private int WinGainGold;
	private int WinGainSilver;
	private int WinGainCopper;
	private string WinStageName;
	
	private string DetailResult;
	private string ExtraDesc;

	
	public BattleResult(bool _Win,string _DetailResult,string _ExtraDesc){
		Win=_Win;		
		DetailResult=_DetailResult;

		ExtraDesc=_ExtraDesc;
		// Zero and empty defaults mean that a result which never receives the reward setters reads
		// back 0 and string.Empty.
		WinCharOriginalExp=0;
		WinCharGainExp=0;
		WinGainGold=0;
		WinGainSilver=0;
		WinGainCopper=0;
		WinStageName=string.Empty;
		WinItemDropList = new ArrayList();
	}

	public string getDetailResult(){
		return DetailResult;
	}

	public string getExtraDesc(){
		return ExtraDesc;
	}
	

	
	/// <summary>
	/// int.Parse throws FormatException or OverflowException on bad text, and the field then keeps
	/// its previous value.
	/// </summary>
	public void setWinCharOriginalExp(string _WinCharOriginalExp){
		WinCharOriginalExp = int.Parse(_WinCharOriginalExp);
	}
	public void setWinCharGainExp(string _WinCharGainExp){
		WinCharGainExp = int.Parse(_WinCharGainExp);
	}
	public void setWinGainGold(string _WinGainGold){
		WinGainGold = int.Parse(_WinGainGold);
	}
	public void setWinGainSilver(string _WinGainSilver){
		WinGainSilver = int.Parse(_WinGainSilver);
	}
	public void setWinGainCopper(string _WinGainCopper){
		WinGainCopper = int.Parse(_WinGainCopper);
	}
	public void setExtraDesc(string _ExtraDesc){
		ExtraDesc = _ExtraDesc;
	}
	public void setWinStageName(string _WinStageName){
		WinStageName = _WinStageName;
	}
	
	public bool getWin(){
		return Win;
	}
	
	
	
	public void addWinItemDropList(BattleGetItem al) {
		WinItemDropList.Add(al);
	}
	
	/// <summary>
	/// The index must lie within 0..Count-1. Items enter only as BattleGetItem, so the as-cast
	/// returns the stored item, or null if null was added.
	/// </summary>
	public BattleGetItem getWinItemDropList(int index){
		return WinItemDropList[index] as BattleGetItem;
	}	
	
	public int getWinItemDropListLength(){
		return WinItemDropList.Count;
	}
	
	public void clearWinItemDropList(){
		WinItemDropList.Clear();
	}	
	
	public int getWinCharOriginalExp(){
		return WinCharOriginalExp;
	}
	
	public int getWinCharGainExp(){
		return WinCharGainExp;
	}
	
	public int getWinGainGold(){
		return WinGainGold;
	}
	
	public int getWinGainSilver(){
		return WinGainSilver;
	}
	
	public int getWinGainCopper(){
		return WinGainCopper;
	}
	
	public string getWinStageName(){
		return WinStageName;
	}
	

	
}
