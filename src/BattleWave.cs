/*
 * One wave of a battle: a background image name, ordered lists of enemy BattleHero entries and
 * BattleRound entries, and an optional BattleAllScript. Scripts starts as null and the
 * parameterless setBattleAllScript resets it to null, so callers of getBattleAllScript must handle
 * null.
 */
using UnityEngine;
using System.Collections;

public class BattleWave {
	
	private string BgImage;
	private ArrayList EnemyHeroLists;
	private ArrayList Rounds;
	private BattleAllScript Scripts;//波次知識顯示，可以設置為隱藏
	
	
	public BattleWave (string _BgImage){
		BgImage=_BgImage; 
		EnemyHeroLists=new ArrayList();
		Rounds=new ArrayList();
		Scripts=null;
	}
	
	public void setBattleAllScript(BattleAllScript _Scripts){
		Scripts = _Scripts;
	}
	
	public void setBattleAllScript(){
		Scripts = null;
	}
	
	public BattleAllScript getBattleAllScript(){
		return Scripts;
	}	
	
	public string getBgImage(){
		return BgImage;
	}

	
	public void addEnemyHeroLists(BattleHero al) {
		EnemyHeroLists.Add(al);
	}

	/// <summary>
	/// Throws ArgumentOutOfRangeException for an index outside 0..Count-1.
	/// </summary>
	public BattleHero getEnemyHeroLists(int index){
		return EnemyHeroLists[index] as BattleHero;
	}	

	public int getEnemyHeroListsLength(){
		return EnemyHeroLists.Count;
	}

	public void clearEnemyHeroLists(){
		EnemyHeroLists.Clear();
	}	



	
	public void addRounds(BattleRound al) {
		Rounds.Add(al);
	}

	public BattleRound getRounds(int index){
		return Rounds[index] as BattleRound;
	}	

	public int getRoundsLength(){
		return Rounds.Count;
	}

	public void clearRounds(){
		Rounds.Clear();
	}	


}
