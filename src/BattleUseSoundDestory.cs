/*
 * Destroys its own GameObject when a TimeCountDownUtility countdown of required_time ends.
 */
using UnityEngine;

public class BattleUseSoundDestory : MonoBehaviour {

	public void init( int required_time )
	{
		gameObject.AddComponent< TimeCountDownUtility >().init(required_time , CallBackFunc );
	}

	void CallBackFunc()
	{
		Destroy(this.gameObject);
	}
}
