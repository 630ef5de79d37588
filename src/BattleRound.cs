/*
 * Records one round of battle: a list of hero actions, plus a list of BattleBuff objects and a
 * list of talent name strings for each of TEAM_MEMBER_MAX*2 hero slots. The constructor pre-fills
 * one empty list per slot through clearHeroBuffs, so the setters can index a slot directly.
 */
using UnityEngine;
using System;
using System.Collections;

public class BattleRound {
	
	private string Action;
	private ArrayList HeroAction;
	private ArrayList HeroBuffs;
	//桷藍Arraylistㄛ厒槨ㄩ [BattleBuff1,BattleBuff2,....]
	private ArrayList HeroTalents;//桷藍Arraylistㄛ厒槨ㄩ [天書名字...】

	public BattleRound(){
		Action=String.Empty;
		HeroAction=new ArrayList();
		
		HeroBuffs=new ArrayList();
		HeroTalents=new ArrayList();
		clearHeroBuffs();
	}

	public string getAction(){
		return Action;
	}
	
	public ArrayList getHeroBuffs(int index){
		return HeroBuffs[index] as ArrayList;
	}
	public ArrayList getHeroTalents(int index){
		return HeroTalents[index] as ArrayList;
	}

	public void setHeroTalents(int ppl,string talent_name){
		ArrayList tmp=(HeroTalents[ppl] as ArrayList);
		tmp.Add(talent_name);
	}

	/// <summary>
	/// value1 is negated before storage, so "30" becomes damage -30 and the default "-1" becomes 1.
	/// value2 is parsed with the invariant culture, so "0.5" reads as 0.5 under any device locale.
	/// </summary>
	public void setHeroBuffs(int ppl,string buff_index,string value1 = "-1",string value2 = "-1"){
		ArrayList tmp=(HeroBuffs[ppl] as ArrayList);
		tmp.Add(new BattleBuff(int.Parse(buff_index),int.Parse(value1)*-1,float.Parse(value2, System.Globalization.CultureInfo.InvariantCulture)));
		
	}

	public int getHeroBuffsLength(){
		return HeroBuffs.Count;
	}	
	public int getHeroTalentsLength(){
		return HeroTalents.Count;
	}

	/// <summary>
	/// Also resets every talent list. Both slot lists are rebuilt, so earlier references returned
	/// by getHeroBuffs or getHeroTalents no longer belong to this round.
	/// </summary>
	public void clearHeroBuffs(){
		HeroBuffs.Clear();
		for(int i=0;i<BattleMaster.TEAM_MEMBER_MAX*2;i++){
			HeroBuffs.Add(new ArrayList());
		}
		HeroTalents.Clear();
		for(int i=0;i<BattleMaster.TEAM_MEMBER_MAX*2;i++){
			HeroTalents.Add(new ArrayList());
		}
	}


	
	public void addHeroAction(BattleHeroAction al) {
		HeroAction.Add(al);
	}

	public BattleHeroAction getHeroAction(int index){
		return HeroAction[index] as BattleHeroAction;
	}	

	public int getHeroActionLength(){
		return HeroAction.Count;
	}

	public void clearHeroAction(){
		HeroAction.Clear();
	}


		
}
