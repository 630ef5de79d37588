/*
 * Encrypts and decrypts strings and images with Rijndael, using a 256-bit key and a 256-bit block
 * in CBC mode with zero padding, and carries the ciphertext as Base64. Three fixed key and IV
 * pairs serve general text, internal data, and downloadable images and documents; a value decrypts
 * only with the pair that encrypted it. Encryption goes from UTF-8 bytes through the cipher to
 * Base64. Decryption goes from Base64 through the cipher, drops trailing zeros, then produces
 * UTF-8 text or a decoded image.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public static class SecurityUtility
{
	/// <summary>
	/// Each string becomes bytes through UTF-8, so each must encode to exactly 32 bytes to fit the
	/// 256-bit key and the 256-bit block that the IV has to match.
	/// </summary>
	static string KEY		= "KEY_PLACEHOLDER_32_CHARACTERS_01";
	static string IV		= "IV__PLACEHOLDER_32_CHARACTERS_01";
	static string KEY_IMG	= "KEY_PLACEHOLDER_32_CHARACTERS_02";
	static string IV_IMG	= "IV__PLACEHOLDER_32_CHARACTERS_02";
	static string KEY_DAT	= "KEY_PLACEHOLDER_32_CHARACTERS_03";
	static string IV_DAT	= "IV__PLACEHOLDER_32_CHARACTERS_03";
		
	public static string encrypt(string clearText)
	{
		return SecurityUtility.EncryptRJ256( KEY, IV, clearText );		
	}
	public static string decrypt(string encryptText)
	{
		return SecurityUtility.DecryptText( KEY, IV, encryptText );			
	}
	
	public static string encryptInternalDat(string clearText)
	{
		return SecurityUtility.EncryptRJ256( KEY_DAT, IV_DAT, clearText );		
	}
	public static string decryptInternalDat(string encryptText)
	{
		return SecurityUtility.DecryptText( KEY_DAT, IV_DAT, encryptText );			
	}
	
	public static Texture2D decryptDlcImg(string encryptText)
	{
		return SecurityUtility.DecryptIMG( KEY_IMG, IV_IMG, encryptText );
	}
	public static string decryptDlcDoc(string encryptText)
	{
		return SecurityUtility.DecryptText( KEY_IMG, IV_IMG, encryptText );
	}
	
	public static string EncryptRJ256(string pkey,string piv,string clearText )  
	{ 
	    RijndaelManaged RijndaelCipher = new RijndaelManaged();
	    RijndaelCipher.Padding	= PaddingMode.Zeros;
	    RijndaelCipher.Mode		= CipherMode.CBC;
	    RijndaelCipher.KeySize	= 256; 
	    // A 256-bit block is a Rijndael setting outside AES, so only a Rijndael implementation
	    // with these same settings can read the output.
	    RijndaelCipher.BlockSize 	= 256; 
 		
 		 byte[] keyBytes = Encoding.UTF8.GetBytes(pkey); // 256-bit key 
 		 byte[] ivBytes = Encoding.UTF8.GetBytes(piv);
	    
	    ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(keyBytes, ivBytes);
	    
	    MemoryStream memoryStream = new MemoryStream();
	    CryptoStream cryptoStream = new CryptoStream( memoryStream, Encryptor, CryptoStreamMode.Write );
	    
	    byte[] PlainText = System.Text.Encoding.UTF8.GetBytes( clearText );
	     cryptoStream.Write( PlainText, 0,     PlainText.Length );
	    // Zero padding fills the last block to 32 bytes, so 5 bytes of text become one 32-byte
	    // block and 44 Base64 characters. Without FlushFinalBlock that last block would never
	    // reach the memory stream.
	    cryptoStream.FlushFinalBlock();
	    
	    byte[] CipherBytes = memoryStream.ToArray();
	    return System.Convert.ToBase64String( CipherBytes );
	} 
	
	public static string DecryptText(string pkey,string piv,string encryptedText ) 
	{
		return System.Text.Encoding.UTF8.GetString( SecurityUtility.DecryptRJ256( pkey, piv, encryptedText ) );
	}
	
	public static Texture2D DecryptIMG(string pkey,string piv,string encryptedText )
	{
		// The 0 by 0 size is temporary because LoadImage resizes the texture to the decoded image,
		// so the decrypted bytes must be PNG or JPG data.
		Texture2D returnTex = new Texture2D( 0, 0, TextureFormat.ARGB32, false );
		returnTex.LoadImage( SecurityUtility.DecryptRJ256( pkey, piv, encryptedText ) ); 
		return returnTex;
	}
	
	 private static byte[] DecryptRJ256(string pkey,string piv,string encryptedText )  
	 { 
	    RijndaelManaged RijndaelCipher = new RijndaelManaged();
	    RijndaelCipher.Padding	= PaddingMode.Zeros;
	    RijndaelCipher.Mode		= CipherMode.CBC;
	    RijndaelCipher.KeySize	= 256; 
	    RijndaelCipher.BlockSize 	= 256; 
	 	
	 	byte[] keyBytes = Encoding.UTF8.GetBytes(pkey); // 256-bit key 
		byte[] ivBytes = Encoding.UTF8.GetBytes(piv);
	    ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(keyBytes, ivBytes); 
		    
	    // Malformed Base64 throws FormatException here.
	    byte[] encryptedData = System.Convert.FromBase64String( encryptedText );
		// Under zero padding the plaintext is never longer than the ciphertext, so this buffer is
		// large enough.
		byte[] plainText = new byte[encryptedData.Length];
		
		MemoryStream memoryStream = new MemoryStream( encryptedData );
		CryptoStream cryptoStream = new CryptoStream( memoryStream, Decryptor, CryptoStreamMode.Read );
		int length = cryptoStream.Read( plainText, 0, plainText.Length );
		// The zero padding is dropped.
		while( length > 0 && plainText[ length - 1 ] == 0 ) length--;
		// Plaintext that itself ended in zero bytes loses those bytes too, since padding zeros and
		// data zeros look the same.
		System.Array.Resize( ref plainText, length );
		
    	return plainText;
	}
}
