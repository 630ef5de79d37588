/*
 * Sends login requests to the server as coroutines and acts on the replies. Each request joins its
 * fields with semicolons, encrypts them into an "action" form field and waits for LoadWWWUtility
 * to pass back the response through a callback. register and transfer save the raw response, while
 * checkLoginInfo parses it and moves the flow on through gfc. The finish flag is cleared when a
 * request starts and set when it ends, so callers can poll getFinish.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LoginRequestInterface : MonoBehaviour
{
	/// <summary>
	/// False while a request coroutine runs; set to true at its end whatever the response was.
	/// </summary>
	private bool finish;
	
	public LoginUseMainFlow gfc;
	
	// Use this for initialization
	void Start ()
	{
		finish = false;
		// checkLoginInfo relies on gfc being found here for page changes and flow steps.
		gfc = GameObject.Find ("GameFlowControl").GetComponent<LoginUseMainFlow> ();
	}
	
	public bool getFinish()
	{
		return this.finish;
	}
	
	public IEnumerator register(string name)
	{
		finish = false;

		string url = Master.URL + "register.php";
		string send_data = "register;";

		// With the flag set, the payload is "register;<name>;2;<UUID>"; otherwise it is
		// "register;<name>;1;-1", so the name "Ann" gives "register;Ann;1;-1".
		if (Master.IS_XIAOMI_VERSION) {
			send_data += name + ";2;" + GameObject.Find ("SDK_Xiaomi").GetComponent<CN_Sdk_Xiaomi>().UUID;
		} else {
			send_data += name + ";1;-1";
		}

		WWWForm form = new WWWForm();
		form.AddField("action", SecurityUtility.encrypt(send_data));
		string res = string.Empty;

		yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (string value) => { res = value; }));

		// When the callback leaves res null, nothing is saved, but finish is still set.
		if (res != null) {
			SaveAndLoadUtility.Save(res);
		}
		finish = true;
	}
	
	public IEnumerator transfer(string id, string pw)
	{
		finish = false;
		
		string url = Master.URL + "transfer.php";
		string send_data = "transfer;";
		// Replaces the first value, so id "123456789" with pw "12345" gives
		// "transfer;123456789;12345".
		send_data = "transfer;" + id + ";" + pw;
		
		WWWForm form = new WWWForm();
		form.AddField("action", SecurityUtility.encrypt(send_data));
		string res = string.Empty;

		yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (string value) => { res = value; }));
		
		if(res != null){
			SaveAndLoadUtility.Save(res);
		}
		finish = true;
	}
	
	public IEnumerator checkLoginInfo()
	{
		finish = false;
		
		string url = Master.URL + "logincheck.php";
		string send_data = string.Empty;
		if (Master.IS_XIAOMI_VERSION) {
			send_data += "logincheck;2;";
			send_data += GameObject.Find ("SDK_Xiaomi").GetComponent<CN_Sdk_Xiaomi>().UUID + ";";
			// In this branch a null ID, KEY or VERSION is sent as "-1"; the other branch
			// concatenates the values as they are.
			send_data += (DataMaster.ID == null ? "-1" : DataMaster.ID) + ";";
			send_data += (DataMaster.KEY == null ? "-1" : DataMaster.KEY) + ";";
			send_data += Master.VERSION == null ? "-1" : Master.VERSION;
		} else {
			send_data = "logincheck;1;-1;" + DataMaster.ID + ";" + DataMaster.KEY + ";" + Master.VERSION;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("action", SecurityUtility.encrypt(send_data));
		string res = string.Empty;

		yield return StartCoroutine(LoadWWWUtility.loadWWWwithForm(url, form, (string value) => { res = value; }));
		
		if(res != null){
			string tempdata = SplitUtility.GetStringFrom (res, "data");
			
			// set received data
			string[] dataGot = SplitUtility.SplitString (tempdata);
			
			if (dataGot [0].Equals ("fail")) {
				gfc.phm.gotoPage (LoginUseMainFlow.CONFIRM_PAGE, true);
			} else {
				gfc.Handle_FirstDraw = dataGot [2];
				DataMaster.PlayerData.setName (dataGot [1]);
				DataMaster.ID = dataGot [3];
				DataMaster.KEY = dataGot [4];
				// Later requests and the DLC download use these URLs from the server.
				Master.URL = dataGot [5];
				Master.DLCURL = dataGot [6];

				Debug.Log ("ID: " + DataMaster.ID);

				// A matching version finishes the login at once; otherwise the new version is
				// stored before the download starts.
				if (dataGot [0].Equals (Master.DLC_VERSION)) {
					Debug.Log ("Vaildate DLC Version match, skip DLC.");

					// do nth, goto intro
					gfc.FinishedLoginPage ();
				} else {
					Debug.Log ("Vaildate DLC Version not match, do DLC downloader.");
					// goto DLC, save DLC 
					Master.DLC_VERSION = dataGot [0];
					gfc.StartDLC();
				}
			}
		}
		finish = true;
	}
}
