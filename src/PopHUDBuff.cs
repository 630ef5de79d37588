/*
 * Floating buff label. init places it, sets its text and a colour gradient for debuff, buff or
 * talent, and aims it at a point 80 units above. Update eases it upward on every unpaused frame
 * until finish destroys the object.
 */
using UnityEngine;

public class PopHUDBuff : MonoBehaviour {

	bool canStartAnim = false;
	Vector2 SpawnPos = new Vector2 (0f, 0f);
	Vector2 EndPos = new Vector2 (0f, 0f);
	float SPD = 2f;
	int MoveFarLimit = 80;

    public void init(Vector2 _SpawnPos, string _BuffName, string type) {
        SpawnPos = _SpawnPos;
        gameObject.transform.localPosition = SpawnPos;
        // The end point is straight up by MoveFarLimit; for example, spawn (10, 20) ends at (10,
        // 100).
        EndPos = new Vector2(SpawnPos.x, SpawnPos.y + MoveFarLimit);
        UILabel label = gameObject.transform.Find("Label").GetComponent<UILabel>();
        label.text = _BuffName;
        // Any other type keeps the label's existing gradient.
        if(type.Equals("debuff")){
            label.gradientTop = new Color32(255, 234, 0, 255);
				label.gradientBottom = new Color32(251, 90, 0, 255);
        }
        else if(type.Equals("buff")){
            label.gradientTop = new Color32(15, 177, 0, 255);
			label.gradientBottom = new Color32(0, 251, 0, 255);
        }
        else if(type.Equals("talent")){
            label.gradientTop = new Color32(72, 255, 255, 255);
            label.gradientBottom = new Color32(72, 0, 255, 255);
        }

        canStartAnim = true;
    }

	private void Update() {
        if (canStartAnim && !BattleMaster.Pause) {
			// Lerp by deltaTime times SPD closes a fraction of the remaining gap each frame, about
			// 3% at 60 fps. The label therefore slows as it nears EndPos, and it holds still while
			// BattleMaster.Pause is set.
			this.gameObject.transform.localPosition = 
				Vector3.Lerp (this.gameObject.transform.localPosition, EndPos,
					Time.deltaTime * SPD);
		}
	}

    /// <summary>
    /// Removes the whole GameObject, not just this component.
    /// </summary>
    public void finish() {
        Destroy (this.gameObject);
    }
}
