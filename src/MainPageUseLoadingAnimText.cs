/*
 * Animates the trailing dots of the load panel's label by changing how much of the text is shown.
 * LoopDot is driven by a TimeCountDownUtility on LoadPanel, and LoopDot destroys it and adds a new
 * one on each run.
 */
using UnityEngine;

public class MainPageUseLoadingAnimText : MonoBehaviour {
	public MainPageUseMainFlow gfc;
	public string text ;
	int NUM_OF_DOT = 3 ;
	int currTextLen ;
	UILabel target ;
	float loadTime = 0.3f ;

	// Use this for initialization
	void Start () {
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		target = gfc.phm.LoadPanel.transform.Find("LoadingLabel").GetComponent<UILabel>() ;
		text = target.text ;
		currTextLen = text.Length - NUM_OF_DOT ;
		gfc.phm.LoadPanel.AddComponent<TimeCountDownUtility>().init(loadTime, LoopDot) ;
	}
	
	/// <summary>
	/// Start treats the last three characters as the dots. For "Loading...", currTextLen is 7, and
	/// the shown length cycles 10, 7, 8, 9; any other length resets to the full text.
	/// </summary>
	void LoopDot () {
		Destroy(gfc.phm.LoadPanel.GetComponent<TimeCountDownUtility>()) ;
		if( target.text.Length == currTextLen + NUM_OF_DOT ){
			target.text = text.Substring(0, currTextLen) ;
		} else if ( target.text.Length == currTextLen ){
			target.text = text.Substring(0, currTextLen+1) ;
		} else if ( target.text.Length == currTextLen+1 ){
			target.text = text.Substring(0, currTextLen+2) ;
		} else {
			target.text = text ;
		}
		gfc.phm.LoadPanel.AddComponent<TimeCountDownUtility>().init(loadTime, LoopDot) ;
	}
}
