/*
 * Moves the object's local position toward an end point and stops while BattleMaster.Pause is set.
 * init stores the path and its options. Correction pulls the end point 50 units back toward the
 * start along y, and look-at turns the object to face its remaining path on every frame. Within
 * 0.1 of the end it snaps there, calls the callback, optionally destroys the whole object, and
 * removes this component.
 */
using UnityEngine;

public class MoveToTarget : MonoBehaviour
{
    bool Moving;
    bool NeedCorrectPos;
    bool NeedLookAtTarget;
    bool NeedDeleteObjWhenFinish;

    Vector3 StartPos, EndPos;

    System.Action func;

	float DEVIATION = 0.1f;
	float FIX = 2000.0f;
	
	float MoveSpeed = 1.5f;
	
		/// <summary>
		/// A projectile: it faces its target and is gone when it gets there.
		/// </summary>
		public void init(Vector3 _StartPos, Vector3 _EndPos, System.Action _func)
		{
			init(_StartPos, _EndPos, _func, false, true, true);
		}

		public void init(Vector3 _StartPos, Vector3 _EndPos,System.Action _func = null,bool _NeedCorrectPos = false, bool _NeedLookAtTarget = false, bool _NeedDeleteObjWhenFinish = false)
    {	
    		Moving = true;
    		NeedCorrectPos = _NeedCorrectPos;
    		NeedLookAtTarget = _NeedLookAtTarget;
    		NeedDeleteObjWhenFinish = _NeedDeleteObjWhenFinish;

				StartPos = _StartPos;
				EndPos = _EndPos;

				func = _func;
				
				if(_NeedCorrectPos)
					CorrectPos();
		}
		
		void CorrectPos()
		{
			// A zero end point is left as it is. Otherwise y moves 50 toward the start: with start
			// y 0, an end y of 200 becomes 150 and an end y of -200 becomes -150.
			if(!EndPos.Equals(Vector3.zero))
			{
				if(EndPos.y > StartPos.y){
					EndPos = new Vector3(EndPos.x, EndPos.y - 50.0F,EndPos.z);
				}else{
					EndPos = new Vector3(EndPos.x, EndPos.y + 50.0F,EndPos.z);
				}
			}
			else
			{
				EndPos = Vector3.zero;
			}
		}
    
    void Update ()
		{
				if(!BattleMaster.Pause)
						MoveProcess();
		}
		
		void MoveProcess()
		{				
				if(Moving){		
						// Speed is 1.5 × 2000 = 3000 units per second at TimeScale 1, and it grows
						// as TimeScale grows.
						transform.localPosition = Vector3.MoveTowards(transform.localPosition, EndPos, Time.deltaTime * (MoveSpeed * FIX) * BattleMaster.TimeScale  );

						if (NeedLookAtTarget)
						{
							Vector3 b = EndPos - transform.localPosition;
							// Gives the angle of the remaining path in the xy plane, in degrees. A
							// path straight up, (0, 1), gives 90.
							float a = Mathf.Atan2(b.y,b.x) * Mathf.Rad2Deg;
							transform.localRotation = Quaternion.AngleAxis(a, Vector3.down);

							transform.Rotate(-90, 0, 0);
						}

						// The check runs after the step. A step that lands exactly on EndPos gives
						// a distance of 0, so the move finishes on that same frame.
						if(V3Equal(transform.localPosition,EndPos)){
								Finish();
						}
				}
		}
    
    void Finish()
    {
    	Moving = false;
    	transform.localPosition = EndPos;
    	// The callback runs before either destroy is requested.
    	if(func != null)
    		func();
    	if(NeedDeleteObjWhenFinish)
    		Destroy(gameObject);
    	Destroy(this);
    }
	
		bool V3Equal (Vector3 a, Vector3 b){
			return Vector3.Distance(a, b) < DEVIATION;
		}
}
