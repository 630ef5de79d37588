/*
 * Stages the special-skill cut-in during battle. call, run as a coroutine, hides status displays,
 * dims the background, fades in the skill sign, dims every unit of both teams except the launcher,
 * spawns the cut-in and then shakes the camera; release fades all of these back. Every fade goes
 * through initBrightOrDark on the effect creater of the BattleMaster found in Start.
 */
using UnityEngine;
using System.Collections;

public class SkillPerformence : MonoBehaviour 
{
	private BattleMaster gfc;

	//奧義表演的橘框與蒙版
	public GameObject BgPanelTextureGo;
	public GameObject SkillPicTextureGo;

	// Use this for initialization
	void Start () 
	{
		// Found by object name; call and release use gfc, so they must run after Start.
		gfc = GameObject.Find ("GameFlowControl").GetComponent<BattleMaster> ();
	}

	/// <summary>
	/// 進入施放奧義的演出
	/// </summary>
	public IEnumerator call (string skillSpecialPicName, string skillName, Texture skillLauncherPic, string launcherName, int eyePos) 
	{
		gfc.StatusShow = false;
		gfc.ToggleHideHeroInfoDisplay();

		//背景變暗
		gfc.code_effect_creater.initBrightOrDark (BgPanelTextureGo, BgPanelTextureGo.GetComponent<UITexture>().alpha, 0.1f, BattleMaster.SKILL_CUT_IN_EFFECT_FADE_EFFECT_DURATION);
		//逐漸顯示招牌
		SkillPicTextureGo.GetComponent<UITexture>().mainTexture = gfc.image_data.getBackSkillSquareTexture(skillSpecialPicName);
		gfc.code_effect_creater.initBrightOrDark (SkillPicTextureGo, SkillPicTextureGo.GetComponent<UITexture>().alpha, 1, BattleMaster.SKILL_CUT_IN_EFFECT_FADE_EFFECT_DURATION);

		//己方
		GameObject[] gos = GameObject.FindGameObjectsWithTag (gfc.TagNameSelfTeam);
		UpdateAlphaProcess (gos, launcherName, "toDark");

		//敵方
		gos = GameObject.FindGameObjectsWithTag (gfc.TagNameEnemyTeam);
		UpdateAlphaProcess (gos, launcherName, "toDark");

		gfc.code_effect_creater.initSkillCutIn (skillLauncherPic, skillName, eyePos);

		// This wait scales with BattleMaster.TimeScale; the later one-second wait does not.
		yield return new WaitForSeconds(0.5f * BattleMaster.TimeScale);
		gfc.ApplyCameraShake(6, 0.2f);

		yield return new WaitForSeconds (1);
	}

	/// <summary>
	/// 結束施放奧義的演出
	/// </summary>
	/// <param name="launcherName">施放者名稱</param>
	public IEnumerator release (string launcherName) 
	{
		//背景恢復亮度
		gfc.code_effect_creater.initBrightOrDark (BgPanelTextureGo, 0.1f, 1, BattleMaster.SKILL_CUT_IN_EFFECT_FADE_EFFECT_DURATION);
		//去除招牌
		gfc.code_effect_creater.initBrightOrDark (SkillPicTextureGo, SkillPicTextureGo.GetComponent<UITexture>().alpha, 0, BattleMaster.SKILL_CUT_IN_EFFECT_FADE_EFFECT_DURATION);

		//己方
		GameObject[] gos = GameObject.FindGameObjectsWithTag (gfc.TagNameSelfTeam);
		UpdateAlphaProcess (gos, launcherName, "toBright");

		//敵方
		gos = GameObject.FindGameObjectsWithTag (gfc.TagNameEnemyTeam);
		UpdateAlphaProcess (gos, launcherName, "toBright");

		// A zero-second wait still yields, so the coroutine ends on a later frame.
		yield return new WaitForSeconds (0);
	}

	private void UpdateAlphaProcess(GameObject[] gos, string launcherName, string dir)
	{
		foreach(GameObject go in gos)
		{
			// Units are matched to the launcher by GameObject name; any dir other than "toBright"
			// or "toDark" changes nothing.
			if (!go.name.Equals (launcherName))
			{
				if (dir.Equals("toBright"))
				{
					UpdateAlphaProcessCall(go, 1);
				}
				else if (dir.Equals("toDark"))
				{
					UpdateAlphaProcessCall(go, 0.5f);
				}
			}
		}
	}

	private void UpdateAlphaProcessCall(GameObject go, float a)
	{
		// Fades the unit's "Texture" child from its current alpha, so a fade that is already
		// part-way continues from where it is.
		gfc.code_effect_creater.initBrightOrDark (go.transform.Find ("Texture").gameObject, go.transform.Find ("Texture").GetComponent<UITexture> ().color.a, a, BattleMaster.SKILL_CUT_IN_EFFECT_FADE_EFFECT_DURATION);
	}
}
