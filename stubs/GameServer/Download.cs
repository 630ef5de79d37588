// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// The download (DLC) server: data/download/&lt;folder&gt;/&lt;name&gt; kept plain, served in the form the client reads.
	/// Documents (txt/, b_script/): one base64 line, Rijndael-256 with KEY_IMG/IV_IMG of the text (Wire.EncryptDoc).
	/// sound/: the raw bytes. Images are not served yet (EncryptRJ256 takes only a string): files in any other folder
	/// are neither listed nor served.
	/// </summary>
	public class Download
	{
		readonly string root;

		public Download(string root) { this.root = root; }

		/// <summary>The file as served, or null if there is none.</summary>
		public byte[] Served(string folder, string name)
		{
			if (!Plain(folder) || !Plain(name)) return null;
			string path = Path.Combine(root, folder, name);
			if (!File.Exists(path)) return null;
			if (folder == "txt" || folder == "b_script")
				return Encoding.ASCII.GetBytes(Wire.EncryptDoc(File.ReadAllText(path, Encoding.UTF8)));
			if (folder == "sound")
				return File.ReadAllBytes(path);
			return null;
		}

		/// <summary>version.txt: "[file]folder;name;md5[/file]" per served file, joined by "{#~|}", md5 of the served bytes.</summary>
		public string VersionText()
		{
			var records = new List<string>();
			if (Directory.Exists(root)) {
				var folders = Directory.GetDirectories(root);
				Array.Sort(folders, StringComparer.Ordinal);
				foreach (string dir in folders) {
					string folder = Path.GetFileName(dir);
					var files = Directory.GetFiles(dir);
					Array.Sort(files, StringComparer.Ordinal);
					foreach (string file in files) {
						string name = Path.GetFileName(file);
						byte[] served = Served(folder, name);
						if (served != null) records.Add("[file]" + folder + ";" + name + ";" + Md5(served) + "[/file]");
					}
				}
			}
			return string.Join("{#~|}", records);
		}

		/// <summary>The DLC version sent in logincheck: the first 8 hex digits of the MD5 of version.txt.</summary>
		public string Version()
		{
			return Md5(Encoding.UTF8.GetBytes(VersionText())).Substring(0, 8);
		}

		static bool Plain(string name)
		{
			return !string.IsNullOrEmpty(name) && name[0] != '.' && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
				&& name.IndexOf('/') < 0 && name.IndexOf('\\') < 0;
		}

		public static string Md5(byte[] data)
		{
			using (var md5 = MD5.Create()) {
				var sb = new StringBuilder();
				foreach (byte b in md5.ComputeHash(data)) sb.Append(b.ToString("x2"));
				return sb.ToString();
			}
		}
	}
}
