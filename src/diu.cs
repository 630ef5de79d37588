/*
 * Persistent debug object that copies the server URLs and the stored ID and KEY into
 * inspector-visible fields every frame, with a static string that LoadWWWUtility fills on request
 * errors.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

public class diu : MonoBehaviour {

    public static string fuck = "test\n";

    public string myIp;
    public string dlcIp;

    public string MyId;
    public string MyKey;

    public List<int> descPageDataList = new List<int>();
	// Use this for initialization
	void Start ()
    {
        DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update ()
    {
        myIp = Master.URL;
        dlcIp = Master.DLCURL;

        MyId = DataMaster.ID;
        MyKey = DataMaster.KEY;
    }

    public List<int> ToList(ArrayList arrayList)
    {
        var list = new List<int>(arrayList.Count);
        // Each element is unboxed to int; any element of another type throws InvalidCastException.
        foreach (int item in arrayList)
        {
            list.Add(item);
        }
        return list;
    }

    void DeBugCaptureScreen()
    {
        if (Input.GetKeyDown("space"))
        {
            if (!Directory.Exists("Screenshot"))
                Directory.CreateDirectory("Screenshot");
            // Saves a timestamped screenshot at five times the screen resolution into a Screenshot
            // folder relative to the working directory.
            Application.CaptureScreenshot("Screenshot/Screenshot" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png", 5);
        }
    }
	
    void OnGUI()
        {
    }
}
