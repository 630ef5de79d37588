/*
 * Shows the rename dialog on the main page, sets its localized labels, replays its opening tweens
 * and passes the typed name to WaitToChangeName on the shared flow controller. Clicks do nothing
 * until unlock_click sets canControl, and both closing paths clear it, fade the middle panel out,
 * hide the dialog and lift the block panel. Start must run before init, because init uses gfc and
 * the saved panel position.
 */
using UnityEngine;

public class MainPageUseChangeNameShow : MonoBehaviour
{
	private MainPageUseMainFlow gfc;
	public GameObject targetPanel;

	public bool canControl;
	private Vector3 panelOriginalPos;

	private void Start ()
	{
		gfc = GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.ChangeNamePanel;
		// Saved once, so each init puts the panel back at this position even after it was moved.
		panelOriginalPos = this.targetPanel.transform.localPosition;
	}
	
	public void init() {
		// Locked on every open; finish and ApplyChangeName ignore clicks until unlock_click is
		// called.
		canControl = false;
		this.targetPanel.transform.localPosition = panelOriginalPos;
		resetAnim();
		this.targetPanel.SetActive(true);
		gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "in");
		gfc.setBlockPanel(true);
		custom();
	}

	private void custom() {
		this.targetPanel.transform.Find("FadeUsePanel/DescLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_system_change_name_title_text");
		this.targetPanel.transform.Find("FadeUsePanel/CancelButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_system_change_name_cancel_btn_text");
		this.targetPanel.transform.Find("FadeUsePanel/OkButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_system_change_name_ok_btn_text");
	}

	private void resetAnim() {
		this.targetPanel.GetComponent<TweenScale>().ResetToBeginning();
		this.targetPanel.GetComponent<TweenScale>().PlayForward();
		this.targetPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		this.targetPanel.GetComponent<TweenAlpha>().PlayForward();
		this.targetPanel.transform.Find ("FadeUsePanel").GetComponent<TweenAlpha>().ResetToBeginning ();
		this.targetPanel.transform.Find ("FadeUsePanel").GetComponent<TweenAlpha>().PlayForward ();
	}

	public void unlock_click() {
		this.canControl = true;
	}
	
	public void finish() {
		if(this.canControl && gfc.phm.checkNoSituation()) {
			this.canControl = false;
			gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "out");
			this.targetPanel.SetActive(false);
			gfc.setBlockPanel(false);
		}
	}

	public void ApplyChangeName() {
		if(this.canControl && gfc.phm.checkNoSituation()) {
			this.canControl = false;
			gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "out");
			gfc.phm.showPanel(false , false , true , false , string.Empty);
			this.targetPanel.SetActive(false);
			gfc.setBlockPanel(false);
			// The panel is already hidden, but the Input text is still read from it here and
			// passed to the coroutine.
			StartCoroutine(gfc.ienum_action.WaitToChangeName(this.targetPanel.transform.Find("FadeUsePanel/Input").GetComponent<UIInput>().value));
		}
	}
}
