/*
 * Stores an attack effect's display settings as strings and parses most of them to int on every
 * read; the image and sound names are returned as stored.
 */
using UnityEngine;

public class BattleAttackEffect {
	private bool isFlyingObj;
	private string EffectSize="45";
	private string FPS="15";
	private string CountCol="0";
	private string CountRow="0";
	private string DisplayOffsetY="0";
	private string ImageName="0";
	private string DisplayWhichRow="-1";
	private string SoundName="0";
	
	public BattleAttackEffect (bool _isFlyingObj,string _EffectSize,string _FPS,string _CountCol,string _CountRow
		,string _DisplayOffsetY,string _ImageName,string _DisplayWhichRow,string _SoundName) {
		isFlyingObj=_isFlyingObj;
		EffectSize=_EffectSize;
		FPS=_FPS;
		CountCol=_CountCol;
		CountRow=_CountRow;
		DisplayOffsetY=_DisplayOffsetY;
		ImageName=_ImageName;
		DisplayWhichRow=_DisplayWhichRow;
		SoundName=_SoundName;
	}

	public bool getisFlyingObj(){
		return isFlyingObj;
	}

	/// <summary>
	/// int.Parse runs on each call and throws FormatException for non-numeric text or
	/// OverflowException beyond int range. Bad data therefore fails when it is read, not when the
	/// object is constructed.
	/// </summary>
	public int getEffectSize(){
		return int.Parse(EffectSize);
	}	

	public int getFPS(){
		return int.Parse(FPS);
	}	

	public int getCountCol(){
		return int.Parse(CountCol);
	}	

	public int getCountRow(){
		return int.Parse(CountRow);
	}	

	public int getDisplayOffsetY(){
		return int.Parse(DisplayOffsetY);
	}	

	public string getImageName(){
		return ImageName;
	}	

	public int getDisplayWhichRow(){
		return int.Parse(DisplayWhichRow);
	}	
	
	public string getSoundName(){
		return SoundName;
	}	

		
}
