/*
 * Keeps game-wide state in static fields, from the login ID and KEY to player, VIP, mail, draw and
 * battle data; Start keeps the object across scene loads and gives PlayerData a fresh Player.
 */
using System.Collections.Generic;
using UnityEngine;


public class DataMaster : MonoBehaviour {

	/// <summary>
	/// PageHandleMaster resets ID and KEY to null when it returns to the login page.
	/// </summary>
	public static string ID=null;
	public static string KEY=null;
	
	public static Player PlayerData;
    public static List<int> VIP_REQUIRED_LIST = new List<int>();
	public static List<string> VIP_DESC_LIST = new List<string>();
	public static int[] EXP_CHARACTER_LIST;
	public static List<string> MAIL_READ_RECORD = new List<string>();
	
	public static string announce=string.Empty;

	public static bool GameFirstTimeOnline = true;
	
	
	public static string DrawData=string.Empty;
	public static int DrawTimes=0;

	public static string BattleStrData=string.Empty;
	public static string BattleStageExtraDetailForReplay=string.Empty;
	public static bool BattleReplay=false;

	
	void Start(){
		GameObject.DontDestroyOnLoad(this.gameObject);
		PlayerData = new Player();
	}
}
