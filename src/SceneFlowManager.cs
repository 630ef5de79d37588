/*
 * Holds a queue of requested scene indices, each with a detail string, in static lists shared by
 * every instance. Constructing an instance, or calling clear, empties the queue. setRequestLevel
 * appends to the queue, and gotoNextScene loads the index taken from the head.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneFlowManager {

	public enum stageNum {s_splashScreen, s_loginPage, s_mainPage, s_drawPage, s_battlePage};
	public static List<int> 	sRequestStageNum;
	public static List<string> 	sExtraDetail;
	public bool goToNextLevel;
	public  SceneFlowManager(){
		goToNextLevel = false;
		clear ();
	}

	public void clear() {
		sRequestStageNum = new List<int> ();
		sExtraDetail = new List<string> ();
	}

	public void setRequestLevel(int req_stage_num,string details=""){
		Debug.Log("Set Request Level: "+req_stage_num+" ; Details: "+details);
		sRequestStageNum.Add(req_stage_num);
		sExtraDetail.Add (details);
	}

	public int getCurrRequestedStage(){
		// This throws on an empty queue. Indices and details are removed separately, so take
		// exactly one of each per request to keep them paired.
		int curr = sRequestStageNum [0];
		sRequestStageNum.RemoveAt (0);
		return curr;
	}
	public string getStageExtraDetail(){
		string curr = sExtraDetail [0];
		sExtraDetail.RemoveAt (0);
		return curr;
	}

	public void gotoNextScene(){
		Application.LoadLevel(getCurrRequestedStage());
	}
}
