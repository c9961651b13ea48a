/*
 * Downloads one file on a worker thread with resume support, then checks its MD5 and extracts it.
 * Bytes go to a temporary file beside the target, renamed to the target only when its length
 * matches the server's content length. m_nDownloadState holds the outcome: 0 while working, 1 on
 * success, -1 after a length or MD5 mismatch, -2 after a web error, -3 after any other error; -1
 * and -2 are retried every two seconds. Pause, Resume and Stop only set flags that the read loop
 * checks after each chunk.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;

using UnityEngine;

namespace CyviDor {

public class HttpDownloader : BaseHttpDownloader
{
	
	private WebResponse response;
	protected Stream reader;

	private Thread m_tDownThd;
	private bool m_bRun = false;

	/// <summary>
	/// Guards m_bPause between the caller's Pause and Resume and the worker's reads.
	/// </summary>
	private Mutex mutex = new Mutex();
	
	public HttpDownloader ()
	{
		
	}

	protected override void downloadinner()
	{
		m_tDownThd = new Thread(new ThreadStart(downloadFun));
		m_tDownThd.Start();
	}

	public override void	Stop()
	{
		// Takes effect after the next chunk is read, or within a second while paused.
		m_bRun = false;
	}

	public override void Pause()
	{
		mutex.WaitOne();
		m_bPause = true;
		mutex.ReleaseMutex();
	}

	public override void Resume()
	{
		mutex.WaitOne();
		m_bPause = false;
		mutex.ReleaseMutex();
	}

	private void downloadFun()
	{
		m_bRun = true;
		m_nZipTotalCount = 0;
		m_nZipIndex = 0;
		m_nDownloadState = 0;
		m_fPrecent = 0;

		//若文件已存在，验证md5
		if (File.Exists(m_destPath)) 
		{
			// A target already on disk with a matching MD5 skips the download and goes straight to
			// extraction.
			if(checkMd5())
			{
				m_fPrecent = 100;
				try
				{
					m_nDownloadState = unzipFile ();
				}
				catch (Exception ex)
				{
					Debug.LogWarning (string.Format ("Exception: {0}", ex.Message));
					m_nDownloadState = -3;
				}
				return;
			}

			File.Delete(m_destPath);
		}

		//下载过程中另存为
		string tmppath;
		//在资源包解压的情况下，tmppath每个版本都有一份，否则后续变化部分无法共存
		if(string.Empty.Equals(m_sVersion))
		{
			tmppath = string.Format("{0}{1}", m_destPath, downSuffixes);
		}
		else
		{
			// e.g. "pack.zip" at version "3" becomes "pack.zip.3.tmp".
			tmppath = string.Format("{0}.{1}{2}", m_destPath, m_sVersion,downSuffixes);
		}

		while (m_nDownloadState < 1) 
		{
			// -3 ends the loop; the state becomes 1 so pollers see it as finished.
			if (m_nDownloadState == -3) 
			{
				if (m_nDownloadState < 0)
				{
					SdkHelperAndroid.instance.ShowToast ("unzip resource pack  failed");
				}
				m_nDownloadState = 1;
				return;
			}

			try 
			{
				HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(m_downloadUrl);
				Debug.Log("CreateRequest");
				long iFileSize = 0;
				long totalDownloadSize = 0;
				long responseLength = 0;

				response = request.GetResponse();
				// The first request supplies the full length; responseLength keeps it even after a
				// ranged request replaces the response.
				responseLength = response.ContentLength;
				if (File.Exists ( tmppath )) 
				{
					//打开上次下载的文件
					writer = new System.IO.FileStream(tmppath, System.IO.FileMode.Open, System.IO.FileAccess.Write);

					//获取已下载的长度
					iFileSize = writer.Length;
					Debug.Log(string.Format("文件存在 {0}/{1}",iFileSize, responseLength));
					// A complete temp file from an earlier run is not fetched again.
					if(responseLength == iFileSize)
					{
						//已下载长度与总长度相等时，直接解压
						closeDownload();
						File.Move(tmppath, m_destPath);
						if (!checkMd5())
						{
							Debug.LogWarning (string.Format("md5 check failed {0}",Path.GetFileName(m_destPath)));
							File.Delete (m_destPath);
							m_nDownloadState = -1;
							// The temp file was moved and the target deleted, so the next pass
							// downloads from scratch.
							continue;
						}
						m_fPrecent = 100;
	
						m_nDownloadState = unzipFile ();
						if (m_nDownloadState < 0)
							m_nDownloadState = -3;
						continue;
					}
					else if (iFileSize < responseLength)
					{
						//移动文件流指针
						response.Close();
						request = (HttpWebRequest)HttpWebRequest.Create(m_downloadUrl);
						Debug.Log("Create");
						// e.g. 3000 of 10000 bytes on disk requests from byte 3000, and
						// totalDownloadSize starts at 3000 so progress still compares against
						// 10000.
						request.AddRange((int)iFileSize);
						Debug.Log("AddRange");
						writer.Seek(iFileSize, System.IO.SeekOrigin.Begin);
						Debug.Log("Seek");
						
						response = request.GetResponse();
						Debug.Log("GetResponse");
						//已下载文件长度
						totalDownloadSize = iFileSize;
						Debug.Log(string.Format("下载位置 {0}", iFileSize));
					}
					else
					{
						//文件长度大于总长度，清空文件
						writer.SetLength(0);
						iFileSize = 0;
					}
				}
				else
				{
					//创建本地文件夹流
					writer = new System.IO.FileStream(tmppath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
					Debug.Log("CreateWriter");
				}
				
				//http流
				reader = response.GetResponseStream();
				//设置读资源超时时间 (where the response stream has one: on .NET it has none)
				if (reader.CanTimeout)
					reader.ReadTimeout = 8000;
				
				//读写缓存,从流读到字节数组,
				byte[] buff = new byte[1024];
				int nReaded = 0;
				bool bPause = false;
				while ((nReaded = reader.Read(buff, 0, buff.Length)) > 0)
				{
					// Reset on each chunk so a failure state from a previous pass does not remain
					// while data flows.
					m_nDownloadState = 0;
							
					totalDownloadSize += nReaded;
					writer.Write(buff, 0, nReaded);
					
					// Flushing each chunk keeps the temp file length equal to what was received,
					// which a later resume relies on.
					writer.Flush();
					m_fPrecent = totalDownloadSize * 100f/ responseLength;
					//用于关闭程序时跳出循环
					if(false == m_bRun)
					{
						closeDownload();
						return;
					}
					//暂停下载
					mutex.WaitOne();
					bPause = m_bPause;
					mutex.ReleaseMutex();
					// While paused, polls once a second; Stop also ends the wait.
					while(bPause && m_bRun)
					{
						Thread.Sleep(1000);
						mutex.WaitOne();
						bPause = m_bPause;
						mutex.ReleaseMutex();
					}
				}
				
				//下载成功
				if (totalDownloadSize == responseLength) 
				{
					closeDownload ();
					File.Move(tmppath,m_destPath);

					if (checkMd5()) 
					{
						m_fPrecent = 100;

						m_nDownloadState = unzipFile ();
						if (m_nDownloadState < 0)
							m_nDownloadState = -3;
					} 
					else 
					{
						string log = string.Format("md5 check failed {0}",Path.GetFileName(m_destPath));

						Debug.LogWarning (log);

						SdkHelperAndroid.instance.ShowToast (log);
						m_nDownloadState = -1;
						File.Delete (m_destPath);
					}
				}
				else
				{
					Debug.LogWarning (string.Format ("http download failed {0}",m_downloadUrl));
					closeDownload ();
					
					m_nDownloadState = -1;
				}
			} 
			catch (WebException ex) 
			{
				closeDownload ();
				Debug.LogWarning (string.Format ("WebException: {0}", ex.Message));
				m_nDownloadState = -2;
			} 
			catch (Exception ex) 
			{
				closeDownload ();
				Debug.LogWarning (string.Format ("Exception: {0}", ex.Message));
				m_nDownloadState = -3;
			}

			// Waits two seconds before retrying after a failure.
			if(m_nDownloadState < 0)
				Thread.Sleep(2000);
		}
	}
	
	protected override void closeDownloadInner()
	{
		if (reader != null)
		{
			reader.Close();
			reader.Dispose();
			reader = null;
		}
		
		if (response != null)
		{
			response.Close();
			response = null;
		}
	}

	
	protected bool checkMd5()
	{
		// Without an expected hash, every file passes.
		if (string.IsNullOrEmpty (m_sMd5))
			return true;

		//目前校验的是资源包文件
		if (m_destPath.EndsWith (updater.ResourcePackFile)) 
		{
			string md5 = MD5Util.GetFileMd5 (m_destPath);
			// The comparison is case-sensitive, so both hashes must use the same letter case.
			return md5.Equals (m_sMd5);
		}

		//forceupdaue/ver 包太小，故不校验
		return true;
	}
}

}
