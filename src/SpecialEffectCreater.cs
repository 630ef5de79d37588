/*
 * Spawns and removes battle visual effects. Most are made by cloning a seed object under its own
 * panel with NGUITools.AddChild and configuring the clone before use. They cover flying
 * projectiles, impact and buff bursts, damage numbers, stacked buff and talent alerts, skill and
 * round cut-ins, halos, background fades and a level-up burst. Alerts read the current wave, round
 * and action from the BattleMaster on the same object, and popups get a sorting order above every
 * existing "PopHUDTag" panel. Alpha fades are added as TweenAlpha components, and releaseBgDark
 * removes them once they finish.
 */
using UnityEngine;

public class SpecialEffectCreater : MonoBehaviour 
{
	/// <summary>
	/// Taken from this same GameObject in Start; every method that reads it needs Start to have
	/// run.
	/// </summary>
	private BattleMaster gfc;

	/// <summary>
	/// Each panel/seed pair below serves one group of init methods, which clone the seed under the
	/// panel.
	/// </summary>
	public GameObject target_effect_panel;
	public GameObject effect_seed;
	public GameObject effect_default_buff_seed;

	public GameObject target_hud_panel;
	public GameObject hud_seed;

	public GameObject cut_in_effect_panel;
	public GameObject cut_in_effect_seed;

	public GameObject ink_brush_effect_panel;
	public GameObject ink_brush_effect_seed;

	public GameObject target_halo_panel;
	public GameObject halo_seed;

	public GameObject target_alpha_panel;
	public GameObject alpha_seed;

	public GameObject alert_buff_panel;
	public GameObject alert_buff_seed;

	/// <summary>
	/// Cloned under target_effect_panel, not a panel of its own.
	/// </summary>
	public GameObject level_up_effect_seed;

	void Start () 
	{
		gfc = gameObject.GetComponent<BattleMaster> ();
	}

	/// <summary>
	/// 飛行物體
	/// 如飛鏢前後兩階段
	/// </summary>
	/// <param name="startPos">起始位置</param>
	/// <param name="targetPos">目標位置</param>
	/// <param name="_size">物體大小</param>
	/// <param name="_spd">物體速度</param>
	/// <param name="_tilesX">影格X方向數量</param>
	/// <param name="_tilesY">影格Y方向數量</param>
	/// <param name="_image">貼圖名稱</param>
	/// <param name="_displayRow">需要特別處理的行號</param>
	public void initFlyingObj(Vector2 startPos, 
	                          Vector2 targetPos, 
	                          bool _loopOnce, 
	                          float _size, 
	                          int _spd, 
	                          int _tilesX, 
	                          int _tilesY, 
	                          string _image, 
	                          System.Action callback = null,
	                          int _displayRow = -1)
	{
		// The clone starts from the seed's state; the setup below runs only when an image name is
		// given, but animation and movement are set up either way.
		GameObject tmpEffect = NGUITools.AddChild (target_effect_panel , effect_seed);
		
		/// 當有貼圖時, 處理貼圖方面的問題
		if (_image != null) {
			gfc.bsm.genNguiSound (gfc.bsm.battle_normal_fe_launch);
			
			tmpEffect.transform.localPosition = new Vector3 (startPos.x , startPos.y , 0);
			tmpEffect.transform.localScale = new Vector3 (_size , _size , _size);

			// A new material per clone, so changing its offset, scale or texture leaves other
			// effects untouched.
			tmpEffect.renderer.material = new Material (Shader.Find("Custom/BattleCustomColoredParticles"));
			tmpEffect.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 0));
			tmpEffect.renderer.material.SetTextureScale ("_MainTex", Vector2.zero);

			/// 改成使用 image_data 去吃 Texture
			tmpEffect.renderer.material.mainTexture = gfc.image_data.getBackFlyObjTexture(_image);
			
