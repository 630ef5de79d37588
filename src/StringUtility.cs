/*
 * Small string helpers for emptiness, 0/1 booleans, digit grouping with hyphens or commas, integer
 * checks and zero padding.
 */
using UnityEngine;

public static class StringUtility
{
	public static bool isEmptyContent(string content)
	{
		return string.IsNullOrEmpty( content );
	}
	
	public static bool StringToBool( string returnVal )
	{
		// Only exactly "0" is false; null, empty and "1" are all true.
		return returnVal != "0";
	}
	
	public static string BoolToString( bool returnVal )
	{
		return returnVal ? "1" : "0";
	}
	
	/// <summary>
	/// "123456789" becomes "123-456-789". With processWhen9Digit false, any length is grouped, but
	/// hyphens go only after the 3rd and 6th characters, so "1234567" becomes "123-456-7". With the
	/// flag true, any length other than 9 is returned unchanged.
	/// </summary>
	public static string addHypenEvery3Digit(string str, bool processWhen9Digit = true)
	{
		if( processWhen9Digit && str.Length == 9 )
		{
			return str[0] + string.Empty + str[1] + string.Empty + str[2] + 
				"-" + str[3] + string.Empty + str[4] + string.Empty + str[5] + 
				"-" + str[6] + string.Empty + str[7] + string.Empty + str[8];
		}
		else if( !processWhen9Digit )
		{
			string returnString = string.Empty;
			for(int i=0; i<str.Length; i++)
			{
				returnString += str[ i ];
				if( i%3 == 2 && i < 8 )
				{
					returnString += "-";
				}
			}
			return returnString;
		}
		else
		{
			return str;
		}
	}
	
	public static string addCommaToString( string str )
	{
		// int.Parse throws on non-integer text, and n0 groups digits by the current culture, so
		// 1234567 shows as 1,234,567 in English cultures.
		return string.Format("{0:n0}", int.Parse( str ) );
	}
	
	public static string addCommaToString( int i )
	{
		return string.Format("{0:n0}", i );
	}
	
	public static bool IsInt(string s)
	{
		int value = 0;
		return int.TryParse(s, out value);
	}
	
	public static string intPadZeroToString(int i, int num_of_digit)
	{
		return i.ToString().PadLeft( num_of_digit, '0' );		
	}
}
