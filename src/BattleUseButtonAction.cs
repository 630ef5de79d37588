/*
 * Handles the buttons at the end of a battle. The first click on any of them sets one shared flag,
 * and every later click does nothing. Replay reverses the win panel tween, sets DataMaster's
 * replay flag when a DataMaster object exists, and reloads the current scene. Both OK buttons ask
 * Master's scene manager for the next scene, but only when a Master object exists.
 */
using UnityEngine;

public class BattleUseButtonAction : MonoBehaviour {

	private BattleMaster gfc;

	private bool someBtnHasBeenClicked;

	// Use this for initialization
	void Start () {
		gfc = base.GetComponent<BattleMaster>();
		someBtnHasBeenClicked = false;
	}

	public void Win_replay() {
		if (!someBtnHasBeenClicked) {
			someBtnHasBeenClicked = true;

			gfc.WinPanel.GetComponent<TweenPosition>().PlayReverse();

			if (GameObject.Find("DataMaster") != null) {
				DataMaster.BattleReplay = true;
			}

			Application.LoadLevel(Application.loadedLevel);
		}
	}

	public void Win_share() {
		if (!someBtnHasBeenClicked) {
			someBtnHasBeenClicked = true;
		}
	}

	public void Win_ok() {
		if (!someBtnHasBeenClicked) {
			someBtnHasBeenClicked = true;
			if (GameObject.Find("Master") != null) {
				component_goToNextScene();
			}
		}
	}

	public void Lose_ok() {
		if (!someBtnHasBeenClicked) {
			someBtnHasBeenClicked = true;
			if (GameObject.Find("Master") != null) {
				component_goToNextScene();
			}
		}
	}

	private void component_goToNextScene() {
		// The requested level is parsed from ReturnStr as an integer. The key joins battle type,
		// stage name, category and grid with "_".
		Master.sfm.setRequestLevel(int.Parse(gfc.ReturnStr), gfc.BattleType + "_" + gfc.ReturnStageNumName + "_" + gfc.ReturnCategory + "_" + gfc.ReturnGrid);
		Master.sfm.gotoNextScene();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
