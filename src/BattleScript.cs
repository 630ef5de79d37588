/*
 * Read-only record of one scripted display entry. It holds left and right picture names, the side
 * to show, a name, the content text and a sound effect name, all kept as the strings passed in.
 */
using UnityEngine;

public class BattleScript {
	private string LeftPic;
	private string RightPic;
	private string DisplaySide;
	private string DisplayName;
	private string DisplayContent;
	private string SoundEffect;
	
	public BattleScript (string _LeftPic,string _RightPic,string _DisplaySide,string _DisplayName
		,string _DisplayContent,string _SoundEffect) {
		LeftPic=_LeftPic;
		RightPic=_RightPic;
		DisplaySide=_DisplaySide;
		DisplayName=_DisplayName;
		DisplayContent=_DisplayContent;
		SoundEffect=_SoundEffect;
	}

	public string getLeftPic(){
		return LeftPic;
	}

	public string getRightPic(){
		return RightPic;
	}

	public string getDisplaySide(){
		return DisplaySide;
	}

	public string getDisplayName(){
		return DisplayName;
	}

	public string getDisplayContent(){
		return DisplayContent;
	}

	public string getSoundEffect(){
		return SoundEffect;
	}



		
}
