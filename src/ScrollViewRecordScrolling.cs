/*
 * Moves a scroll view's grid on to its next child about every `time` seconds, wrapping back to the
 * first child. Init must set uisv and the child count first; Update does nothing while totalPic is
 * zero.
 */
using UnityEngine;

public class ScrollViewRecordScrolling : MonoBehaviour {

	public GameObject	uisv;
	public float time = 3f;
	public float curTime;
	public bool doneScroll;
	public int curPic;
	public int totalPic;
	public bool start;
	// Use this for initialization
	public void Init(GameObject _uisv) {
		uisv = _uisv;
		curTime = 0;
		doneScroll = true;
		curPic = 0;
		totalPic = uisv.transform.Find("Grid").transform.childCount;
		start = true;
	}
	
	void Update () {
		if (totalPic != 0) {
			curTime += Time.deltaTime;
			// (int)curTime % time stays zero for a whole second, and doneScroll lets only one
			// advance happen in that second; with time 3 it fires at 3s, 6s and so on. Because
			// doneScroll starts true, nothing fires during the first second.
			if (((int)curTime % time == 0) && !doneScroll) {
				// The advance starts from whichever child is centered now, so a manual drag is
				// followed rather than reversed.
				for(int i = 0; i < totalPic;i++) {
					if (uisv.transform.Find("Grid").GetComponent<UICenterOnChild> ().centeredObject.gameObject.name.Equals (
						    uisv.transform.Find ("Grid").GetChild (i).name)) {
						curPic = i;
					}
				}
				curPic++;
				if (curPic >= totalPic) {
					curPic=0;
				}
				uisv.transform.Find("Grid").GetComponent<UICenterOnChild>().CenterOn (uisv.transform.Find("Grid").GetChild(curPic).transform);	
				doneScroll = true;
			}else if((int)curTime % time != 0 ) {
				doneScroll = false;
			}
		}
	}

	
}
