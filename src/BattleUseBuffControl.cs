/*
 * At each round start, rebuilds every active hero's list of buff icons from that round's buff
 * records and shows floating values and effects at the hero's position. BuffInEachRoundStart walks
 * one combined index: self slots first, then enemy slots. For each buff it sorts the index into
 * buff or debuff, adds one sprite name per index through checkDuplicate, and handles indices 11
 * and 12 as value changes. Talent alerts come next, then a single default effect.
 * displayOffsetCount and the three flags belong to the hero being handled and are reset before
 * each hero.
 */
using UnityEngine;
using System.Collections; // ArrayList use

public class BattleUseBuffControl : MonoBehaviour {
	
	private BattleMaster gfc;

	/// <summary>
	/// Counts the alerts already stacked for the current hero; each one moves the next alert down
	/// by TALENT_SKILL_SHOW_ALERT_OFFSET.
	/// </summary>
	private int displayOffsetCount;

	private bool needShowBuffEffect;

	private bool needShowDebuffEffect;

	private bool needShowTalentBuffEffect;

	// Use this for initialization
	void Start () {
		gfc = gameObject.GetComponent<BattleMaster>();
		displayOffsetCount = 0;
		initDisplayEffectBool();
	}

	private void initDisplayEffectBool() {
		needShowBuffEffect = false;
		needShowTalentBuffEffect = false;
		needShowDebuffEffect = false;
	}

	public void BuffInEachRoundStart() {
		for (int i=0;i<BattleMaster.TEAM_MEMBER_MAX*2;i++) {
			string type = (i < BattleMaster.TEAM_MEMBER_MAX) ? "SELF" : "ENEMY";
			// An index below TEAM_MEMBER_MAX is a self slot; above that, i minus TEAM_MEMBER_MAX
			// gives the enemy slot.
			int ppl = (i < BattleMaster.TEAM_MEMBER_MAX) ? i : i - BattleMaster.TEAM_MEMBER_MAX;
			if ((i < BattleMaster.TEAM_MEMBER_MAX && BattleMaster.data.getSelfHeroList(i).getIsActive()) || (i >= BattleMaster.TEAM_MEMBER_MAX && BattleMaster.data.getBattleProcess(gfc.CurrentWave).getEnemyHeroLists(i-BattleMaster.TEAM_MEMBER_MAX).getIsActive())) {
				// (re)set buff image data
				if (i < BattleMaster.TEAM_MEMBER_MAX) {
					BattleMaster.data.getSelfHeroList(i).clearBuffImage();
				}
				else {
					BattleMaster.data.getBattleProcess(gfc.CurrentWave).getEnemyHeroLists(i-BattleMaster.TEAM_MEMBER_MAX).clearBuffImage();
				}
				bool  isFirstEnemyBuff = true;

				displayOffsetCount = 0;
				initDisplayEffectBool();

				// Heroes with no spawned object on HeroPanel are skipped completely, with no
				// buffs, talents or effect.
				if (gfc.HeroPanel.transform.Find("Hero_" + type + "_" + ppl) != null) {
					Vector2 targetPos = gfc.HeroPanel.transform.Find("Hero_" + type + "_" + ppl).transform.localPosition;
					// Round buff records are looked up by the combined index i, not by the slot
					// number ppl.
					ArrayList buff_ids = BattleMaster.data.getBattleProcess(gfc.CurrentWave).getRounds(gfc.CurrentRound).getHeroBuffs(i);
					for (int j=0; j<buff_ids.Count; j++) {
						BattleBuff tmpObj = buff_ids[j] as BattleBuff;
						int b_count = tmpObj.getBuffIndex();
						int dmg = tmpObj.getDamageValue();
						float left = tmpObj.getHealthLeft();
						// Encodes the value: when no health is left (-1) it is the damage alone,
						// or "0" if damage is also -1. Otherwise it is "damage_left", for example
						// "30_0.5", which HandleSpecialBuff splits.
						string tmpBuffValue = (left == -1) ? ((dmg == -1) ? "0" : dmg.ToString()) : (dmg.ToString() + "_" + left.ToString());

						DetermainDefaultBuffDisplayType(DetermainBuffType(b_count));

						if (i < BattleMaster.TEAM_MEMBER_MAX) {
							BattleHero getHero = BattleMaster.data.getSelfHeroList(i);
							checkDuplicate(getHero, b_count);
							HandleSpecialBuff(b_count, tmpBuffValue, "Hero_SELF_" + i, targetPos);
						} 
						else {
							BattleHero getHero = BattleMaster.data.getBattleProcess(gfc.CurrentWave).getEnemyHeroLists(i-BattleMaster.TEAM_MEMBER_MAX);
							if (isFirstEnemyBuff) {
								isFirstEnemyBuff = false;
								getHero.clearBuffImage();
							}
							checkDuplicate(getHero, b_count);
							HandleSpecialBuff(b_count, tmpBuffValue, "Hero_ENEMY_" + (i-BattleMaster.TEAM_MEMBER_MAX), targetPos);
						}
					}
					// talent changed views are also append to here
					TalentBuffInEachRoundStart(i, targetPos);

					CheckNeedShowDefaultBuffEffect(targetPos);
				}
			}
		}
	}

