/*
 * Bridges the game to a Xiaomi SDK running in the Android activity. The call methods look up
 * UnityPlayer.currentActivity and invoke its Java methods init, loginXiaoMi and purchaseXiaoMi.
 * The public one-string methods receive results and store them in the public fields. setUUID also
 * moves the login scene forward, and both purchase callbacks turn a status code into a localized
 * prompt shown by PageHandleMaster on the GameFlowControl object. Start clears the stored strings
 * and keeps the object alive across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class CN_Sdk_Xiaomi : MonoBehaviour
{
	public string XiaoMi_Purchase_CallBackResultMsg;
	public string XiaoMi_Login_CallBackResultMsg;
	public string XiaoMi_Purchase_Finish_CallBackResultMsg;
	
	public string UUID;
	public string Name;

	public bool isDebugMode = true;

	static Dictionary<string, int> nameIndex;
	static Dictionary<string, int> priceIndex;

	void Start() 
	{
		XiaoMi_Purchase_CallBackResultMsg = string.Empty;
		XiaoMi_Login_CallBackResultMsg = string.Empty;
		XiaoMi_Purchase_Finish_CallBackResultMsg = string.Empty;
		UUID = string.Empty;
		Name = string.Empty;

		// Without this the component would be destroyed by the next scene load, losing the stored
		// results and the object the callbacks are delivered to.
		MonoBehaviour.DontDestroyOnLoad( this.gameObject );
	}

	private void CallLoginMainFlow()
	{
		// The login flow is told to continue only in the scene with build index 1, where a
		// GameFlowControl object with a LoginUseMainFlow component must exist; in any other scene
		// the call does nothing.
		if( Application.loadedLevel == 1 )
		{
			GameObject.Find( "GameFlowControl" ).GetComponent< LoginUseMainFlow >().AfterLoginFor_Xiaomi();
		}
	}	
	
	public void setUUID( string _UUID )
	{
		// The UUID is stored before the flow is notified, so the flow already sees the new value
		// if it reads it from this component.
		UUID = _UUID;
		CallLoginMainFlow();
	}

	public void setName( string _Name )
	{
		Name = _Name;
	}

	public void XiaoMi_Init()
	{
		// The using blocks release the Java references as soon as the call returns; Login and
		// Purchase follow the same pattern.
		using( AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer") ) 
		{
			using (AndroidJavaObject obj_Activity   = cls_UnityPlayer.GetStatic< AndroidJavaObject > ("currentActivity")) 
			{
				obj_Activity.Call("init");
			}
		}
	}
	
	public void XiaoMi_Login()
	{
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
		{
			using (AndroidJavaObject obj_Activity   = cls_UnityPlayer.GetStatic < AndroidJavaObject >("currentActivity")) 
			{
				obj_Activity.Call("loginXiaoMi");
			}
		}
	}
		
	public void XiaoMi_Login_CallBackResult( string XiaoMi_Login_CallBackResultMsg )
	{
		// The parameter has the same name as the field, so this. is needed; without it the value
		// would go to the parameter and be lost.
		this.XiaoMi_Login_CallBackResultMsg = XiaoMi_Login_CallBackResultMsg;
	}
	
	public void XiaoMi_Purchase(int request_type)
	{	
		// request_type indexes this table from 0 to 5, so 2 sends cytc_gold_1500. Any other value
		// throws IndexOutOfRangeException before purchaseXiaoMi is invoked. The second argument is
		// always 1.
		string[] payment_code =  { "cytc_gold_150" , "cytc_gold_750" , "cytc_gold_1500" , "cytc_gold_4500" , "cytc_gold_7500" , "cytc_gold_15000" };		
		using ( AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer") ) 
		{
			using ( AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic < AndroidJavaObject >("currentActivity") ) 
			{
				obj_Activity.Call( "purchaseXiaoMi", payment_code[ request_type ], 1 );
			}
		}
	}
	
	public void XiaoMi_Purchase_CallBackResult( string _XiaoMi_Purchase_CallBackResultMsg )
	{
		XiaoMi_Purchase_CallBackResultMsg = _XiaoMi_Purchase_CallBackResultMsg;
		
		// Without a GameFlowControl object carrying PageHandleMaster, the status is only stored
		// and no prompt appears.
		if( GameObject.Find( "GameFlowControl" ) != null && GameObject.Find( "GameFlowControl" ).GetComponent< PageHandleMaster >() != null )
		{
			string promptMsg = string.Empty;
			// Unknown codes fall back to the failure text, the same as an explicit failure, while
			// ACTION_EXECUTED gets the processing text.
			switch(XiaoMi_Purchase_CallBackResultMsg)
			{
				case "MI_XIAOMI_PAYMENT_SUCCESS":
					promptMsg = LanguageSetting.getString("xiaomi_payment_success");
					break;
				case "MI_XIAOMI_PAYMENT_ERROR_PAY_CANCEL":
					promptMsg = LanguageSetting.getString("xiaomi_payment_cancel");
					break;
				case "MI_XIAOMI_PAYMENT_ERROR_PAY_FAILURE":
					promptMsg = LanguageSetting.getString("xiaomi_payment_fail");
					break;
				case "MI_XIAOMI_PAYMENT_ERROR_ACTION_EXECUTED":
					promptMsg = LanguageSetting.getString("xiaomi_payment_processing");
					break;
				default:
					promptMsg = LanguageSetting.getString("xiaomi_payment_fail");
					break;
			}
			
			// Every branch assigns a lookup result, so the panel is skipped only when the
			// localized text comes back empty.
			if( !promptMsg.Equals( string.Empty ) )
			{
				GameObject.Find( "GameFlowControl" ).GetComponent< PageHandleMaster >().
					showPanel( false, true, false, false, promptMsg );
			}
		}
	}
	
	public void XiaoMi_Purchase_Finish_CallBackResult( string _XiaoMi_Purchase_Finish_CallBackResultMsg  )
	{
		// Uses the same mapping and display as the purchase callback, but keeps its code in a
		// separate field.
		XiaoMi_Purchase_Finish_CallBackResultMsg = _XiaoMi_Purchase_Finish_CallBackResultMsg;

		if( GameObject.Find( "GameFlowControl" ) != null && GameObject.Find( "GameFlowControl" ).GetComponent< PageHandleMaster >() != null )
		{
			string promptMsg = string.Empty;
			switch(XiaoMi_Purchase_Finish_CallBackResultMsg)
			{
				case "MI_XIAOMI_PAYMENT_SUCCESS":
					promptMsg = LanguageSetting.getString("xiaomi_payment_success");
					break;
				case "MI_XIAOMI_PAYMENT_ERROR_PAY_CANCEL":
					promptMsg = LanguageSetting.getString("xiaomi_payment_cancel");
					break;
				case "MI_XIAOMI_PAYMENT_ERROR_PAY_FAILURE":
					promptMsg = LanguageSetting.getString("xiaomi_payment_fail");
					break;
				case "MI_XIAOMI_PAYMENT_ERROR_ACTION_EXECUTED":
					promptMsg = LanguageSetting.getString("xiaomi_payment_processing");
					break;
				default:
					promptMsg = LanguageSetting.getString("xiaomi_payment_fail");
					break;
			}
			
			if( !promptMsg.Equals( string.Empty ) )
			{
				GameObject.Find( "GameFlowControl" ).GetComponent< PageHandleMaster >().
					showPanel( false, true, false, false, promptMsg );
			}
		}
	}
}