			// 99 keeps projectiles beneath impact and buff bursts, which use 100.
			tmpEffect.renderer.sortingOrder = 99;
		}
		// The animation gets no callback here; the callback goes to MoveToTarget instead.
		tmpEffect.GetComponent<AnimateSprite> ().init (_tilesX , _tilesY , _spd, _loopOnce, null, _displayRow);

		/// 給予一個移動腳本送進去開打
		tmpEffect.AddComponent<MoveToTarget> ().init (startPos, targetPos, callback);
		
		tmpEffect.SetActive (true);
	}

	/// <summary>
	/// 攻擊效果
	/// 如撞到之後炸開的效果
	/// </summary>
	/// <param name="targetPos">目標位置</param>
	/// <param name="_size">物體大小</param>
	/// <param name="_spd">物體速度</param>
	/// <param name="_tilesX">影格X方向數量</param>
	/// <param name="_tilesY">影格Y方向數量</param>
	/// <param name="_image">貼圖名稱</param>
	/// <param name="_displayRow">需要特別處理的行號</param>
	public void initEffect(Vector2 targetPos, 
	                       bool _loopOnce, 
	                       float _size, 
	                       int _spd, 
	                       int _tilesX, 
	                       int _tilesY, 
	                       int _yOffset, 
	                       string _image, 
	                       AudioClip _ac, 
	                       System.Action callback = null,
	                       int _displayRow = -1)
	{
		GameObject tmpEffect = NGUITools.AddChild (target_effect_panel , effect_seed);
		
		/// 當有貼圖時, 處理貼圖方面的問題
		if (_image != null) {
			tmpEffect.transform.localPosition = new Vector3 (targetPos.x , targetPos.y +_yOffset , 0);
			tmpEffect.transform.localScale = new Vector3 (_size , _size , _size);
			// Rotated 90 degrees on X, as are the buff and level-up bursts.
			tmpEffect.transform.localRotation = Quaternion.Euler (new Vector3 (90, 0 , 0));

			tmpEffect.renderer.material = new Material (Shader.Find("Custom/BattleCustomColoredParticles"));
			tmpEffect.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 0));
			tmpEffect.renderer.material.SetTextureScale ("_MainTex", Vector2.zero);

			/// 改成使用 image_data 去吃 Texture
			tmpEffect.renderer.material.mainTexture = gfc.image_data.getBackAttackObjTexture(_image);
			tmpEffect.renderer.sortingOrder = 100;
		}
		// Speed is scaled by TimeScale and truncated, e.g. speed 10 gives 15 at TimeScale 1.5 and
		// 2 at TimeScale 0.25; here the callback is tied to the animation.
		tmpEffect.GetComponent<AnimateSprite> ().init (_tilesX , _tilesY , (int)(_spd*BattleMaster.TimeScale) , _loopOnce, callback, _displayRow);

		if (_ac != null) {
			gfc.bsm.genNguiSound(_ac);
		}
		
		tmpEffect.SetActive (true);
	}

	/// <summary>
	/// 預設加成爆炸效果
	/// 撞到時, 若沒有衝擊效果, 但該技能是有金幣等加成時, 會呼叫這個
	/// type = buff | heal | talent | debuff
	/// </summary>
	/// <param name="targetPos">Target position.</param>
	/// <param name="type">Effect type.</param>
	public void initDefaultBuffEffect(Vector2 targetPos, 
	                                  string type,
	                                  System.Action callback = null)
	{
		GameObject tmpEffect = NGUITools.AddChild (target_effect_panel , effect_default_buff_seed);
		
		tmpEffect.transform.localPosition = new Vector3 (targetPos.x , targetPos.y , 0);
		int size = 50;
		tmpEffect.transform.localScale = new Vector3 (size , size , size);
		tmpEffect.transform.localRotation = Quaternion.Euler (new Vector3 (90, 0 , 0));

		// No new material here: renderer.material gives this renderer its own material instance,
		// so the tint below stays on this clone.
		tmpEffect.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 0));
		tmpEffect.renderer.material.SetTextureScale ("_MainTex", Vector2.zero);
		
		Color32 c = Color.white;
		// Unknown types fall back to the same white as "buff"; every tint has alpha 200.
		switch(type){
		case "buff"		: c = new Color32(255, 255, 255, 200);	break;
		case "heal"		: c = new Color32(0,   255, 0,   200);	break;
		case "talent"	: c = new Color32(0,   255, 255, 200);	break;
		case "debuff"	: c = new Color32(0,   0,   0,   200);	break;
		default			: c = new Color32(255, 255, 255, 200);	break;
		}
		tmpEffect.renderer.material.SetColor("_TintColor", c);

		tmpEffect.renderer.sortingOrder = 100;

		// Fixed 3 by 3 frame sheet at speed 10, played once.
		tmpEffect.GetComponent<AnimateSprite> ().init (3 , 3 , 10, true, callback);
		
		tmpEffect.SetActive (true);
	}

	/// <summary>
	/// 炸出攻擊結果
	/// 這邊才真正結算, 飛行時不算
	/// </summary>
	/// <param name="targetPos">血條所在位置</param>
	/// <param name="value">外部傳入的HP值</param>
	/// <param name="shake">是否震動</param>
	public void initAttackValue(Vector2 targetPos, int value, bool shake = true)
	{
		GameObject tmpEffect = NGUITools.AddChild (target_hud_panel , hud_seed);
		// Placed above every existing "PopHUDTag" panel, so the newest number draws on top.
		tmpEffect.GetComponent<UIPanel>().sortingOrder = assignLayerSortingOrder("PopHUDTag");
		tmpEffect.GetComponent<PopHUDNumeral> ().init (value, targetPos, shake);
	}

	public void initAlertBuffAtSelf(Vector3 selfPos, int target_count)
	{
		int talentGapCount = 0;
		// Looks up the target entry of the current wave, round and hero action; target_count
		// selects which target.
		BattleDamageTarget targetInfo = BattleMaster.data.getBattleProcess(gfc.CurrentWave).getRounds(gfc.CurrentRound).getHeroAction(gfc.CurrentAction).getTarget(target_count);
		
		if(!targetInfo.getSelfIsNoTalentSkillWhenDamage())
		{
			for(int i = 0; i < targetInfo.getSelfTalentSkillWhenDamageLength(); i++)
			{
				// Each talent sits lower than the last, at y = selfPos.y - (OFFSET + n * GAP) with
				// n its index, and n also staggers its fade.
				genAlertBuff(new Vector2(selfPos.x, selfPos.y - (BattleMaster.TALENT_SKILL_SHOW_ALERT_OFFSET + talentGapCount * BattleMaster.TALENT_SKILL_SHOW_ALERT_GAP)), targetInfo.getSelfTalentSkillName(i), "talent", talentGapCount);
				talentGapCount ++;
			}
		}
	}

	public void initAlertBuffAtTarget(int target_count, Vector3[] targetPos)
	{
		int gapCount = 0;	
		BattleDamageTarget targetInfo = BattleMaster.data.getBattleProcess(gfc.CurrentWave).getRounds(gfc.CurrentRound).getHeroAction(gfc.CurrentAction).getTarget(target_count);
		
		// Buffs and then talents share gapCount, so talent alerts continue the column below the
		// last buff.
		for(int i = 0; i < targetInfo.getBuffWhenDamageLength(); i++)
		{
			// The label comes from key "battle_buff_" plus the buff id padded to two digits, e.g.
			// id 7 gives "battle_buff_07"; DetermainBuffType returning true means "buff", false
			// means "debuff".
			genAlertBuff(new Vector2(targetPos[target_count].x, targetPos[target_count].y  - (BattleMaster.TALENT_SKILL_SHOW_ALERT_OFFSET + gapCount * BattleMaster.TALENT_SKILL_SHOW_ALERT_GAP)),  LanguageSetting.getString("battle_buff_"+StringUtility.intPadZeroToString(targetInfo.getBuffWhenDamage(i),2)), gfc.buff_control.DetermainBuffType(targetInfo.getBuffWhenDamage(i))?"buff":"debuff", gapCount);

			// Team "0" is read from the own hero list and "1" from the current wave's enemy list,
			// both indexed by the parsed target position; any other team value skips
			// checkDuplicate.
			if(targetInfo.getTargetTeam().Equals("0"))//如果是自己
			{
				BattleHero heroInfo = BattleMaster.data.getSelfHeroList(int.Parse(targetInfo.getTargetPos()));
				gfc.buff_control.checkDuplicate(heroInfo, targetInfo.getBuffWhenDamage(i));
			}
			else if(targetInfo.getTargetTeam().Equals("1")) //如果是敵人
			{
				BattleHero enemyInfo = BattleMaster.data.getBattleProcess(gfc.CurrentWave).getEnemyHeroLists(int.Parse(targetInfo.getTargetPos()));
				gfc.buff_control.checkDuplicate(enemyInfo, targetInfo.getBuffWhenDamage(i));
			}
			gapCount ++;
		}

		if(!targetInfo.getTargetIsNoTalentSkillWhenDamage()) //不是會有 (等於 是空值 時)
		{
			for(int i = 0; i < targetInfo.getTargetTalentSkillWhenDamageLength(); i++)
			{
				genAlertBuff(new Vector2(targetPos[target_count].x, targetPos[target_count].y  - (BattleMaster.TALENT_SKILL_SHOW_ALERT_OFFSET + gapCount * BattleMaster.TALENT_SKILL_SHOW_ALERT_GAP)), targetInfo.getTargetTalentSkillName(i), "talent", gapCount);
				gapCount ++;
			}
		}
	}

	public void genAlertBuff(Vector2 targetPos, string buffName, string type, int offset)
	{
		GameObject tmp = NGUITools.AddChild (alert_buff_panel , alert_buff_seed);
		tmp.GetComponent<UIPanel>().sortingOrder = assignLayerSortingOrder("PopHUDTag");
		tmp.GetComponent<PopHUDBuff> ().init (targetPos, buffName, type);
		// The fade-out waits 1 second plus 0.1 per slot, e.g. offset 3 waits 1.3 seconds, so
		// stacked alerts leave one after another.
		tmp.GetComponent<TweenAlpha> ().delay = 1 + 0.1f*offset;
	}

	private int assignLayerSortingOrder(string tagName)
	{
		// Returns one more than the highest sortingOrder among objects with the tag, e.g. 3, 7 and
		// 5 give 8; with no such objects, or only negative orders, it returns 0. Every tagged
		// object must carry a UIPanel.
		int nowSortingOrder = 0;

		GameObject[] allGo = GameObject.FindGameObjectsWithTag (tagName);
		for(int i = 0; i < allGo.Length; i ++)
		{
			if(allGo[i].GetComponent<UIPanel>().sortingOrder >= nowSortingOrder)
			{
				nowSortingOrder = allGo[i].GetComponent<UIPanel>().sortingOrder + 1;
			}
		}
		return nowSortingOrder;
	}

	#region Cut In 相關, 用 接口 的 強制奧義 Skill Cut In

	/// <summary>
	/// 顯示強制奧義的 Cut In 處理
	/// </summary>
	/// <param name="skillLauncherPic">Skill launcher pic.</param>
	/// <param name="skillName">Skill name.</param>
	/// <param name="eyePos">Eye position.</param>
	public void initSkillCutIn(Texture skillLauncherPic, string skillName, int eyePos)
	{
		GameObject localSkillPerformence = NGUITools.AddChild (cut_in_effect_panel, cut_in_effect_seed);

		//預設是眼睛在臉的正上方 : 1
		localSkillPerformence.transform.Find("FrontPanel/HeroTexture/HeroTexture").GetComponent<UITexture>().mainTexture = skillLauncherPic;
		// Each step of eyePos moves the portrait 14 units: y = -(SKILL_PERFORM_CHAR_OFFSET -
		// eyePos) * 14, so an eyePos equal to that constant gives 0.
		localSkillPerformence.transform.Find("FrontPanel/HeroTexture/HeroTexture").localPosition =  new Vector3(0, -((BattleMaster.SKILL_PERFORM_CHAR_OFFSET - eyePos) * 14), 0);
		localSkillPerformence.transform.Find("FrontPanel/SkillLabel").GetComponent<UILabel>().text = skillName;

		localSkillPerformence.SetActive (true);
	}

	/// <summary>
	/// 銷毀強制奧義的 Cut In 處理
	/// </summary>
	/// <param name="tmp">Tmp.</param>
	public void releaseSkillCutIn(GameObject tmp)
	{
		// Destroys the object the caller hands back; this class keeps no reference to the clones
		// it creates.
		Destroy(tmp);
	}

	#endregion

	#region Ink Cut In 相關, 用 接口 的 Ink Skill Cut In

	/// <summary>
	/// 顯示 進場/結算 的 Ink Cut In 處理
	/// </summary>
	/// <param name="spriteName">Sprite name.</param>
	public void initInkCutIn(string spriteName, Vector2 size, System.Action callback = null)
	{
		GameObject localSkillPerformence = NGUITools.AddChild (ink_brush_effect_panel, ink_brush_effect_seed);
		
		UISprite sp = localSkillPerformence.transform.Find("FrontPanel/Sprite").GetComponent<UISprite>();
		sp.spriteName = spriteName;
		sp.width = (int)size.x;
		sp.height = (int)size.y;

		if(callback != null)
		{
			// Only the method name is written into the second onFinished entry of the second
			// TweenAlpha; that entry's target stays as set on the prefab, so the prefab must have
			// both.
			localSkillPerformence.transform.Find("FrontPanel").GetComponents<TweenAlpha> ()[1].onFinished[1].methodName = callback.Method.Name;
		}

		localSkillPerformence.SetActive (true);
	}


	public void initInkCutInDisplayRound(int round, System.Action callback = null, System.Action callbackInMiddle = null)
	{
		// Rounds 1 to 99 are built from glyph sprites; -1 and every other value show a single
		// fixed sprite instead.
		if(round > 0 && round < 100)
		{
			GameObject localSkillPerformence = NGUITools.AddChild (ink_brush_effect_panel, ink_brush_effect_seed);
			
			GameObject seed = localSkillPerformence.transform.Find("FrontPanel/Sprite").gameObject;
			// The prefab's sprite is detached from FrontPanel and hidden, then used as the clone
			// template for each glyph and destroyed once they exist.
			seed.transform.parent = ink_brush_effect_panel.transform; //預先拔出來
			seed.SetActive (false);

			//組成 Round NO.
			string roundString = round.ToString().Trim();
			int len = roundString.Length;
			string spriteNameGroup = string.Empty;
			
			// Glyph codes are '_' for the ten sprite, '@' and '#' for head and tail, and digits
			// for their own sprites; 10 gives "_" and 15 gives "_5".
			if(round/10 == 1) //10 ~ 19
			{
				if(roundString[1].Equals('0'))
				{
					spriteNameGroup = "_"; //該key部分套用白色底色的
				}
				else
				{
					spriteNameGroup = "_" + roundString[1];
				}
			}
			else
			{
				if(round%10 == 0) // 20, 30, 40..
				{
					// e.g. 20 gives "2_", read as two-ten.
					spriteNameGroup = round/10 + "_";
				}
				else         // 其它部分
				{
					for(int i = 0; i < len; i ++)
					{
						spriteNameGroup += roundString[i];
						// i % 1 is always 0, so a '_' follows every digit but the last: 23 gives
						// "2_3" and 7 gives "7".
						if(i % 1 == 0 && i != len - 1) //前半段
						{
							spriteNameGroup += "_";
						}
					}
				}
			}
			
			//Add Round Head and Foot
			spriteNameGroup = "@" + spriteNameGroup + "#";
			
			//規劃出來
			for(int i = 0; i < spriteNameGroup.Length; i ++)
			{
				GameObject tmp = NGUITools.AddChild(localSkillPerformence.transform.Find("FrontPanel").gameObject, seed);
				// Appends a three-digit index, e.g. "_002", so every clone has a distinct name in
				// build order.
				tmp.name = tmp.name + "_" + StringUtility.intPadZeroToString(i, 3);
				if(spriteNameGroup[i].Equals('_'))
				{
					tmp.GetComponent<UISprite>().spriteName = "Round_10";
				}
				else if(spriteNameGroup[i].Equals('@'))
				{
					tmp.GetComponent<UISprite>().spriteName = "Round_Text_Begin";
				}
				else if(spriteNameGroup[i].Equals('#'))
				{
					tmp.GetComponent<UISprite>().spriteName = "Round_Text_End";
				}
				else
				{
					// Digits map to "Round_0" plus the digit, e.g. '3' to "Round_03".
					tmp.GetComponent<UISprite>().spriteName =   "Round_0" + spriteNameGroup[i];
				}
				tmp.SetActive(true);
			}

			if (callback != null) 
			{
				localSkillPerformence.transform.Find ("FrontPanel").GetComponents<TweenAlpha> () [1].onFinished [1].methodName = callback.Method.Name;
			}

			if (callbackInMiddle != null) 
			{
				// The middle callback's name goes to the first onFinished entry of the first
				// TweenAlpha.
				localSkillPerformence.transform.Find ("FrontPanel").GetComponents<TweenAlpha> () [0].onFinished [0].methodName = callbackInMiddle.Method.Name;
			}

			Destroy(seed);
			localSkillPerformence.SetActive (true);
			// Reposition runs after activation so the grid lays out the newly added glyphs.
			localSkillPerformence.transform.Find ("FrontPanel").GetComponent<UIGrid>().Reposition();
		}
		else if(round == -1) //只在Tutor使用這個ID來標記
		{
			//戰鬥開始!防禦方雙頰可逐漸恢復所有生命直到100%。乘勝追擊然後殲滅敵人吧！
			initInkCutIn ("battle_tutor1_war_start", new Vector2 (395, 123), callback);
		}
		else //其它的特殊處理
		{
			// Covers 0, rounds from 100 up, and negatives other than -1.
			initInkCutIn ("RoundStart", new Vector2 (395, 123), callback);
		}
	}

	/// <summary>
	/// 銷毀 進場/結算 的 Ink Cut In 處理
	/// </summary>
	/// <param name="tmp">Tmp.</param>
	public void releaseInkCutIn(GameObject tmp)
	{
		Destroy(tmp);
	}
	#endregion
	
	#region Hero Halo 的部分, 用來產生光圈在英雄位置上
	/// <summary>
	/// 產生光暈圈圈
	/// </summary>
	/// <param name="targetPos">Target position.</param>
	/// <param name="size">Size.</param>
	/// <param name="color">Color.</param>
	public void initHaloCircle(Vector2 targetPos, int size, Color color)
	{
		GameObject tmp = NGUITools.AddChild (target_halo_panel, halo_seed);
		
		tmp.transform.localPosition = targetPos;
		// Width and height both take size, so the halo is square.
		tmp.GetComponent<UISprite>().width = size;
		tmp.GetComponent<UISprite>().height = size;
		tmp.GetComponent<UISprite>().color = color;
		
		tmp.SetActive (true);
	}

	/// <summary>
	/// 銷毀光暈圈圈
	/// </summary>
	/// <param name="tmp">Tmp.</param>
	public void releaseHaloCircle(GameObject tmp)
	{
		Destroy(tmp);
	}
	#endregion

	#region Background 的部分, 用來降低背景亮度
	/// <summary>
	/// 產生背景半透明漸層
	/// </summary>
	/// <param name="gap">Gap.</param>
	/// <param name="to">To.</param>
	/// <param name="color">Color.</param>
	public void initAlphaBackground(float gap, float to, Color color)
	{
		GameObject tmp = NGUITools.AddChild (target_alpha_panel, alpha_seed);
		
		tmp.GetComponents<TweenAlpha>()[1].delay = gap; // 告知combat hud需要出現的時間
		tmp.GetComponents<TweenAlpha>()[0].to = to;
		// The second tween starts at the alpha the first fades to, after a delay of gap seconds.
		tmp.GetComponents<TweenAlpha>()[1].from = to;
		tmp.GetComponent<UITexture>().color = color;
		
		tmp.SetActive (true);
	}

	/// <summary>
	/// 銷毀背景半透明漸層
	/// </summary>
	/// <param name="tmp">Tmp.</param>
	public void releaseAlphaBackground(GameObject tmp)
	{
		Destroy(tmp);
	}
	#endregion
	
	#region Background Bright or Dark 的部分
	public void initBrightOrDark(GameObject target, float target_bright_from, float target_bright_to, float fadeDuration = 1, float delay = 0)
	{
		// Adds a fresh TweenAlpha on every call, so repeated fades on one object stack as separate
		// components until releaseBgDark removes them.
		TweenAlpha tween = target.AddComponent<TweenAlpha>();
		tween.from = target_bright_from;
		tween.to = target_bright_to;
		tween.duration = fadeDuration;
		tween.delay = delay;
		// With ignoreTimeScale off, the fade follows Time.timeScale.
		tween.ignoreTimeScale = false;
		
		// The listener calls releaseBgDark by name; its first parameter is set to target so the
		// cleanup knows which object to scan.
		EventDelegate functionListener = new EventDelegate (this, "releaseBgDark");
		tween.onFinished.Add (functionListener);
		functionListener.parameters [0].obj = target;
	}
	
	public void releaseBgDark(GameObject obj)
	{
		// Destroys every disabled TweenAlpha on the object, not only the one that just finished,
		// and leaves running tweens in place.
		TweenAlpha[] tween = obj.GetComponents<TweenAlpha>();
		foreach(TweenAlpha t in tween)
		{
			if(!t.enabled)
			{
				Destroy(t);
			}
		}
	}
	
	#endregion


	/// <summary>
	/// 產生升級的動畫
	/// </summary>
	/// <param name="callback">回呼</param>
	public void initLevelUpEffect(System.Action callback = null)
	{
		GameObject tmpEffect = NGUITools.AddChild (target_effect_panel , level_up_effect_seed);
		
		tmpEffect.transform.localPosition = new Vector3 (260, 100 , 0);
		int size = 25;
		tmpEffect.transform.localScale = new Vector3 (size , size , size);
		tmpEffect.transform.localRotation = Quaternion.Euler (new Vector3 (90, 0 , 0));
		
		tmpEffect.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0, 0));
		tmpEffect.renderer.material.SetTextureScale ("_MainTex", Vector2.zero);
		
		tmpEffect.renderer.material.SetColor("_TintColor", new Color32(255, 79, 0, 150));
		
		// 305 draws the burst above the projectiles (99) and the impact and buff bursts (100) made
		// here.
		tmpEffect.renderer.sortingOrder = 305;
		
		// 1 by 3 frame sheet at speed 15, played once.
		tmpEffect.GetComponent<AnimateSprite> ().init (1,3 , 15, true, callback);
		
		tmpEffect.SetActive (true);
	}
}
