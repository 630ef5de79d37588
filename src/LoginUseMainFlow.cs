/*
 * Drives the login scene. Awake swaps in a fresh DataMaster object. Start checks for Master,
 * loading the splash scene if it is missing, then fetches helper components and sets localized
 * text and device layout. Each Update, process moves between pages, waitResponse acts on
 * confirm-dialog clicks recorded in phm, and panelToggle and FadePanelToggle show the panels for
 * phm.pageState. When the update page reports the DLC finished, FinishedLoginPage picks the next
 * scene and leaves.
 */
using UnityEngine;
using System;

public class LoginUseMainFlow : MonoBehaviour
{

	/// <summary>
	/// The int value of each member is the page number compared with phm.pageState, and the
	/// constants below alias them, so reordering members changes page ids.
	/// </summary>
	public enum pageState{
		empty,
		login,
		update,
		reg,
		transfer,
		transferSelect,
		accept
	}

	public const int INTRO_PAGE = (int)pageState.login;
	public const int UPDATING_PAGE = (int)pageState.update;
	public const int REG_PAGE = (int)pageState.reg;
	public const int INHERITANCE_PAGE = (int)pageState.transfer;
	public const int INHERITANCE_SELECTION_PAGE = (int)pageState.transferSelect;
	public const int CONFIRM_PAGE = (int)pageState.accept;

	public PageHandleMaster phm;

	public GameObject DataMasterGameObject;

	public GameObject BgPanel;
	public GameObject LogoPanel;
	public GameObject LoginPanel;
	public GameObject UpdatePanel;
	public GameObject InputPanel;
	public GameObject InheritanceSelectPanel;
	public GameObject InheritancePanel;
	public GameObject AcceptPanel;

	/// <summary>
	/// Set true only when Master exists. It gates panel setup in Start and every step of process.
	/// </summary>
	public bool checkDataMasterPass;
	public bool accountCheckPassed;
	/// <summary>
	/// Guards FinishedLoginPage so the update page triggers it once.
	/// </summary>
	public bool startPrepareToNextPage;

	public LoginIEnumAction ienum_action;
	public LoginRequestInterface req_interface;
	public LoginUseCheckDLC check_dlc;

	/// <summary>
	/// Only the value "0" sends FinishedLoginPage to the tutorial battle. Start sets "-1".
	/// </summary>
	public string Handle_FirstDraw;

	/// <summary>
	/// Awake runs before Start, so the new DataMaster exists before checkingMaster and the helper
	/// scripts are used.
	/// </summary>
	private void Awake(){
		checkingDataMaster ();
	}

	private void checkingDataMaster(){
		if(GameObject.Find("DataMaster")!=null){
			Debug.Log ("DataMaster destoryed");
			Destroy(GameObject.Find("DataMaster"));
		}

		GameObject dataMaster = Instantiate(DataMasterGameObject) as GameObject;
		// Instantiate names the copy with a "(Clone)" suffix, so the prefab name is restored for
		// later GameObject.Find("DataMaster") calls.
		dataMaster.name = DataMasterGameObject.name;
	}

	private void checkingMaster(){
		if(GameObject.Find ("Master") == null){
			// Without Master the splash scene loads and checkDataMasterPass stays false, so Start
			// skips setup and process does nothing.
			Application.LoadLevel((int)SceneFlowManager.stageNum.s_splashScreen);
		}else{
			checkDataMasterPass = true;
			SoundSetting.setupBGM("bgm_login", false, 0.8f);
			Master.sfm.getStageExtraDetail();
		}
	}

	#region Main Flow
	/// <summary>
	/// Start the MainFlow.
	/// </summary>
	void Start ()
	{
		checkDataMasterPass = false;
		startPrepareToNextPage = false;
		accountCheckPassed = false;
		Handle_FirstDraw = "-1";
		checkingMaster ();

		if (checkDataMasterPass) {
			alocatePanelAndScript();
		}
	}

