/*
 * Handles button clicks on the login screens. Every handler acts only when gfc.phm reports no
 * situation pending and the current page is the one that button belongs to, so a click from
 * another page or during a dialog does nothing. A handler either moves between pages, shows a
 * panel through showPanel, or hands the work to gfc: logging in, confirming an inheritance, or
 * running the registration coroutine.
 */
using UnityEngine;
using System;

public class LoginUseButtonAction : MonoBehaviour {
	/// <summary>
	/// Set in Start by looking up the object by name; every handler dereferences it.
	/// </summary>
	public LoginUseMainFlow gfc;

	// Use this for initialization
	void Start () {
		gfc = GameObject.Find ("GameFlowControl").GetComponent<LoginUseMainFlow> ();
	}
	
	public void LoginButtonOnClick () {
		if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage(LoginUseMainFlow.INTRO_PAGE))
			gfc.HandleLogin ();
	}
	
	public void InheritanceButtonOnClick () {
		if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage(LoginUseMainFlow.INTRO_PAGE))
			gfc.phm.gotoPage (LoginUseMainFlow.INHERITANCE_PAGE, true);
	}
	
	public void AcceptButtonOnClick () {
		if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage(LoginUseMainFlow.CONFIRM_PAGE)) {
			gfc.phm.gotoPage (LoginUseMainFlow.REG_PAGE, true);
			// Resets the terms scroll view on both accept and decline, so it starts from its reset
			// position when shown again.
			gfc.AcceptPanel.transform.Find ("Scroll View").GetComponent<UIScrollView> ().ResetPosition ();
		}
	}
	
	public void DeclineButtonOnClick () {
		if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage(LoginUseMainFlow.CONFIRM_PAGE)) {
			gfc.phm.gotoPage (LoginUseMainFlow.INTRO_PAGE, true);
			gfc.AcceptPanel.transform.Find ("Scroll View").GetComponent<UIScrollView> ().ResetPosition ();
		}
	}
	
	public void Selection1OnClick () {
		if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage(LoginUseMainFlow.INHERITANCE_SELECTION_PAGE))
			gfc.phm.showPanel (false, false, true, false, string.Empty);
	}
	
	public void Selection2OnClick () {
		if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage(LoginUseMainFlow.INHERITANCE_SELECTION_PAGE))
			gfc.phm.gotoPage (LoginUseMainFlow.INHERITANCE_PAGE, true);
	}
	
	public void InheritanceSelectBackButtonOnClick () {
		if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage(LoginUseMainFlow.INHERITANCE_SELECTION_PAGE))
			gfc.phm.gotoPage (LoginUseMainFlow.INTRO_PAGE, true);
	}
	
	public void InheritanceBackButtonOnClick () {
		if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage(LoginUseMainFlow.INHERITANCE_PAGE))
			gfc.phm.gotoPage (gfc.phm.prePageState, true);
	}
	
	public void InheritanceSubmitButtonOnClick () {
		if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage(LoginUseMainFlow.INHERITANCE_PAGE)) {
			string id = gfc.InheritancePanel.transform.Find ("FadeUsePanel/TransferCode/ID/Input/Label").GetComponent<UILabel> ().text;
			string pw = gfc.InheritancePanel.transform.Find ("FadeUsePanel/TransferCode/PW/Input/Label").GetComponent<UILabel> ().text;
			
			// The empty check comes first, so a blank field gets the "input null" message rather
			// than the length message; after trimming, the ID must have 9 characters and the
			// password 5.
			if (id.Trim ().Equals (string.Empty) || pw.Trim ().Equals (string.Empty))
				gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString("login_input_null"));
			else if (id.Trim ().Length != 9 || pw.Trim ().Length != 5)
				gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString("login_inheritance_input_incorrect_text"));
			else {
				// Records which confirmation is pending so that the answer to the confirm panel
				// can be routed; no transfer request is sent here.
				gfc.phm.setWhichConfirmActionIsWaiting("asking_confirm_inheritance");
				gfc.phm.showPanel (false, false, false, true, LanguageSetting.getString("login_inheritance_ask_confirm_text"));
			}
		}
	}
	
	public void RegSubmitButtonOnClick () {
		if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage(LoginUseMainFlow.REG_PAGE)) {
			if (gfc.InputPanel.transform.Find ("Input/Label").GetComponent<UILabel> ().text.Trim ().Equals (string.Empty))
				gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString("login_input_null"));
			else {
				// Shows the same panel state as Selection1OnClick, then starts WaitToGetReg with
				// the trimmed name, which is read from the label a second time.
				gfc.phm.showPanel (false, false, true, false, string.Empty);
				// The coroutine runs on this component rather than on gfc.
				StartCoroutine (gfc.ienum_action.WaitToGetReg (gfc.InputPanel.transform.Find ("Input/Label").GetComponent<UILabel> ().text.Trim()));
			}
		}
	}
	
	public void RegBackButtonOnClick () {
		if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage(LoginUseMainFlow.REG_PAGE))
			gfc.phm.gotoPage (LoginUseMainFlow.INTRO_PAGE, true);
	}
	
}
