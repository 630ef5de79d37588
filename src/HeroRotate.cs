/*
 * Turns the object's local rotation toward a target at RotateSpeed × 1500 degrees per second,
 * divided by BattleMaster.TimeScale, and holds it still while BattleMaster.Pause is set. Once the
 * Euler angles are within 0.1 of the target, it snaps to the target, runs the callback once and
 * removes itself.
 */
using UnityEngine;

public class HeroRotate : MonoBehaviour
{
    bool Rotating;
    bool Moving;
    Quaternion EndRotate;
    System.Action func;
	
	float DEVIATION = 0.1f;
	float FIX = 1500.0f;
	
	public float RotateSpeed = 1f;
	
		public void init(Quaternion _EndRotate,System.Action _func = null)
    {	
    		Rotating = true;
    		EndRotate = _EndRotate;
    		func = _func;
		}
    
    void Update ()
		{
				if(!BattleMaster.Pause)
						RotateProcess();
		}
		
		void RotateProcess()
		{				
				if(Rotating){		
						// The step here is divided by TimeScale, while MoveToTarget multiplies its
						// step by the same value.
						transform.localRotation = Quaternion.RotateTowards(transform.localRotation, EndRotate, Time.deltaTime * (RotateSpeed * FIX)/ BattleMaster.TimeScale );
						if(V3Equal(transform.localRotation.eulerAngles, EndRotate.eulerAngles)){
								Finish();
						}
				}
		}
		
    void Finish()
    {
    	Rotating = false;
    	transform.localRotation = EndRotate;
    	if(func != null)
    		func();
    	Destroy(this);
    }

	bool V3Equal (Vector3 a, Vector3 b){
			return Vector3.Distance(a, b) < DEVIATION;
	}
}
