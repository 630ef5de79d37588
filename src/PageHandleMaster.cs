/*
 * Runs a scene's dialog panels (error, alert, load, confirm), its full-screen cover fade, a pair
 * of page-state numbers and the filling of scroll lists. Callers only set the show flags through
 * showPanel or the click handlers; Update then calls dialogBoxToggle each frame, which brings
 * panel activity in line with the flags and fades the alert backdrop when the flags change.
 * GoToNextScene only raises a flag, and Update then drives the load panel and the cover fade until
 * the fade's end callback lets Master.sfm change scene. RecordGenerator clones a seed row into a
 * grid, lays the rows out and can ease them in.
 */
using UnityEngine;
using System.Collections;

public class PageHandleMaster : MonoBehaviour {

	public GameObject FadeCoverPanel;
	public GameObject FadeAlertPanel;
	public GameObject FadeMiddlePanel;
	public GameObject FadeBgPanel;
	public GameObject LoadPanel;
	public GameObject ErrorPanel;
	public GameObject AlertPanel;
	public GameObject ConfirmPanel;
	
	public bool showErrorPanel;
	public bool showAlertPanel;
	public bool showLoadPanel;
	public bool showConfirmPanel;
	
	public bool confirmYesClicked;
	public bool confirmNoClicked;
	public bool startToWaitResponse;
	
	public int pageState;
	public int prePageState;

	public bool beginMaskFadeOutFinished;
	public bool endMaskFadeInFinished;
	public bool waitingFadeToNextScene; 
	public string whichConfirmActionIsWaiting; //for confirmBox
	public string whichAlertActionIsWaiting; //for alertBox
	public System.Action func;
	
	string prevHandleAlertPanelFadeEffectDir;
    bool loadBgExternally;
	

	
	
	/// <summary>
	/// initValue clears the flags before every panel is activated, so the first Update hides all
	/// four dialog panels again and fades the backdrop out.
	/// </summary>
	void Start () {
		FPSSetting.initFPS (60);
		SoundSetting.getSoundSetting();
		
		initValue();
		alocateBasicPanelAndActive ();
		applyEventTriggerToBtn ();
		
		setupFadeEffect ();
	}
	
	/// <summary>
	/// SetOnFinished replaces the tween's finish callbacks, so the first finish of the cover tween
	/// raises the begin flag, and that handler then rebinds the callback to the end flag.
	/// </summary>
	private void setupFadeEffect(){
		FadeCoverPanel.transform.Find ("Texture").GetComponent <TweenAlpha>().SetOnFinished (this.SetBeginMaskFadeOutFinished);
	}
	
	/// <summary>
	/// Enabling the tween starts it in its current direction; its first finish calls
	/// SetBeginMaskFadeOutFinished.
	/// </summary>
	public void launchFadeCoverPanel(){
		
		FadeCoverPanel.transform.Find ("Texture").GetComponent <TweenAlpha>().enabled=true;
		
	}
	
	/// <summary>
	/// An empty prevHandleAlertPanelFadeEffectDir matches neither direction, so the first
	/// HandleAlertPanelFade always starts a fade.
	/// </summary>
	private void initValue(){
		func = null;

		pageState = 0;
		prePageState = pageState;
		startToWaitResponse = false;
		
		beginMaskFadeOutFinished = false;
		waitingFadeToNextScene = false;
		
		showPanel (false, false, false, false);

		setWhichConfirmActionIsWaiting ();
		
		prevHandleAlertPanelFadeEffectDir = string.Empty;
		
        
	}
	
