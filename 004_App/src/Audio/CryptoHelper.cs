/*
 * Wraps three .NET crypto primitives used by the license code: a Base64 HMAC-SHA256 for signing
 * outgoing requests, AES decryption of a byte payload to text, and RSA verification of a signature
 * over a UTF-8 string. Each method checks its arguments first and creates and disposes its own
 * provider, so calls share no state.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using App.Strings;

namespace Audio
{
	internal static class CryptoHelper
	{
		public static string ComputeHmac(string str, string str2)
		{
			if (string.IsNullOrEmpty(str))
			{
				throw new ArgumentException(StringTable.Text562());
			}
			if (string.IsNullOrEmpty(str2))
			{
				throw new ArgumentException(StringTable.Text563());
			}
			// The key arrives as Base64 and the message as plain text; a key that is not valid
			// Base64 makes Convert.FromBase64String throw FormatException before any hashing.
			byte[] bytes = Encoding.UTF8.GetBytes(str2);
			byte[] inArray;
			using (HMACSHA256 hmacsha = new HMACSHA256(Convert.FromBase64String(str)))
			{
				inArray = hmacsha.ComputeHash(bytes);
			}
			return Convert.ToBase64String(inArray);
		}

		public static string DecryptAes(byte[] cipherText, byte[] key, byte[] iv)
		{
			if (cipherText == null)
			{
				throw new ArgumentNullException(StringTable.Text552());
			}
			if (key == null)
			{
				throw new ArgumentNullException(StringTable.Text558());
			}
			if (iv == null)
			{
				throw new ArgumentNullException(StringTable.Text564());
			}
			string result;
			// The provider keeps its default cipher mode and padding, so key, IV and ciphertext
			// must match those; a wrong key or damaged padding surfaces as CryptographicException
			// while reading, which LicenseStore.LoadLicenseStatus handles separately.
			using (AesCryptoServiceProvider aesCryptoServiceProvider = new AesCryptoServiceProvider())
			{
				ICryptoTransform transform = aesCryptoServiceProvider.CreateDecryptor(key, iv);
				using (MemoryStream memoryStream = new MemoryStream(cipherText))
				{
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read))
					{
						using (StreamReader streamReader = new StreamReader(cryptoStream))
						{
							result = streamReader.ReadToEnd();
						}
					}
				}
			}
			return result;
		}

		public static bool VerifySignature(string str, byte[] signature, string str2)
		{
			if (string.IsNullOrEmpty(str))
			{
				throw new ArgumentException(StringTable.Text551(), StringTable.Text552());
			}
			if (signature == null)
			{
				throw new ArgumentNullException(StringTable.Text565());
			}
			if (string.IsNullOrEmpty(str2))
			{
				throw new ArgumentException(StringTable.Text566(), StringTable.Text567());
			}
			bool result = false;
			using (RSACryptoServiceProvider rsacryptoServiceProvider = new RSACryptoServiceProvider())
			{
				// str2 holds the RSA key as XML; the hash algorithm given to VerifyData is named
				// by a string table entry.
				rsacryptoServiceProvider.FromXmlString(str2);
				byte[] rgb = Encoding.UTF8.GetBytes(str);
				result = rsacryptoServiceProvider.VerifyData(rgb, StringTable.Text568(), signature);
				rsacryptoServiceProvider.Clear();
			}
			return result;
		}
	}
}
