// Stand-in for the native zip plug-in (lzip) that BaseHttpDownloader calls: counts and unpacks a zip file by handing on to SharpZipLib.
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

public class lzip
{
	/// <summary>Number of files in the zip, or -1 when it cannot be read.</summary>
	public static int getTotalFiles(string zipFile)
	{
		try
		{
			using (ZipFile zip = new ZipFile(zipFile))
			{
				int count = 0;
				foreach (ZipEntry entry in zip)
				{
					if (entry.IsFile)
					{
						count++;
					}
				}
				return count;
			}
		}
		catch (System.Exception)
		{
			return -1;
		}
	}

	/// <summary>
	/// Unpacks every entry of the zip under outPath; progress counts the files written so far.
	/// Returns 1 on success and -1 on failure.
	/// </summary>
	public static int decompress_File(string zipFile, string outPath, ref int progress)
	{
		try
		{
			using (ZipFile zip = new ZipFile(zipFile))
			{
				foreach (ZipEntry entry in zip)
				{
					string target = Path.Combine(outPath, entry.Name);
					if (entry.IsDirectory)
					{
						Directory.CreateDirectory(target);
						continue;
					}
					string dir = Path.GetDirectoryName(target);
					if (!string.IsNullOrEmpty(dir))
					{
						Directory.CreateDirectory(dir);
					}
					using (Stream input = zip.GetInputStream(entry))
					using (FileStream output = File.Create(target))
					{
						input.CopyTo(output);
					}
					progress++;
				}
			}
			return 1;
		}
		catch (System.Exception)
		{
			return -1;
		}
	}
}