	private void alocatePanelAndScript(){

		// All three helpers must sit on the one GameFlowControl object; the lookups are not
		// null-checked.
		this.ienum_action = GameObject.Find ("GameFlowControl").GetComponent<LoginIEnumAction> ();
		this.req_interface = GameObject.Find ("GameFlowControl").GetComponent<LoginRequestInterface> () ;
		this.check_dlc = GameObject.Find ("GameFlowControl").GetComponent<LoginUseCheckDLC> ();

		this.applyLang ();
		this.differentDevicePanelHandle ();
		this.phm.launchFadeCoverPanel ();
		// Starts with only the background shown, matching the empty page state.
		this.panelOnOff (true, false, false, false, false, false, false, false);
		
	}

	private void differentDevicePanelHandle() {
		// Special Case For XiaoMi
		if (Master.IS_XIAOMI_VERSION) {
			// XiaoMi builds use a 720x1280 front texture and hide the inheritance button. Others
			// use 702x1248 and show it.
			changePanelDisplayPos(720, 1280, -453.1f, false);
		} else {
			changePanelDisplayPos(702, 1248, -413.53f, true);
		}
	}

	private void changePanelDisplayPos(int frontTextureWidth, int frontTextureHeight, float loginBtnPosY, bool transferBtnOn) {
		BgPanel.transform.Find("TextureFront").GetComponent<UITexture>().width = frontTextureWidth;
		BgPanel.transform.Find("TextureFront").GetComponent<UITexture>().height = frontTextureHeight;
		LoginPanel.transform.Find("LoginButton").localPosition = new Vector3(0, loginBtnPosY, 0);
		LoginPanel.transform.Find("InheritanceButton").gameObject.SetActive(transferBtnOn);
	}

