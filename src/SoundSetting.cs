/*
 * Holds sound effect and background music settings in static fields, loaded from the [se] block of
 * the save file, and applies them to NGUI sounds and to one BGM AudioSource on GameFlowControl.
 * Setters only store values; handleNGUISound and handleBgm must be called afterwards for a change
 * to take effect.
 */
using UnityEngine;

public static class SoundSetting
{
    private static float SEVolume;
    private static bool SEEnable;
    private static float BGMVolume;
    private static bool BGMEnable;

    public static AudioSource bgm;
    
	/********************************************************/
    public static void getSoundSetting()
    {
        //Load Data from Save And Load Utility 
        string tStringData = SaveAndLoadUtility.Load();
        if (tStringData != null)
        {
            // hardcode split
            tStringData = tStringData.Trim();
            // Indexes follow SaveAll's order: BGM enable, SE enable, BGM volume, SE volume.
            string[] tDataBlock = SplitUtility.GetStringListFrom(SplitUtility.GetStringFrom(tStringData, "data"), "se");

            BGMEnable = StringUtility.StringToBool(tDataBlock[0]);
            SEEnable = StringUtility.StringToBool(tDataBlock[1]);
            BGMVolume = float.Parse(tDataBlock[2]);
            SEVolume = float.Parse(tDataBlock[3]);
        }
        else
        {
            //default
            SEVolume = 1.0f;
            // With no save file both channels are on at full volume.
            BGMVolume = 1.0f;
            SEEnable = true;
            BGMEnable = true;
        }

        //set BGM
        handleNGUISound();
    }
	
    public static void handleNGUISound()
    {
        //UIPlaySound object will refer to this
        if (SEEnable)
        {
            NGUITools.soundVolume = SEVolume;
        }
        else
        {
            // Disabling sound effects zeroes NGUI's volume without touching SEVolume, so enabling
            // them again restores the stored level.
            NGUITools.soundVolume = 0.0f;
        }
    }
	/********************************************************/
    #region "Setter/Getter"
		public static void setSEVolume(float vbar) { SEVolume = vbar; }
		public static void setSEEnable(bool on) { SEEnable = on; }
		public static void setBGMVolume(float vbar) { BGMVolume = vbar; }
		public static void setBGMEnable(bool on) { BGMEnable = on; }
		
		public static float getSEVolume() { return SEVolume; }
		public static float getBGMVolume() { return BGMVolume; }
		public static bool getSEEnable() { return SEEnable; }
		public static bool getBGMEnable() { return BGMEnable; }
	#endregion
	/********************************************************/
	#region "BGM Control"
		public static void setupBGM(string file = "bgm_main", bool random = false, float speed = 0.8f)
		{
			// Only the first call creates the source; when GameFlowControl already has an
			// AudioSource nothing changes, including file, pitch and bgm.
			if (GameObject.Find("GameFlowControl").GetComponent<AudioSource>() == null)
			{
				
				bgm = GameObject.Find("GameFlowControl").AddComponent<AudioSource>();
				bgm.clip = Resources.Load("Bgm/" + file) as AudioClip;
				bgm.loop = true;
				// Pitch is random between 0.8 and 1 when random is set, otherwise speed, 0.8 by
				// default.
				bgm.pitch = random ? UnityEngine.Random.Range(0.8f, 1f) : speed;
				bgm.playOnAwake = false;
				bgm.volume = getBGMVolume();
                handleBgm();
			}
		}
		
		public static void BgmStop()
		{
			if (bgm != null)
			{
				// Disabling the component stops playback; BgmPlay enables it again and restarts
				// the clip from the beginning.
				bgm.enabled = false;
			}
			else
			{
				UnityEngine.Debug.Log ("BGM Component is null.");
			}
		}
		
		public static void BgmPlay()
		{
			if (bgm != null)
			{
				bgm.enabled = true;
				bgm.Play();
			}
			else
			{
				UnityEngine.Debug.Log ("BGM Component is null.");
			}
		}

        public static void handleBgm()
        {
            if (getBGMEnable())
            {
                BgmPlay();
            }
            else
            {
                BgmStop();
            }
        }
	#endregion
	/********************************************************/
}
