/*
 * Turns strings into Base64 ciphertext and back with Rijndael in ECB mode and PKCS7 padding, using
 * the UTF-8 bytes of GLOBAL.ENCRYPTIONKEY as the key. Decrypt reverses Encrypt only when the same
 * key is used.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
public class Encryption : ScriptableObject {
	public static string Encrypt(string toEncrypt) {
		// The UTF-8 byte length of the key must be a valid AES key size (16, 24 or 32 bytes), or
		// setting rijndael.Key throws.
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes(GLOBAL.ENCRYPTIONKEY);
		// 256-AES key
		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
		RijndaelManaged rijndael = new RijndaelManaged();
		rijndael.Key = keyArray;
		rijndael.Mode = CipherMode.ECB;
		// http://msdn.microsoft.com/en-us/library/system.security.cryptography.ciphermode.aspx
		rijndael.Padding = PaddingMode.PKCS7;
		// better lang support
		ICryptoTransform cTransform = rijndael.CreateEncryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0,toEncryptArray.Length);
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}

	/// <summary>
	/// Throws FormatException for text that is not Base64, and CryptographicException when the key
	/// or padding does not match.
	/// </summary>
	public static string Decrypt(string toDecrypt) {
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes(GLOBAL.ENCRYPTIONKEY);
		// AES-256 key
		byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);
		RijndaelManaged rijndael = new RijndaelManaged();
		rijndael.Key = keyArray;
		rijndael.Mode = CipherMode.ECB;
		// http://msdn.microsoft.com/en-us/library/system.security.cryptography.ciphermode.aspx
		rijndael.Padding = PaddingMode.PKCS7;	
		// better lang support
		ICryptoTransform cTransform = rijndael.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0,toDecryptArray.Length);
		return UTF8Encoding.UTF8.GetString(resultArray);
	}
}