	private void applyLang(){
		// LoginPanel
		LoginPanel.transform.Find("InheritanceButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_inheritance_title_text");
		// UpdatePanel
		UpdatePanel.transform.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_update_updateing_label");
		// RegPanel
		InputPanel.transform.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_reg_ladel");
		// TransferPanel
		InheritancePanel.transform.Find("FadeUsePanel/Remark/RemarkLabel").GetComponent<UILabel>().text
			= "※"+LanguageSetting.getString("login_inheritance_select_labeldesc");
		InheritancePanel.transform.Find("FadeUsePanel/SubmitButton/Label").GetComponent<UILabel>().text
			= LanguageSetting.getString("login_inheritance_submit_btn_text");
		InheritancePanel.transform.Find("FadeUsePanel/CancelButton/Label").GetComponent<UILabel>().text
			= LanguageSetting.getString("login_inheritance_back_btn_text");
		InheritancePanel.transform.Find("FadeUsePanel/TitleLabel").GetComponent<UILabel>().text
			= LanguageSetting.getString("login_inheritance_title_text");
		// TransferSelectPanel
		InheritanceSelectPanel.transform.Find("LabelDesc").GetComponent<UILabel>().text = LanguageSetting.getString("login_inheritance_select_labeldesc");
		InheritanceSelectPanel.transform.Find("Selection1/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_inheritance_select_selection1");
		InheritanceSelectPanel.transform.Find("Selection2/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_inheritance_select_selection2");
		// AcceptPanel
		AcceptPanel.transform.Find("Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_accept_title");
		AcceptPanel.transform.Find("AcceptButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_accept_agree");
		AcceptPanel.transform.Find("DeclineButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("login_accept_disagree");
	}
	
	/// <summary>
	/// Update the game state
	/// </summary>
	void Update ()
	{
		
		// process runs first, so a page change it makes is shown by panelToggle in the same frame.
		this.process ();
		this.waitResponse ();
		this.panelToggle ();
		this.FadePanelToggle (); //only login page use Fade Panel
		
	}

	private void waitResponse(){
		// Both click flags and the wait flag are cleared before dispatch, so each click is handled
		// once.
		if(phm.startToWaitResponse){
			if(phm.confirmNoClicked){
				phm.confirmNoClicked = false;
				phm.confirmYesClicked = false;
				phm.startToWaitResponse = false;
				switch (phm.whichConfirmActionIsWaiting) {
				case "login_asking_request_wifi":
					// Declining the wifi prompt returns to the login page and resets DLC_VERSION.
					// Declining any other prompt just clears the key and hides the dialog.
					phm.RequestBackToLoginPage();
					Master.DLC_VERSION = "0000";
					break;
				default:
					phm.setWhichConfirmActionIsWaiting(string.Empty);
					phm.showPanel(false, false, false, false, string.Empty);
					break;
				}
			}else if(phm.confirmYesClicked){
				phm.confirmNoClicked = false;
				phm.confirmYesClicked = false;
				phm.startToWaitResponse = false;
				switch (phm.whichConfirmActionIsWaiting) {
				case "login_asking_request_wifi":
					phm.showPanel(false, false, false, false, string.Empty);
					check_dlc.startDLC();
					break;
				case "asking_confirm_inheritance":
					phm.showPanel(false, false, false, false, string.Empty);
					this.TransferAcProcess();
					break;
				}
				// The waiting key is cleared after any Yes, including keys with no matching case.
				phm.setWhichConfirmActionIsWaiting(string.Empty);
			}
		}
	}

	private void process(){
		if(checkDataMasterPass && phm.getBeginMaskFadeOutFinished()){
			// The empty page leads back to the intro only until FinishedLoginPage has set
			// accountCheckPassed.
			if(phm.checkIsTargetPage ((int)pageState.empty) && !this.accountCheckPassed){
				phm.gotoPage(INTRO_PAGE, true);
			}
			if(phm.checkIsTargetPage (UPDATING_PAGE) && check_dlc.getUpdateFinish() && !this.startPrepareToNextPage){
				this.startPrepareToNextPage = true;
				FinishedLoginPage();
			}
		}
	}

	/// <summary>
	/// Arguments follow the order of the eight panel fields.
	/// </summary>
	private void panelOnOff(bool setBgPanel, bool setLogoPanel, bool setLoginPanel, bool setUpdatePanel, bool setInputPanel, bool setInheritanceSelectPanel, bool setInheritancePanel, bool setAcceptPanel){
		phm.checkPanelOnOff (this.BgPanel, setBgPanel, null, null) ;
		phm.checkPanelOnOff (this.LogoPanel, setLogoPanel, null, null) ;
		phm.checkPanelOnOff (this.LoginPanel, setLoginPanel, null, null) ;
		phm.checkPanelOnOff (this.UpdatePanel, setUpdatePanel, null, null) ;
		phm.checkPanelOnOff (this.InputPanel, setInputPanel, null, null) ;
		phm.checkPanelOnOff (this.InheritanceSelectPanel, setInheritanceSelectPanel, null, null) ;
		phm.checkPanelOnOff (this.InheritancePanel, setInheritancePanel, null, null) ;
		phm.checkPanelOnOff (this.AcceptPanel, setAcceptPanel, null, null) ;
	}

	private void panelToggle(){
		// A page number outside the enum leaves the panels as they were.
		switch(phm.pageState){
		case (int)LoginUseMainFlow.pageState.empty:
			panelOnOff (true, false, false, false, false, false, false, false);
			break;
		case (int)LoginUseMainFlow.pageState.login:
			panelOnOff (true, true, true, false, false, false, false, false);
			break;
		case (int)LoginUseMainFlow.pageState.update:
			panelOnOff (true, false, false, true, false, false, false, false);
			break;
		case (int)LoginUseMainFlow.pageState.reg:
			panelOnOff (true, false, false, false, true, false, false, false);
			break;
		case (int)LoginUseMainFlow.pageState.transfer:
			panelOnOff (true, false, false, false, false, false, true, false);
			break;
		case (int)LoginUseMainFlow.pageState.transferSelect:
			panelOnOff (true, false, false, false, false, true, false, false);
			break;
		case (int)LoginUseMainFlow.pageState.accept:
			panelOnOff (true, false, false, false, false, false, false, true);
			break;
		}
	}

	private void FadePanelToggle(){
		// The accept, reg and transfer pages are the only ones that fade the background in.
		if(phm.checkIsTargetPage (CONFIRM_PAGE) || phm.checkIsTargetPage (REG_PAGE) || phm.checkIsTargetPage(INHERITANCE_PAGE)){  // Accept/reg/transfer page
			phm.fadePanel(phm.FadeBgPanel,"in");
		}else{
			phm.fadePanel(phm.FadeBgPanel,"out");
		}
	}

	public void FinishedLoginPage(){
		this.accountCheckPassed = true;

		// Going to the empty page with accountCheckPassed already true keeps process from
		// reopening the intro.
		this.phm.gotoPage ((int)pageState.empty, false);
		LoadExternalDataUtility.getExpCharList ();
		LoadExternalDataUtility.getVipList ();

		if(Handle_FirstDraw.Equals("0")){
			// Tutorial request: "tutor1;2;", then "1" if sound volume is above 0 else "0", then
			// the BGM flag through BoolToString, then four zeros.
			Master.sfm.setRequestLevel((int)SceneFlowManager.stageNum.s_battlePage, "tutor1;2;"+(NGUITools.soundVolume > 0? "1" : "0")+";"+StringUtility.BoolToString(SoundSetting.getBGMEnable())+";0;0;0;0");
		}else{
			Master.sfm.setRequestLevel((int)SceneFlowManager.stageNum.s_mainPage, string.Empty);
		}

		this.phm.GoToNextScene ();
	}

	public void Login(){
		StartCoroutine (this.ienum_action.WaitToCheckLoginInfo ());
	}

	public void StartDLC(){
		// The page is set to the update page before the coroutine starts; process later sees
		// getUpdateFinish there and finishes.
		this.phm.gotoPage (UPDATING_PAGE, true);
		StartCoroutine(this.check_dlc.mainFlow());
	}
	#endregion

	#region For Other Script To Call
	/// <summary>
	/// Handles the login. For login btn to call
	/// </summary>
	#region Login Authentication
	public void HandleLogin(){
		//xiaomi sdk add
		if(Master.IS_CN_VERSION){
			// In CN builds with an SDK_Xiaomi object whose UUID is empty, XiaoMi_Login runs
			// instead of AfterLogin. Every other case goes to AfterLogin directly.
			if(GameObject.Find("SDK_Xiaomi") != null){
				if(GameObject.Find("SDK_Xiaomi").GetComponent<CN_Sdk_Xiaomi>().UUID.Equals(string.Empty)){
					GameObject.Find("SDK_Xiaomi").GetComponent<CN_Sdk_Xiaomi>().XiaoMi_Login();
				}else{
					this.AfterLogin();
				}
			}else{
				this.AfterLogin();
			}
		}else{
			this.AfterLogin();
		}
	}
	
	public void AfterLogin(){
				
		LoadExternalDataUtility.getID ();

		// With no stored ID or KEY the accept page is shown instead of logging in.
		if (DataMaster.ID == null || DataMaster.KEY == null) {
			this.phm.gotoPage (CONFIRM_PAGE, true);
		} else {
			Login ();
		}
	}

	/// <summary>
	/// Unlike AfterLogin, this logs in without checking ID or KEY.
	/// </summary>
	public void AfterLoginFor_Xiaomi(){
		LoadExternalDataUtility.getID ();

		this.Login();
	}
	#endregion

	#region Transfer
	/// <summary>
	/// Transfers the accept process. For transfer btn to call 
	/// 開始驗証轉生帳號
	/// </summary>
	private void TransferAcProcess(){
		// ID and password are read from the input labels' text and trimmed before the transfer
		// coroutine gets them.
		string temp_id = this.InheritancePanel.transform.Find ("FadeUsePanel/TransferCode/ID/Input/Label").GetComponent<UILabel> ().text;
		string temp_pw = this.InheritancePanel.transform.Find ("FadeUsePanel/TransferCode/PW/Input/Label").GetComponent<UILabel> ().text;
		
		this.phm.showPanel (false, false, true, false, string.Empty);
		
		StartCoroutine (this.ienum_action.WaitToGetTransfer (temp_id.Trim(), temp_pw.Trim()));
	}
	#endregion
	#endregion
}
