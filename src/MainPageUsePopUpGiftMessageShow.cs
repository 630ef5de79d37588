/*
 * Shows queued gift messages one at a time in a popup. init restores the panel's position,
 * restarts its tweens and fades in the middle panel. It then fills the popup from the head of
 * gfc.class_pum and removes that entry. finish does nothing until unlock_click has run after init.
 * It then hides the popup, frees the loaded icon texture and calls showPopUpMessage on the flow
 * controller for the next message.
 */
using UnityEngine;

public class MainPageUsePopUpGiftMessageShow : MonoBehaviour {

	private MainPageUseMainFlow gfc;
	public GameObject targetPanel;
	private bool canControl;
	private Vector3 panelOriginalPos;
	
	void Start () {
		// The flow controller comes from this same GameObject. The position saved here is restored
		// by each init, so a tween that moved the panel does not carry over.
		gfc = GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.GotItemPanel;
		panelOriginalPos = targetPanel.transform.localPosition;
	}
	
	public void init()
	{
		// Clicks are ignored until unlock_click runs.
		canControl = false;
		
		targetPanel.transform.localPosition = panelOriginalPos;
		resetAnim();
		targetPanel.SetActive(true);
		gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel,"in");
		gfc.setBlockPanel(true);
		custom();
	}
	
	
	private void custom()
	{
		// Every field reads entry 0, which is removed only at the end, so the next init reads the
		// following message.
		targetPanel.transform.Find("FadeUsePanel/TitleLabel").GetComponent<UILabel>().text = gfc.class_pum.getPopUpMessageList(0).getTitle();
		targetPanel.transform.Find("FadeUsePanel/ItemNameLabel").GetComponent<UILabel>().text = gfc.class_pum.getPopUpMessageList(0).getName();
		targetPanel.transform.Find("FadeUsePanel/PlayerIconFrame").GetComponent<UISprite>().spriteName = "icon_"+gfc.class_pum.getPopUpMessageList(0).getFrameColor()+"_frame";
		
		StartCoroutine(LoadWWWUtility.loadImg(gfc.class_pum.getPopUpMessageList(0).getImgLink(),targetPanel.transform.Find("FadeUsePanel/PlayerIconFrame/PlayerIcon").GetComponent<UITexture>()));	
		
		// Item icons are drawn at 168 pixels, except money, which shares the 128-pixel size used
		// for every other image.
		if(gfc.class_pum.getPopUpMessageList(0).getImgLink().Contains("icon_item"))
		{   
			if(gfc.class_pum.getPopUpMessageList(0).getImgLink().Contains("money"))
			{
				targetPanel.transform.Find("FadeUsePanel/PlayerIconFrame/PlayerIcon").GetComponent<UITexture>().width = (128);
				targetPanel.transform.Find("FadeUsePanel/PlayerIconFrame/PlayerIcon").GetComponent<UITexture>().height = (128);
			}
			else
			{
				targetPanel.transform.Find("FadeUsePanel/PlayerIconFrame/PlayerIcon").GetComponent<UITexture>().width = (168);
				targetPanel.transform.Find("FadeUsePanel/PlayerIconFrame/PlayerIcon").GetComponent<UITexture>().height = (168);
			}
		}
		else
		{
			targetPanel.transform.Find("FadeUsePanel/PlayerIconFrame/PlayerIcon").GetComponent<UITexture>().width = (128);
			targetPanel.transform.Find("FadeUsePanel/PlayerIconFrame/PlayerIcon").GetComponent<UITexture>().height = (128);
		}
		
		// Quantities of "0" and "1" are hidden; any other value, such as "5", is shown as given.
		if(!gfc.class_pum.getPopUpMessageList(0).getShowQuan().Equals("0") && !gfc.class_pum.getPopUpMessageList(0).getShowQuan().Equals("1"))
		{
			targetPanel.transform.Find("FadeUsePanel/QuanLabel").GetComponent<UILabel>().text = gfc.class_pum.getPopUpMessageList(0).getShowQuan();
		}
		else
		{
			targetPanel.transform.Find("FadeUsePanel/QuanLabel").GetComponent<UILabel>().text = string.Empty;
		}
		
		//remove
		gfc.class_pum.removePopUpMessageList(0);
	}
	
	private void resetAnim()
	{
		// Resetting each tween to its beginning replays the opening animation for every popup.
		targetPanel.GetComponent<TweenScale>().ResetToBeginning();
		targetPanel.GetComponent<TweenScale>().PlayForward();
		targetPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		targetPanel.GetComponent<TweenAlpha>().PlayForward();
		
		targetPanel.transform.Find("FadeUsePanel").GetComponent<TweenAlpha>().ResetToBeginning();
		targetPanel.transform.Find("FadeUsePanel").GetComponent<TweenAlpha>().PlayForward();
	}
	
	public void unlock_click()
	{
		canControl = true;
	}
	
	public void finish()
	{
		// Also requires checkNoSituation on the panel handler to return true.
		if(canControl && gfc.phm.checkNoSituation())
		{
			// Cleared first, so a second click during the fade does nothing.
			canControl = false;
			
			gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel,"out");
			
			//Destroy Texture
			targetPanel.SetActive(false);
			
			// The texture is destroyed and the reference is cleared, so the previous image is
			// freed before the next popup loads its own.
			Destroy(targetPanel.transform.Find("FadeUsePanel/PlayerIconFrame/PlayerIcon").GetComponent<UITexture>().mainTexture);
			targetPanel.transform.Find("FadeUsePanel/PlayerIconFrame/PlayerIcon").GetComponent<UITexture>().mainTexture = null;
			
			gfc.showPopUpMessage();//if no then return
		}
	}
}
