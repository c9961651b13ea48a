/*
 * Collects Error and Exception messages through Unity's log callback, queues them in memory and
 * appends them as text to a log file under the persistent data path. An on-screen button and a
 * prompt dialog let the player confirm an upload or a clear. The confirmation only sets a flag,
 * and Update carries out the action on a later pass. An upload first writes every queued entry,
 * then posts the file with server and character ids as a form body, then empties the file whatever
 * the outcome.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace CyviDor
{
	public class LogRegister : MonoBehaviour, IPromptEventListener
	{
		public const float LOG_WRITE_INTERVAL = 5f;

		/// <summary>
		/// One captured message; ToString puts the time and type in brackets, then the message, a
		/// newline and the stack trace.
		/// </summary>
		public class LogInfo
		{
			public string time = string.Empty;
			public string type = string.Empty;
			public string log = string.Empty;
			public string stack = string.Empty;

			public override string ToString()
			{
				return string.Format("[{0}][{1}] {2}\n{3}", time, type, log, stack);
			}
		}

		public static readonly string LogFile = Application.persistentDataPath + "/erro.log";
		public static string url = string.Empty;
		public static int writeDelta = (int)LOG_WRITE_INTERVAL;
		/// <summary>
		/// Bytes appended to the file since the last upload or clear in this process, used to gate
		/// upload and clear requests. It starts at 0, so a file left from an earlier run counts
		/// only once something new is written.
		/// </summary>
		public static int logSize = 0;

		private static LogRegister m_instance = null;
		public static LogRegister instance
		{
			get
			{
				return m_instance;
			}
		}

		private bool m_logStart;
		private FileStream m_logStream;
		private List<LogInfo> m_logList = new List<LogInfo>();
		private bool m_uploadOnNextFrame = false;
		private bool m_clearOnNextFrame = false;
		private float m_lastWriteTime;
		private float m_currentWriteTime;
		private Rect debugRect = new Rect();

		private void Start()
		{
			m_instance = this;
			m_lastWriteTime = -1;
			m_logStart = true;
		}

		/// <summary>
		/// Registers the log callback on every call, then runs updateLogs unless the write interval
		/// since m_lastWriteTime has not yet passed.
		/// </summary>
		private void Update()
		{
			registerLogCallback();

			if (m_lastWriteTime != -1)
			{
				m_currentWriteTime = Time.unscaledTime;
				if (m_currentWriteTime < m_lastWriteTime + LOG_WRITE_INTERVAL)
				{
					return;
				}

				m_lastWriteTime = m_currentWriteTime;
			}

			updateLogs();
		}

		private void OnGUI()
		{
			int rw = Screen.width;
			int rh = Screen.height;

			// Button size scales with screen height: at 1080 pixels the unit is 36, giving a 180
			// by 72 button in the top-left corner.
			int nButtonH = rh * 2 / 60;
			debugRect = new Rect(0, 0, nButtonH * 5, nButtonH * 2);
			if (GUI.Button(debugRect, string.Format("上传日志({0})", logSize)))
			{
				tryUploadLogs();
			}
		}

		/// <summary>
		/// Unhooks the callback by registering null, then releases any open stream.
		/// </summary>
		private void OnDestroy()
		{
			unregisterLogCallback();
			disposeStream();
		}

		protected void disposeStream()
		{
			if (m_logStream != null)
			{
				m_logStream.Close();
				m_logStream.Dispose();
				m_logStream = null;
			}
		}

		public void registerLogCallback()
		{
			Application.RegisterLogCallback(onLogProcess);
		}

		public void unregisterLogCallback()
		{
			Application.RegisterLogCallback(null);
		}

		private void onLogProcess(string condition, string stackTrace, LogType type)
		{
			if (type == LogType.Error || type == LogType.Exception)
			{
				// Skips an entry only when both its message and its stack match the last queued
				// entry, so consecutive repeats collapse; once the queue has been flushed, a
				// repeat is queued again.
				if (m_logList.Count > 0)
				{
					var info = m_logList[m_logList.Count - 1];
					if (info.log.Equals(condition) &&
						info.stack.Equals(stackTrace))
					{
						return;
					}
				}

				LogInfo logInfo = new LogInfo();
				logInfo.time = DateTime.Now.ToString();
				logInfo.type = type.ToString();
				logInfo.log = condition;
				logInfo.stack = stackTrace;
				m_logList.Add(logInfo);
			}
		}

		protected void updateLogs()
		{
			// A pending upload or clear takes priority and ends this pass; onPromptResponse keeps
			// at most one of the two flags set.
			if (m_uploadOnNextFrame)
			{
				disposeStream();
				m_uploadOnNextFrame = false;
				uploadLogs();
				return;
			}

			if (m_clearOnNextFrame)
			{
				disposeStream();
				m_clearOnNextFrame = false;
				clearLogs();
				return;
			}

			if (!m_logStart)
			{
				return;
			}

			if (m_logList.Count <= 0)
			{
				return;
			}

			disposeStream();
			// OpenOrCreate keeps the existing contents, and setting Position to Length before each
			// write appends to them. At most 100 entries are written per pass, and the rest wait
			// for the next one.
			m_logStream = File.Open(LogFile, FileMode.OpenOrCreate);

			for (int i = 0; i < 100; ++i)
			{
				if (m_logList.Count <= 0)
				{
					break;
				}

				string info = m_logList[0].ToString();
				m_logList.RemoveAt(0);

				byte[] bytes = Encoding.Default.GetBytes(info);
				m_logStream.Position = m_logStream.Length;
				m_logStream.Write(bytes, 0, bytes.Length);
				m_logStream.Flush();

				logSize += bytes.Length;
			}

			m_logStream.Close();
			m_logStream.Dispose();
			m_logStream = null;
		}

		/// <summary>
		/// Appends the same way as updateLogs but drains the whole queue; uploadLogs and
		/// tryUploadLogsDirectly call it.
		/// </summary>
		protected void updateAllLog()
		{
			if (m_logList.Count <= 0)
			{
				return;
			}

			m_logStream = File.Open(LogFile, FileMode.OpenOrCreate);
			while (m_logList.Count > 0)
			{
				string info = m_logList[0].ToString();
				m_logList.RemoveAt(0);
				byte[] bytes = Encoding.Default.GetBytes(info);
				m_logStream.Position = m_logStream.Length;
				m_logStream.Write(bytes, 0, bytes.Length);
				m_logStream.Flush();

				logSize += bytes.Length;
			}

			m_logStream.Close();
			m_logStream.Dispose();
			m_logStream = null;
		}

		protected void uploadLogs()
		{
			updateAllLog();

			// The whole file text goes in the data field, followed by the marker alldone.
			string message = string.Format("serverid={0}&charid={1}&data={2}alldone", GameCommonInfo.SERVER_ID, GameCommonInfo.MY_UID, File.ReadAllText(LogFile));

			byte[] data = Encoding.Default.GetBytes(message);
			string returnValue = string.Empty;

			// The request blocks until the response has been read, and any exception turns the
			// shown result into failed.
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				request.ContentLength = data.Length;

				using (Stream reqStream = request.GetRequestStream())
				{
					reqStream.Write(data, 0, data.Length);
				}

				var response = request.GetResponse();
				var sreader = new StreamReader(response.GetResponseStream()); //定义流
				returnValue = sreader.ReadToEnd();
				response.Close();
			}
			catch (Exception)
			{
				returnValue = "failed";
			}

			// The file is emptied and the byte counter reset even when the post failed.
			File.WriteAllText(LogFile, string.Empty);
			logSize = 0;

			ApplicationControllerCenter.getInstance().promptApplicationController().showPromptAssistBox(string.Format("日志上传完毕({0})", returnValue), null, null, GameCommonRes.IconType.None, PromptDefine.AudioStyle.Item);
		}

		public void clearLogs()
		{
			m_logList.Clear();
			File.WriteAllText(LogFile, string.Empty);
			logSize = 0;
		}

		public bool tryUploadLogs()
		{
			if (logSize <= 0)
			{
				return false;
			}

			// The string upload comes back as the prompt's param and is matched in
			// onPromptResponse.
			ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox("是否上传报错日志文件", string.Empty, "upload", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
			return true;
		}

		/// <summary>
		/// Only flushes queued entries to the file and sends nothing.
		/// </summary>
		public void tryUploadLogsDirectly()
		{
			if (logSize <= 0)
			{
				return;
			}

			updateAllLog();
		}

		public bool tryClearLogs()
		{
			if (logSize <= 0)
			{
				return false;
			}

			ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox("是否清空日志文件", string.Empty, "clear", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
			return true;
		}

		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			// Only Ok has an effect, and the command string selects which flag to set.
			if (buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				if (param != null && param is string)
				{
					string cmd = (string)param;
					if (cmd.Equals("upload"))
					{
						m_uploadOnNextFrame = true;
						m_clearOnNextFrame = false;
					}
					else if (cmd.Equals("clear"))
					{
						m_uploadOnNextFrame = false;
						m_clearOnNextFrame = true;
					}
				}
			}
		}
	}
}
