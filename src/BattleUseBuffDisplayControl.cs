/*
 * Pages through each hero's buff icons on a timer while the battle is running, not paused and
 * showing status. Time builds up every frame. When the whole-second count is a multiple of
 * BUFF_DISPLAY_GAP_SECOND and differs from the last second handled, every active hero's display
 * cycle advances and wraps. UpdateState then redraws the icons on every tagged hero object. Each
 * object shows BUFF_DISPLAY_QUAN sprites taken from its list, starting at cycle times that
 * quantity.
 */
using UnityEngine;

public class BattleUseBuffDisplayControl : MonoBehaviour {
	
	private BattleMaster gfc;

	private float curTime;

	/// <summary>
	/// Stores the last whole second handled, so a page turn fires once per matching second rather
	/// than on every frame inside it. Because it starts at 0, second 0 never triggers.
	/// </summary>
	private int prevTime;

	void Start () {
		gfc = gameObject.GetComponent<BattleMaster>();
		curTime = 0;
		prevTime = 0;
	}

	void Update () {
		if (gfc.isStart && !BattleMaster.Pause && gfc.StatusShow) {
			TimerCountCycle();
		}
	}

	private void TimerCountCycle() {
		TimeCounter();
		int tmpTime = (int)curTime;
		if (tmpTime % BattleMaster.BUFF_DISPLAY_GAP_SECOND == 0f) {
			if (tmpTime != prevTime) {
				prevTime = tmpTime;
				for (int ppl=0; ppl<BattleMaster.TEAM_MEMBER_MAX; ppl++) {
					BattleHero tmpData = BattleMaster.data.getSelfHeroList(ppl);
					CheckDisplayCycle(tmpData);
					tmpData = BattleMaster.data.getBattleProcess(gfc.CurrentWave).getEnemyHeroLists(ppl);
					CheckDisplayCycle(tmpData);
				}
				UpdateState();
			}
		}
	}

	private void TimeCounter() {
		curTime += Time.deltaTime;
	}

	private void CheckDisplayCycle(BattleHero tmpData) {
		if (tmpData.getIsActive()) {
			// The cycle runs from 0 up to the maximum inclusive, then wraps back to 0.
			if (tmpData.getBuffImageDisplayCycle() < tmpData.getBuffImageDisplayMaxCycle()) {
				tmpData.setBuffImageDisplayCycle(tmpData.getBuffImageDisplayCycle() + 1);
			}
			else {
				tmpData.setBuffImageDisplayCycle(0);
			}
		}
	}

	public void UpdateState() {
		GameObject[] objsS = GameObject.FindGameObjectsWithTag(gfc.TagNameSelfTeam);
		UpdateStateProcess(objsS);
		GameObject[] objsE = GameObject.FindGameObjectsWithTag(gfc.TagNameEnemyTeam);
		UpdateStateProcess(objsE);
	}

	private void UpdateStateProcess(GameObject[] gos) {
		foreach (GameObject go in gos) {
				// SELF or Enemy
				string[] splitContainer = SplitUtility.SplitString(go.name, "_");
				// Hero object names split on "_": part 1 is the side and part 2 is the slot, so
				// "Hero_ENEMY_2" gives ENEMY and 2.
				int ppl = int.Parse(splitContainer[2]);
				
				string tmpName = splitContainer[1];
				for (int sprite_index = 0; sprite_index<BattleMaster.BUFF_DISPLAY_QUAN;sprite_index++) {
					if (tmpName.Equals("SELF")) {
						BattleHero getData = BattleMaster.data.getSelfHeroList(ppl);
						// At cycle c, sprite k shows icon k + c*BUFF_DISPLAY_QUAN. Once that index
						// reaches the list length, or the list is empty, the slot is blanked.
						if (getData.getBuffImageLength() == 0 || sprite_index+getData.getBuffImageDisplayCycle()*BattleMaster.BUFF_DISPLAY_QUAN >= getData.getBuffImageLength()) {
							ApplyBuffImage(go, sprite_index, "black");
						}
						else {
							ApplyBuffImage(go, sprite_index, getData.getBuffImage(sprite_index + getData.getBuffImageDisplayCycle()*BattleMaster.BUFF_DISPLAY_QUAN));
						}
					}
					else if (tmpName.Equals("ENEMY")) {
						BattleHero getData = BattleMaster.data.getBattleProcess(gfc.CurrentWave).getEnemyHeroLists(ppl);
						if (getData.getBuffImageLength() == 0 || sprite_index+getData.getBuffImageDisplayCycle()*BattleMaster.BUFF_DISPLAY_QUAN >= getData.getBuffImageLength()) {
							ApplyBuffImage(go, sprite_index, "black");
						}
						else {
							ApplyBuffImage(go, sprite_index, getData.getBuffImage(sprite_index + getData.getBuffImageDisplayCycle()*BattleMaster.BUFF_DISPLAY_QUAN));
						}
					}
					
				}
		}
	}

	private void ApplyBuffImage(GameObject go, int spriteIndex, string spriteName = "black") {
		UISprite tmpSprite = go.transform.Find("BuffPanel/Grid/Sprite" + spriteIndex).GetComponent<UISprite>();
		tmpSprite.spriteName = spriteName;
		// "black" doubles as the hidden marker: a slot with that name is switched off instead of
		// drawn.
		tmpSprite.gameObject.SetActive((spriteName.Equals("black")) ? false : true);
	}
}