	/// <summary>
	/// Only indices 11 and 12 show anything here. Both split the "damage_left" value, show the
	/// damage (positive for 11, negated for 12), pass the remaining health to the health bar, and
	/// move the stacking offset down.
	/// </summary>
	private void HandleSpecialBuff(int b_count, string value, string targetName, Vector2 targetPos) {
		if (b_count == 11) {
			string[] lr = SplitUtility.SplitString(value, "_");
			gfc.code_effect_creater.initAttackValue(new Vector2(targetPos.x, targetPos.y - displayOffsetCount*BattleMaster.TALENT_SKILL_SHOW_ALERT_OFFSET), int.Parse(lr[0]), false);
			gfc.health_bar_control.initChange(targetName, float.Parse(lr[1], System.Globalization.CultureInfo.InvariantCulture));
			displayOffsetCount++;
		}
		else if (b_count == 12) {
			string[] lr = SplitUtility.SplitString(value, "_");
			gfc.code_effect_creater.initAttackValue(new Vector2(targetPos.x, targetPos.y - displayOffsetCount*BattleMaster.TALENT_SKILL_SHOW_ALERT_OFFSET), -(int.Parse(lr[0])), false);
			gfc.health_bar_control.initChange(targetName, float.Parse(lr[1], System.Globalization.CultureInfo.InvariantCulture));
			displayOffsetCount++;
		}
	}

	/// <summary>
	/// The sprite name is built from the buff index, and it is added only if the hero lacks it, so
	/// a buff applied more than once shows a single icon.
	/// </summary>
	public void checkDuplicate(BattleHero getHero, int buff) {
		string spriteName = "buff_" + StringUtility.intPadZeroToString(buff, 2);
		bool isFound = false;
		// check if current hero has this image buff
		for (int i=0; i<getHero.getBuffImageLength(); i++) {
			if (getHero.getBuffImage(i).Equals(spriteName)) {
				isFound = true;
				break;
			}
		}
		if (!isFound) {
			getHero.addBuffImage(spriteName);
		}
	}

	/// <summary>
	/// Despite its name, ppl holds the combined index i from BuffInEachRoundStart. Any entry other
	/// than "0" produces an alert.
	/// </summary>
	private void TalentBuffInEachRoundStart(int ppl, Vector2 targetPos) {
		ArrayList talent_ids = BattleMaster.data.getBattleProcess(gfc.CurrentWave).getRounds(gfc.CurrentRound).getHeroTalents(ppl);
		for (int j=0; j<talent_ids.Count; j++) {
			if (!talent_ids[j].Equals("0")) {
				Vector2 calibratedTargetPos = new Vector2(targetPos.x, targetPos.y - displayOffsetCount*BattleMaster.TALENT_SKILL_SHOW_ALERT_OFFSET);

				gfc.code_effect_creater.genAlertBuff(calibratedTargetPos, talent_ids[j].ToString(), "talent", displayOffsetCount);

				displayOffsetCount++;

				needShowTalentBuffEffect = true;
			}
		}
	}

	/// <summary>
	/// Shows at most one effect per hero, chosen in the order buff, then debuff, then talent.
	/// </summary>
	private void CheckNeedShowDefaultBuffEffect(Vector2 targetPos) {
		if (needShowBuffEffect) {
			gfc.code_effect_creater.initDefaultBuffEffect(targetPos, "buff", null);
		}
		else if (needShowDebuffEffect) {
			gfc.code_effect_creater.initDefaultBuffEffect(targetPos, "debuff", null);
		}
		else if (needShowTalentBuffEffect) {
			gfc.code_effect_creater.initDefaultBuffEffect(targetPos, "talent", null);
		}
	}

	private void DetermainDefaultBuffDisplayType(bool type) {
		if (type) {
			needShowBuffEffect = true;
		}
		else {
			needShowDebuffEffect = true;
		}
	}

	/// <summary>
	/// Indices 1, 3, 5, 7, 9, 11 and 15 count as buffs. Every other index, including any outside 1
	/// to 16, returns false and so is treated as a debuff.
	/// </summary>
	public bool DetermainBuffType(int index) { 
		bool isBuff = false;
		switch (index) {
		    case 1:
			case 3:
			case 5:
			case 7:
			case 9:
			case 11:
			case 15:
			    isBuff = true;
				break;
		    case 2:
			case 4:
			case 6:
			case 8:
			case 10:
			case 12:
			case 13:
			case 14:
			case 16:
			    isBuff = false;
				break;
		}
		return isBuff;
	}
}
