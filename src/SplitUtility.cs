/*
 * Splits strings on separators, always dropping empty pieces, and extracts text enclosed in [tag]
 * and [/tag] markers.
 */
using UnityEngine;
using System;


public static class SplitUtility 
{
	public static string[] SplitString( string input )
	{
		// "a;;b;" gives "a" and "b".
		return input.Split(new string[] {";"}, StringSplitOptions.RemoveEmptyEntries);
	}
	
	public static string[] SplitString( string input, string symbol )
	{
		return input.Split(new string[] { symbol }, StringSplitOptions.RemoveEmptyEntries);
	}
	
	public static string[] SplitStringByDefaultSymbol( string input )
	{
		return input.Split(new string[] { "{#~|}" }, StringSplitOptions.RemoveEmptyEntries);
	}
	
	public static bool isTagExist( string origin, string symbol )
	{
		string tag 		= "[" + symbol + "]";
		string tag_end 	= "[/" + symbol + "]";
		
		// Only presence is checked, so an end marker placed before the start marker still counts.
		return origin.Contains(tag) && origin.Contains(tag_end);
	}
	
	public static bool isSymbolExist( string origin, string symbol )
	{
		return origin.Contains(symbol);
	}
	
	/// <summary>
	/// Both markers are replaced by one sentinel, and the piece is taken at the index where the end
	/// marker first appeared after splitting on the start marker. For x[t]abc[/t]y the end marker
	/// is in piece 1, and the sentinel split gives x, abc, y, so abc is returned. Both splits drop
	/// an empty leading piece, so indexes stay aligned when the text starts with [t]. Without an
	/// end marker the index stays 0.
	/// </summary>
	public static string GetStringFrom( string origin, string tag )
	{
		string tag_start 	= "[" + tag + "]";
		string tag_end 		= "[/" + tag + "]";
		
		string[] string_split = SplitString( origin, tag_start );
		int return_index = 0;
		for(int i=0; i<string_split.Length; i++)
		{
			if( string_split[ i ].Contains( tag_end ) )
			{
				return_index = i;
				break;
			}
		}
		
		origin = origin.Replace( tag_start, "?to_be_del?" );
		origin = origin.Replace( tag_end, "?to_be_del?" );
		
		// Adjacent markers anywhere in the text, such as [t][/t], leave two sentinels touching,
		// and then an empty string is returned.
		if( origin.Contains( "?to_be_del??to_be_del?" ) )
		{
			return string.Empty;
		}
	
		return (origin.Split(new string[] {"?to_be_del?"}, StringSplitOptions.RemoveEmptyEntries))[return_index];
	}
	
	public static string[] GetStringListFrom( string origin, string tag )
	{
		origin = GetStringFrom( origin, tag );
		return SplitString( origin );
	}
	
	public static string[] GetStringListFrom( string origin, string tag, string symbol )
	{
		origin = GetStringFrom( origin, tag );
		return SplitString( origin, symbol );
	}
}
