/*
 * Holds two ordered lists of BattleScript entries, one for the start of a battle and one for its
 * end, with indexed reads, counts and clearing. The parameterless add methods insert null
 * placeholders, so an indexed read can return null.
 */
using UnityEngine;
using System.Collections;

public class BattleAllScript {
	
	private ArrayList BattleBeginScripts;//桷藍Arraylistㄛ厒槨ㄩ [BattleScript1,BattleScript2]
	private ArrayList BattleEndScripts;//桷藍Arraylistㄛ厒槨ㄩ [BattleScript1,BattleScript2]

	public BattleAllScript(){
		BattleBeginScripts=new ArrayList();
		BattleEndScripts=new ArrayList();
	}


	/// <summary>
	/// Stores the caller's ArrayList itself rather than a copy, so later changes through either
	/// reference show up in both. The two list getters likewise hand out the live lists.
	/// </summary>
	public void setBattleEndScripts(ArrayList endscript){
		BattleEndScripts = endscript;
	}
	
	
	#region BattleBeginScripts
	public void addBattleBeginScripts(BattleScript al) {
		BattleBeginScripts.Add(al);
	}
	public void addBattleBeginScripts() {
		BattleBeginScripts.Add(null);
	}	
	
	public ArrayList getBattleBeginScriptsArrayList(){
		return BattleBeginScripts;
	}
	
	public ArrayList getBattleEndScriptsArrayList(){
		return BattleEndScripts;
	}
	
	
	/// <summary>
	/// Throws ArgumentOutOfRangeException for an index outside 0..Count-1; a null placeholder slot
	/// returns null.
	/// </summary>
	public BattleScript getBattleBeginScripts(int index){
		if( BattleBeginScripts[index] == null){
			return null;
		}
		return BattleBeginScripts[index] as BattleScript;
	}	

	public int getBattleBeginScriptsLength(){
		return BattleBeginScripts.Count;
	}

	public void clearBattleBeginScripts(){
		BattleBeginScripts.Clear();
	}
	#endregion	
	

	#region BattleEndScripts
	public void addBattleEndScripts(BattleScript al) {
		BattleEndScripts.Add(al);
	}
	
	public void addBattleEndScripts() {
		BattleEndScripts.Add(null);
	}
	
	public BattleScript getBattleEndScripts(int index){
		if( BattleEndScripts[index] == null){
			return null;
		}		
		return BattleEndScripts[index] as BattleScript;
	}	
	
	public int getBattleEndScriptsLength(){
		return BattleEndScripts.Count;
	}
	
	public void clearBattleEndScripts(){
		BattleEndScripts.Clear();
	}
	#endregion	
	
}
