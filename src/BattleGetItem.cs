/*
 * Read-only record of one item gained in battle: its type code, picture name, display name,
 * quantity and flash frame type.
 */
using UnityEngine;
using System;

public class BattleGetItem {
	private int ItemType; //װ=2，寶石=3，藍鑽=4，物品(消耗品、干貨)=5，經驗卡=6，加成時間(不是金券)=7，金幣=8，白銀=9，銅=10,武將
	private string ItemPicName;//兌菇痄
	private string ItemName;	//兌菇靡
	private int GotQuan;//殟柹秶講杅
	private string FlashFrameType;

	
	public BattleGetItem (int _ItemType,string _ItemPicName,string _ItemName,int _GotQuan,string _FlashFrameType) {
		ItemType=_ItemType;
		ItemPicName=_ItemPicName;
		ItemName=_ItemName;
		GotQuan=_GotQuan;
		FlashFrameType=_FlashFrameType;
	}
	

	public int getItemType(){
		return ItemType;
	}
	
	public string getItemPicName(){
		return ItemPicName;
	}
	
	public string getItemName(){
		return ItemName;
	}
	
	public int getGotQuan(){
		return GotQuan;
	}
	
	public string getFlashFrameType(){
		return FlashFrameType;
	}
	
	/// <summary>
	/// Any value other than exactly "0" counts as having a flash frame, for example "1" or an empty
	/// string. A null FlashFrameType throws NullReferenceException here.
	/// </summary>
	public bool getHasFlashFrame(){
		return (FlashFrameType.Equals("0"))?false:true;
	}
		
		
}
