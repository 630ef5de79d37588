/*
 * Controls the front overlay of the battle button panel and the speed-up button. Both buttons work
 * only after the buff show before the round has finished, before the round attack has finished,
 * and while the time scale is below its maximum. Speed-up sets the maximum time scale for VIP
 * level 5 or higher and otherwise shows a notice; in both cases it closes the overlay.
 */
using UnityEngine;

public class BattleUseButtonPanelShow : MonoBehaviour {

	private BattleMaster gfc;

	private bool PanelOn;

	// Use this for initialization
	void Start () {
		gfc = gameObject.GetComponent<BattleMaster>();
		PanelOn = false;
	}

	private void PanelOnOff() {
		PanelOn = !PanelOn;
	}

	public void PanelClose() {
		PanelOn = false;
		PanelProcess();
	}

	public void Btn_spdUpBtnClick() {
		if (gfc.finished_buff_show_before_round && !gfc.finished_round_attack && BattleMaster.TimeScale != BattleMaster.MaxTimeScale) {
				if (gfc.PlayerVipType >= 5) {
					BattleMaster.TimeScale = BattleMaster.MaxTimeScale;
				} else {
					Btn_spdUpVipRequiredAlert ();
				}
				PanelOn = false;
				PanelProcess ();
		}
	}

	private void Btn_spdUpVipRequiredAlert() {
		gfc.ButtonPanel.transform.Find("Btn_Alert").GetComponent<UILabel>().text = LanguageSetting.getString("battle_btn_spd_up_require_text");
		// Adds a new countdown component on each refused click. It is given 3 and
		// Btn_alertTurnOff, which clears the notice text.
		gfc.ButtonPanel.transform.Find("Btn_Alert").gameObject.AddComponent<TimeCountDownUtility>().init(3, this.Btn_alertTurnOff);
	}

	public void Btn_alertTurnOff() {
		gfc.ButtonPanel.transform.Find("Btn_Alert").GetComponent<UILabel>().text = string.Empty;
	}

	public void Btn_maskBtnClick() {
		if (gfc.finished_buff_show_before_round && !gfc.finished_round_attack && BattleMaster.TimeScale != BattleMaster.MaxTimeScale) {
			PanelOnOff();
			PanelProcess();
		}
	}

	private void PanelProcess() {
		gfc.ButtonPanel.transform.Find("ButtonFrontPanel").gameObject.SetActive(PanelOn);
	}
}
