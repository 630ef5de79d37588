// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace GameServer
{
	/// <summary>One HTTP/1.1 request: origin-form or absolute-form target, urlencoded form body.</summary>
	public class Request
	{
		public string Method;
		public string Path;	// decoded, without scheme, host and query
		public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public Dictionary<string, List<string>> Form = new Dictionary<string, List<string>>();

		public string Field(string key)
		{
			List<string> v;
			return Form.TryGetValue(key, out v) && v.Count > 0 ? v[0] : null;
		}

		/// <summary>Reads one request from the stream; null when the connection closed or the request is malformed.</summary>
		public static Request Read(NetworkStream s)
		{
			var buf = new MemoryStream();
			var chunk = new byte[8192];
			int headEnd = -1;
			while (headEnd < 0) {
				int n = s.Read(chunk, 0, chunk.Length);
				if (n <= 0) return null;
				buf.Write(chunk, 0, n);
				headEnd = IndexOf(buf.GetBuffer(), (int)buf.Length, "\r\n\r\n");
			}
			byte[] all = buf.ToArray();
			string[] lines = Encoding.ASCII.GetString(all, 0, headEnd).Split(new[] { "\r\n" }, StringSplitOptions.None);
			string[] first = lines[0].Split(' ');
			if (first.Length < 2) return null;
			var r = new Request { Method = first[0].ToUpperInvariant(), Path = TargetPath(first[1]) };
			for (int i = 1; i < lines.Length; i++) {
				int c = lines[i].IndexOf(':');
				if (c > 0) r.Headers[lines[i].Substring(0, c).Trim()] = lines[i].Substring(c + 1).Trim();
			}

			string len;
			int length = 0;
			if (r.Headers.TryGetValue("Content-Length", out len) && (!int.TryParse(len, out length) || length < 0)) return null;
			var body = new MemoryStream();
			body.Write(all, headEnd + 4, all.Length - headEnd - 4);
			string expect;
			if (body.Length < length && r.Headers.TryGetValue("Expect", out expect) && expect.ToLowerInvariant() == "100-continue") {
				byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
				s.Write(cont, 0, cont.Length);
			}
			while (body.Length < length) {
				int n = s.Read(chunk, 0, chunk.Length);
				if (n <= 0) return null;
				body.Write(chunk, 0, n);
			}
			string type;
			if (length > 0 && r.Headers.TryGetValue("Content-Type", out type) && type.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
				ParseForm(Encoding.UTF8.GetString(body.ToArray(), 0, length), r.Form);
			return r;
		}

		/// <summary>"http://host:port/a/b?q" or "/a/b?q" -> "/a/b" (decoded).</summary>
		static string TargetPath(string target)
		{
			int scheme = target.IndexOf("://", StringComparison.Ordinal);
			if (scheme >= 0) {
				int slash = target.IndexOf('/', scheme + 3);
				target = slash < 0 ? "/" : target.Substring(slash);
			}
			int q = target.IndexOfAny(new[] { '?', '#' });
			if (q >= 0) target = target.Substring(0, q);
			return Uri.UnescapeDataString(target);
		}

		static void ParseForm(string body, Dictionary<string, List<string>> form)
		{
			foreach (string pair in body.Split('&')) {
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string k = Decode(eq < 0 ? pair : pair.Substring(0, eq));
				string v = eq < 0 ? "" : Decode(pair.Substring(eq + 1));
				List<string> list;
				if (!form.TryGetValue(k, out list)) form[k] = list = new List<string>();
				list.Add(v);
			}
		}

		static string Decode(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		static int IndexOf(byte[] data, int count, string pattern)
		{
			for (int i = 0; i + pattern.Length <= count; i++) {
				int j = 0;
				while (j < pattern.Length && data[i + j] == pattern[j]) j++;
				if (j == pattern.Length) return i;
			}
			return -1;
		}
	}

	/// <summary>A complete reply; always sent with Content-Length and Connection: close.</summary>
	public class Response
	{
		public int Status = 200;
		public string ContentType = "text/plain; charset=utf-8";
		public byte[] Body = new byte[0];

		public static Response Text(string text) { return new Response { Body = Encoding.UTF8.GetBytes(text) }; }
		public static Response Bytes(byte[] body) { return new Response { ContentType = "application/octet-stream", Body = body }; }
		public static Response Error(int status) { return new Response { Status = status, Body = Encoding.ASCII.GetBytes(Reason(status) + "\n") }; }

		static string Reason(int status)
		{
			switch (status) {
			case 200: return "OK";
			case 400: return "Bad Request";
			case 404: return "Not Found";
			default: return "Internal Server Error";
			}
		}

		public void Write(Stream s)
		{
			string head = "HTTP/1.1 " + Status + " " + Reason(Status) + "\r\nContent-Type: " + ContentType
				+ "\r\nContent-Length: " + Body.Length + "\r\nConnection: close\r\n\r\n";
			byte[] h = Encoding.ASCII.GetBytes(head);
			s.Write(h, 0, h.Length);
			s.Write(Body, 0, Body.Length);
			s.Flush();
		}
	}
}
