/*
 * Scrolls gfc.class_rm's messages across MovTarget's label one at a time, using a string state
 * machine in Update. "idle" waits for a non-empty list and loads message msgCounter, wrapping to 0
 * past the end. "ok for move" slides the label left each frame, and "finish" returns it to
 * START_POS_X and advances the counter.
 */
using UnityEngine;

public class MainPageUseRevolvingBar : MonoBehaviour {

	public MainPageUseMainFlow gfc;

	public GameObject MovTarget;
	private string status;
	private int msgCounter;
	private float START_POS_X = 435;
	public float FrictionSpeed = 2;

	void Start () {
		gfc																		= GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();

		ResetPos();
		msgCounter																= 0;
		status																	= "idle";
	}
	
	void Update () {
		if (status.Equals("idle")) {
			if (gfc.class_rm != null && gfc.class_rm.getRevolveMsgListLength() > 0) {
				if (msgCounter > gfc.class_rm.getRevolveMsgListLength()-1) { msgCounter = 0; }
				MovTarget.GetComponent<UILabel>().text							= gfc.class_rm.getRevolveMsgList(msgCounter).getMsg();
				status															= "ok for move";
			}
		} else if (status.Equals("ok for move")) {
			Move();
		} else if (status.Equals("finish")) {
			ResetPos();
			msgCounter++;
			status																= "idle";
		}
	}
	
	private void Move() {
		// Stops once the label's x passes minus its width minus 435, so a 300-wide label stops
		// below -735. A larger FrictionSpeed moves it more slowly.
		if (MovTarget.transform.localPosition.x > -MovTarget.GetComponent<UILabel>().localSize.x - START_POS_X) {
			MovTarget.transform.Translate(new Vector3(-1, 0, 0) * (Time.deltaTime / FrictionSpeed), Space.Self);
		} else {
			status																= "finish";
		}
	}
	
	private void ResetPos() {
		MovTarget.transform.localPosition										= new Vector3(START_POS_X, 0, 0);
	}
}
