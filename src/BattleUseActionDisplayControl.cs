/*
 * Plays one parsed action on the battle screen. Each ActionTypeN first calls prepare, which fills
 * the per-target arrays and finds the launcher's object. If that succeeds, a new animation
 * component is added to the launcher and its init coroutine is started with those arrays, the
 * effect settings and gfc.func_finished_round_attack as the completion callback. prepare allocates
 * fresh arrays for every action, so arrays already handed to an earlier component are not
 * overwritten by the next one. gfc is set in Start, so the action methods work only after it has
 * run.
 */
using UnityEngine;

/// <summary>
/// Plays one action of the script. Its caller, BattleUseWaveControl, names the types: 0 normal
/// attack, 1 skill, 2 item, 3 pre-round trait, 4 ground effect. The launcher hero gets 0 a melee
/// attack, 1 a ranged one, 2 melee on all targets at once, 3 ranged on all at once, 4 a buff in
/// place. The component hits each target and calls gfc.func_finished_round_attack when it is done.
/// </summary>
public class BattleUseActionDisplayControl : MonoBehaviour {

	/// <summary>
	/// The BattleMaster on this same object. It supplies the hero panel, the health bars, the
	/// current wave and the completion callback.
	/// </summary>
	BattleMaster gfc;

	/// <summary>
	/// The launcher object and the arrays below are rebuilt by prepare for each action. The arrays
	/// are parallel: index i describes the action's i-th target.
	/// </summary>
	private GameObject launcher;
	private bool[] is_down_side_team;
	private int[] target_pos;
	private float[] health;
	private Vector3[] end_pos;
	private int[] value;

	void Start () {
		gfc = gameObject.GetComponent<BattleMaster>();
	}

	public void ActionType0(BattleHeroAction action){
		if(prepare(action)){
			BattleAttackEffect ae = action.getActionEffectObj();
			NormalMeleeAttack attack = launcher.AddComponent<NormalMeleeAttack>();
			// Each component's init has its own parameter order; here the sound name follows the
			// image and the row comes last, while other types pass the sound first. Edit these
			// arguments against that component's signature.
			attack.StartCoroutine(attack.init(is_down_side_team, target_pos, health, end_pos,
				action.getActionIsSkill(), launcherImage(action), action.getActionExpectSkillName(), action.getPetEyePos(), action.getHaloEffect(),
				ae.getEffectSize(), ae.getFPS(), ae.getCountRow(), ae.getCountCol(), ae.getDisplayOffsetY(), ae.getImageName(), ae.getSoundName(),
				value, gfc.func_finished_round_attack, ae.getDisplayWhichRow()));
		}
	}

	public void ActionType1(BattleHeroAction action){
		if(prepare(action)){
			BattleAttackEffect ae = action.getActionEffectObj();
			// Ranged types need a second effect, and flyingObj supplies one even when the action
			// has none.
			BattleAttackEffect fe = flyingObj(action);
			NormalFarAttack attack = launcher.AddComponent<NormalFarAttack>();
			attack.StartCoroutine(attack.init(is_down_side_team, target_pos, health, end_pos, value, gfc.func_finished_round_attack,
				action.getActionIsSkill(), launcherImage(action), action.getActionExpectSkillName(), action.getPetEyePos(), action.getHaloEffect(),
				ae.getSoundName(), ae.getEffectSize(), ae.getFPS(), ae.getCountRow(), ae.getCountCol(), ae.getDisplayOffsetY(), ae.getImageName(), ae.getDisplayWhichRow(),
				fe.getEffectSize(), fe.getFPS(), fe.getCountRow(), fe.getCountCol(), fe.getImageName(), fe.getDisplayWhichRow()));
		}
	}

	public void ActionType2(BattleHeroAction action){
		if(prepare(action)){
			BattleAttackEffect ae = action.getActionEffectObj();
			NormalMeleeMultiAttack attack = launcher.AddComponent<NormalMeleeMultiAttack>();
			attack.StartCoroutine(attack.init(is_down_side_team, target_pos, health, end_pos,
				action.getActionIsSkill(), launcherImage(action), action.getActionExpectSkillName(), action.getPetEyePos(), action.getHaloEffect(),
				ae.getSoundName(), ae.getEffectSize(), ae.getFPS(), ae.getCountRow(), ae.getCountCol(), ae.getDisplayOffsetY(), ae.getImageName(),
				value, gfc.func_finished_round_attack, ae.getDisplayWhichRow()));
		}
	}

