// Stand-in that refuses (project class not rebuilt): EncryptUtil's protected-text format hides the game's own
// config text, and no decoder for it is written. Both calls refuse.
namespace CyviDor
{
	public class Base64Util
	{
		public static string Encrypt(string input)
		{
			throw new System.NotSupportedException("protected text is not rebuilt");
		}

		public static string Decrypt(string input)
		{
			throw new System.NotSupportedException("protected text is not rebuilt");
		}
	}
}
