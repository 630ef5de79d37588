/*
 * Shows the dialogue scripted for the start or end of the current wave, one sentence at a time.
 * ScriptPanelControl loads the sentences, StartDisplay fades the panel in, and each finish of the
 * panel's alpha tween is reported through do_fade_effect_finished. The first report shows a
 * sentence; a later one, after the fade-out, hides the panel and runs the stored callback. In
 * between, a click or, with VIP_ScriptPass, a timer advances the sentences; passing the last fades
 * the panel out. ScriptPanelControl must come before StartDisplay, since it resets all state.
 */
using UnityEngine;
using System.Collections;

public class BattleUseScriptPanelControl : MonoBehaviour {

	BattleMaster gfc;

	// ------------------------------------------ define init value

	private bool finished;
	private bool effect_turnon_finished;
	private bool effect_turnon_started;
	private bool effect_turnoff_finished;
	private bool effect_turnoff_started;
	private int curr_sentence_count;
	private int total_sentences;
	private float curTime;
	private int prevTime;
	private ArrayList tmp_script;
	private System.Action callback;
	// Use this for initialization
	void Start () {
		gfc = gameObject.GetComponent<BattleMaster>();
		tmp_script = new ArrayList();
		Reset();
	}

	/// <summary>
	/// Also blanks labels and portraits and drops any stored callback, so only a callback given to
	/// StartDisplay afterwards survives.
	/// </summary>
	private void Reset()
	{
		finished = false;	
		curr_sentence_count = 0;
		total_sentences = 0;
		tmp_script.Clear();

		// fade effect auto finished if start is false
		effect_turnon_finished = false;
		effect_turnoff_finished = false;
		effect_turnoff_started = false;
		effect_turnon_started = false;
		applyData("","","","","");
		changeCharFocus("C");
		callback = null;
	}

	// ---------------------------------------- main 
	// script state
	public void ScriptPanelControl( string state )
	{
		// An unknown state leaves zero sentences, so StartDisplay will then call its callback at
		// once.
		Reset();
		switch (state)
		{
			case("battle_begin"):
				if( BattleMaster.data.getBattleProcess( gfc.CurrentWave ).getBattleAllScript() != null)
				{
					total_sentences = BattleMaster.data.getBattleProcess( gfc.CurrentWave ).getBattleAllScript().getBattleBeginScriptsLength();
					tmp_script = BattleMaster.data.getBattleProcess( gfc.CurrentWave ).getBattleAllScript().getBattleBeginScriptsArrayList();
				}
				else
				{
					// Reset has already dropped the callback, so this only marks the script
					// finished.
					ScriptNoRecord();
				}
					break;
				
			case("battle_end"):
				if( BattleMaster.data.getBattleProcess( gfc.CurrentWave ).getBattleAllScript() != null)
				{
					total_sentences = BattleMaster.data.getBattleProcess( gfc.CurrentWave ).getBattleAllScript().getBattleEndScriptsLength();
					tmp_script = BattleMaster.data.getBattleProcess( gfc.CurrentWave ).getBattleAllScript().getBattleEndScriptsArrayList();
				}
				else
				{
					ScriptNoRecord();
				}
					break;
		}
	}

	private void ScriptNoRecord()
	{
		tmp_script.Clear();
		total_sentences = 0;
		FinishedScripts();
	}

	private void applyData( string name , string content ,  string l_texture, string r_texture, string sound )
	{
		// ------------- Edit for player name 
		if( GameObject.Find("DataMaster") != null)
		{
			// Replacement happens only when a DataMaster object exists; a name that is exactly the
			// token becomes the player name, while each token in the content becomes the name
			// wrapped in NGUI color tags for yellow.
			if(name.Equals("%you%"))
				name = DataMaster.PlayerData.getName( false );

			content = content.Replace("%you%","[ffff00]" + DataMaster.PlayerData.getName( false ) + "[-]" );
		}
		// --------------------------------
		gfc.ScriptPanel.transform.Find("ContentPanel/NameLabel").GetComponent< UILabel >().text = name;
		gfc.ScriptPanel.transform.Find("ContentPanel/ContentLabel").GetComponent< UILabel >().text = content;
		Transform rightGo = gfc.ScriptPanel.transform.Find("ContentPanel/CharPanel/RightCharTexture");
		Transform leftGo = gfc.ScriptPanel.transform.Find("ContentPanel/CharPanel/LeftCharTexture");
		leftGo.GetComponent< UITexture >().mainTexture = gfc.image_data.getBackHeroTexture(l_texture);
		rightGo.GetComponent< UITexture >().mainTexture = gfc.image_data.getBackHeroTexture(r_texture);
	}

	// ---------------------------------------- functional action
	private void turnOn()
	{
		gfc.ScriptPanel.GetComponent< TweenAlpha >().PlayForward();
	}

	private void turnOff()
	{
		gfc.ScriptPanel.GetComponent< TweenAlpha >().PlayReverse();
	}

