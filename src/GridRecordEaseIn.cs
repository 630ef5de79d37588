/*
 * Slides a UI element in from off screen to its resting local position after a delay set for that
 * element. Init places the element at the start point and starts the delay timer. Each Update,
 * Timer sets START_PLAY once the delay has passed, and the position then eases toward
 * ORIGINAL_POS. Within DEVIATION of the target, Finish snaps the element into place and removes
 * this component. Init must run first.
 */
using UnityEngine;

public class GridRecordEaseIn : MonoBehaviour {

	float PLAY_DELAY_SEC = 0.1f;
	float SPD = 10f;
	float DEVIATION = 0.1f;

	public Vector3 	ORIGINAL_POS;
	public float 	SELF_PLAY_DELAY_SEC;
	public bool 	START_PLAY;

	private float 	START_POS_X;
	private float 	END_POS_X; 
	private float 	START_POS_Y;
	private float 	END_POS_Y; 
	private float 	TimeCounter;
	private bool 	CounterStart = false;

	public void Init(Vector3 _ORIGINAL_POS, float _ORDER, float _TOTAL_ORDER_COUNT, string FROM_DIR) {
		START_PLAY = false;
		CounterStart = false;
		ORIGINAL_POS = _ORIGINAL_POS;

		TimeCounter = 0;
		// Left shifts the start 720 in x, and any unknown direction starts from the right. Top and
		// bottom shift it 1280 in y. Top reverses the stagger: order 1 of 5 waits (5-1)*0.1 =
		// 0.4s, while left order 3 waits 0.3s.
		switch(FROM_DIR) {
			case "left":
				END_POS_X = ORIGINAL_POS.x;
				START_POS_X = END_POS_X - 720;
				END_POS_Y = ORIGINAL_POS.y;
				START_POS_Y = ORIGINAL_POS.y;
				SELF_PLAY_DELAY_SEC = _ORDER * PLAY_DELAY_SEC;
				break;
			case "bottom":
				END_POS_X = ORIGINAL_POS.x;
				START_POS_X = ORIGINAL_POS.x;
				END_POS_Y = ORIGINAL_POS.y;
				START_POS_Y = END_POS_Y - 1280;
				SELF_PLAY_DELAY_SEC = _ORDER * PLAY_DELAY_SEC;
				break;
			case "top":
				END_POS_X = ORIGINAL_POS.x;
				START_POS_X = ORIGINAL_POS.x;
				END_POS_Y = ORIGINAL_POS.y;
				START_POS_Y = END_POS_Y + 1280;
				SELF_PLAY_DELAY_SEC = (_TOTAL_ORDER_COUNT - _ORDER) * PLAY_DELAY_SEC;
				break;
			default:
				END_POS_X = ORIGINAL_POS.x;
				START_POS_X = END_POS_X + 720;
				END_POS_Y = ORIGINAL_POS.y;
				START_POS_Y = ORIGINAL_POS.y;
				SELF_PLAY_DELAY_SEC = _ORDER * PLAY_DELAY_SEC;
				break;
		}
		gameObject.transform.localPosition = new Vector3(START_POS_X,START_POS_Y,ORIGINAL_POS.z);
		CounterStart = true;
	}

	void Update() {
		Timer();
		if(START_PLAY) {
			// Each frame the lerp covers deltaTime*SPD of the remaining gap, so the motion slows
			// as it nears the target; at 60fps that is about 1/6 of the gap.
			gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, ORIGINAL_POS, Time.deltaTime * SPD);
			if(V3Equal(gameObject.transform.localPosition, ORIGINAL_POS)) {
				Finish();
			}
		}
	}

	void Timer()
	{
		if (gameObject.activeSelf && CounterStart) {
			TimeCounter += Time.deltaTime;
			if(TimeCounter>SELF_PLAY_DELAY_SEC)
			{
				START_PLAY = true;
			}
		}
	}

	void Finish() {
		START_PLAY = false;
		this.transform.localPosition = ORIGINAL_POS;
		// This destroys only the component, leaving the GameObject at ORIGINAL_POS.
		Destroy(this);
	}

	bool V3Equal(Vector3 a, Vector3 b){
		return Vector3.Distance(a, b) < DEVIATION;
	}
}
