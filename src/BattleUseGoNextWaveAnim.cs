/*
 * Plays the transition between battle waves as a three-step sequence driven from Update. First the
 * self team slides up out of view. Then a split panel sweeps in while the next wave's images load.
 * Last, the team returns to its recorded spots. MainFlow starts one step at a time and sets
 * finished_check_point_once_break to block further starts; each step clears it through its
 * func_finished_ method and sets its own done flag, so a later Update picks the next step.
 * OriginalPos carries positions between steps, and reactiveAnim must be called to run the sequence
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class BattleUseGoNextWaveAnim : MonoBehaviour {
	BattleMaster gfc;
	
	string TARGET_NAME = "WaveSplitPanel(Clone)";
	float DEVIATION=0.1f;
	
	/// <summary>
	/// Per-slot positions sized to BattleMaster.TEAM_MEMBER_MAX, indexed by the number in the third
	/// underscore-separated part of each unit's name; that number must be below the size or the
	/// write throws.
	/// </summary>
	Vector3[] OriginalPos;
	Vector3[] EndPos;
	public float Spd = 2;
	
	public GameObject WaveSplitPanel;
	public GameObject WaveSplitPanelParent;

	public bool reactive = false;
	/// <summary>
	/// Busy flag: while true, MainFlow skips every frame until the running step's completion method
	/// clears it.
	/// </summary>
	public bool finished_check_point_once_break		= false;
	public bool finished_record_self_team_unit_orignal_pos	= false;
	public bool finished_active_wave_split_panel		= false;
	public bool finished_start_move_back_to_original_pos	= false;
	public bool finished_pre_load_img			= false;
	/// <summary>
	/// Armed by the fade-in on its last child's tween and cleared on first use, so the preload
	/// coroutine starts once per fade-in.
	/// </summary>
	public bool PreLoadImgProcessJustDoOnceDone		= false;


	// Use this for initialization
	void Start () {
		gfc = gameObject.GetComponent<BattleMaster>();
		OriginalPos = new Vector3[BattleMaster.TEAM_MEMBER_MAX];
		EndPos = new Vector3[BattleMaster.TEAM_MEMBER_MAX];
	}
	
	void Update () {
		MainFlow();
	}

	/// <summary>
	/// Clears all progress flags and re-arms the flow, so the next Update starts again at the
	/// move-forward step.
	/// </summary>
	public void reactiveAnim()
	{
		finished_check_point_once_break		= false;
		finished_record_self_team_unit_orignal_pos	= false;
		finished_active_wave_split_panel	= false;
		finished_start_move_back_to_original_pos	= false;
		finished_pre_load_img			= false;
		PreLoadImgProcessJustDoOnceDone	= false;

		reactive = true;
	}


	
	
	// 在此函式作調用 IEnumerator
	void MainFlow()
	{
		// The else-if chain picks the first step not yet done; only one step starts per pass, and
		// none while a step is busy.
		if( gfc.isStart && !BattleMaster.Pause && reactive && !finished_check_point_once_break)
		{
			if(!finished_record_self_team_unit_orignal_pos)
			{
				finished_check_point_once_break = true;
				StartCoroutine(SelfTeamUnitMoveForward());
			}	
			else if(!finished_active_wave_split_panel)
			{
				finished_check_point_once_break = true;
				WaveSplitPanelFadeIn();
			}
			else if(!finished_start_move_back_to_original_pos)
			{
				finished_check_point_once_break = true;
				StartCoroutine(SelfTeamUnitMoveToOriginalPos());
				// Clearing reactive here ends the sequence after the return step; the flow stays
				// idle until reactiveAnim is called.
				reactive = false;
			}
		}
	}

	// ------------------------------------------------------------ func function for waiting 
	public void func_finished_record_self_team_unit_orignal_pos()
	{
		finished_check_point_once_break = false;
		finished_record_self_team_unit_orignal_pos = true;
	}

	public void func_finished_active_wave_split_panel()
	{
		finished_check_point_once_break = false;
		finished_active_wave_split_panel = true;
	}

	public void func_finished_pre_load_img()
	{
		finished_check_point_once_break = false;
		finished_pre_load_img = true;
	}

	public void func_finished_start_move_back_to_original_pos()
	{
		finished_check_point_once_break = false;
		finished_start_move_back_to_original_pos = true;
	}
	// ------------------------------------------------------ 隊伍移動進度

	IEnumerator SelfTeamUnitMoveToOriginalPos()
	{
		// Each unit gets a fresh MoveToTarget from where it stands now, 700 lower on y after
		// SelfTeamUnitMoveOutOfScene, back to its recorded spot, and the battle's cover-panel
		// callback is handed to it.
		GameObject[] gos = GameObject.FindGameObjectsWithTag( gfc.TagNameSelfTeam );
		foreach(GameObject go in gos)
		{
			// Any earlier mover is destroyed first so the new one alone drives the unit.
			if(go.gameObject.GetComponent<MoveToTarget>() != null)
				Destroy(go.gameObject.GetComponent<MoveToTarget>());
			
			go.gameObject.AddComponent<MoveToTarget>().init( go.transform.localPosition ,OriginalPos[int.Parse(SplitUtility.SplitString(go.name, "_")[2])], gfc.func_finished_cover_panel_control , false );
		}
		
		yield return new WaitForSeconds( 0 * BattleMaster.TimeScale);

		// The step is marked done right after the movers are attached, not when they arrive.
		func_finished_start_move_back_to_original_pos();
	}

	/// <summary>
	/// Puts every self-team unit at its recorded x and 700 below its recorded y at once, with no
	/// tween; called after the images load, before the panel fades out.
	/// </summary>
	void SelfTeamUnitMoveOutOfScene()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag( gfc.TagNameSelfTeam );
		foreach(GameObject go in gos)
		{
			int index = int.Parse(SplitUtility.SplitString(go.name, "_")[2]);
			go.transform.localPosition = new Vector2(
				OriginalPos [index].x, 
				OriginalPos [index].y - 700);
		}
	}


	IEnumerator SelfTeamUnitMoveForward()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag( gfc.TagNameSelfTeam );
		foreach(GameObject go in gos)
		{	
			int index = int.Parse(SplitUtility.SplitString(go.name, "_")[2]);	
			// Recording happens here, before the move, so the last step can send units back; e.g.
			// a unit at (50, -200) is stored and sent toward (50, 800).
			OriginalPos[index]	= go.transform.localPosition;
			EndPos[index] = new Vector2(go.transform.localPosition.x, go.transform.localPosition.y + 1000 );
			go.gameObject.AddComponent<MoveToTarget>().init( OriginalPos[index] , EndPos[index] );
		}
		
		yield return new WaitForSeconds( 0 * BattleMaster.TimeScale);
		
		func_finished_record_self_team_unit_orignal_pos();
	}

	// -------------------------------------------------------- 畫面動作進度
	void WaveSplitPanelFadeIn()
	{
		// An earlier instance found by its clone name is destroyed so WaveSplitPanelFadeOut later
		// works on the new one.
		if( GameObject.Find("WaveSplitPanel(Clone)") != null )
		{
			Destroy( GameObject.Find("WaveSplitPanel(Clone)") );
		}
		
		GameObject go = NGUITools.AddChild(WaveSplitPanelParent,WaveSplitPanel);
		go.SetActive(true);
		for(int i = 0 ; i < go.transform.childCount ; i++)
		{

			go.transform.GetChild(i).GetComponent< TweenPosition >().ResetToBeginning();
			go.transform.GetChild(i).GetComponent< TweenPosition >().PlayForward();
			// The callback stays on the last child's tween list, so when that tween finishes again
			// in the fade-out, the flag (already cleared by then) stops a second preload.
			if((i + 1) == go.transform.childCount)
			{
				PreLoadImgProcessJustDoOnceDone = true;
				EventDelegate callback = new EventDelegate(this,"StartPreLoadImgProcess");
				go.transform.GetChild(i).GetComponent< TweenPosition >().onFinished.Add( callback );
			}
		}
	}

	/// <summary>
	/// Waits for both image loads in turn, then drops the team below view and starts the fade-out,
	/// whose end completes the panel step.
	/// </summary>
	public IEnumerator preloadImg()
	{
		yield return StartCoroutine( gfc.preloadImg() );
		yield return StartCoroutine( gfc.loadImgBg() );

		SelfTeamUnitMoveOutOfScene();

		WaveSplitPanelFadeOut();
	}

	public void StartPreLoadImgProcess()
	{
		if( PreLoadImgProcessJustDoOnceDone)
		{
			PreLoadImgProcessJustDoOnceDone = false;
			StartCoroutine(preloadImg());
		}
	}


	/// <summary>
	/// Reuses the found panel's tweens: each child slides from x 0 to x 720 and fades to clear,
	/// keeping its y. Duration and delay both shrink by 0.05 per child, e.g. child 0 waits 0.4 and
	/// runs 0.4 while child 2 waits 0.3 and runs 0.3, so child 0 ends last and carries the
	/// completion callback.
	/// </summary>
	public void WaveSplitPanelFadeOut()
	{
		GameObject go = GameObject.Find("WaveSplitPanel(Clone)");
		for(int i = 0 ; i < go.transform.childCount ; i++)
		{
			if(i == 0)
			{
				EventDelegate callback = new EventDelegate(this,"func_finished_active_wave_split_panel");
				go.transform.GetChild(i).GetComponent< TweenPosition >().onFinished.Add( callback );
			}
			go.transform.GetChild(i).GetComponent< TweenPosition >().from = new Vector3(0f, go.transform.GetChild(i).GetComponent< TweenPosition >().to.y);
			go.transform.GetChild(i).GetComponent< TweenPosition >().to = new Vector3(720, go.transform.GetChild(i).GetComponent< TweenPosition >().to.y);
			go.transform.GetChild(i).GetComponent< TweenPosition >().duration = 0.4f - i*0.05f;
			go.transform.GetChild(i).GetComponent< TweenPosition >().delay = 0.4f - i*0.05f;
			go.transform.GetChild(i).GetComponent< TweenPosition >().ResetToBeginning();
			go.transform.GetChild(i).GetComponent< TweenPosition >().PlayForward();
			
			go.transform.GetChild(i).GetComponent< TweenColor >().from = new Color(1f,1f,1f, 1);
			go.transform.GetChild(i).GetComponent< TweenColor >().to = new Color(1f,1f,1f, 0);
			go.transform.GetChild(i).GetComponent< TweenColor >().duration = 0.4f - i*0.05f;
			go.transform.GetChild(i).GetComponent< TweenColor >().delay = 0.4f - i*0.05f;
			go.transform.GetChild(i).GetComponent< TweenColor >().ResetToBeginning();
			go.transform.GetChild(i).GetComponent< TweenColor >().PlayForward();
		}
	}
}
