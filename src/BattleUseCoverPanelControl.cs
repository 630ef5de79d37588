/*
 * Runs the cover animation that opens a battle. Start and BattleStartProcess reset the foreground
 * to full fill at y 1300 and show the background. BattleStartProcess then enables the foreground's
 * position tween, except for battle type "tutor1", which jumps straight to completion.
 * BattleStartBeginAnimationDropDownFinished hides the background, starts the timer and plays an
 * ink cut-in. One second later Update drains the fill at two per second, taking about half a
 * second, then hides the panel and calls func_finished_cover_panel_control.
 */
using UnityEngine;
using System.Collections;

public class BattleUseCoverPanelControl : MonoBehaviour {

	private BattleMaster gfc;
	
	private bool startCountTime;

	private float curTime;

	void Start () {
		gfc = gameObject.GetComponent<BattleMaster>();
		ResetBattleStartProcess();
		ResetSize();
	}

	void Update () {
		if (startCountTime) {
			TimeCounter();
			BattleStartBeginAnimationRadialEffect();
		}
	}

	private void ResetSize() {
		float ratio = (float)Screen.height / (float)Screen.width;
		Debug.Log("ratio: " + ratio);
		// The ratio is height over width, so a 1080 by 1920 screen gives 1.78 and gets the smaller
		// 762 by 1365 foreground.
		if (ratio > 1.7f) {
			gfc.CoverPanel.transform.Find("Foreground").GetComponent<UITexture>().width = 762;
			gfc.CoverPanel.transform.Find("Foreground").GetComponent<UITexture>().height = 1365;
		}
		else {
			gfc.CoverPanel.transform.Find("Foreground").GetComponent<UITexture>().width = 962;
			gfc.CoverPanel.transform.Find("Foreground").GetComponent<UITexture>().height = 1724;
		}
	}

	public IEnumerator BattleStartProcess() {
		ResetBattleStartProcess();
		if (gfc.bsm.checkIsNoAudioClip()) {
			gfc.bsm.setAudioClip(gfc.bsm.battle_start_clip, false);
		}
		if (!gfc.BattleType.Equals("tutor1")) {
			gfc.CoverPanel.transform.Find("Foreground").GetComponent<TweenPosition>().enabled = true;	
		}
		else {
			gfc.CoverPanel.transform.Find("Background").gameObject.SetActive(false);
			startCountTime = false;
			gfc.func_finished_cover_panel_control();
		}
		yield return null;
	}

	public void BattleStartBeginAnimationDropDownFinished() {
		gfc.CoverPanel.transform.Find("Background").gameObject.SetActive(false);
		startCountTime = true;
		gfc.code_effect_creater.initInkCutIn("WarStart", new Vector2(256, 146), null);
	}

	private void BattleStartBeginAnimationRadialEffect() {
		// The fill starts draining only after one second of counted time.
		if (curTime > 1) {		
			gfc.CoverPanel.transform.Find("Foreground").GetComponent<UITexture>().fillAmount -= Time.deltaTime * 2;
		}
		if (gfc.CoverPanel.transform.Find("Foreground").GetComponent<UITexture>().fillAmount <= 0) {
			startCountTime = false;
			gfc.CoverPanel.SetActive(false);
			gfc.func_finished_cover_panel_control();
		}
	}
	
	private void ResetBattleStartProcess() {
		gfc.CoverPanel.SetActive(true);
		gfc.CoverPanel.transform.Find("Foreground").gameObject.GetComponent<TweenPosition>().enabled = false;
		gfc.CoverPanel.transform.Find("Foreground").GetComponent<UITexture>().fillAmount = 1;
		gfc.CoverPanel.transform.Find("Foreground").transform.localPosition = new Vector3(0, 1300, 0);
		gfc.CoverPanel.transform.Find("Background").gameObject.SetActive(true);
		gfc.CoverPanel.transform.Find("Foreground").GetComponent<TweenPosition>().ResetToBeginning();
		curTime = 0;
		startCountTime = false;
		// BattleMaster's finished flag is cleared on every reset, so the cover counts as pending
		// until func_finished_cover_panel_control runs again.
		gfc.finished_cover_panel_control = false;
	}

	private void TimeCounter() {
		curTime += Time.deltaTime;
	}
}
