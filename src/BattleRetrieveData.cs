/*
 * Parses a battle text into a new BattleMaster.data in one pass. retrieveProcess reads the "data"
 * block's header, own heroes, waves and result. Each wave in turn yields enemy heroes and rounds,
 * each round its buffs, talents and actions, and each action its effects and targets, so nested
 * helpers build the structure top down. Assigning BattleMaster.data first discards what the
 * previous battle left there, and every later step adds to that new object.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// The battle script parser: turns the battle text into BattleMaster.data at once, before the
/// caller's next line reads it. Waves, rounds, actions and targets each end with their own
/// separator; the effect names are looked up in BattleMaster.AE_SETTING and FE_SETTING.
/// </summary>
public class BattleRetrieveData : MonoBehaviour {

	private const string WAVE_SYMBOL = "{~#|}";
	private const string ROUND_SYMBOL = "{|~#}";
	private const string ACTION_SYMBOL = "{~|#}";
	private const string TARGET_SYMBOL = "{#|~}";

	public void retrieveProcess(string input){
		string content = SplitUtility.GetStringFrom(input, "data");

		string[] bi = SplitUtility.GetStringListFrom(content, "bi");
		BattleMaster.data = new BattleData(bi[0], bi[1], bi[2]);

		foreach(string img in SplitUtility.GetStringListFrom(content, "sh")){
			// Own heroes are never bosses. An image of "-1" marks an empty slot and becomes a
			// default BattleHero.
			BattleMaster.data.addSelfHeroList(retrieveHero(img, "0"));
		}

		foreach(string wave in SplitUtility.SplitString(SplitUtility.GetStringFrom(content, "pf"), WAVE_SYMBOL)){
			BattleMaster.data.addBattleProcess(retrieveWave(wave));
		}

		BattleMaster.data.setResult(retrieveResult(content));
	}

	private BattleHero retrieveHero(string img, string boss){
		// Only a flag of exactly "1" makes a boss; any other text gives a normal hero.
		return img.Equals("-1") ? new BattleHero() : new BattleHero(boss.Equals("1"), img);
	}

	private BattleWave retrieveWave(string wave){
		BattleWave w = new BattleWave(SplitUtility.GetStringFrom(wave, "bg"));
		// Image and boss flag, in pairs, for the six enemy slots.
		string[] mh = SplitUtility.GetStringListFrom(wave, "mh");
		// Stepping by two keeps each image with its flag. A trailing unpaired entry is skipped, so
		// eleven entries give five heroes.
		for(int i = 0; i + 1 < mh.Length; i += 2){
			w.addEnemyHeroLists(retrieveHero(mh[i], mh[i + 1]));
		}

		foreach(string round in SplitUtility.SplitString(SplitUtility.GetStringFrom(wave, "rs"), ROUND_SYMBOL)){
			BattleRound r = new BattleRound();
			// team_pos_buff[_value1_value2]: team 0 is slots 0-5, team 1 slots 6-11.
			if(SplitUtility.isTagExist(round, "b")){
				foreach(string buff in SplitUtility.GetStringListFrom(round, "b")){
					string[] b = SplitUtility.SplitString(buff, "_");
					// With six members per team, as the comment above implies, "1_2_x" gives 1 * 6
					// + 2 = slot 8, the third enemy.
					int ppl = int.Parse(b[0]) * BattleMaster.TEAM_MEMBER_MAX + int.Parse(b[1]);
					// Values are passed only when a fifth part exists; a buff with exactly four
					// parts keeps its name and drops its fourth part.
					if(b.Length > 4){
						r.setHeroBuffs(ppl, b[2], b[3], b[4]);
					}else{
						r.setHeroBuffs(ppl, b[2]);
					}
				}
			}
			if(SplitUtility.isTagExist(round, "t")){
				foreach(string talent in SplitUtility.GetStringListFrom(round, "t")){
					string[] t = SplitUtility.SplitString(talent, "_");
					r.setHeroTalents(int.Parse(t[0]) * BattleMaster.TEAM_MEMBER_MAX + int.Parse(t[1]), t[2]);
				}
			}
			foreach(string action in SplitUtility.SplitString(SplitUtility.GetStringFrom(round, "pk"), ACTION_SYMBOL)){
				r.addHeroAction(retrieveAction(action));
			}
			w.addRounds(r);
		}
		return w;
	}

	private BattleHeroAction retrieveAction(string action){
		string[] lh = SplitUtility.GetStringListFrom(action, "lh");
		// The first five "lh" entries go to the action in the order they are listed.
		BattleHeroAction a = new BattleHeroAction(lh[0], lh[1], lh[2], lh[3], lh[4]);

		a.setActionEffectObj(retrieveEffect(false, SplitUtility.GetStringFrom(action, "ae"), BattleMaster.AE_SETTING, "default"));
		// A flying effect exists only when "fe" is present. The flag set here is what flyingObj in
		// the display control reads to fall back to the hit effect.
		if(SplitUtility.isTagExist(action, "fe")){
			a.setHasFlyingObj(true);
			a.setActionFlyingObj(retrieveEffect(true, SplitUtility.GetStringFrom(action, "fe"), BattleMaster.FE_SETTING, "fe_default"));
		}
		if(SplitUtility.isTagExist(action, "ce")){
			string[] ce = SplitUtility.GetStringListFrom(action, "ce");
			// The halo colour takes red, green and blue from "ce" at full opacity. A part outside
			// 0 to 255 makes byte.Parse throw.
			a.setHaloEffect(new Color32(byte.Parse(ce[0]), byte.Parse(ce[1]), byte.Parse(ce[2]), 255));
		}

		foreach(string target in SplitUtility.SplitString(SplitUtility.GetStringFrom(action, "th"), TARGET_SYMBOL)){
			string[] xi = SplitUtility.GetStringListFrom(target, "xi");
			BattleDamageTarget t = new BattleDamageTarget(xi[0], xi[1], xi[2], xi[3], xi[4], xi[5]);
			if(SplitUtility.isTagExist(target, "xb")){
				foreach(string buff in SplitUtility.GetStringListFrom(target, "xb")){
					// Buff ids listed under "xb" must be integers.
					t.addBuffWhenDamage(int.Parse(buff));
				}
			}
			a.addTarget(t);
		}
		return a;
	}

	/// <summary>
	/// An effect's settings are "[name]size;fps;columns;rows;offsetY;image;row;sound[/name]"; a
	/// name the settings do not hold takes the default effect's.
	/// </summary>
	private BattleAttackEffect retrieveEffect(bool isFlyingObj, string name, string setting, string defaultName){
		// Swapping in the default name lets a missing effect be read exactly like a listed one.
		if(!SplitUtility.isTagExist(setting, name)){
			name = defaultName;
		}
		string[] e = SplitUtility.GetStringListFrom(setting, name);
		return new BattleAttackEffect(isFlyingObj, e[0], e[1], e[2], e[3], e[4], e[5], e[6], e[7]);
	}

	/// <summary>
	/// Only [win] is a win with rewards; a challenge's [cwin] and [cdraw] carry one text, and any
	/// other block is a loss.
	/// </summary>
	private BattleResult retrieveResult(string content){
		// The win block is checked first, so it decides the result even if a challenge or loss
		// block is also present.
		if(SplitUtility.isTagExist(content, "win")){
			string win = SplitUtility.GetStringFrom(content, "win");
			BattleResult res = new BattleResult(true, "win", string.Empty);
			if(SplitUtility.isTagExist(win, "it")){
				foreach(string item in SplitUtility.GetStringListFrom(win, "it")){
					string[] it = SplitUtility.SplitString(item, "_");
					// Each dropped item has five underscore-separated parts, of which the first
					// and fourth must be integers.
					res.addWinItemDropList(new BattleGetItem(int.Parse(it[0]), it[1], it[2], int.Parse(it[3]), it[4]));
				}
			}
			string[] xp = SplitUtility.GetStringListFrom(win, "xp");
			res.setWinCharOriginalExp(xp[0]);
			res.setWinCharGainExp(xp[1]);
			string[] m = SplitUtility.GetStringListFrom(win, "m");
			res.setWinGainGold(m[0]);
			res.setWinGainSilver(m[1]);
			res.setWinGainCopper(m[2]);
			string[] de = SplitUtility.GetStringListFrom(win, "de");
			res.setWinStageName(de[0]);
			res.setExtraDesc(de[1]);
			return res;
		}
		// "cwin" is tested before "cdraw". The text comes from the "de" block nested in whichever
		// one is found.
		foreach(string detail in new string[]{ "cwin", "cdraw" }){
			if(SplitUtility.isTagExist(content, detail)){
				return new BattleResult(false, detail, SplitUtility.GetStringFrom(SplitUtility.GetStringFrom(content, detail), "de"));
			}
		}
		// Both the lose block and its description are optional, so a result with none of the known
		// blocks still parses as a loss with an empty text.
		string lose = SplitUtility.isTagExist(content, "lose") ? SplitUtility.GetStringFrom(content, "lose") : string.Empty;
		return new BattleResult(false, "lose", SplitUtility.isTagExist(lose, "de") ? SplitUtility.GetStringFrom(lose, "de") : string.Empty);
	}
}
