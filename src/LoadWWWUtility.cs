/*
 * Coroutine loaders built on Unity's WWW that fetch local files or server replies and hand the
 * result to a callback or a UITexture, giving null or clearing the texture when
 * ErrorControlManager.CheckError reports an error. Local paths come from
 * SaveAndLoadUtility.pathForWWWURL, and images and server replies are decrypted through
 * SecurityUtility. Each coroutine clears the shared finish flag on start and sets it after
 * disposing its request.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

public static class LoadWWWUtility
{
    /// <summary>
    /// One flag serves every loader, so with overlapping loads it becomes true when any of them
    /// finishes.
    /// </summary>
    public static bool finish = false;

    /* Method #1 */
    public static IEnumerator loadSound(string soundName, string insertURL, System.Action<AudioClip> result)
    {
        finish = false;
        string URL = SaveAndLoadUtility.pathForWWWURL(insertURL);

        WWW w = new WWW(URL);
        
        yield return w;

        if (ErrorControlManager.CheckError(w.error))
        {
            result(null);
        }
        else
        {
            // Decodes the response as an MPEG clip, not 3D and not streamed.
            result(w.GetAudioClip(false, false, AudioType.MPEG));
        }

        w.Dispose();
        finish = true;
     }

    public static IEnumerator loadImg(string insertURL, System.Action<Texture2D> result)
    {
        finish = false;
        string URL = SaveAndLoadUtility.pathForWWWURL(insertURL);
        WWW w = new WWW(URL); 
        
        yield return w;

        if (ErrorControlManager.CheckError(w.error))
        {
            result(null);
        }
        else
        {
            // The file body is passed as text to decryptDlcImg, which yields the texture.
            result(SecurityUtility.decryptDlcImg(w.text));
        }
        
        w.Dispose();
        finish = true;
    }

    public static IEnumerator loadImg(string insertURL, UITexture target)
    {
        finish = false;
        string URL = SaveAndLoadUtility.pathForWWWURL(insertURL);
        WWW w = new WWW(URL);

        yield return w;

        if (ErrorControlManager.CheckError(w.error))
        {
            // Clearing the texture on error lets a Buffer watching this target request the image
            // again on its next frame.
            target.mainTexture = null;
        }
        else
        {
            target.mainTexture = SecurityUtility.decryptDlcImg(w.text);
        }

        w.Dispose();
        finish = true;
    }

    public static string loadIntenalDoc(string fileName, bool isDLC = true)
    {
        string filepath = SaveAndLoadUtility.pathForFileSteamUse(fileName);

        string result = null;

        if (File.Exists(filepath))
        {
            FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);
            StreamReader sr = new System.IO.StreamReader(fs);
            // Only the first line is read; SaveAndLoadUtility.Save writes its encrypted text with
            // Write and no trailing newline.
            result = sr.ReadLine();
            sr.Close();
            fs.Close();
        }

        // A missing or empty file returns null undecrypted; isDLC chooses decryptDlcDoc over
        // decryptInternalDat.
        if (result != null)
        {
            if(isDLC)
            {
                return SecurityUtility.decryptDlcDoc(result);
            }
            else
            {
                return SecurityUtility.decryptInternalDat(result);
            }
        }

        return result;
    }

    public static IEnumerator loadDoc(string insertURL, System.Action<string> result)
    {
        finish = false;
        string URL = SaveAndLoadUtility.pathForWWWURL(insertURL);

        WWW w = new WWW(URL);
        yield return w;

        if (ErrorControlManager.CheckError(w.error))
        {
            result(null);
        }
        else
        {
            // Unlike the other loaders, the text is returned as received, without decryption.
            result(w.text);
        }

        w.Dispose();
        finish = true;

        
    }
    
    public static IEnumerator loadWWWwithForm(string insertURL, WWWForm form, System.Action<string> result)
    {
        finish = false;
        // The URL is used as given, not mapped to a local path; passing a form makes the request a
        // POST.
        string url = insertURL;

        WWW w = null;
        if(form != null)
        {
            w = new WWW(url, form);
        }
        else
        {
            w = new WWW(url);
        }

        yield return w;

        Debug.Log("[Server Respone]: " + w.text);

        bool retrieveError = false;
        string tmp = string.Empty;
        try
        {
            // A reply that fails to decrypt counts as a retrieve error and is reported through
            // ErrorControlManager before the null result.
            tmp = SecurityUtility.decrypt(w.text);
        }
        catch (Exception e)
        {
            retrieveError = true;
            Debug.Log(e);
        }

        if(retrieveError)
        {
            ErrorControlManager.setRetrieveError();
            result(null);
        }
        else if(ErrorControlManager.CheckError(w.error, tmp))
        {
            // Keeps the WWW error and decrypted text in diu's static string for inspection.
            diu.fuck = "w.error: " + w.error + " tmp : " + tmp;
            result(null);
        }
        else
        {
            result(tmp);
        }

        w.Dispose();
        finish = true;
    }
}
