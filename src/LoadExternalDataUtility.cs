/*
 * Static loaders that fill DataMaster and Master fields from the encrypted save file and from
 * internal text documents, parsing tag blocks with SplitUtility.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoadExternalDataUtility : MonoBehaviour 
{
	public static void getID()
	{
        //Load Data from Save And Load Utility 
        string tStringData = SaveAndLoadUtility.Load();
        if (tStringData != null)
        {
            // gen data
            tStringData = tStringData.Trim();
            // Reads the [rg] list inside [data] in the order SaveAll writes it: ID first, then
            // KEY.
            string[] tDataBlock = SplitUtility.GetStringListFrom(SplitUtility.GetStringFrom(tStringData, "data"), "rg");
            DataMaster.ID = tDataBlock[0];
            DataMaster.KEY = tDataBlock[1];
            // The dlc tag is optional; when absent Master.DLC_VERSION keeps its current value.
            if (SplitUtility.isTagExist(SplitUtility.GetStringFrom(tStringData, "data"), "dlc"))
            {
                string tDlcStringData = SplitUtility.GetStringFrom(SplitUtility.GetStringFrom(tStringData, "data"), "dlc");
                Master.DLC_VERSION = tDlcStringData;
            }
        }
	}


    public static List<string> getReadMailRecordId()
    {
        string tFilter = SaveAndLoadUtility.Load();
        string[] tReadMailIdArray = new string[]{};
        if (tFilter != null)
        {
            tFilter = SplitUtility.GetStringFrom(tFilter.Trim(), "data");
            if (SplitUtility.isTagExist(tFilter, "readmail"))
            {
                tReadMailIdArray = SplitUtility.GetStringListFrom(tFilter, "readmail");

            }
        }
        // Gives an empty list when there is no save data or no readmail tag.
        return new List<string>(tReadMailIdArray);
    }

	
	public static void getExpCharList(){
        string content = LoadWWWUtility.loadIntenalDoc("txt/value_exp",true);
        DataMaster.EXP_CHARACTER_LIST = Array.ConvertAll(SplitUtility.SplitString(content,"\n"), delegate(string elemnt) {
            // Every line must parse as an integer; a blank or non-numeric line makes Int32.Parse
            // throw.
            return Int32.Parse(elemnt);
        });
	}
	
	public static void getVipList()
	{
        string content = LoadWWWUtility.loadIntenalDoc("txt/vip",true);
        string[] a = SplitUtility.SplitString(content, "=======================================================");
        // Pieces alternate around the separator: even indexes are required amounts parsed as int,
        // odd ones descriptions. Entries are appended without clearing, so a second call
        // duplicates them.
        for (int i = 0; i < a.Length; i+=1)
        {
            if (i % 2 == 0)
            {
                DataMaster.VIP_REQUIRED_LIST.Add(int.Parse(a[i]));
            }
            else
            {
                DataMaster.VIP_DESC_LIST.Add(a[i]);
            }
        }
	}
}
