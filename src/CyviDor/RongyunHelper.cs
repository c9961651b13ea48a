/*
 * Connects the game to a chat and voice service. The base class gets a login token and manages
 * gang groups by posting form requests to a server URL read from game config. The iOS subclass
 * passes messages, discussions, recording and playback to natively linked functions.
 * GetTokenByServer builds a prefixed user id, posts it, and on code 200 hands the returned token
 * to ConnectRongyun. Player, gang and chat-room numbers are sent with the GetRongYunIdPrefix
 * prefix added, and GetPlayerId strips it off again. Recording state sits in protected fields
 * shared by base and subclass. Live voice mode runs a coroutine that cuts and sends a clip every
 * two seconds until EndRuntimeVoice clears the conversation type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

using UnityEngine;
using System;
using System.Runtime.InteropServices;

using System;
using System.IO;
using System.Text;
using System.Net;
using LitJson;

namespace CyviDor {
	//会话类型
	public class RongyunHelperBase{
		/// <summary>
		/// Conversation type codes are passed unchanged to the native send calls. NONE (0) also
		/// stands for "no live voice session" in m_nRunTimeType.
		/// </summary>
		public const int ConversationType_NONE		= 0;
		public const int ConversationType_PRIVATE	= 1;
		public const int ConversationType_TEAM		= 2;
		public const int ConversationType_GANG		= 3;
		public const int ConversationType_CHATROOM	= 4;
		public const int ConversationType_CUSTOMER_SERVICE		= 5;
		public const int ConversationType_SYSTEM				= 6;
		public const int ConversationType_APP_PUBLIC_SERVICE	= 7;
		public const int ConversationType_PUBLIC_SERVICE		= 8;
		public const int ConversationType_PUSH_SERVICE			= 9;
	
	// 录音相关
		protected bool m_bRecording;
		/// <summary>
		/// Path and length of the last finished recording. The iOS EndRecord, EndRuntimeVoice and
		/// SendVoice fill them, and GetRecordFile and GetRecordLength read them.
		/// </summary>
		protected string m_voiceFile;
		protected int m_nVoiceLength;

		/// <summary>
		/// Set by ConnectRongyun. A non-empty value makes GetTokenByServer return at once, so a
		/// token is fetched again only after a failure has reset this to empty.
		/// </summary>
		protected string m_token;

		/// <summary>
		/// Conversation type and target of the live voice session. Type 0 means no session, and
		/// that ends the SendVoice loop at its next check.
		/// </summary>
		protected int m_nRunTimeType;
		protected string m_sRuntimeTarget;

		/// <summary>
		/// Prefixed user id, built on the first GetTokenByServer call and reused by every gang
		/// request. The gang methods read it as is, so they depend on GetTokenByServer having run
		/// first.
		/// </summary>
		private string m_userid;

		public RongyunHelperBase() {
		
		}

		/// <summary>
		/// Prefix put in front of every player, gang and chat-room number sent to the service.
		/// </summary>
		public static string GetRongYunIdPrefix() {
			return "atw_";
		}

		/// <summary>
		/// Reverses the prefixing: "atw_1234" gives 1234. Returns 0 for null or empty input, when
		/// the prefix is not at index 0 (for example "x_atw_5"), or when the rest is not an int,
		/// because TryParse then leaves 0.
		/// </summary>
		public static int GetPlayerId(string userid) {
			int playerid = 0;
			if (string.IsNullOrEmpty(userid))
				return playerid;
			string prefix = GetRongYunIdPrefix();
			int nIndex = userid.IndexOf(prefix);
			if (nIndex != 0)
				return playerid;

			string idString = userid.Substring(prefix.Length);
			int.TryParse(idString, out playerid);
			return playerid;
		}

		/// <summary>
		/// Runs a blocking HTTP POST with a 10000 ms timeout on the calling thread. The outcome is
		/// reported through the RY_GETTOKEN_SUCCESS or RY_GETTOKEN_FAILED notification. The media
		/// directory is set before the config check, so it is set even when the request is skipped.
		/// </summary>
		public void GetTokenByServer(int playerid, string playername) {
			if (!string.IsNullOrEmpty(m_token))
				return;
			string voiceDir = updater.checkCreateDir("Voice/");
			SetMediaDir(voiceDir);

			// If the URL config is missing, the method returns without sending any notification.
			GameUrlConfig gameUrlConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GAME_URL_CONFIG_DATA, GameUrlConfig.getConfigKey()) as GameUrlConfig;
			if (gameUrlConfig == null)
				return;
		
			// The id is built only once, so a later call with a different playerid still uses the
			// first id.
			if (string.IsNullOrEmpty(m_userid))
				m_userid = string.Format("{0}{1}", GetRongYunIdPrefix(), playerid.ToString());
			Debug.Log("RongYun userid " + m_userid);
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("method", "/user/getToken");
			parameters.Add("userId", m_userid);
			parameters.Add("name", playername);
			parameters.Add("portraitUri", "http://up.qqjia.com/z/face01/face06/facejunyong/junyong04.jpg");

			HttpWebResponse response = null;
			try {
				Debug.Log(gameUrlConfig.sRongyunUrl);
				response = HttpWebResponseUtility.CreatePostHttpResponse(gameUrlConfig.sRongyunUrl, parameters, 10000, string.Empty, Encoding.UTF8, null);
			}
			catch (System.Exception ex) {
				Debug.Log("RongYun Token Exception");
				Debug.Log(ex);
				response = null;
			}

			// A failed or timed-out request reaches this point as a null response, because the
			// catch above swallows the exception.
			if (response == null || response.GetResponseStream() == null) {
				m_token = string.Empty;
				ApplicationFacade.instance.SendNotification("RY_GETTOKEN_FAILED");
				return;
			}

			// The whole body is read before the response is closed, because the stream belongs to
			// the response.
			StreamReader stream = new StreamReader(response.GetResponseStream());
			String json = stream.ReadToEnd();
			response.Close();
			try {
				JsonData jsonData = JsonMapper.ToObject(json);
				// The reply must be a JSON object with an integer "code". Code 200 reads "token",
				// notifies success and then connects, which stores the token. A different code or
				// a missing key counts as failure. A failed cast, for example a non-integer code
				// or a missing token, lands in the catch below.
				if (jsonData.Keys.Contains("code")) {
					JsonData jsonCode = jsonData["code"];
					int code = (int)jsonData["code"];
					if (code == 200) {
						string token = (string)jsonData["token"];
						ApplicationFacade.instance.SendNotification("RY_GETTOKEN_SUCCESS");
						ConnectRongyun(token);
					}
					else {
						m_token = string.Empty;
						ApplicationFacade.instance.SendNotification("RY_GETTOKEN_FAILED");
						return;
					}
				}
				else {
					m_token = string.Empty;
					ApplicationFacade.instance.SendNotification("RY_GETTOKEN_FAILED");
					return;
				}
			}
			catch (System.Exception ex) {
				Debug.Log(ex);
				m_token = string.Empty;
				ApplicationFacade.instance.SendNotification("RY_GETTOKEN_FAILED");
			}
		}

		/// <summary>
		/// Posts the player's current gang as one form field. Gang 12 named "Wolves" becomes key
		/// group[atw_12] with value Wolves. A gang id of 0 or less sends no group field. The reply
		/// body is read and discarded, and request failures are ignored without any notification.
		/// </summary>
		public void SyncGangInfo() {
			GameUrlConfig gameUrlConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GAME_URL_CONFIG_DATA, GameUrlConfig.getConfigKey()) as GameUrlConfig;
			if (gameUrlConfig == null)
				return;
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			if (roleData == null)
				return;

			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("method", "/group/sync");
			parameters.Add("userId", m_userid);
			int gangId = roleData.getGangID();
			if (gangId > 0) {
				parameters.Add(string.Format("group[{0}{1}]", GetRongYunIdPrefix(), gangId.ToString()), roleData.getGangName());
			}

			HttpWebResponse response = null;
			try {
				response = HttpWebResponseUtility.CreatePostHttpResponse(gameUrlConfig.sRongyunUrl, parameters, 10000, string.Empty, Encoding.UTF8, null);
			}
			catch (System.Exception ex) {
				response = null;
			}

			if (response == null || response.GetResponseStream() == null) {
				return;
			}
			StreamReader stream = new StreamReader(response.GetResponseStream());
			String json = stream.ReadToEnd();
			response.Close();
		}

		/// <summary>
		/// Same request pattern as SyncGangInfo. groupId and groupName come from the role data's
		/// current gang, and are left out when the gang id is 0 or less.
		/// </summary>
		public void CreateGang() {
			GameUrlConfig gameUrlConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GAME_URL_CONFIG_DATA, GameUrlConfig.getConfigKey()) as GameUrlConfig;
			if (gameUrlConfig == null)
				return;
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			if (roleData == null)
				return;
			
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("method", "/group/create");
			parameters.Add("userId", m_userid);
			int gangId = roleData.getGangID();
			if (gangId > 0) {
				parameters.Add("groupId", string.Format("{0}{1}", GetRongYunIdPrefix(), gangId));
				parameters.Add("groupName", roleData.getGangName());
			}
			
			HttpWebResponse response = null;
			try {
				response = HttpWebResponseUtility.CreatePostHttpResponse(gameUrlConfig.sRongyunUrl, parameters, 10000, string.Empty, Encoding.UTF8, null);
			}
			catch (System.Exception ex) {
				response = null;
			}
			
			if (response == null || response.GetResponseStream() == null) {
				return;
			}
			StreamReader stream = new StreamReader(response.GetResponseStream());
			String json = stream.ReadToEnd();
			response.Close();
		}

		/// <summary>
		/// Identical to CreateGang except for the method path, so the current gang from role data
		/// is the group that is joined.
		/// </summary>
		public void JoinGang() {
			GameUrlConfig gameUrlConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GAME_URL_CONFIG_DATA, GameUrlConfig.getConfigKey()) as GameUrlConfig;
			if (gameUrlConfig == null)
				return;
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			if (roleData == null)
				return;
			
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("method", "/group/join");
			parameters.Add("userId", m_userid);
			int gangId = roleData.getGangID();
			if (gangId > 0) {
				parameters.Add("groupId", string.Format("{0}{1}", GetRongYunIdPrefix(), gangId));
				parameters.Add("groupName", roleData.getGangName());
			}
			
			HttpWebResponse response = null;
			try {
				response = HttpWebResponseUtility.CreatePostHttpResponse(gameUrlConfig.sRongyunUrl, parameters, 10000, string.Empty, Encoding.UTF8, null);
			}
			catch (System.Exception ex) {
				response = null;
			}
			
			if (response == null || response.GetResponseStream() == null) {
				return;
			}
			StreamReader stream = new StreamReader(response.GetResponseStream());
			String json = stream.ReadToEnd();
			response.Close();
		}

		/// <summary>
		/// The group id comes from the gang argument, not from role data. The role data check only
		/// acts as a precondition. A gang of 0 or less sends the request without a groupId.
		/// </summary>
		public void QuitGang(int gang) {
			GameUrlConfig gameUrlConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GAME_URL_CONFIG_DATA, GameUrlConfig.getConfigKey()) as GameUrlConfig;
			if (gameUrlConfig == null)
				return;
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			if (roleData == null)
				return;
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("method", "/group/quit");
			parameters.Add("userId", m_userid);
			if (gang > 0) {
				parameters.Add("groupId", string.Format("{0}{1}", GetRongYunIdPrefix(), gang));
			}
			
			HttpWebResponse response = null;
			try {
				response = HttpWebResponseUtility.CreatePostHttpResponse(gameUrlConfig.sRongyunUrl, parameters, 10000, string.Empty, Encoding.UTF8, null);
			}
			catch (System.Exception ex) {
				response = null;
			}
			
			if (response == null || response.GetResponseStream() == null) {
				return;
			}
			StreamReader stream = new StreamReader(response.GetResponseStream());
			String json = stream.ReadToEnd();
			response.Close();
		}

		/// <summary>
		/// Same shape as QuitGang, with the dismiss method path. The group id comes from the
		/// argument.
		/// </summary>
		public void DismissGang(int gang) {
			GameUrlConfig gameUrlConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.GAME_URL_CONFIG_DATA, GameUrlConfig.getConfigKey()) as GameUrlConfig;
			if (gameUrlConfig == null)
				return;
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			if (roleData == null)
				return;
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("method", "/group/dismiss");
			parameters.Add("userId", m_userid);
			if (gang > 0) {
				parameters.Add("groupId", string.Format("{0}{1}", GetRongYunIdPrefix(), gang));
			}
			
			HttpWebResponse response = null;
			try {
				response = HttpWebResponseUtility.CreatePostHttpResponse(gameUrlConfig.sRongyunUrl, parameters, 10000, string.Empty, Encoding.UTF8, null);
			}
			catch (System.Exception ex) {
				response = null;
			}
			
			if (response == null || response.GetResponseStream() == null) {
				return;
			}
			StreamReader stream = new StreamReader(response.GetResponseStream());
			String json = stream.ReadToEnd();
			response.Close();
		}

		/// <summary>
		/// The base class only stores the token. The platform override also passes it to native
		/// code.
		/// </summary>
		public virtual void ConnectRongyun(string token) {
			m_token = token;
		}

		/// <summary>
		/// In the base class the send and join calls do nothing. The iOS override adds the prefix
		/// to the numeric target.
		/// </summary>
		public virtual void SendTextMessage(int type, int target, string strMsg) {

		}
		
		public virtual void SendVoiceMessage(int type, int target, string url, int duration) {
			
		}

		public virtual void JoinChatRoom(int serverId, int defMessageCount = 0) {
			
		}

		/// <summary>
		/// Joins prefixed ids with commas: [3, 7] becomes "atw_3,atw_7", and an empty list gives
		/// "". The result goes to the platform's CreateDiscussion.
		/// </summary>
		public void CreateTeamChannel(string name, List<int> playerIds) {
			StringBuilder memberBuilder = new StringBuilder();
			int nCount = playerIds.Count;
			for (int i = 0; i < nCount; ++i) {
				if (i > 0)
					memberBuilder.Append(",");
				memberBuilder.Append(GetRongYunIdPrefix());
				memberBuilder.Append(playerIds[i]);
			}
			CreateDiscussion(name, memberBuilder.ToString());
		}
		
		virtual protected void CreateDiscussion(string name, string members) {
			
		}

		/// <summary>
		/// Builds the same comma list as CreateTeamChannel. The discussion id is passed through
		/// without a prefix.
		/// </summary>
		public void AddToTeamChannel(string discussionId, List<int> playerIds) {
			StringBuilder memberBuilder = new StringBuilder();
			int nCount = playerIds.Count;
			for (int i = 0; i < nCount; ++i) {
				if (i > 0)
					memberBuilder.Append(",");
				memberBuilder.Append(GetRongYunIdPrefix());
				memberBuilder.Append(playerIds[i]);
			}
			Add2Discussion(discussionId, memberBuilder.ToString());
		}
		
		virtual protected void Add2Discussion(string discussionId, string members) {
			
		}
		
		public virtual void RemoveTeamPlayer(string discussionId, int player) {
			
		}
		
		public virtual void QuitTeamChannel(string discussionId) {
			
		}

		public virtual void SetMediaDir(string dir) {
		}
		
		public virtual void StartRecord() {
			
		}
		
		/// <summary>
		/// The base class returns length 0, meaning nothing was recorded.
		/// </summary>
		public virtual int EndRecord() {
			return 0;
		}

		/// <summary>
		/// The base class returns length 0 and an empty url.
		/// </summary>
		public virtual int EndAndSendVoice(int type, int target, out string url) {
			url = string.Empty;
			return 0;
		}

		/// <summary>
		/// Records the session state. The target is stored as given and later sent to native code
		/// without adding the prefix.
		/// </summary>
		public virtual void StartRuntimeVoice(int type, string target) {
			m_bRecording = true;
			m_nRunTimeType = type;
			m_sRuntimeTarget = target;
			Debug.Log(string.Format("StartRuntimeVoice {0} {1}", type, target));
		}

		/// <summary>
		/// Resetting the type to NONE makes a pending SendVoice coroutine stop at its next check.
		/// </summary>
		public virtual void EndRuntimeVoice() {
			m_bRecording = false;
			m_nRunTimeType = 0;
			m_sRuntimeTarget = string.Empty;
			Debug.Log("End run time");
		}

		public string GetRecordFile() {
			return m_voiceFile;
		}
		
		public int GetRecordLength() {
			return m_nVoiceLength;
		}

		public virtual void PlayVoice(string soundFile) {
			
		}
	}

/// <summary>
/// Each extern binds to a function linked into the iOS app binary ("__Internal"). These functions
/// do the actual service and audio work.
/// </summary>
public class RongyunIosHelper : RongyunHelperBase {
    [DllImport ("__Internal")]
    public static extern void R_ConnectRongyun(string token);
	
    [DllImport ("__Internal")]
    public static extern void R_SendTextMessage(int conversationType, string target, string text);
	
    [DllImport ("__Internal")]
    public static extern void R_SendVoiceMessage(int conversationType, string target, string file, int duration);

    [DllImport ("__Internal")]
    public static extern void R_JoinChatRoom(string room, int msgCount);
	
    [DllImport ("__Internal")]
    public static extern void R_CreateDiscussion(string name, string members);
	
    [DllImport ("__Internal")]
    public static extern void R_Add2Discussion(string discussionId, string members);
	
    [DllImport ("__Internal")]
    public static extern void R_RemoveTeamPlayer(string discussionId, string player);

    [DllImport ("__Internal")]
    public static extern void IStartRecord();

    [DllImport ("__Internal")]
    public static extern void IEndRecord();

    [DllImport ("__Internal")]
    public static extern string IGetRecordFile();

    [DllImport ("__Internal")]
    public static extern int IGetRecordLength();

    [DllImport ("__Internal")]
    public static extern void R_QuitDiscussion(string discussionId);

	[DllImport ("__Internal")]
	public static extern void IPlayWav(string soundFile);

	[DllImport ("__Internal")]
	public static extern void IPlayMessage(string soundFile);
	
	[DllImport ("__Internal")]
	public static extern void ISetMediaDir(string dir);

	public RongyunIosHelper() : base(){

	}

	/// <summary>
	/// Stores the token in the base class first, then connects natively.
	/// </summary>
	public override void ConnectRongyun(string token) {
		base.ConnectRongyun(token);
		R_ConnectRongyun(token);
	}

	public override void SendTextMessage(int type, int target, string strMsg) {
		R_SendTextMessage(type, string.Format("{0}{1}", GetRongYunIdPrefix(), target), strMsg);
	}
	
	public override void SendVoiceMessage(int type, int target, string url, int duration) {
		R_SendVoiceMessage(type, string.Format("{0}{1}", GetRongYunIdPrefix(), target), url, duration);
	}

	public override void JoinChatRoom(int serverId, int defMessageCount = 0) {
		R_JoinChatRoom(string.Format("{0}{1}", GetRongYunIdPrefix(), serverId), defMessageCount);
	}

	override protected void CreateDiscussion(string name, string members) {
		R_CreateDiscussion(name, members);
	}

	override protected void Add2Discussion(string discussionId, string members) {
		R_Add2Discussion(discussionId, members);
	}

	public override void RemoveTeamPlayer(string discussionId, int player) {
		R_RemoveTeamPlayer(discussionId, string.Format("{0}{1}", GetRongYunIdPrefix(), player));
	}

	public override void QuitTeamChannel(string discussionId) {
		R_QuitDiscussion(discussionId);
	}

	public override void SetMediaDir(string dir) {
		ISetMediaDir(dir);
	}
	
	/// <summary>
	/// Sets the type to 0 so this plain recording is not treated as a live session. EndRuntimeVoice
	/// then ignores it, and no SendVoice loop is started.
	/// </summary>
	public override void StartRecord() {
		IStartRecord();
		m_bRecording = true;
		m_nRunTimeType = 0;
	}

	/// <summary>
	/// Starts native recording, then marks the session. The loop runs on TimerMono because this
	/// class is not a MonoBehaviour and cannot start coroutines itself.
	/// </summary>
	public override void StartRuntimeVoice(int type, string target){
		IStartRecord();
		base.StartRuntimeVoice(type, target);
		TimerMono.instance.StartCoroutine(SendVoice());
	}

	/// <summary>
	/// Stops recording and caches the native file path and length. It does not send anything or
	/// touch m_nRunTimeType.
	/// </summary>
	public override int EndRecord() {
		IEndRecord();
		m_voiceFile = IGetRecordFile();
		m_nVoiceLength = IGetRecordLength();
		m_bRecording = false;
		return m_nVoiceLength;
	}

	/// <summary>
	/// url gets the local file path only when something was recorded. A length of 0 returns 0 with
	/// url empty and sends nothing.
	/// </summary>
	public override int EndAndSendVoice(int type, int target, out string url) {
		url = string.Empty;
		EndRecord();
		if (m_nVoiceLength > 0) {
			SendVoiceMessage(type, target, m_voiceFile, m_nVoiceLength);
			url = m_voiceFile;
		}
		return m_nVoiceLength;
	}

	/// <summary>
	/// Acts only during a live session. It sends the final partial clip if it has any length, then
	/// clears the session through the base class.
	/// </summary>
	public override void EndRuntimeVoice() {
		if (m_nRunTimeType != ConversationType_NONE) {
			IEndRecord();
			m_voiceFile = IGetRecordFile();
			m_nVoiceLength = IGetRecordLength();
			if (m_nVoiceLength > 0) {
				R_SendVoiceMessage(m_nRunTimeType, m_sRuntimeTarget, m_voiceFile, m_nVoiceLength);
			}

			base.EndRuntimeVoice();
		}
	}

	/// <summary>
	/// A path ending in ".wav" (case-sensitive) plays through IPlayWav, and anything else through
	/// IPlayMessage. A null path throws here.
	/// </summary>
	public override void PlayVoice(string soundFile){
		if(soundFile.EndsWith(".wav"))
			IPlayWav(soundFile);
		else
			IPlayMessage(soundFile);
	}

	/// <summary>
	/// Each pass waits 2 seconds. If the session has ended, it stops. Otherwise it ends the current
	/// recording, sends it if it is not empty, starts a new recording and schedules a fresh
	/// coroutine, so speech goes out in clips of about two seconds.
	/// </summary>
	private IEnumerator SendVoice() {
		yield return new WaitForSeconds(2f);
		if (m_nRunTimeType == ConversationType_NONE)
			yield break;
		IEndRecord();
		m_voiceFile = IGetRecordFile();
		m_nVoiceLength = IGetRecordLength();
		if (m_nVoiceLength > 0) {
			R_SendVoiceMessage(m_nRunTimeType, m_sRuntimeTarget, m_voiceFile, m_nVoiceLength);
		}

		// Recording restarts before the next pass is scheduled, so audio between two clips is
		// captured in the next one.
		IStartRecord();
		if (m_nRunTimeType != ConversationType_NONE)
			TimerMono.instance.StartCoroutine(SendVoice());
	}
}

}