	private void applyEventTriggerToBtn(){
		AlertPanel.transform.Find("Button").GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(this.OnClickAlert));
		ErrorPanel.transform.Find("Button").GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(this.OnClickError));
		
		ConfirmPanel.transform.Find("ConfirmButton").GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(this.OnClickConfirmYes));
		ConfirmPanel.transform.Find("CancelButton").GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(this.OnClickConfirmNo));
	}
	
	/// <summary>
	/// Every panel starts active so that the first dialogBoxToggle can hide whichever ones have
	/// their flag cleared.
	/// </summary>
	private void alocateBasicPanelAndActive(){
		
		FadeCoverPanel.SetActive (true);
		FadeMiddlePanel.SetActive (true);
		FadeBgPanel.SetActive (true);
		FadeAlertPanel.SetActive (true);
		ErrorPanel.SetActive (true);
		AlertPanel.SetActive (true);
		LoadPanel.SetActive (true);
		ConfirmPanel.SetActive (true);


	}

	/// <summary>
	/// Only sets flags and text; panels actually appear on the next Update. Only one box gets the
	/// message, with confirm first, then alert, then error; the load panel gets none. An empty
	/// message is replaced by ErrorControlManager.getErrorText(). For example, showPanel(true,
	/// true, false, false, "x") raises both flags but writes "x" only to the alert box.
	/// </summary>
	public void showPanel (bool error, bool alert, bool load, bool confirm, string alertMsg="") {
        
		if(alertMsg.Equals(string.Empty))
            alertMsg = ErrorControlManager.getErrorText();
		
		showErrorPanel = error;
		showAlertPanel = alert;
		showLoadPanel = load;
		showConfirmPanel = confirm;
		
		if(showConfirmPanel == true){
			setTextToConfirmBox(alertMsg);
			startToWaitResponse = true;
		}
		else if(showAlertPanel == true){
			setTextToAlertBox(alertMsg);
		}
		else if(showErrorPanel == true){
			setTextToErrorBox(alertMsg);
		}
		
	}
	
	/// <summary>
	/// Opening happens only when the panel is inactive. The background loads only if a Background
	/// child exists, bg_name is given and no texture is set yet, so a later reopen keeps the
	/// earlier texture. Closing a panel that has an Animator works only while layer 0's current
	/// state is tagged AnimIdle. At any other moment the call does nothing, and the caller has to
	/// call again later.
	/// </summary>
	public void checkPanelOnOff(GameObject targetPanel, bool on, System.Func<IEnumerator> delFunc = null, string bg_name=null){
		if(on == true){
			if(targetPanel.activeSelf == false){
                if (targetPanel.transform.Find("Background") != null && bg_name != null && targetPanel.transform.Find("Background").GetComponent<UITexture>().mainTexture == null)
                {
                    LoadPanelBackground(bg_name, targetPanel.transform.Find("Background").GetComponent<UITexture>());
                }

				targetPanel.SetActive(true);
			}
		}
		else{
			
			if(targetPanel.activeSelf == true){
				if(targetPanel.GetComponent<Animator>() != null){
					if(targetPanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("AnimIdle")){
						StartCoroutine(releasePanelAndUnactive(targetPanel, delFunc));
					}
				}
				else{
					StartCoroutine(releasePanelAndUnactive(targetPanel, delFunc));
				}
			}
		}
	}

    /// <summary>
    /// With loadBgExternally false, its default value, the texture loads at once from Resources
    /// under Image/Background. Otherwise a coroutine loads it through LoadWWWUtility under
    /// background/.
    /// </summary>
    private void LoadPanelBackground(string bg_path, UITexture target)
    {
        if (!loadBgExternally)
        {
            target.mainTexture = Resources.Load("Image/Background/" + bg_path) as Texture2D;
        }
        else
        {
            StartCoroutine(LoadPanelBackgroundProccessExternally(bg_path, target));
        }
    }

    public IEnumerator LoadPanelBackgroundProccessExternally(string bg_name, UITexture target)
    {

        yield return StartCoroutine(LoadWWWUtility.loadImg("background/" + bg_name, target));
    }

    /// <summary>
    /// The panel stays active until the delFunc coroutine, if any, has finished.
    /// </summary>
    IEnumerator releasePanelAndUnactive(GameObject targetPanel, System.Func<IEnumerator> delFunc){
		
		if (delFunc != null) {
			yield return StartCoroutine(delFunc());
		}
		
		targetPanel.SetActive(false);
	}
	
	/// <summary>
	/// True only when all four dialog flags are false.
	/// </summary>
	public bool checkNoSituation(){
		if(showErrorPanel == false && showLoadPanel == false && showConfirmPanel == false && showAlertPanel == false){
			return true;
		}
		return false;
	}
	
	public bool checkIsTargetPage(int page){
		if(pageState == page){
			return true;
		}
		return false;
	}
	
	public bool checkIsTargetPrevPage(int prevpage){
		if(prePageState == prevpage){
			return true;
		}
		return false;
	}
		
	/// <summary>
	/// For example, with pageState 2, gotoPage(5, true) gives prePageState 2 and pageState 5, while
	/// gotoPage(5, false) leaves prePageState as it was.
	/// </summary>
	public void gotoPage(int page, bool isNeedRecordPrevPage){
		if(isNeedRecordPrevPage == true){
			prePageState = pageState;
		}
		pageState = page;
	}
	
	/// <summary>
	/// Each panel is switched only when its active state differs from its flag.
	/// </summary>
	public void dialogBoxToggle(){
		
		//error panel
		if(showErrorPanel == false){
			if(ErrorPanel.activeSelf == true){
				ErrorPanel.SetActive(false);
			}
		}
		else{
			if(ErrorPanel.activeSelf == false){
				ErrorPanel.SetActive(true);
			}
		}
		
		//alert panel
		if(showAlertPanel == false){
			if(AlertPanel.activeSelf == true){
				AlertPanel.SetActive(false);
			}
		}
		else{
			if(AlertPanel.activeSelf == false){
				AlertPanel.SetActive(true);
			}
		}
		
		//load panel
		if(showLoadPanel == false){
			if(LoadPanel.activeSelf == true){
				LoadPanel.SetActive(false);
			}
		}
		else{
			if(LoadPanel.activeSelf == false){
				LoadPanel.SetActive(true);
			}
		}
		
		//confirm panel
		if(showConfirmPanel == false){
			if(ConfirmPanel.activeSelf == true){
				ConfirmPanel.SetActive(false);
			}
		}
		else{
			if(ConfirmPanel.activeSelf == false){
				ConfirmPanel.SetActive(true);
			}
		}
		
		HandleAlertPanelFade();
	}
	
	/// <summary>
	/// Remembers the last direction so that the backdrop tween starts only when the state changes.
	/// The fade goes "in" while any dialog, including the load panel, is showing.
	/// </summary>
	private void HandleAlertPanelFade(){
		
		if(showErrorPanel == true || showAlertPanel == true || showLoadPanel == true || showConfirmPanel == true){
			if(prevHandleAlertPanelFadeEffectDir.Equals("in") == false){
				fadePanel(FadeAlertPanel, "in");
				prevHandleAlertPanelFadeEffectDir = "in";
			}
		}
		else{
			if(prevHandleAlertPanelFadeEffectDir.Equals("out") == false){
				fadePanel(FadeAlertPanel, "out");
				prevHandleAlertPanelFadeEffectDir = "out";
			}
		}
		
	}
	
	/// <summary>
	/// "out" plays the tween forward and "in" plays it in reverse; any other string does nothing.
	/// </summary>
	public void fadePanel(GameObject target, string effect){
		
		if(effect.Equals("out")){
			target.transform.Find ("Texture").GetComponent <TweenAlpha>().PlayForward ();
		}
		
		else if(effect.Equals("in")){
			target.transform.Find ("Texture").GetComponent <TweenAlpha>().PlayReverse ();
		}
		
	}
	
	/// <summary>
	/// Cover fade sequence: launchFadeCoverPanel plays the tween and its finish lands here;
	/// GoToNextSceneProcess plays it in reverse, and that finish sets endMaskFadeInFinished.
	/// </summary>
	public void SetBeginMaskFadeOutFinished(){
		
		beginMaskFadeOutFinished = true;
		
		FadeCoverPanel.transform.Find ("Texture").GetComponent <TweenAlpha>().SetOnFinished (
			
			this.SetEndMaskFadeInFinished
		);
		
	}
	
	public void SetEndMaskFadeInFinished(){
		endMaskFadeInFinished = true;
	}
	
	public bool getBeginMaskFadeOutFinished(){
		return beginMaskFadeOutFinished;
	}
	
	public bool getEndMaskFadeInFinished(){
		return endMaskFadeInFinished;
	}
	
	/// <summary>
	/// The work happens in Update, through GoToNextSceneProcess, on every frame while the flag is
	/// set.
	/// </summary>
	public void GoToNextScene(){
		waitingFadeToNextScene = true;

	}
	
	void Update () {
		dialogBoxToggle();
		if(waitingFadeToNextScene){
			GoToNextSceneProcess();
		}
		
	}
	
	/// <summary>
	/// Runs once per frame. showPanel shows the load panel and clears the other dialog flags, and
	/// the cover tween is told to play in reverse. Only after the end callback has fired does the
	/// scene manager change scene.
	/// </summary>
	public void GoToNextSceneProcess(){
		
		showPanel(false, false, true, false);
		
		
		fadePanel(FadeCoverPanel, "in");
		
		if(getEndMaskFadeInFinished()){
			
            Master.sfm.gotoNextScene();
			
		}
	}
	
	/// <summary>
	/// All three setters write to a label at the path Button/Label under their panel.
	/// </summary>
	public void setTextToAlertBox(string text){
		AlertPanel.transform.Find("Button/Label").GetComponent<UILabel>().text = text;
	}

	
	public void setTextToErrorBox(string text){
		ErrorPanel.transform.Find("Button/Label").GetComponent<UILabel>().text = text;
	}
	
	public void setTextToConfirmBox(string text){
		ConfirmPanel.transform.Find("Button/Label").GetComponent<UILabel>().text = text;
	}

	/// <summary>
	/// The callback runs only while an action name is registered. Afterwards the name goes back to
	/// "", but func is kept until it is replaced. For example, after
	/// setWhichAlertActionIsWaiting("x") and setAlertWaitingFunction(f), one click runs f; the next
	/// click without a new name does not.
	/// </summary>
	public void OnClickAlert(){
		showAlertPanel = false;
		if(!whichAlertActionIsWaiting.Equals(string.Empty)){
			if (func != null)
				func();
			setWhichAlertActionIsWaiting ();
		}
	}
	
	/// <summary>
	/// Dismissing any error sends the player back to the login page.
	/// </summary>
	public void OnClickError(){
		
		showErrorPanel = false;
		
		RequestBackToLoginPage ();
		
	}
	
	/// <summary>
	/// Only records the click; nothing here resets confirmYesClicked or confirmNoClicked, so the
	/// code that polls them has to clear them.
	/// </summary>
	public void OnClickConfirmYes(){
		confirmYesClicked = true;
	}
	
	public void OnClickConfirmNo(){
		confirmNoClicked = true;
	}
	
	public void setWhichConfirmActionIsWaiting(string action=""){
		whichConfirmActionIsWaiting = action;
	}
    public void setWhichAlertActionIsWaiting(string action = "")
    {
        whichAlertActionIsWaiting = action;
    }

    /// <summary>
    /// A null argument is ignored, so this call cannot clear an existing callback.
    /// </summary>
    public void setAlertWaitingFunction(System.Action _func = null)
    {
        if (_func != null)
            func = _func;
    }
	
	/// <summary>
	/// Steps: hide the scroll view and scroll bar, clone the rows, lay them out, optionally reset
	/// the scroll position and ease the rows in, then hide the seed and show the view again. The
	/// seed is activated when wrap content is off, before it is cloned. The scroll bar reappears
	/// only when quan is above 0.
	/// </summary>
	public IEnumerator RecordGenerator (GameObject seed, GameObject targetPanel, Vector2 scrollViewOriginalPos, int quan,  System.Action<int, GameObject> func, bool fadeInRequired, int fadeAvailableQuan, string fadeFromDir, int seedHeight, bool useWrapContent, bool needReposition=true, int colQuan=1, int seedWidth=200){
		
		GameObject targetScrollView = targetPanel.transform.Find("Scroll View").gameObject;
		GameObject targetGrid = targetScrollView.transform.Find("Grid").gameObject;
		GameObject targetScrollBar = targetPanel.transform.Find("Scroll Bar")!=null?targetPanel.transform.Find("Scroll Bar").gameObject:null;
		
		targetScrollView.GetComponent<UIPanel>().alpha = 0; //hide
		if(targetScrollBar != null) targetScrollBar.GetComponent<UIScrollBar>().alpha = 0; //hide
		if(useWrapContent == false) seed.SetActive(true); //show seed
		
		if(needReposition){
			targetScrollView.GetComponent<UIPanel> ().clipOffset = new Vector2 (0, 0); //clipping value
			targetScrollView.transform.localPosition = scrollViewOriginalPos; //window position
		}
		
		
		//GenRecord
		yield return StartCoroutine(RecordGenerator_GenRecord(quan, targetGrid.gameObject, seed, func));
		
		//SortPos
		yield return StartCoroutine(RecordGenerator_SortPos(useWrapContent, seedHeight, seedWidth, targetGrid.gameObject, quan, colQuan));
		
		if(needReposition){
			targetScrollView.GetComponent<UIScrollView>().ResetPosition(); //position to head
		}
		
		//Fade
		if(fadeInRequired){
			yield return StartCoroutine(RecordGenerator_ApplyFade(useWrapContent, needReposition, seedHeight, targetGrid.transform, fadeFromDir, fadeAvailableQuan));
		}
		
		seed.SetActive(false); //hide seed
		targetScrollView.GetComponent<UIPanel>().alpha = 1; //show
		if(targetScrollBar != null && quan > 0) targetScrollBar.GetComponent<UIScrollBar>().alpha = 1; //show
		
	}
	
	
	/// <summary>
	/// All quan rows are made in one frame, and quan 0 makes none. Each name is the seed name plus
	/// the index formatted by StringUtility.intPadZeroToString, which also gets the digit count of
	/// quan (2 for quan 12). func then fills that row.
	/// </summary>
	IEnumerator RecordGenerator_GenRecord(int quan, GameObject targetGrid, GameObject seed, System.Action<int, GameObject> func){
		int count = 0;
		
		while(count < quan){
			
			GameObject tmp = NGUITools.AddChild(targetGrid, seed);
			tmp.gameObject.name = seed.name + "_" + StringUtility.intPadZeroToString(count, quan.ToString().Length);
			func(count, tmp);
			
			count ++;
		}
		yield return 0;
	}
	
	/// <summary>
	/// Without wrap content, the UIGrid is given the row height and repositions the rows. With wrap
	/// content, every existing layout component is removed so that a fresh UIBetterGrid covering
	/// indices 1 to quan controls placement.
	/// </summary>
	IEnumerator RecordGenerator_SortPos(bool useWrapContent, int seedHeight, int seedWidth, GameObject targetGrid, int quan, int colQuan){
		if(useWrapContent == false){
			
			targetGrid.GetComponent<UIGrid>().cellHeight = seedHeight;
			targetGrid.GetComponent<UIGrid>().Reposition();
			
		}
		else{
			
			if(targetGrid.GetComponent<UIBetterCenterOnChild>() != null) Destroy(targetGrid.GetComponent<UIBetterCenterOnChild>());
			
			if(targetGrid.GetComponent<UIGrid>() != null) Destroy(targetGrid.GetComponent<UIGrid>());
			if(targetGrid.GetComponent<UIBetterGrid>()!= null) Destroy(targetGrid.GetComponent<UIBetterGrid>());
			if(targetGrid.GetComponent<UIScrollBounds>() != null) Destroy(targetGrid.GetComponent<UIScrollBounds>());
			if(targetGrid.GetComponent<UIWidget>() != null) Destroy(targetGrid.GetComponent<UIWidget>());

			UIBetterGrid tmpbettergrid = targetGrid.gameObject.AddComponent<UIBetterGrid>();
			tmpbettergrid.itemSizeY = seedHeight;
			tmpbettergrid.itemSizeX = seedWidth;
			tmpbettergrid.minIndex = 1;
			tmpbettergrid.maxIndex = quan;
			tmpbettergrid.SortAlphabetically();
			
			//wait some.
			yield return 0;
			
			targetGrid.gameObject.AddComponent<UIScrollBounds>().init(tmpbettergrid, colQuan);
		}
		yield return 0;
	}		
	
	/// <summary>
	/// With needReposition, the fade runs only if the first child is active; only the first
	/// fadeAvailableQuan children take part, each uses its child position, and the loop stops at
	/// the first child past that limit. Without it, every active child takes part, numbered by
	/// active children only. For example, active, inactive, active gives the indices 0 and 1.
	/// </summary>
	IEnumerator RecordGenerator_ApplyFade(bool useWrapContent, bool needReposition, int seedHeight, Transform targetGrid, string fadeFromDir, int fadeAvailableQuan){
		
		if (targetGrid.childCount > 0) {
			
			if((needReposition == true && targetGrid.GetChild(0).gameObject.activeSelf == true) || needReposition == false){
				
				int applied_go_count = 0;
				int count = 0; //jump of this while loop is needed when both of useWrapContent and needReposition are true
				
				while(count < targetGrid.childCount){
					
					if((needReposition == true && count < fadeAvailableQuan) || needReposition == false){
						
						GameObject tmp = targetGrid.GetChild(count).gameObject;
						
						if(tmp.activeSelf){		
							
							tmp.AddComponent<GridRecordEaseIn>().Init(tmp.transform.localPosition , needReposition==true? count : applied_go_count, targetGrid.childCount, fadeFromDir); //instance
							applied_go_count ++;
							
						}

					}
					
					else if(needReposition == true){
						break;
					}
					
					count ++;
				}
			}
			
		}
		yield return 0;
	}
	
	
	/// <summary>
	/// The i-th text goes to Tag(i+1)Btn. The button whose index equals category is disabled and
	/// gets a white label, and the others are enabled with grey labels. For example, category 1
	/// disables Tag2Btn; a category outside the range leaves every tab enabled.
	/// </summary>
	public void TagHandle (GameObject targetPanel, string[] tagText, int category) {
		
		for (int i = 0; i < tagText.Length; i++) {
			UIButton target = targetPanel.transform.Find ("SelectionTagSprite/Tag" + (i + 1) + "Btn")
										   .GetComponent<UIButton> ();
			target.transform.Find ("Label")
							.GetComponent<UILabel> ().text = tagText[i];
			
			if((category) == i){//disable check
				target.isEnabled = false;
				target.transform.Find ("Label").GetComponent<UILabel>().color = new Color(1, 1, 1);
			}
			else{
				target.isEnabled = true;
				target.transform.Find ("Label").GetComponent<UILabel>().color = new Color(0.5f, 0.5f, 0.5f);
			}
		}
	}
	
	/// <summary>
	/// sfm is rebuilt only when a GameObject named Master exists; otherwise the existing Master.sfm
	/// is used. The login ID and KEY are cleared before the login stage is requested.
	/// </summary>
	public void RequestBackToLoginPage(){
		
		if(GameObject.Find("Master")!=null)
		  Master.initSceneFlowManager();
		
		//清掉資料
        DataMaster.ID = null;
        DataMaster.KEY = null;
		
		Master.sfm.setRequestLevel((int)SceneFlowManager.stageNum.s_loginPage, string.Empty);
		Master.sfm.gotoNextScene();
	}

	
}
