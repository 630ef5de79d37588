/*
 * Routes per-round battle work: buffs at round start, and the current hero action of the current
 * wave and round to the matching ActionType handler.
 */
using UnityEngine;

public class BattleUseWaveControl : MonoBehaviour {

	BattleMaster gfc;

	// Use this for initialization
	void Start () {
		gfc = gameObject.GetComponent<BattleMaster>();
	}

	void Update () {}
	
	public void RoundBuffControl()
	{
		gfc.buff_control.BuffInEachRoundStart();
	}


	public void RoundActionControl()
	{
		BattleHeroAction action = BattleMaster.data.getBattleProcess( gfc.CurrentWave ).getRounds(gfc.CurrentRound).getHeroAction(gfc.CurrentAction);

		// The type is a string code; any value other than "0" to "4" is not handled and nothing
		// plays.
		switch (action.getActionType())
		{
			//0 : 一般攻擊
			case("0"):
				gfc.action_display_control.ActionType0(action);
				break;
				
				//1 : 使用技能
			case("1"):
				gfc.action_display_control.ActionType1(action);
				break;
				
				//2 : 施放道具
			case("2"):
				gfc.action_display_control.ActionType2(action);
				break;
				
				//3 : 開始回合前特性(buff)引發
			case("3"):
				gfc.action_display_control.ActionType3(action);
				break;
			
				//4 : 地面(敵方)影響
			case("4"):
				gfc.action_display_control.ActionType4(action);
				break;
		}
	}
}
