/*
 * Shows a battle number as one sprite per character that drifts upward. init picks the sprite
 * suffix and, for non-negative values, a camera shake, then spawns the character sprites; Update
 * eases the object toward a point MoveFarLimit above the spawn, and finish destroys it.
 */
using UnityEngine;

/// <summary>
/// 顯示在戰場的血量增減 class
/// 每數字繪製精靈
/// </summary>
public class PopHUDNumeral : MonoBehaviour
{
	private int DigitCount;
	private string value = string.Empty;

	private Vector2 SpawnPos = new Vector2 (0, 0);
	private Vector2 EndPos = new Vector2 (0, 0);
	private float sizeX = 40;
	private float SPD = 2;
	private string VariableType = "increase";
	private float SizeMin = 0.8f;
	private float SizeMax = 1.2f;

	private float ShakeMin = 0.5f;
	private float ShakeMax = 3f;
	private int MoveFarLimit = 80;

	private bool canStartAnim = false;
	public GameObject seed;

	public void init(int number, Vector2 _SpawnPos, bool _EnableShake = true)
	{
		value = number.ToString();
		SpawnPos = _SpawnPos;
		gameObject.transform.localPosition = SpawnPos;

		// Negative numbers keep the minus sign in value and use the "b" sprites; all other numbers
		// use "r" sprites and may shake the camera.
		if(value[0].ToString().Equals("-")) //是減法
		{
			VariableType = "increase";
			DigitCount = number.ToString().Length;
			EndPos = new Vector2(SpawnPos.x, SpawnPos.y + MoveFarLimit);
		}
		else //是加法
		{
			VariableType = "decrease";
			DigitCount = number.ToString().Length;
			value = Mathf.Abs(number).ToString();
			EndPos = new Vector2(SpawnPos.x, SpawnPos.y + MoveFarLimit);
			
			//震動
			if(_EnableShake && GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraShake>() != null)
			{
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraShake> ().Shake (1 * BattleMaster.TimeScale, ConverterUtility.Remap (int.Parse (value), 0, 100000, ShakeMin, ShakeMax) / BattleMaster.TimeScale, true);
			}
		}
		genSprite ();
		canStartAnim = true;
	}

	private void genSprite()
	{
		for (int i = 0; i < DigitCount; i++) 
		{
			GameObject nowSprite = NGUITools.AddChild (gameObject, seed);
			float size = ConverterUtility.Remap (int.Parse (value), 0, 400000, SizeMin, SizeMax);

			// Integer division centres odd counts: 3 characters sit at -1, 0 and +1 widths, while
			// 4 sit at -2, -1, 0 and +1.
			nowSprite.transform.localPosition = new Vector2((i - (DigitCount / 2)) * (sizeX * size), 0);
			nowSprite.transform.localScale = new Vector3(size, size, size);
			nowSprite.SetActive (true);
			// A sprite name is the character plus the suffix, e.g. "5r", or "-b" for the minus
			// sign.
			nowSprite.GetComponent<UISprite> ().spriteName = value[i] + (VariableType == "increase" ? "b" : "r");
		}
	}

	void Update () 
	{
		if(canStartAnim && !BattleMaster.Pause)
		{
			// Lerp by a per-frame fraction covers a share of the remaining distance, so the motion
			// slows near EndPos; it halts while the battle is paused.
			gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, EndPos, Time.deltaTime * SPD);
		}
	}

	public void finish () 
	{
		Destroy (gameObject);
	}
}
