// The game server and download server stand-in, written for this project (the real server is not rebuilt).
using System;
using System.Reflection;
using System.Text;

namespace GameServer
{
	/// <summary>The wire format, through the game's own SecurityUtility (never a copy of it).</summary>
	public static class Wire
	{
		/// <summary>A request field: SecurityUtility.decrypt. Null if it is not valid.</summary>
		public static string Decrypt(string field)
		{
			if (string.IsNullOrEmpty(field)) return null;
			try {
				return SecurityUtility.decrypt(field);
			} catch (FormatException) {
				return null;
			} catch (System.Security.Cryptography.CryptographicException) {
				return null;
			}
		}

		/// <summary>A reply: SecurityUtility.encrypt of the padded text.</summary>
		public static string Encrypt(string reply)
		{
			return SecurityUtility.encrypt(Pad(reply));
		}

		/// <summary>Spaces up to a multiple of 32 UTF-8 bytes, so the cipher's zero padding adds no NUL (the client keeps them).</summary>
		static string Pad(string text)
		{
			int extra = Encoding.UTF8.GetByteCount(text) % 32;
			return extra == 0 ? text : text + new string(' ', 32 - extra);
		}

		// KEY_IMG and IV_IMG are private in SecurityUtility, which only decrypts DLC files: they are read by
		// reflection so that DLC documents are served with SecurityUtility.EncryptRJ256 and the client's own keys.
		static readonly string KeyImg = PrivateStatic("KEY_IMG");
		static readonly string IvImg = PrivateStatic("IV_IMG");

		static string PrivateStatic(string name)
		{
			return (string)typeof(SecurityUtility).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		}

		/// <summary>
		/// A DLC text document in the form decryptDlcDoc reads: one line of base64. The text loses its trailing newlines
		/// (a last empty line would reach int.Parse) and is padded with spaces like a reply.
		/// </summary>
		public static string EncryptDoc(string text)
		{
			return SecurityUtility.EncryptRJ256(KeyImg, IvImg, Pad(text.TrimEnd('\r', '\n')));
		}
	}
}
