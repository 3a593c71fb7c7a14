namespace Obfuscator
{
	using System.Collections.Generic;
	using System.Security.Cryptography;
	using OPS.Rsa;
	using UnityEngine;

	public class DecryptReferenceType {
		/// <summary>
		/// Use for all strings that needed to be obfuscated
		/// </summary>
		public static string DecryptStringFromBytesReferenceMethod(string _EncryptedText, bool _StoreStrings) {
			string s = "<RSAKeyValue>\r\n<Modulus>YOUR_RSA_MODULUS</Modulus>\r\n<Exponent>YOUR_RSA_EXPONENT</Exponent>\r\n</RSAKeyValue>";

			int x = 1024;

			// SHA-1 is installed only when no hash function is set yet, so one assigned elsewhere
			// is kept.
			if (Process.HashFunction == null)
				Process.HashFunction = HashFunction;

			string decryptedText = null;

			// Check to see if mapping string exists.
			if (!_StoringStrings.TryGetValue(_EncryptedText, out decryptedText)) {
				// Convert the encrypted text string back into a byte array
				string[] r = _EncryptedText.Split(',');

				// Input is comma-separated decimal bytes: "7,0,255" gives three bytes; empty,
				// non-numeric or out-of-range parts throw.
				byte[] encrypted = new byte[r.Length];
				for (int i = 0; i < r.Length; i++) {
					encrypted[i] = byte.Parse(r[i]);
				}

				string result = null;
				result = Process.Decrypt(s, x, encrypted);

				// Reached only for text not yet cached, so Add never meets a duplicate key.
				if (_StoreStrings)
					_StoringStrings.Add(_EncryptedText, result);

				decryptedText = result;
			}
			
			return decryptedText;

		}

		private static byte[] HashFunction(byte[] inArg) {
			HashAlgorithm h = SHA1.Create();
			return h.ComputeHash(inArg);
		}

		public static string DoNotObfuscateStringPrefix = "";

		private static Dictionary<string, string> _StoringStrings = new Dictionary<string, string>();
	}
}
