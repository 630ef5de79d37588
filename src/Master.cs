/*
 * Sets global app flags and server addresses and owns the shared SceneFlowManager. Awake keeps the
 * object across scenes, stops the screen from sleeping, fills the three address fields and loads
 * the language setting; Start restores normal time scale and creates sfm.
 */
using UnityEngine;


public class Master : MonoBehaviour {

	public static bool IS_CN_VERSION = true;
	
	public static string VERSION = "1.0.6"; //App current version
    public static string DLC_VERSION = "0000"; //app DLC zip current version
	public static bool IS_SOOMLA_VERSION;
	public static bool IS_XIAOMI_VERSION = true;

    
    public static string URL;
	public static string DLCURL;

	public static string SERVURL;
	public static SceneFlowManager sfm;
	
	void Awake(){
		
		GameObject.DontDestroyOnLoad(this.gameObject);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		InitializeIP();
		//檢查語言設定檔
		LanguageSetting.getSetting();
		
	}
	
	private void InitializeIP(){//接点切换及测试服务器的IP
        URL = "http://cn8.game-server.example/project2/"; //新主服务器中国
		DLCURL = "http://cn6.game-server.example/project2/";
		SERVURL = "http://cn8.game-server.example/project2/";
	}
	
	void Start(){
		Time.timeScale = 1;
		initSceneFlowManager();
	}
	
	
	/// <summary>
	/// Public and static so that PageHandleMaster can rebuild sfm before sending the player back to
	/// login.
	/// </summary>
	public static void initSceneFlowManager(){
		sfm = new SceneFlowManager();
		
	}
	
	void Update () {
	  
	
	}
}
