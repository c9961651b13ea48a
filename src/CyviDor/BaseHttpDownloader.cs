/*
 * Holds the state shared by downloaders: target URL and path, version, expected MD5, progress
 * percentage, pause flag and a numeric download state. download records these, creates the target
 * folder and calls downloadinner, which a subclass overrides to do the work. unzipFile extracts a
 * finished archive into its own folder and then deletes it.
 */
using System;
using System.IO;

using UnityEngine;
using ICSharpCode.SharpZipLib.Core;

namespace CyviDor {
public class BaseHttpDownloader
{

	/// <summary>
	/// Progress from 0 to 100, written by the subclass as bytes arrive.
	/// </summary>
	protected float m_fPrecent = 0;
	protected bool m_bPause = false;
	protected const string downSuffixes   =   ".tmp";
	protected int m_nZipTotalCount = 0;
	protected int m_nZipIndex = 0;
	protected string m_downloadUrl;
	protected string m_sVersion;
	public string m_destPath;
	public int m_nDownloadState = 0;

	//解压时是否用7zip
	private int nUse7Zip = 1; 

	#region Property
	public float fPrecent{
		get{
			return m_fPrecent;
		}
	}
	
	public int nZipCount{
		get{
			return m_nZipTotalCount;
		}
	}
	
	public int nZipIndex{
		get{
			return m_nZipIndex;
		}
	}
	#endregion

	public void download(string url, string path, string sVersion,string sKeyName, string md5)
	{
		m_nDownloadState = 0;
		m_downloadUrl	=	url;
		m_destPath		=	path;
		m_sVersion = sVersion;
		m_sKeyName = sKeyName;
		m_sMd5 = md5;

		string sFold = Path.GetDirectoryName(m_destPath);
		if(!Directory.Exists(sFold))
			Directory.CreateDirectory(sFold);

		Debug.Log(m_downloadUrl);
		Debug.Log(m_destPath);
		m_bPause = false;
		downloadinner();
	}

	protected System.IO.FileStream writer;
	public string m_sKeyName;
	protected string m_sMd5;
	protected virtual void downloadinner(){}

	protected int unzipFile()
	{
		int nret = 0;
		// Files without an archive suffix count as success with nothing to extract.
		if (m_destPath.EndsWith(UpdateFile.KpzSuffixes) || m_destPath.EndsWith(UpdateFile.ZipSuffixes))
		{
			Debug.Log (string.Format ("start unzip {0}", m_destPath));
			string folCache = Path.GetDirectoryName (m_destPath);

			if (nUse7Zip == 0) 
			{
				ZipHelper.UnZip (m_destPath, folCache, string.Empty, true);

				Debug.Log (string.Format ("unzip end {0}", m_destPath));
				nret = 1;
			} 
			else 
			{
				// The total and the running index let callers show extraction progress through
				// nZipCount and nZipIndex.
				m_nZipTotalCount = lzip.getTotalFiles (m_destPath);
				nret = lzip.decompress_File (m_destPath, folCache, ref m_nZipIndex);
				if (nret == 1) 
				{
					Debug.Log (string.Format ("unzip end {0}", m_destPath));
				} 
				else 
				{
					Debug.LogWarning (string.Format ("unzip Error {0}", m_destPath));
				}
			}

			// The archive is deleted whether or not extraction succeeded.
			File.Delete (m_destPath);
		}
		else
		{
			nret = 1;
		}

		// Any negative result from lzip is reported as -3.
		if (nret < 0)
			nret = -3;

		return nret;
	}

	protected void closeDownload()
	{
		if (writer != null) 
		{
			writer.Close();
			writer.Dispose();
			writer = null;
		}

		// Subclass resources are released after the file writer.
		closeDownloadInner();
	}

	protected virtual void closeDownloadInner(){}

	public virtual void	Stop()
	{
	}

	public virtual void Pause()
	{
	}

	public virtual void Resume()
	{
	}
}

}
