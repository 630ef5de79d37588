/*
 * Makes a hit unit recoil. It moves the object 25 units along local y, up when it is tagged
 * BattleHeroEnemyTeam and down otherwise, waits, moves it back with the callback attached, and
 * then removes this component. init must be run as a coroutine because it yields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttackRecoil : MonoBehaviour
{
	public IEnumerator init(System.Action callback)
	{
		int Pos = 25;//受擊震動距離
		gameObject.AddComponent<MoveToTarget>().init(gameObject.transform.localPosition,new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y + (gameObject.CompareTag("BattleHeroEnemyTeam")? Pos : -Pos), gameObject.transform.localPosition.z),null, false, false, false);
	
		// The wait is multiplied by BattleMaster.TimeScale, so a scale of 2 makes it 0.4 s. The
		// move back starts from wherever the object is after the wait.
		yield return new WaitForSeconds(0.2f * BattleMaster.TimeScale);
		// The callback runs once, when the move back ends.
		gameObject.AddComponent<MoveToTarget>().init(gameObject.transform.localPosition,new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y - (gameObject.CompareTag("BattleHeroEnemyTeam")? Pos : -Pos), gameObject.transform.localPosition.z),callback, false, false, false);
		Destroy(this);
	}
	
}
