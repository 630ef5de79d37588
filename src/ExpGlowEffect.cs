/*
 * Animates an experience bar from a starting total to that total plus a gain over one second.
 * Either init overload resets state and draws the start at once; startAnim then lets Update apply
 * an interpolated total each frame. ExpPet (hero) or ExpCharacter (player) turns each total into a
 * level and a fraction, a rise in level fires the level-up action, and the finish action runs once
 * at the end.
 */
using UnityEngine;

public class ExpGlowEffect : MonoBehaviour 
{
	/// <summary>
	/// Animation length in seconds; it also scales the interpolation factor, so with 1.0 the factor
	/// equals the elapsed seconds.
	/// </summary>
	private float second_for_exp_bar_display = 1.0f;
	public Transform expbar;
	public string res_exp_display = string.Empty; 
	public string res_exp_percentage = string.Empty;
	public string res_lv_display = string.Empty;
	public float res_float_exp = 0; 

	private bool startAnimExpBar = false;
	private bool expbar_is_fliped = false;
	private float curTime = 0f;
	private int curexp = 0, addexp = 0, maxexp = 0, maxlv = 0;
	private float pow = 0.0f;

	/// <summary>
	/// Level seen on the previous apply; the large start value keeps the first apply from counting
	/// as a level-up.
	/// </summary>
	private int compareLvPrev = 999999;

	private System.Action callback = null;
	private System.Action uplveffect = null;
	private string type;

	/// <summary>
	/// 初始化, 若要反向, 由外部管, 修正相關算式即可 (1 - 算法)
	/// </summary>
	/// <param name="_curexp">Current exp</param>
	/// <param name="_addexp">Exp to add</param>
	/// <param name="_expbar_is_fliped">If this pos is Front of btn, then rotation is 180 degree.</param>
	public void init(int _curexp, int _addexp, System.Action _uplveffect = null, System.Action _callback = null, bool _expbar_is_fliped = false) //Player
	{
		initValue ();

		curexp = _curexp;
		addexp = _addexp;
		callback = _callback;
		uplveffect = _uplveffect;
		type = "player";
		expbar_is_fliped = _expbar_is_fliped;
		// Draws the starting total immediately and records its level in compareLvPrev, so later
		// frames compare against it.
		applyExp (curexp);
	}

	public void init(int _curexp, int _addexp, int _maxexp, int _maxlv, float _pow, System.Action _uplveffect = null, System.Action _callback = null, bool _expbar_is_fliped = false) //Heros
	{
		initValue ();
		
		curexp = _curexp;
		addexp = _addexp;
		maxexp = _maxexp;
		maxlv = _maxlv;
		pow = _pow;
		callback = _callback;
		uplveffect = _uplveffect;
		type = "hero";
		expbar_is_fliped = _expbar_is_fliped;
		applyExp (curexp);
	}

	public void startAnim()
	{
		startAnimExpBar = true;
	}

	private void initValue()
	{
		startAnimExpBar = false;
		expbar_is_fliped = false;
		callback = null;
		uplveffect = null;
		curTime = 0f;
		curexp = 0;
		addexp = 0;
		maxexp = 0;
		maxlv = 0;
		pow = 0;
		compareLvPrev = 999999;
	}

	void Update () 
	{
		animExpProgressBar ();
	}

	private void animExpProgressBar()
	{
		if(startAnimExpBar)
		{
			curTime += Time.deltaTime;
			// Mathf.Lerp clamps its factor to 0..1 and the cast truncates, e.g. curexp 100, addexp
			// 50, curTime 0.5 gives 125; once curTime passes 1 the result stays at 150.
			int res = (int)Mathf.Lerp((float)curexp, (float)(curexp + addexp), second_for_exp_bar_display * curTime);
			
			applyExp(res);
			
			// The frame that crosses the limit has already applied the clamped final total above,
			// so the bar ends exactly at curexp + addexp.
			if(curTime > second_for_exp_bar_display)
			{
				startAnimExpBar = false;

				if(callback != null)
				{
					callback.Invoke();
					callback = null;
				}
			}
		}
	}

	private void applyExp(int curTimeExp)
	{
		// type is null until an init call, so applyExp, and therefore startAnim, must follow init.
		if(type.Equals("hero"))
		{
			ExpPet exp = new ExpPet(curTimeExp, maxexp, maxlv, pow);
			// Fires once per frame in which the level rose, so a jump of several levels within one
			// frame still gives one call.
			if(compareLvPrev != exp.GetLevel() && compareLvPrev < exp.GetLevel() && uplveffect != null)
			{
				uplveffect.Invoke();
			}
			compareLvPrev = exp.GetLevel();

			applyToExpBar(exp.GetCurrFloatExp(), exp.GetLevel(), exp.GetRequireEXPinString(true), exp.GetReqTotalEXPinString(true), exp.GetCurrPercentageExp());
			expbar.transform.Find("ExpLabel").GetComponent<UILabel>().text = "Lv." + exp.GetLevel() + "  " + exp.GetRequireEXPinString(true) + " / " + exp.GetReqTotalEXPinString(true) + " (" + exp.GetCurrPercentageExp() + ")";
		}
		else
		{
			ExpCharacter exp = new ExpCharacter(curTimeExp);
			if(compareLvPrev != exp.GetLevel() && compareLvPrev < exp.GetLevel() && uplveffect != null)
			{
				uplveffect.Invoke();
			}
			compareLvPrev = exp.GetLevel();

			applyToExpBar(exp.GetCurrFloatExp(), exp.GetLevel(), exp.GetRequireEXPinString(true), exp.GetReqTotalEXPinString(true), exp.GetCurrPercentageExp());
			expbar.transform.Find("ExpLabel").GetComponent<UILabel>().text = "Lv." + exp.GetLevel() + "  " + exp.GetRequireEXPinString(true) + " / " + exp.GetReqTotalEXPinString(true) + " (" + exp.GetCurrPercentageExp() + ")";
		}
	}
	
	/// <summary>
	/// 做進度條相關動畫
	/// </summary>
	private void applyToExpBar(float _res_float_exp, int _lv, string _reqexp, string _totalexp, string _percentage)
	{
		// A flipped bar fills from the other side, so the fraction is mirrored: 0.3 shows as 0.7.
		expbar.GetComponent<UIProgressBar> ().value = expbar_is_fliped ? 1 - _res_float_exp : _res_float_exp;
		// The public res_ fields keep the last applied values for other code to read; the stored
		// float is the unmirrored fraction.
		res_float_exp = _res_float_exp;
		
		res_lv_display = _lv.ToString();
		res_exp_display = _reqexp + " / " + _totalexp;
		res_exp_percentage = _percentage;
	}
}
