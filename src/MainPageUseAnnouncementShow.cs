/*
 * Shows the announcement panel as a modal overlay and closes it on acknowledgment. init resets the
 * panel's position, replays its tweens, fades in the middle panel, blocks input and fills the text
 * from DataMaster.announce. finish does nothing until unlock_acknowledge_btn has set canControl
 * and gfc.phm.checkNoSituation() returns true.
 */
using UnityEngine;

public class MainPageUseAnnouncementShow : MonoBehaviour
{
	private MainPageUseMainFlow gfc;
	public GameObject targetPanel;
	private bool canControl;
	private Vector3 panelOriginalPos;
	
	/// <summary>
	/// Chosen per init call: when true, finish hands over to gfc.showPopUpMessage instead of
	/// unblocking the panel.
	/// </summary>
	private bool needLoopPopUpMessageAfterFinished;
	// Use this for initialization
	void Start ()
	{
		gfc = GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.AnnouncementPanel;
		panelOriginalPos = targetPanel.transform.localPosition;
	}
	
	public void init(bool _needLoopPopUpMessageAfterFinished = false)
	{
		canControl = false;
		targetPanel.transform.localPosition = panelOriginalPos;
		resetAnim();
		targetPanel.SetActive(true);
		gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "in");
		gfc.setBlockPanel(true);
		custom(_needLoopPopUpMessageAfterFinished);
	}
	
	private void custom(bool _needLoopPopUpMessageAfterFinished)
	{
		needLoopPopUpMessageAfterFinished = _needLoopPopUpMessageAfterFinished;
		targetPanel.transform.Find("FadeUsePanel/Scroll View").GetComponent<UIScrollView>().ResetPosition();
		targetPanel.transform.Find("FadeUsePanel/Scroll View/Grid/Label").GetComponent<UILabel>().text = DataMaster.announce;
	}
	
	private void resetAnim()
	{
		targetPanel.GetComponent<TweenPosition>().ResetToBeginning();
		targetPanel.GetComponent<TweenPosition>().PlayForward();
		targetPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		targetPanel.GetComponent<TweenAlpha>().PlayForward();
		targetPanel.transform.Find("FadeUsePanel").GetComponent<TweenAlpha>().ResetToBeginning();
		targetPanel.transform.Find("FadeUsePanel").GetComponent<TweenAlpha>().PlayForward();
	}
	
	public void unlock_acknowledge_btn(){canControl = true;}
	
	public void finish()
	{
		if(canControl && gfc.phm.checkNoSituation())
		{
			// Cleared first so a second tap cannot run the closing steps twice.
			canControl = false;
			gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "out");
			targetPanel.SetActive(false);
			if(needLoopPopUpMessageAfterFinished)
			{
				gfc.showPopUpMessage();
			}
			else
			{
				gfc.setBlockPanel(false);
			}
		}
	}
}