	public void ActionType3(BattleHeroAction action){
		if(prepare(action)){
			BattleAttackEffect ae = action.getActionEffectObj();
			BattleAttackEffect fe = flyingObj(action);
			NormalFarMultiAttack attack = launcher.AddComponent<NormalFarMultiAttack>();
			attack.StartCoroutine(attack.init(is_down_side_team, target_pos, health, end_pos, value, gfc.func_finished_round_attack,
				action.getActionIsSkill(), launcherImage(action), action.getActionExpectSkillName(), action.getPetEyePos(), action.getHaloEffect(),
				ae.getSoundName(), ae.getEffectSize(), ae.getFPS(), ae.getCountRow(), ae.getCountCol(), ae.getDisplayOffsetY(), ae.getImageName(), ae.getDisplayWhichRow(),
				fe.getEffectSize(), fe.getFPS(), fe.getCountRow(), fe.getCountCol(), fe.getImageName(), fe.getDisplayWhichRow()));
		}
	}

	public void ActionType4(BattleHeroAction action){
		if(prepare(action)){
			BattleAttackEffect ae = action.getActionEffectObj();
			NormalBuffApply attack = launcher.AddComponent<NormalBuffApply>();
			attack.StartCoroutine(attack.init(is_down_side_team, target_pos, health, end_pos, value, gfc.func_finished_round_attack,
				action.getActionIsSkill(), launcherImage(action), action.getActionExpectSkillName(), action.getPetEyePos(), action.getHaloEffect(),
				ae.getSoundName(), ae.getEffectSize(), ae.getFPS(), ae.getCountRow(), ae.getCountCol(), ae.getDisplayOffsetY(), ae.getImageName(), ae.getDisplayWhichRow()));
		}
	}

	/// <summary>
	/// Gathers the targets. A launcher that is gone has its hits applied at once and the action
	/// finished, so that the battle goes on; false then.
	/// </summary>
	private bool prepare(BattleHeroAction action){
		int count = action.getTargetLength();
		is_down_side_team = new bool[count];
		target_pos = new int[count];
		health = new float[count];
		end_pos = new Vector3[count];
		value = new int[count];
		for(int i = 0; i < count; i++){
			BattleDamageTarget target = action.getTarget(i);
			// Team "0" is the down-side team, the same team that heroObject resolves to the SELF
			// objects.
			is_down_side_team[i] = target.getTargetTeam().Equals("0");
			target_pos[i] = int.Parse(target.getTargetPos());
			// Parsed with the invariant culture, so a decimal point is read the same under every
			// device locale.
			health[i] = float.Parse(target.getTargetHealthLeft(), System.Globalization.CultureInfo.InvariantCulture);
			Transform hero = heroObject(target.getTargetTeam(), target.getTargetPos());
			// A target whose object is missing gets the zero position instead of stopping the
			// action.
			end_pos[i] = hero == null ? Vector3.zero : hero.localPosition;
			value[i] = target.getTargetDamageValueInt();
		}

		Transform found = heroObject(action.getLauncherTeam(), action.getLauncherPos());
		launcher = found == null ? null : found.gameObject;
		// Without a launcher nothing can play. Each target's health bar is set straight to its
		// final value and the finish callback is called, so the round advances as if the animation
		// had run.
		if(launcher == null){
			for(int i = 0; i < count; i++){
				gfc.health_bar_control.initChange(is_down_side_team[i], target_pos[i], health[i]);
			}
			gfc.func_finished_round_attack();
			return false;
		}
		return true;
	}

	private Transform heroObject(string team, string pos){
		// Objects are named like "Hero_SELF_2" or "Hero_ENEMY_5" and looked up among the hero
		// panel's children.
		return gfc.HeroPanel.transform.Find("Hero_" + (team.Equals("0") ? "SELF" : "ENEMY") + "_" + pos);
	}

	/// <summary>The launcher's hero image, which also names its skill board.</summary>
	private string launcherImage(BattleHeroAction action){
		int pos = int.Parse(action.getLauncherPos());
		// Own heroes come from the self list and enemy images from the current wave. This must run
		// while gfc.CurrentWave still names the wave being played.
		BattleHero hero = action.getLauncherTeam().Equals("0")
			? BattleMaster.data.getSelfHeroList(pos)
			: BattleMaster.data.getBattleProcess(gfc.CurrentWave).getEnemyHeroLists(pos);
		return hero.getImage();
	}

	/// <summary>A ranged action without its own projectile throws its hit effect.</summary>
	private BattleAttackEffect flyingObj(BattleHeroAction action){
		return action.getHasFlyingObj() ? action.getActionFlyingObj() : action.getActionEffectObj();
	}
}
