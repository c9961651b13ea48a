// Project class (written from its callers): MD5 hex digests of a text (UTF-8) and of a file, in lower-case hex;
// the protected-text helpers refuse (see below).
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CyviDor
{
	public class MD5Util
	{
		public static string GetMd5String(string input)
		{
			using (MD5 md5 = MD5.Create())
			{
				return toHex(md5.ComputeHash(Encoding.UTF8.GetBytes(input)));
			}
		}

		public static string GetFileMd5(string path)
		{
			using (MD5 md5 = MD5.Create())
			using (FileStream stream = File.OpenRead(path))
			{
				return toHex(md5.ComputeHash(stream));
			}
		}

		// The protected-text format that EncryptUtil reads (downloaded .kcfg files) hides the game's own
		// config text, so it is not rebuilt: no text is taken as protected, and the prefix helpers refuse.
		public static bool ValidateValue(string input)
		{
			return false;
		}

		public static string AddMD5Profix(string input)
		{
			throw new System.NotSupportedException("protected text is not rebuilt");
		}

		public static string RemoveMD5Profix(string input)
		{
			throw new System.NotSupportedException("protected text is not rebuilt");
		}

		private static string toHex(byte[] hash)
		{
			StringBuilder sb = new StringBuilder(hash.Length * 2);
			for (int i = 0; i < hash.Length; i++)
			{
				sb.Append(hash[i].ToString("x2"));
			}
			return sb.ToString();
		}
	}
}
