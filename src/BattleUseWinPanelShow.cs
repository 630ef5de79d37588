/*
 * Fills and shows the victory panel after the story ends: money, texts, an experience bar and up
 * to WIN_SHOW_GAIN_ITEM_LIMIT dropped items. initPanel runs these steps in order and then plays
 * the win sound. The experience bar animates only when panelAnimFinished is called, and is handed
 * levelUpEffect and releaseForBtnClick to call, the latter revealing the buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleUseWinPanelShow : MonoBehaviour {

	BattleMaster gfc;

	private bool canUseBtn;

	private Transform expbar;

	// Use this for initialization
	void Start () {
		gfc = gameObject.GetComponent<BattleMaster>();
		expbar = gfc.WinPanel.transform.Find("Progress Bar");
		initValue();
	}

	private void initValue()
	{
		canUseBtn = false;
	}

	// 劇情結束顯示一次
	public IEnumerator initPanel()
	{
		initValue();
		
		// Waits one second before the panel appears; content and items are filled before the slide
		// tween is enabled.
		yield return new WaitForSeconds( 1 );
		gfc.WinPanel.SetActive(true);
		
		yield return StartCoroutine(ApplyContent());
		yield return StartCoroutine(ApplyGainItem());
		gfc.WinPanel.GetComponent< TweenPosition >().enabled	= true;
		gfc.WinPanel.transform.Find("Particle System").gameObject.SetActive(true);
		// Sorting order 305 makes the particles draw in front of renderers with lower orders.
		gfc.WinPanel.transform.Find("Particle System").renderer.sortingOrder = 305;
		
		yield return new WaitForSeconds( 0.5f ); 
		gfc.bsm.setAudioClip(gfc.bsm.battle_win_clip, false);
	}

	// 戰鬥勝利
	private IEnumerator ApplyContent()
	{
		applyMoney("GoldLabel", BattleMaster.data.getResult().getWinGainGold() );
		applyMoney("SilverLabel", BattleMaster.data.getResult().getWinGainSilver() );
		applyMoney("CopperLabel", BattleMaster.data.getResult().getWinGainCopper());
		gfc.WinPanel.transform.Find("DefaultLabel").GetComponent< UILabel >().text = LanguageSetting.getString("battle_win_gain_text") + ":";
		gfc.WinPanel.transform.Find("ExtraLabel").GetComponent< UILabel >().text = BattleMaster.data.getResult().getExtraDesc();
		gfc.WinPanel.transform.Find("NameLabel").GetComponent< UILabel >().text = BattleMaster.data.getResult().getWinStageName();
		
		expbar.GetComponent< ExpGlowEffect >().init(BattleMaster.data.getResult().getWinCharOriginalExp(),
		                                            BattleMaster.data.getResult().getWinCharGainExp(),
		                                            levelUpEffect,
		                                            releaseForBtnClick
		                                            );
		yield return null;
	}

	private IEnumerator ApplyGainItem()
	{		
		Transform ItemPanel = gfc.WinPanel.transform.Find("ItemPanel");
		Transform tmp;
		
		// Shows at most the limit: e.g. 7 drops with a limit of 5 fill Item0 to Item4; with fewer
		// drops the later slots are untouched.
		int len = BattleMaster.data.getResult().getWinItemDropListLength() > BattleMaster.WIN_SHOW_GAIN_ITEM_LIMIT ? BattleMaster.WIN_SHOW_GAIN_ITEM_LIMIT : BattleMaster.data.getResult().getWinItemDropListLength();
		for( int slot = 0 ; slot < len ; slot++)
		{
			BattleGetItem bgi = BattleMaster.data.getResult().getWinItemDropList(slot);
			tmp = ItemPanel.Find("Item" + slot);
			UITexture FrameTexture	= tmp.Find("FrameTexture").GetComponent< UITexture >();
			tmp.Find("IconTexture").GetComponent< UITexture >().mainTexture	= gfc.image_data.getBackItemIcon( bgi.getItemPicName() , bgi.getItemType());
			
			tmp.Find("NameLabel").GetComponent< UILabel >().text = bgi.getItemName();
			// The quantity is shown only when more than one was gained.
			tmp.Find("QuanLabel").GetComponent< UILabel >().text = bgi.getGotQuan() > 1 ? bgi.getGotQuan()+"": "";
		}

		yield return null;	
	}


	private void applyMoney(string labelName, int value)
	{
		// Money labels sit under BgSprite, and the value gets comma separators.
		gfc.WinPanel.transform.Find("BgSprite/" + labelName).GetComponent< UILabel >().text = StringUtility.addCommaToString(value);
	}

	// 動畫效果結束時撥放 slider 動畫
	public void panelAnimFinished()
	{
		expbar.GetComponent< ExpGlowEffect >().startAnim();
	}
	
	private void levelUpEffect()
	{
		gfc.code_effect_creater.initLevelUpEffect();
	}

	private void releaseForBtnClick()
	{
		canUseBtn = true;
		gfc.WinPanel.transform.Find("ButtonPanel").gameObject.SetActive(true);
	}
}
