/*
 * Brings the asset folders under the persistent data path in line with the file list the DLC
 * server publishes. mainFlow resets the state, hashes the local files in a fixed set of folders,
 * then downloads version.txt and parses its folder, name and MD5 records. compareVersion creates
 * missing folders, deletes local folders and files the server does not list, and queues every
 * server file that is missing locally or has a different hash. Queued files download one at a
 * time, each finished download starting the next, until finishUpdating sets updateFinished. While
 * the update page is shown, Update copies the status text and progress to it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

public class LoginUseCheckDLC : MonoBehaviour
{
	public LoginUseMainFlow gfc;
	
	/// <summary>
	/// folderList holds the server's folders; oldFolderList holds the known folders that exist
	/// locally.
	/// </summary>
	public List<string> folderList;
	public List<string> oldFolderList;
	/// <summary>
	/// Rows are [folder, file name, MD5 hex], so Length / 3 gives the row count.
	/// </summary>
	public string[,] fileList;
	public string[,] oldFileList;
	/// <summary>
	/// These two lists work as parallel queues: index i in both names one pending download, and
	/// they are added to and removed from together.
	/// </summary>
	public List<string> fileNeedToUpdateFileName = new List<string> ();
	public List<string> fileNeedToUpdateFolder = new List<string> ();

	/// <summary>
	/// Only these folder names are scanned locally, so folderHandler never deletes a local folder
	/// outside this set.
	/// </summary>
	private string[] folders = {
		"b_script", "background", "battle_bg", "chapter_icon", "char", "draw_icon", "icon_equipment", "icon_hero", "icon_item", "map_bg", "skill_pic", "skill_square", "sound", "txt"
	};

	public string localPath;
	private bool updateFinished;
	private string output;
	/// <summary>
	/// Fixed at the queue size during comparison; it is the denominator for progress.
	/// </summary>
	private int totalDownloadFileNumber;
	private float processBarPercentage;
	public GameObject ProgressBar;

	void Start ()
	{
		gfc = GameObject.Find ("GameFlowControl").GetComponent<LoginUseMainFlow> ();

		init ();
	}

	void init ()
	{
		output = string.Empty;
		localPath = Application.persistentDataPath;
		updateFinished = false;
		totalDownloadFileNumber = 0;
		processBarPercentage = 0f;

		// The lists are cleared rather than replaced; mainFlow calls init again, so each run
		// starts empty.
		folderList.Clear ();
		oldFolderList.Clear ();
		fileNeedToUpdateFileName.Clear ();
		fileNeedToUpdateFolder.Clear ();

		fileList = null;
		oldFileList = null;
	}
	
	public IEnumerator mainFlow ()
	{
		init ();

		yield return StartCoroutine (getLocalVersion ());
		yield return StartCoroutine (getServerVersion ());
	}

	/// <summary>
	/// get file in the local device, prepare for compare.
	/// </summary>
	/// <returns>The local version.</returns>
	IEnumerator getLocalVersion ()
	{
		output = LanguageSetting.getString ("login_update_gettingfile");

		// Waits one second after setting the status text, before the scan.
		yield return new WaitForSeconds (1f);

		getLocalFolder ();
		getLocalFile ();
	}
	
	public string getOutput ()
	{
		return this.output;
	}
	
	public bool getUpdateFinish ()
	{
		return this.updateFinished;
	}

	public float getProcessBarPercentage ()
	{
		return this.processBarPercentage;
	}
	
	/// <summary>
	/// get file in the sever, prepare to compare.
	/// </summary>
	IEnumerator getServerVersion ()
	{
		yield return StartCoroutine (getVersionDetail ());
	}
	
	/// <summary>
	/// Download version.txt and read the server's file list.
	/// </summary>
	IEnumerator getVersionDetail ()
	{
		diu.fuck = diu.fuck + "Run inside getServerVersion\n";
		output = LanguageSetting.getString ("login_update_connecting");

		string url = Master.DLCURL + "download/version.txt";
		WWW w = null;
		w = new WWW (url);

		yield return w;
		// On error only the status text changes: no comparison runs, and updateFinished stays
		// false.
		if (!string.IsNullOrEmpty (w.error)) {
			output = LanguageSetting.getString ("login_update_404");
			diu.fuck = diu.fuck + "Run Error1 getServerVersion\n";
		} else {
			diu.fuck = diu.fuck + "Run inside else 1 getServerVersion\n";
			string res = w.text.Trim ();
			string[] splited = SplitUtility.SplitStringByDefaultSymbol (res);
			
			List<string[]> records = new List<string[]> ();
			
			for (int count = 0; count < splited.Length; count ++) {

				// Each record gives folder, name and hash. If either the folder or the name fails
				// isPlainName, the whole record is dropped, so it never reaches folderList,
				// fileList or any path built from them.
				string[] fileRecordData = SplitUtility.GetStringListFrom (splited [count].Trim (), "file");

				if (!isPlainName (fileRecordData [0]) || !isPlainName (fileRecordData [1])) {
					continue;
				}

				bool recordExist = false;
				// Each folder name is added once, in order of first appearance.
				for (int rc = 0; rc < folderList.Count; rc ++) {
					if (folderList [rc].Equals (fileRecordData [0])){
						recordExist = true;
						break;
					}
				}
				if (!recordExist){
					folderList.Add (fileRecordData [0]);
				}

				records.Add (fileRecordData);
			}

			fileList = new string[ records.Count, 3];

			for (int count = 0; count < records.Count; count ++) {
				fileList [count, 0] = records [count] [0];
				fileList [count, 1] = records [count] [1];
				fileList [count, 2] = records [count] [2];
			}
			compareVersion ();
		}
		diu.fuck = diu.fuck + "Run finish getServerVersion\n";
	}
	
	/// <summary>
	/// Compare the version.					
	/// </summary>
	void compareVersion ()
	{
		diu.fuck = diu.fuck + "Run inside compareVersion\n";
		output = LanguageSetting.getString ("login_update_comparing");
		
		// Folders are created before any download writes into them, and fileHandler's delete pass
		// skips files in folders the server no longer lists, because folderHandler has already
		// removed those folders.
		folderHandler ();
		fileHandler ();

		totalDownloadFileNumber = fileNeedToUpdateFileName.Count;
		// With nothing queued, the update finishes at once with no wait and empty text.
		if (fileNeedToUpdateFileName.Count == 0) {

			StartCoroutine (finishUpdating (0f, string.Empty));

		} else {

			// When not on Wi-Fi, a confirmation is shown instead of downloading; the queue stays
			// filled for a later call to the public startDLC.
			if (iPhoneSettings.internetReachability != iPhoneNetworkReachability.ReachableViaWiFiNetwork) {

				gfc.phm.setWhichConfirmActionIsWaiting ("login_asking_request_wifi");
				gfc.phm.showPanel (false, false, false, true, LanguageSetting.getString ("login_dlc_no_wifi_asking"));
			
			} else {

				startDLC();

			}
		}
	}

	public void startDLC(){
		dlcProgressBarOnOff (true);
		DownloadDLC ();
	}

	/// <summary>
	/// Accepts a name only if it is one file-name segment. Null or empty, "." and "..", either
	/// slash, and any character from Path.GetInvalidFileNameChars are rejected: "char" passes,
	/// "../txt" fails.
	/// </summary>
	private static bool isPlainName (string name)
	{
		return !string.IsNullOrEmpty (name)
			&& name != "." && name != ".."
			&& name.IndexOf ('/') < 0 && name.IndexOf ('\\') < 0
			&& name.IndexOfAny (Path.GetInvalidFileNameChars ()) < 0;
	}
	
	void getLocalFolder ()
	{
		for (int a = 0; a < folders.Length; a ++) {
			if(Directory.Exists(SaveAndLoadUtility.pathForFileSteamUse(folders[a], true))){
				oldFolderList.Add (folders [a]);
			}
		}
	}
	
	void getLocalFile ()
	{
		int allFileNumber = 0;
		List<string> tempList = new List<string> ();
		for (int a = 0; a < oldFolderList.Count; a ++) {

			DirectoryInfo dir = new DirectoryInfo (SaveAndLoadUtility.pathForFileSteamUse (oldFolderList [a], true));

			FileInfo[] fileInformation = dir.GetFiles ("*");
			allFileNumber += fileInformation.Length;
			foreach (var fp in fileInformation) {

				tempList.Add (oldFolderList [a]);
				tempList.Add (fp.Name);
				tempList.Add (GetMd5HashFromFile (fp.FullName));

			}
		}
		// tempList holds flat triples, so two files give 6 entries and 2 rows.
		oldFileList = new string[ (tempList.Count / 3), 3];
		for (int a = 0; a < (tempList.Count / 3); a ++) {
			oldFileList [a, 0] = tempList [a * 3];
			oldFileList [a, 1] = tempList [a * 3 + 1];
			oldFileList [a, 2] = tempList [a * 3 + 2];
		}
	}
	
	void folderHandler ()
	{
		for (int a = 0; a < folderList.Count; a ++) {
			if(!Directory.Exists(SaveAndLoadUtility.pathForFileSteamUse(folderList [a], true))){
				Directory.CreateDirectory (SaveAndLoadUtility.pathForFileSteamUse(folderList [a], true));
			}
		}
		
		for (int a = 0; a < oldFolderList.Count; a ++) {
			bool folderExistAtServer = false;
			for (int b = 0; b < folderList.Count; b ++) {
				if (folderList [b] == oldFolderList [a] || folderList [b].Equals (oldFolderList [a])) {
					folderExistAtServer = true;
					break;
				}
			}
			if (!folderExistAtServer) {
				// The recursive delete removes the folder's files as well.
				Directory.Delete (SaveAndLoadUtility.pathForFileSteamUse (oldFolderList [a], true), true);
			}
		}
	}
	
	void fileHandler ()
	{
		for (int a = 0; a < (fileList.Length / 3); a ++) {
			bool fileNameSame = false;
			bool fileMd2Same = false;
			// Once the folder and name match, the search stops whatever the hash is. A server file
			// is queued if no local row matches it or its hash differs: a local char/a.png with
			// hash x and a server hash y gets queued.
			for (int b = 0; b < (oldFileList.Length / 3); b++) {
				if (fileList [a, 0] == oldFileList [b, 0] || fileList [a, 0].Equals (oldFileList [b, 0])) {
					if (fileList [a, 1] == oldFileList [b, 1] || fileList [a, 1].Equals (oldFileList [b, 1])) {
						fileNameSame = true;
						if (fileList [a, 2] == oldFileList [b, 2] || fileList [a, 2].Equals (oldFileList [b, 2])) {
							fileMd2Same = true;
						}
						break;
					}
				}
			}
			if (!fileNameSame || !fileMd2Same) {
				fileNeedToUpdateFolder.Add (fileList [a, 0]);
				fileNeedToUpdateFileName.Add (fileList [a, 1]);
			}
		}
		
		for (int a = 0; a < (oldFileList.Length / 3); a ++) {
			bool fileExistAtServer = false;
			for (int b = 0; b < (fileList.Length / 3); b ++) {
				if (fileList [b, 0] == oldFileList [a, 0] || fileList [b, 0].Equals (oldFileList [a, 0])) {
					if (fileList [b, 1] == oldFileList [a, 1] || fileList [b, 1].Equals (oldFileList [a, 1])) {
						fileExistAtServer = true;
						break;
					}
				}
			}
			// Local files the server no longer lists are deleted; those in a deleted folder are gone
			// already.
			if (!fileExistAtServer && folderList.Contains (oldFileList [a, 0])) {
				File.Delete (SaveAndLoadUtility.pathForFileSteamUse ((oldFileList [a, 0] + "/" + oldFileList [a, 1]), true));

			}
		}
	}
	
	void DownloadDLC ()
	{
		// Progress is done / total, so with a total of 4 and 1 left this gives 0.75 and "75%".
		output = ((int)(((float)(totalDownloadFileNumber - fileNeedToUpdateFileName.Count) / (float)totalDownloadFileNumber) * 100)).ToString () + "%";
		processBarPercentage = (float)(totalDownloadFileNumber - fileNeedToUpdateFileName.Count) / (float)totalDownloadFileNumber;

		if (fileNeedToUpdateFileName.Count == 0) {
			
			StartCoroutine (finishUpdating (1f, LanguageSetting.getString ("login_update_finish")));

		} else {
			
			string folderToDownload = fileNeedToUpdateFolder [0];
			string fileName = fileNeedToUpdateFileName [0];
			// DownLoad receives the folder and name as arguments, so removing the queue head right
			// after starting it does not affect that download.
			StartCoroutine (DownLoad (Master.DLCURL + "download/" + folderToDownload + "/" + fileName, folderToDownload, fileName));
			fileNeedToUpdateFolder.RemoveAt (0);
			fileNeedToUpdateFileName.RemoveAt (0);

		}
	}
	
	IEnumerator DownLoad (string url, string folder, string fileName)
	{
		Debug.Log ("url: " + url);
		WWW w = null;
		w = new WWW (url);
		
		yield return w;
		// On failure the chain stops: DownloadDLC is not called again, the rest of the queue stays
		// unfetched and updateFinished stays false.
		if (!string.IsNullOrEmpty (w.error)) {

			Debug.Log (w.error);
			w.Dispose ();
			output = LanguageSetting.getString ("login_update_404_specific");
			
		} else {
			string filePath = SaveAndLoadUtility.pathForFileSteamUse ((folder + "/" + fileName), true);
			Debug.Log ("filePath " + filePath);
			
			// FileMode.Create overwrites any existing file, which replaces the outdated copy.
			FileStream stream = new FileStream (filePath, FileMode.Create);
			stream.Write (w.bytes, 0, w.bytes.Length);
			stream.Flush ();
			stream.Close ();
			w.Dispose ();
			
			// Calling DownloadDLC again only after the write finishes keeps it to one request at a
			// time.
			DownloadDLC ();
			
		}
	}

	IEnumerator finishUpdating (float waitTime, string _output) {
		Debug.Log ("Finished downloading DLC");
		output = _output;
		// Update shows 1 minus this value, so the slider ends at 0.
		processBarPercentage = 1f;

		yield return new WaitForSeconds (waitTime);

		output = string.Empty;
		
		dlcProgressBarOnOff (false);
		
		SaveAndLoadUtility.SaveAll (string.Empty);
		
		// Set last, after the wait and after the bar is hidden, so polling callers see true only
		// once everything is done.
		updateFinished = true;
	}

	string GetMd5HashFromFile (string _file)
	{
		FileStream file = new FileStream (_file, FileMode.Open);

		MD5 md5 = new MD5CryptoServiceProvider ();
		byte[] retVal = md5.ComputeHash (file);
		file.Close ();

		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		for (int i = 0; i < retVal.Length; i++) {
			// Each byte becomes two lowercase hex digits, so a 16-byte MD5 gives 32 characters.
			// The comparison is exact string equality, so server hashes match only when they use
			// the same format.
			sb.Append (retVal [i].ToString ("x2"));
		}
		return sb.ToString ();
	}
	
	void dlcProgressBarOnOff (bool on)
	{
		ProgressBar.SetActive (on);
	}

	// Update is called once per frame
	void Update ()
	{
		if(gfc.phm.checkIsTargetPage(LoginUseMainFlow.UPDATING_PAGE)) {
			
			// The slider shows 1 minus progress, so it falls from 1 to 0 as files finish.
			ProgressBar.GetComponent<UISlider>().value = 1f - getProcessBarPercentage();
			gfc.UpdatePanel.transform.Find("Label").GetComponent<UILabel>().text = getOutput();
			
		}
	}
}
