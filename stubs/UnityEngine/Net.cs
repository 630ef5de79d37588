// Stand-in for Unity's engine written for this project: WWW (requests done synchronously, so runs repeat), WWWForm and network reachability.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		byte[] data = new byte[0];
		public string url { get; private set; }
		public string error { get; private set; }
		/// <summary>
		/// Always true here because the constructor waits for the response; in Unity it stays false
		/// until the download ends.
		/// </summary>
		public bool isDone { get { return true; } }
		public byte[] bytes { get { return data; } }
		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}

		public WWW(string url) : this(url, null) { }

		// The request is made here, synchronously (timeout 20 s); http goes through Mono's default proxy (http_proxy).
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) { data = File.ReadAllBytes(new Uri(url).LocalPath); return; }
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
				req.Timeout = req.ReadWriteTimeout = 20000;
				req.KeepAlive = false;
				if (form != null)
				{
					byte[] body = form.data;
					req.Method = "POST";
					req.ContentType = "application/x-www-form-urlencoded";
					req.ContentLength = body.Length;
					using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
				}
				using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse()) data = ReadAll(resp);
			}
			catch (WebException e) when (e.Response is HttpWebResponse)
			{
				HttpWebResponse resp = (HttpWebResponse)e.Response;
				error = (int)resp.StatusCode + " " + resp.StatusDescription;
				try { data = ReadAll(resp); } catch (Exception) { }
				resp.Close();
			}
			catch (Exception e) { error = e.Message; }
		}

		static byte[] ReadAll(WebResponse resp)
		{
			using (Stream s = resp.GetResponseStream())
			using (MemoryStream m = new MemoryStream())
			{
				s.CopyTo(m);
				return m.ToArray();
			}
		}

		/// <summary>
		/// No audio is decoded in this stub, and the clip only takes the file name from the URL;
		/// Unity builds the clip from the downloaded data.
		/// </summary>
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
		{
			string file = url;
			try { file = new Uri(url).AbsolutePath; } catch (UriFormatException) { }
			return new AudioClip(Path.GetFileNameWithoutExtension(Uri.UnescapeDataString(file)));
		}

		public void Dispose() { }
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

		// application/x-www-form-urlencoded
		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Escape(f.Key)).Append('=').Append(Escape(f.Value));
				}
				return Encoding.ASCII.GetBytes(sb.ToString());
			}
		}

		// Uri.EscapeDataString has a length limit on some runtimes, so long values go in pieces.
		static string Escape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length;)
			{
				int n = Math.Min(8000, s.Length - i);
				if (n < s.Length - i && char.IsHighSurrogate(s[i + n - 1])) n--;
				sb.Append(Uri.EscapeDataString(s.Substring(i, n)));
				i += n;
			}
			return sb.ToString();
		}
	}

	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }

	public static class iPhoneSettings
	{
		public static iPhoneNetworkReachability internetReachability
		{
			// NotReachable is never returned here, unlike Unity, which gives it when there is no
			// connection.
			get { return Host.WiFi ? iPhoneNetworkReachability.ReachableViaWiFiNetwork : iPhoneNetworkReachability.ReachableViaCarrierDataNetwork; }
		}
	}
}
