/*
 * Reads and writes the encrypted save file named data and builds the platform paths the loaders
 * use. SaveAll serialises IDs, sound settings and DLC version into one tagged [data] string that
 * LoadExternalDataUtility and SoundSetting parse back, and Load returns it decrypted through
 * LoadWWWUtility.loadIntenalDoc.
 */
using UnityEngine;
using System.IO;

public class SaveAndLoadUtility
{
    static string fileName = "data";
    
    public static void Save(string str)
    {
        string filepath = pathForFileSteamUse(fileName);
        
        // FileMode.Create truncates any existing file, so each save replaces the whole content.
        FileStream fs = new FileStream(filepath, FileMode.Create, FileAccess.Write);
        StreamWriter sw = new System.IO.StreamWriter(fs);

        sw.Write(SecurityUtility.encryptInternalDat(str.Trim()));
        sw.Close();
        fs.Close();
    }
    
    public static void SaveAll(string extra = "")
    {
        string content = string.Empty;
        content += "[data]";
        content += "[rg]" + DataMaster.ID + ";" + DataMaster.KEY + "[/rg]";
        // The [se] fields go in the order BGM enable, SE enable, BGM volume, SE volume, the same
        // indexes SoundSetting.getSoundSetting reads.
        content += "[se]";
        content += StringUtility.BoolToString(SoundSetting.getBGMEnable());
        content += ";";
        content += StringUtility.BoolToString(SoundSetting.getSEEnable());
        content += ";";
        content += SoundSetting.getBGMVolume();
        content += ";";
        content += SoundSetting.getSEVolume();
        content += "[/se]";

        content += "[dlc]";
        content += Master.DLC_VERSION;
        content += "[/dlc]";

        // extra lets callers append tags such as readmail inside the data block. Without it the
        // read mail IDs already saved are kept.
        string saved = Load();
        // A non-empty extra replaces the saved readmail block, so it must carry its own readmail
        // tag to keep those IDs.
        if (extra.Equals(string.Empty) && saved != null && SplitUtility.isTagExist(saved, "readmail"))
        {
            extra = "[readmail]" + SplitUtility.GetStringFrom(saved, "readmail") + "[/readmail]";
        }
        content += extra;
        content += "[/data]";
        Debug.Log("Master.DLC_VERSION: " + Master.DLC_VERSION);
        Save(content.Trim());
    }
    
    public static string Load()
    {
        // Save data goes through the internal decryption, not the DLC one.
        return LoadWWWUtility.loadIntenalDoc(fileName, false);
    }
    public static string Load(string _filename)
    {
        return LoadWWWUtility.loadIntenalDoc(_filename, false);
    }

    public static string pathForWWWURL(string filename)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string path = "file://" + Application.persistentDataPath + "/" + filename;
            return path;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string path = Application.persistentDataPath;
            // On Android the last segment of persistentDataPath is dropped, so for /x/y/files the
            // file lands in /x/y.
            path = "file://" + path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
        else
        {
            string path = "file://" + Application.persistentDataPath + "/" + filename;
            return path;
        }
    }

    public static string pathForFileSteamUse(string filename, bool needPathBegin = true)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string path = Application.persistentDataPath + "/" + filename;
            return path;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string path = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
        else
        {
            string path = Application.persistentDataPath + "/" + filename;
            return path;
        }
    }
}
