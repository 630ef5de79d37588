/*
 * Keeps each team's health per slot as fractions, all starting full at 1 for TEAM_MEMBER_MAX
 * slots; changeHpMonitor overwrites one slot.
 */
using UnityEngine;
using System.Linq;

public class BattleUseHealthMonitor : MonoBehaviour {

	BattleMaster gfc;

	public float[] HealthEnemy;
	public float[] HealthSelf;
	// Use this for initialization
	void Start () {
		gfc = gameObject.GetComponent<BattleMaster>();

		HealthSelf = Enumerable.Repeat(1f, BattleMaster.TEAM_MEMBER_MAX).ToArray(); 
		HealthEnemy = Enumerable.Repeat(1f, BattleMaster.TEAM_MEMBER_MAX).ToArray(); 
	}

	public void changeHpMonitor(bool self_team , int Pos, float health_left)
	{
		if( self_team)
		{
			HealthSelf[Pos] = health_left;
		}
		else
		{
			HealthEnemy[Pos] = health_left;
		}
	}
}
