/*
 * Once init is called, counts time_left down by frame time, then clears start_count, runs the
 * optional callback once and removes the component. ORIGINAL_TIME keeps the starting value.
 */
using UnityEngine;

public class TimeCountDownUtility : MonoBehaviour 
{
	public float time_left;
	public bool start_count;
	public System.Action callback;
	public float ORIGINAL_TIME;
	
	public void init( int _requested_counting_time, System.Action _callback = null )
	{
		time_left 	= _requested_counting_time;
		ORIGINAL_TIME = time_left;
		start_count = true;
		callback = _callback;
	}

	public void init( float _requested_counting_time, System.Action _callback = null )
	{
		time_left 	= _requested_counting_time;
		ORIGINAL_TIME = time_left;
		start_count = true;
		callback = _callback;
	}
	
	void Update () 
	{
		TimeCounter();
	}
	
	void TimeCounter()
	{
		if( start_count )
		{
			time_left -= Time.deltaTime;
			
			if( time_left <= 0 )
			{
				Finish();
			}
		}
	}
	
	void Finish()
	{
		start_count = false;
		if( callback != null )
		{
			callback();
		}
		// Only this component is destroyed, not its GameObject, so a new countdown needs a new
		// component.
		Destroy( this );
	}
}