	/// <summary>
	/// L and R bring that side's portrait forward (tweens forward, depth 1) and send the other
	/// back; A plays both color tweens forward with the right drawn on top; C and any other value
	/// reverse everything and set both depths to 0.
	/// </summary>
	private void changeCharFocus(string display_method)
	{
		Transform rightGo = gfc.ScriptPanel.transform.Find("ContentPanel/CharPanel/RightCharTexture");
		Transform leftGo = gfc.ScriptPanel.transform.Find("ContentPanel/CharPanel/LeftCharTexture");

		switch( display_method )
		{
			case("L"):
				rightGo.GetComponent< TweenColor >().PlayReverse();
				leftGo.GetComponent< TweenColor >().PlayForward();
				rightGo.GetComponent< TweenScale >().PlayReverse();
				leftGo.GetComponent< TweenScale >().PlayForward();
				rightGo.GetComponent< TweenPosition >().PlayReverse();
				leftGo.GetComponent< TweenPosition >().PlayForward();
				rightGo.GetComponent< UITexture >().depth = 0;
				leftGo.GetComponent< UITexture >().depth = 1;
				break;
				
			case("R"):
				rightGo.GetComponent< TweenColor >().PlayForward();
				leftGo.GetComponent< TweenColor >().PlayReverse();
				rightGo.GetComponent< TweenScale >().PlayForward();
				leftGo.GetComponent< TweenScale >().PlayReverse();
				rightGo.GetComponent< TweenPosition >().PlayForward();
				leftGo.GetComponent< TweenPosition >().PlayReverse();
				rightGo.GetComponent< UITexture >().depth = 1;
				leftGo.GetComponent< UITexture >().depth = 0;
				break;

			case("A"):
				rightGo.GetComponent< TweenColor >().PlayForward();
				leftGo.GetComponent< TweenColor >().PlayForward();
				rightGo.GetComponent< TweenScale >().PlayReverse();
				leftGo.GetComponent< TweenScale >().PlayReverse();
				rightGo.GetComponent< TweenPosition >().PlayReverse();
				leftGo.GetComponent< TweenPosition >().PlayReverse();
				rightGo.GetComponent< UITexture >().depth = 1;
				leftGo.GetComponent< UITexture >().depth = 0;
				break;
				
			
			case("C"):
			default:
				rightGo.GetComponent< TweenColor >().PlayReverse();
				leftGo.GetComponent< TweenColor >().PlayReverse();
				rightGo.GetComponent< TweenScale >().PlayReverse();
				leftGo.GetComponent< TweenScale >().PlayReverse();
				rightGo.GetComponent< TweenPosition >().PlayReverse();
				leftGo.GetComponent< TweenPosition >().PlayReverse();
				rightGo.GetComponent< UITexture >().depth = 0;
				leftGo.GetComponent< UITexture >().depth = 0;
				break;
		}
	}

	private void FinishedScripts()
	{
		// The callback is cleared after one call so a second finish cannot repeat it.
		finished = true;

		if( callback != null)
		{
			callback();
			callback = null;
		}
	}
	
	// -------------------------------------------- move to next phase
	// called by effect_turnon
	public void do_fade_effect_finished()
	{
		// The first call after Reset counts as the fade-in ending; later calls act only once the
		// fade-out has begun.
		if(!effect_turnon_finished)
		{
			// turn on effect finished
			effect_turnon_finished = true;


			doShowNextSentence();
		}
		else if( effect_turnoff_started)
		{
			effect_turnoff_finished = true;
			gfc.ScriptPanel.SetActive(false);
			FinishedScripts();
		}
	}

	// --------------------------------------------- do next sentence
	private void doShowNextSentence()
	{
		// Past the last sentence, focus clears and the fade-out starts, reporting back through
		// do_fade_effect_finished; e.g. with two sentences, the fade-in shows sentence 0, a click
		// shows 1, the next click fades out.
		if( curr_sentence_count >= total_sentences )
		{
			curr_sentence_count = 0;
			// finished all sentence
			changeCharFocus("C");
			turnOff();
			effect_turnoff_started = true;

		}
		else
		{
			BattleScript ret = tmp_script[curr_sentence_count] as BattleScript;
			
			applyData( ret.getDisplayName(),
			          ret.getDisplayContent(),
			          ret.getLeftPic(),
			          ret.getRightPic(),
			          ret.getSoundEffect() );

			changeCharFocus( ret.getDisplaySide() );
		}
		// The count still rises after the reset to 0 above, but UpdateProcess stops calling in
		// once the fade-out has started.
		curr_sentence_count++;
	}
	
	// -------------------------------- external call for init show
	public void StartDisplay(System.Action _callback = null)
	{
		// With no sentences the panel is never shown and the callback runs at once; a null
		// _callback leaves the stored one unchanged.
		if( total_sentences > 0)
		{
			if(_callback != null)
			{
				callback = _callback;
			}
			effect_turnon_started = true;
			gfc.ScriptPanel.SetActive(true);
			turnOn();
		}
		else
		{
			if(_callback != null)
			{
				_callback();
			}
		}
		
	}

	void Update () 
	{
		if( gfc.isStart && !BattleMaster.Pause)
		{
			if( Input.GetMouseButtonDown(0) )
			{
				UpdateProcess();
			}
			
			if( BattleMaster.VIP_ScriptPass )
			{
				TimerCountCycle();
			}
		}
	}

	private void TimeCounter()
	{
		curTime += Time.deltaTime;
	}

	/// <summary>
	/// Advances once per whole second that is a multiple of SCRIPT_DISPLAY_GAP_SECOND; e.g. with a
	/// gap of 3 it fires as curTime passes 3, 6 and 9, and prevTime stops repeats within one
	/// second. Reset does not clear curTime, so the schedule carries across scripts.
	/// </summary>
	private void TimerCountCycle()
	{
		TimeCounter();
		int tmpCurTime = (int)curTime;
		if( tmpCurTime % BattleMaster.SCRIPT_DISPLAY_GAP_SECOND == 0 && tmpCurTime != prevTime )
		{
			prevTime = tmpCurTime;
			UpdateProcess();
		}
	}

	/// <summary>
	/// Clicks or ticks before the fade-in ends, after the fade-out starts, or after finishing are
	/// ignored.
	/// </summary>
	private void UpdateProcess()
	{
		// if finised fade in
		if(!finished && effect_turnon_finished && !effect_turnoff_started )
			doShowNextSentence();
	}
}
