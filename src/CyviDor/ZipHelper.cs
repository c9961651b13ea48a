// Project class (written from its callers): unpacks a downloaded zip into a folder, handing on to SharpZipLib's FastZip.
using ICSharpCode.SharpZipLib.Zip;

namespace CyviDor
{
	public class ZipHelper
	{
		/// <summary>
		/// Unpacks zipFile under targetDir; an empty password means none, overWrite replaces files
		/// already there.
		/// </summary>
		public static void UnZip(string zipFile, string targetDir, string password, bool overWrite)
		{
			FastZip fastZip = new FastZip();
			if (!string.IsNullOrEmpty(password))
			{
				fastZip.Password = password;
			}
			fastZip.ExtractZip(zipFile, targetDir, overWrite ? FastZip.Overwrite.Always : FastZip.Overwrite.Never, null, null, null, false);
		}
	}
}
