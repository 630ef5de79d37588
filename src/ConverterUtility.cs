/*
 * Static helpers that turn raw game values into display text or numbers: a linear remap, frame
 * sprite names by character level, localized labels for numeric codes, relative time strings from
 * a server timestamp, and big-endian byte-to-float decoding. Labels come from LanguageSetting
 * keys, and the time helpers parse the timestamp with ParseExact and measure it against the local
 * clock. No method keeps state between calls.
 */
using UnityEngine;
using System;

public static class ConverterUtility
{
	public static float Remap(float value, float originalFrom, float originalTo, float targetFrom, float targetTo)
	{
		// Maps value linearly between ranges, e.g. Remap(5, 0, 10, 100, 200) is halfway, giving
		// 150; values outside the source range extrapolate, and equal originalFrom and originalTo
		// divide by zero, giving Infinity or NaN instead of an exception.
		return (value - originalFrom) / (originalTo - originalFrom) * (targetTo - targetFrom) + targetFrom;
	}
	
	// () <= 40 => icon_copper_frame                                    dark    yellow-brown
	// 40 < () <= 70 => icon_silver_frame                               dark    blue
	// 70 < () => icon_gold_frame                                       dark    Yellow
	public static string getCharFrameType(int _exp)
	{
        ExpCharacter dummy = new ExpCharacter(_exp);
        // Thresholds apply to the level ExpCharacter derives, not to raw experience; a level of
        // exactly 70 gets silver and exactly 40 gets copper.
        int charLv = dummy.GetLevel();

        if (charLv > 70)
        {
            return "icon_gold_frame";
        }
        else if (charLv > 40)
        {
            return "icon_silver_frame";
        }
        else
        {
            return "icon_copper_frame";
        }
	}
	
	public static string getPetElementText(string input)
	{
		// Only the exact strings "1" to "6" match; anything else, including null or "01", gives an
		// empty string.
		switch(input)
		{
			case "1": return LanguageSetting.getString("ELEMENT_1");
			case "2": return LanguageSetting.getString("ELEMENT_2");
			case "3": return LanguageSetting.getString("ELEMENT_3");
			case "4": return LanguageSetting.getString("ELEMENT_4");
            case "5": return LanguageSetting.getString("ELEMENT_5");
            case "6": return LanguageSetting.getString("ELEMENT_6");
			default : return string.Empty;
		}
	}
	
	public static string getPetEquipTypeText(string input)
	{
		switch(input)
		{
			case "1": return LanguageSetting.getString("EQUIPMENT_1");
			case "2": return LanguageSetting.getString("EQUIPMENT_2");
			case "3": return LanguageSetting.getString("EQUIPMENT_3");
			default : return string.Empty;
		}
	}

	public static string getPetStarText(string input)
	{
		// Input has no zero padding while the keys do, so "3" reads PET_RARE_03; codes outside 1
		// to 12 give an empty string.
		switch(input)
		{
			case "1": return LanguageSetting.getString("PET_RARE_01");
			case "2": return LanguageSetting.getString("PET_RARE_02");
			case "3": return LanguageSetting.getString("PET_RARE_03");
			case "4": return LanguageSetting.getString("PET_RARE_04");
			case "5": return LanguageSetting.getString("PET_RARE_05");
			case "6": return LanguageSetting.getString("PET_RARE_06");
			case "7": return LanguageSetting.getString("PET_RARE_07");
			case "8": return LanguageSetting.getString("PET_RARE_08");
			case "9": return LanguageSetting.getString("PET_RARE_09");
			case "10": return LanguageSetting.getString("PET_RARE_10");
			case "11": return LanguageSetting.getString("PET_RARE_11");
			case "12": return LanguageSetting.getString("PET_RARE_12");
			default : return string.Empty;
		}
	}
	
