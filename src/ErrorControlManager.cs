/*
 * Keeps one shared error state and message in static fields, which other code reads after calling
 * setError or a CheckError overload. CheckError sorts the outcome of a request. An error string,
 * or a reply with no "data" tag, becomes state "404". Otherwise the "alert", "error" and "success"
 * tags are tried in that order, and the tag's content becomes the error text.
 */
using UnityEngine;

public class ErrorControlManager{
	
	public ErrorControlManager(){}

	/// <summary>
	/// Both fields are static, so every caller shares them and the last setter wins.
	/// </summary>
	static string errorState = "ok";
	static string errorText = string.Empty;

	public static void setErrorState(string es){
		errorState = es;
	}

	public static string getErrorState(){
		return errorState;
	}

	public static string getErrorText() {
		return errorText;
	}

	public static void setErrorText(string et) {
		errorText = et;
	}



	public static void setError(string es, string et) {
		setErrorState (es);
		setErrorText (et);
	}

	public static void setRetrieveError(){
		setError ("error", LanguageSetting.getString("error_cant_connent"));
	}


	public static bool CheckError(string error){
		bool return_val;
		// A null or "" error counts as success: the state becomes "pass", the text becomes empty,
		// and the method returns false.
		if(!string.IsNullOrEmpty(error)){
			//Error
			Debug.Log("[Error]:" +error);
			setError("404", "Lost Connection.");
			return_val = true;
		}
		else {
			//Pass
			setError("pass", string.Empty);
			return_val = false;
		}
		return return_val;
	}

	public static bool CheckError(string error,string text){


		bool return_val = false;
		// The tags are tested in order, so a reply holding both "alert" and "error" reports only
		// the alert. text is trimmed only after error is empty, so text must be non-null at that
		// point.
		if(!string.IsNullOrEmpty(error)){
			//Error
			Debug.Log("[Error]: "+error);
			setError("404", "Lost Connection");
			return_val = true;
		}else
		if(!SplitUtility.isTagExist(text.Trim(), "data")){
			Debug.Log("[Pass]: " +text);
			setError("404", "Lost Connection");
			return_val = true;
		}else
		if (SplitUtility.isTagExist (text.Trim (), "alert")) {
			Debug.Log ("[Pass]: " + text);
			setError ("alert", SplitUtility.GetStringFrom(text.Trim (), "alert"));
			return_val = true;
		}else
		if(SplitUtility.isTagExist(text.Trim(), "error")){
			Debug.Log("[Pass]: " +text);
			setError("error", SplitUtility.GetStringFrom(text.Trim(), "error"));
			return_val = true;
		}else
		if(SplitUtility.isTagExist(text.Trim(), "success")){
			Debug.Log("[Pass]: " +text);
			// An empty success body still returns true, with state "pass". Only the final branch,
			// which sets "ok", returns false.
			if(StringUtility.isEmptyContent(SplitUtility.GetStringFrom(text.Trim(), "success"))){
				setError("pass", string.Empty);
				return_val = true;
			}else {
				setError("success", SplitUtility.GetStringFrom(text.Trim(), "success"));
				return_val = true;
			}
		}else {
			//Pass
			Debug.Log("[Pass]: " +text);
			setError("ok", "OK");
			return_val = false;
		}
		return return_val;
	}





	
}
