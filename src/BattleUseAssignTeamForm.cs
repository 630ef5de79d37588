/*
 * Spawns the hero objects for one side of a battle from a formation array, placing them on a grid
 * of three columns, and later slides the enemy group down into place. Assign builds each slot that
 * is not "0" through AssignPos and GenHero, and GenHero moves enemy heroes under a shared
 * EnemyArea child that is then lifted upward. EnemyApproach only sets a flag, which Update polls
 * every frame. handleEnemyApproaching moves the area to the origin, hands the enemies back to the
 * panel, destroys the area and notifies BattleMaster.
 */
using UnityEngine;
using System.Collections;

public class BattleUseAssignTeamForm : MonoBehaviour {

	public GameObject heroSeed;

	public GameObject targetPanel;

	private float TeamCenterY = 400f;

	private float TeamOffsetY = 110f;

	private float TeamOffsetX = 215f;

	private float EnemyOffsetY = 700f;

	private int MaxCountPerRow = 3;

	private string enemyAreaName = "EnemyArea";

	private BattleMaster gfc;

	private float ApproachingSpeedMove = 700f;

	private GameObject enemyArea;

	private bool EnemyIsApproaching;

	private float DEVIATION = 0.1f;

	private float BossSize = 1.4f;

	public IEnumerator Assign(bool is_down_side_team, string[] TeamForm, bool[] IsBoss) {	
		EnemyIsApproaching = false;
		gfc = gameObject.GetComponent<BattleMaster>();
		// The EnemyArea container is created only when the panel has none, and GenHero parents
		// enemy heroes under it.
		if (targetPanel.transform.Find(enemyAreaName) == null) {
			enemyArea = NGUITools.AddChild(targetPanel);
			enemyArea.name = enemyAreaName;
		}
		for (int i = 0; i < TeamForm.Length; i++) {
			if (!TeamForm[i].Equals("0")) {
				// Each hero is named by side plus slot index, so enemy slot 4 gets the suffix
				// "ENEMY_4". Other components find heroes by this name or split it on underscores.
				GenHero(AssignPos(i, is_down_side_team, CheckOnlyOneRow(TeamForm)), ((is_down_side_team) ? "SELF" : "ENEMY") + "_" + i.ToString(), (is_down_side_team) ? gfc.TagNameSelfTeam : gfc.TagNameEnemyTeam, TeamForm[i], IsBoss[i]);
			}
		}
		if (!is_down_side_team) {
			// The container is raised only after every enemy has been added, so they all rise by
			// EnemyOffsetY with it and the approach can bring them back to zero.
			enemyArea.transform.localPosition = new Vector3(0, EnemyOffsetY, 0);
		}
		yield return null;
	}

	/// <summary>
	/// Returns true when any group of three slots is all "0". It reads slots three at a time, so
	/// the array length must be a multiple of three; for example {"0","0","0","a","b","c"} gives
	/// true.
	/// </summary>
	private bool CheckOnlyOneRow(string[] TeamForm) {
		for (int i=0; i<TeamForm.Length; i=i+MaxCountPerRow) {
		if (TeamForm[i].Equals("0")&&TeamForm[i+1].Equals("0")&&TeamForm[i+2].Equals("0")) return true;
		}
		return false;
	}

	private Vector3 AssignPos(int count, bool is_down_side_team, bool isOnlyOneRow) {
		Vector3 tmpPos = Vector3.zero;
		if (isOnlyOneRow) {
			tmpPos.y = (is_down_side_team) ? -TeamCenterY : TeamCenterY;
		}
		else {
			// The row is count/3, and row 0 lands nearer the centre. For the down side, row 0
			// gives -400-110-220*(0-1) = -290 and row 1 gives -510; the enemy side mirrors these
			// to 290 and 510.
			tmpPos.y = (is_down_side_team) ? -TeamCenterY - TeamOffsetY - TeamOffsetY*2*((count/MaxCountPerRow)-1) : TeamCenterY + TeamOffsetY + TeamOffsetY*2*((count/MaxCountPerRow)-1);
		}
		// Columns are mirrored between the sides: column 0 sits at x -215 for the down side but
		// +215 for the enemy, and column 2 is the reverse.
		if (count % MaxCountPerRow == 0) {
			tmpPos.x = (is_down_side_team) ? -TeamOffsetX : TeamOffsetX;
		}
		else if (count % MaxCountPerRow == 1) {
			tmpPos.x = 0;
		}
		else if (count % MaxCountPerRow == 2) {
			tmpPos.x = (is_down_side_team) ? TeamOffsetX : -TeamOffsetX;
		}

		return tmpPos;
	}

	private void GenHero(Vector3 givenPos, string name, string tagName, string pic, bool isBoss) {
		GameObject tmpObj = NGUITools.AddChild(targetPanel, heroSeed);

		tmpObj.transform.localPosition = givenPos;
		tmpObj.name = heroSeed.name + "_" + name;
		tmpObj.tag = tagName;

		// Reparenting keeps the world position. On the first Assign the new area is still at the
		// origin, so the local position set above stays the same.
		if (tagName.Equals(gfc.TagNameEnemyTeam)) {
			tmpObj.transform.parent = enemyArea.transform;
			tmpObj.transform.Find("Progress Bar/Middle").GetComponent<UISprite>().color = Color.red;
		}

		if (isBoss) {
			tmpObj.transform.Find("Texture").localScale = new Vector3(BossSize, BossSize, BossSize);
		}
		tmpObj.transform.Find("Texture").GetComponent<UITexture>().mainTexture = gfc.image_data.getBackHeroTexture(pic);
	}

	public void EnemyApproach() {
		EnemyIsApproaching = true;
	}

	private void handleEnemyApproaching() {
		if (EnemyIsApproaching) {
			// Moves at most 700 units per second, so the slide from y 700 takes about one second
			// at a time scale of 1.
			targetPanel.transform.Find(enemyAreaName).transform.localPosition = Vector3.MoveTowards(targetPanel.transform.Find(enemyAreaName).transform.localPosition, Vector3.zero, Time.deltaTime * ApproachingSpeedMove);
			// Uses a 0.1 tolerance, then snaps the area exactly to zero.
			if (V3Equal(targetPanel.transform.Find(enemyAreaName).transform.localPosition, Vector3.zero)) { 
				targetPanel.transform.Find(enemyAreaName).transform.localPosition = Vector3.zero;	
				EnemyIsApproaching = false;
				// Enemies must be moved back to the panel before the area is destroyed, or Unity
				// would destroy them with their parent.
				GameObject[] response = GameObject.FindGameObjectsWithTag(gfc.TagNameEnemyTeam);
				foreach (GameObject response_obj in response) {
					response_obj.transform.parent = targetPanel.transform;
				}
				Destroy(targetPanel.transform.Find(enemyAreaName).gameObject);
				gfc.func_finished_enemy_approach();
			}
		}
	}

	private bool V3Equal(Vector3 a, Vector3 b) {
		return Vector3.Distance(a, b) < DEVIATION;
	}

	void Update() {
		handleEnemyApproaching();
	}
}