	public static string getOnlineHowManyDaysAgo(string server_date, bool return_time_ago = true, string reserve_word = null, string online_text_color = "00ff00", string offline_text_color = "AAAAAA",
        string pattern = "yyyy-MM-dd HH:mm:ss")
	{
        if (reserve_word == null)
        {
            reserve_word = LanguageSetting.getString("TEXT_LAST_ONLINE");
        }
		// e.g. 2013-01-21 13:43:10
		// Try parsing.
		DateTime myDate = DateTime.ParseExact(server_date, pattern, null);
        
        // The span is negative for past timestamps; it is kept as text and parsed back to float
        // below.
        string ta = (myDate - DateTime.Now).TotalDays.ToString();

        if (return_time_ago)
        {
            // Days are rounded and made positive, so 2.6 days ago gives 3, while under half a day
            // rounds to 0 and falls through to the minute checks.
            int days_pass = Math.Abs((int)Mathf.Round(float.Parse(ta)));
            if (days_pass > 0)
            {
                return "[" + offline_text_color + "]" + reserve_word + days_pass + LanguageSetting.getString("DATE_DAY") + LanguageSetting.getString("TEXT_BEFORE") + "[-]";
            }
            else
            {
                // Negating the span turns a past time into positive minutes; 0.4 days ago is 576
                // minutes, shown below as 576 / 60 = 9 hours by integer division.
                int minutes_pass = (int)Mathf.Round((float)TimeSpan.FromDays(-float.Parse(ta)).TotalMinutes);
                if (minutes_pass >= 60)
                {
                    return "[" + offline_text_color + "]" + reserve_word + minutes_pass / 60 + LanguageSetting.getString("DATE_HOUR") + LanguageSetting.getString("TEXT_BEFORE") + "[-]";
                }
                else if (minutes_pass < ConfigSetting.MINUTES_DETERMINE_ONLINE)
                {
                    // Below the ConfigSetting.MINUTES_DETERMINE_ONLINE threshold the player is
                    // shown as online with no time; otherwise the minute count is shown, still in
                    // the online color.
                    return "[" + online_text_color + "]" + reserve_word + LanguageSetting.getString("STATUS_ONLINE") + "[-]";
                }
                else
                {
                    return "[" + online_text_color + "]" + reserve_word + minutes_pass + LanguageSetting.getString("DATE_MINUTE") + LanguageSetting.getString("TEXT_BEFORE") + "[-]";
                }
            }
        }
        else
        {
            int minutes_pass = (int)Mathf.Round((float)TimeSpan.FromDays(-float.Parse(ta)).TotalMinutes);
            // Here only online or offline is reported, by the same minute threshold, so a player
            // gone for days reads as offline.
            if (minutes_pass < ConfigSetting.MINUTES_DETERMINE_ONLINE)
            {
                return "[" + online_text_color + "]" + reserve_word + LanguageSetting.getString("STATUS_ONLINE") + "[-]";
            }
            else
            {
                return "[" + offline_text_color + "]" + reserve_word + LanguageSetting.getString("STATUS_OFFLINE") + "[-]";
            }
        }
	}
	
	public static string getHowManyDaysAgo(string server_date, string pattern = "yyyy-MM-dd HH:mm:ss")
	{
		DateTime myDate = DateTime.ParseExact(server_date, pattern, null);
        string ta = (myDate - DateTime.Now).TotalDays.ToString();
        // Same rounding as the online variant, without colors or online state.
        int days_pass = Math.Abs((int)Mathf.Round(float.Parse(ta)));
        if (days_pass > 0)
        {
            return days_pass + LanguageSetting.getString("DATE_DAY") + LanguageSetting.getString("TEXT_BEFORE");
        }
        else
        {
            int minutes_pass = (int)Mathf.Round((float)TimeSpan.FromDays(-float.Parse(ta)).TotalMinutes);
            if (minutes_pass >= 60)
            {
                return minutes_pass / 60 + LanguageSetting.getString("DATE_HOUR") + LanguageSetting.getString("TEXT_BEFORE");
            }
            else
            {
                return minutes_pass + LanguageSetting.getString("DATE_MINUTE") + LanguageSetting.getString("TEXT_BEFORE");
            }
        }
	}
	public static string getHowManyDaysLater(string server_date, string pattern = "yyyy-MM-dd HH:mm:ss")
	{
		DateTime myDate = DateTime.ParseExact(server_date, pattern, null);
        string ta = (myDate - DateTime.Now).TotalDays.ToString();
        // Uses only the absolute rounded day count, so 0.3 days ahead gives 0 days and a past date
        // is also reported as days later.
        int days_pass = Math.Abs((int)Mathf.Round(float.Parse(ta)));
        return days_pass + LanguageSetting.getString("DATE_DAY") + LanguageSetting.getString("TEXT_AFTER");
    }
	
	public static float[] ConvertByteToFloat(byte[] array)
    {
        // Integer division drops trailing bytes: 10 bytes give 2 floats and the last 2 bytes are
        // ignored.
        float[] floatArr = new float[array.Length / 4];
        for (int i = 0; i < floatArr.Length; i++)
        {
            // Each 4-byte group is read as big-endian; on little-endian hardware the group is
            // reversed in place, so the caller's array is left altered.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(array, i * 4, 4);
            floatArr[i] = BitConverter.ToSingle(array, i * 4);
        }
        return floatArr;
    }
	
	public static int getDetermineDeviceType()
	{
		// Always reports the PC_OTHER type, whatever the device.
		int PC_OTHER = 2;
		
		return PC_OTHER;
	}
    
}
