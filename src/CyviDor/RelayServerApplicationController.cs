/*
 * Drives a UDP link to a relay server for team frame sync. The flow is connect, then log in, then
 * sync. Connection state, a pending-login flag and a retry count decide whether a login waits for
 * the connection or forces a reconnect. Failures pass through a connect-timeout countdown on the
 * local timer, then silent retries, then prompts. Once login succeeds, sync mode hooks this object
 * into the global timer. Received frames are buffered by number and their inputs are applied when
 * the timer reaches each frame. Local key input, damage, status and kill reports are sent only
 * while sync is active.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using PureMVC.Patterns;
using PureMVC.Interfaces;

using com.bridano.v2.relay;
using com.bridano.v2.scene;

using UIStatic;



namespace CyviDor
{
public class RelayServerApplicationController : IApplicationController, IPromptEventListener, IRelayServerApplicationController, IGlobalTimerLocalListener, IGlobalTimerSyncListener
{
	public const long RELAY_CONNECT_TIME_PROTECT = 15000;		//15秒的时间保护
	
	public bool doInitialize () {
		return true;
	}

	public void doResetController () {
		turnOffSync();
	}
	
	//初始化连接信息
	public void startConnection (string ip, int port, int phyFPS, int netFPS) {
		m_relayServerIP = ip;
		m_relayServerPort = port;
		m_cachedRetryCount = 0;
		m_cachedLogin = false;
		m_cachedDisconnect = false;
		m_relayServerState = RelayServerAppDefine.ServerState.Unknown;
		GlobalTimer.getInstance().setSyncTraceFrameOffset(netFPS / phyFPS);
	}
	//关闭连接
	public void closeConnection () {
		m_cachedRetryCount = 0;
		m_cachedLogin = false;
		m_cachedDisconnect = false;
		m_relayServerState = RelayServerAppDefine.ServerState.Unknown;
		turnOffSync();
		ActSocket.GetInstance().tryCloseRelaySocket();
	}
	//重连
	public void restartConnection (bool needCacheLogin = false) {
		ActSocket.GetInstance().tryCloseRelaySocket();
		m_cachedLogin = needCacheLogin;
		m_cachedDisconnect = false;
		m_relayServerState = RelayServerAppDefine.ServerState.Connecting;
		ActSocket.GetInstance().tryStartRelaySocket(m_relayServerIP, m_relayServerPort, System.Net.Sockets.ProtocolType.Udp);
		ActSocket.GetInstance().tryConnectRelaySocket(onConnectionComplete);
		tryCheckConnectCD();
	}
	public void onDisconnectConnection (bool canRetry) {
		// Retries are deferred to the next frame. Without a retry, the server is told to stop
		// syncing only if a connection or login was reached.
		if (canRetry) {
			GlobalTimer.getInstance().addNextFrameExecute(showPromptOnNextFrame);
		} else {
			if (isRelayServerConnected()) {
				//发给服务端一个消息，代表停止同步
				ApplicationFacade.getInstance().SendNotification("EXIT_TEAM_COPY_ON_DISCONNECT");
			}
			closeConnection();
		}
	}

	/// <summary>
	/// Each call raises the retry count, which only startConnection and closeConnection reset. With
	/// SyncConnectAppRetry 2: calls 1 and 2 reconnect silently, calls 3 to 5 show an Ok/Cancel
	/// prompt, and call 6 onward shows Cancel only.
	/// </summary>
	protected void showPromptOnNextFrame () {
		m_cachedRetryCount ++;
		if (m_cachedRetryCount <= GlobalTimer.SyncConnectAppRetry) {
			onPromptResponse(PromptDefine.ButtonStyle.Ok, null);
		} else if (m_cachedRetryCount > GlobalTimer.SyncConnectAppRetry + 3) {
			ApplicationControllerCenter.getInstance().promptApplicationController().setButtonLabel(PromptDefine.ButtonStyle.Cancel, LanguageConfig.instance.getCommonString(1417));
			ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(2414), string.Empty, null, PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
		} else {
			ApplicationControllerCenter.getInstance().promptApplicationController().setButtonLabel(PromptDefine.ButtonStyle.Ok, LanguageConfig.instance.getCommonString(2415));
			ApplicationControllerCenter.getInstance().promptApplicationController().setButtonLabel(PromptDefine.ButtonStyle.Cancel, LanguageConfig.instance.getCommonString(1417));
			ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(2414), string.Empty, null, PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
		}
	}
	
	/// <summary>
	/// Returns -1 without a usable socket. Otherwise it returns the measured ping and broadcasts it
	/// twice: raw, as custom data with key 0, and as a network state for the local player.
	/// </summary>
	public int ping () {
		if (!ActSocket.GetInstance().isRelaySocketAvailable()) {
			return -1;
		}
		int value = ActSocket.GetInstance().tryPingRelaySocket();
		RelayServerAppDefine.NetworkState netstate = RelayServerAppDefine.getNetworkStateByPing(value);
		KeyValuePair vo = null;
		vo = new KeyValuePair();
		// Key 0 matches state 0 in onReceiveCustomData, where other clients turn the value into a
		// network state.
		vo.key = 0;
		vo.value = value;
		ApplicationFacade.getInstance().SendNotification("RELAY_SERVER_PLAYER_CUSTOM_DATA_DO", vo);
		vo = new KeyValuePair();
		vo.key = GameCommonInfo.MY_UID;
		vo.value = (int)netstate;
		ApplicationFacade.getInstance().SendNotification("TEAM_COPY_UPDATE_NETSTATE_NOTI", vo);
		return value;
	}

	protected void onConnectionComplete (bool success, ActSocketClient.ConnectFailReason reason) {
		// Stops the timeout countdown. That countdown also calls here on timeout, after it has
		// already stopped itself.
		unlistenLocal();
		if (success) {
			bool relogin = m_relayServerState == RelayServerAppDefine.ServerState.Reconnecting;
			m_relayServerState = RelayServerAppDefine.ServerState.Connected;
			if (relogin) {
				tryReconnectRelayServer();
			} else if (m_cachedLogin) {
				tryLoginRelayServer();
			}
		} else {
			// A failed connection leads to the retry path only when a login was waiting on it.
			m_relayServerState = RelayServerAppDefine.ServerState.Disconnect;
			if (m_cachedLogin) {
				m_cachedLogin = true;
				onDisconnectConnection(true);
			}
		}
	}
	
	/// <summary>
	/// Three outcomes: while connecting, the login is queued. When not connected, a reconnect is
	/// forced with the login queued. When connected, the login request is sent with team id and
	/// user id.
	/// </summary>
	public void tryLoginRelayServer () {
		if (m_relayServerState == RelayServerAppDefine.ServerState.Connecting) {
			m_cachedLogin = true;
			//正在连接中，等待连接上之后会自动尝试登陆
			return;
		} else {
			m_cachedLogin = false;
		}
		//没有正确连上的情况下登录服务器
		if (m_relayServerState != RelayServerAppDefine.ServerState.Connected) {
			m_cachedLogin = true;
			restartConnection(m_cachedLogin);
			return;
		}
		KeyValuePair vo = new KeyValuePair();
		vo.key = ApplicationControllerCenter.getInstance().teamController.getMyTeamID();
		vo.value = GameCommonInfo.MY_UID;
		ApplicationFacade.getInstance().SendNotification("RELAY_SERVER_LOGIN_DO", vo);
	}

	public bool isRelayServerConnected () {
		// Login counts as connected, so callers checking the connection also accept a logged-in
		// state.
		return m_relayServerState == RelayServerAppDefine.ServerState.Connected || isRelayServerLogin();
	}

	public bool isRelayServerDisconnectLater () {
		return m_cachedDisconnect;
	}

	public bool isRelayServerLogin () {
		return m_relayServerState == RelayServerAppDefine.ServerState.Login;
	}
	
	public void onRelayServerLogin (kRelayServerResultCode result) {
		// A Login_Racing result is treated like Login_OK and also starts sync.
		if (result == kRelayServerResultCode.kRelayServerResultCode_Login_OK || result == kRelayServerResultCode.kRelayServerResultCode_Login_Racing) {
			m_relayServerState = RelayServerAppDefine.ServerState.Login;
			ApplicationFacade.getInstance().SendNotification("LOGIN_RELAYSERVER_SUCCESS_NOTI");
			turnOnSync();
		} else {
			m_relayServerState = RelayServerAppDefine.ServerState.Logout;
			onRelayServerLogout();
			//登录服务器失败
		}
	}

	/// <summary>
	/// Unlike login, a successful reconnect only restores the Login state; it does not call
	/// turnOnSync.
	/// </summary>
	public void onRelayServerReconnect (kRelayServerResultCode result) {
		if (result == kRelayServerResultCode.kRelayServerResultCode_Reconnect_OK || result == kRelayServerResultCode.kRelayServerResultCode_Reconnect_PlayerOnline) {
			m_relayServerState = RelayServerAppDefine.ServerState.Login;
		} else {
			m_relayServerState = RelayServerAppDefine.ServerState.Logout;
			onRelayServerLogout();
		}
	}
	
	protected void onRelayServerLogout () {
		ActSocket.GetInstance().tryCloseRelaySocket();
	}
	
	public void tryReconnectRelayServer () {
		if (!isRelayServerConnected()) {
			return;
		}
		//走到这里代表之前自动重试成功，然后恢复了连接，针对这种情况客户端尝试使用重连协议用服务端的帧同步数据，如果服务端有的话，就继续同步
		//如果服务端没有的话（认为这个玩家已经死了），那么就会被提示无法恢复连接
		KeyValuePair vo = new KeyValuePair();
		// Sends the highest frame received so the server can resume from there.
		vo.key = ApplicationControllerCenter.getInstance().teamController.getMyTeamID();
		vo.value = m_currentMaxFrame;
		ApplicationFacade.getInstance().SendNotification("RELAY_SERVER_RECONNECT_DO", vo);
	}
	
	public bool isSyncAvailable () {
		if (!isRelayServerLogin()) {
			return false;
		}
		return m_isActivated;
	}
	
	/// <summary>
	/// Does nothing unless logged in and not yet active, so repeated calls register the sync
	/// listener only once.
	/// </summary>
	public void turnOnSync () {
		if (!isRelayServerLogin()) {
			return;
		}
		if (m_isActivated) {
			return;
		}
		m_isActivated = true;
		TimerMono.switchToFixedMono();
		GlobalTimer.getInstance().addGlobalTimerSyncListener(this);
		GlobalTimer.getInstance().turnOnSyncMode();
		// A max frame above 0 means frames arrived before sync was switched on, so the timer jumps
		// ahead to them.
		if (m_currentMaxFrame > 0) {
			//和服务器断线重连之后的对齐
			GlobalTimer.getInstance().setSyncFrameTo(m_currentMaxFrame, true);
		}
	}
	/// <summary>
	/// Undoes turnOnSync in reverse order and empties the frame buffer. Max frame returns to 0, so
	/// the next session does not jump ahead.
	/// </summary>
	public void turnOffSync () {
		if (!m_isActivated) {
			return;
		}
		m_isActivated = false;
		UITweenHelper.instance.clearUITweeners();
		GlobalTimer.getInstance().removeGlobalTimerSyncListener(this);
		GlobalTimer.getInstance().turnOffSyncMode();
		TimerMono.swithToFrameMono();
		m_frameMap.Clear();
		m_currentMaxFrame = 0;
	}
	
	/// <summary>
	/// Returns true only when the message is consumed here. Other ids, wrong payload types and
	/// other disconnect results return false for the caller to handle.
	/// </summary>
	public bool tryProcessProtoInfo (ref ServerProtoInfo info) {
		if (info.msgid == 20531) {
			MessageRelayServerPlayerInputNoti payload = info.body as MessageRelayServerPlayerInputNoti;
			if (payload != null) {
				onReceiveFrames(payload.frames);
				return true;
			}
		} else if (info.msgid == 20533) {
			MessageRelayServerDisconnectNotiy payload = info.body as MessageRelayServerDisconnectNotiy;
			if (payload != null) {
				if (payload.result == kRelayServerResultCode.kRelayServerResultCode_Disconnect_EndGame) {
					m_cachedDisconnect = true;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Frames already buffered are skipped, and frames with no inputs are not stored but still
	/// advance the max frame. The max frame never moves back, so a resent or empty batch keeps it.
	/// </summary>
	public void onReceiveFrames (List<FrameData> frames) {
		int maxFrame = m_currentMaxFrame;
		FrameData find = null;
		// Example: max 10, frame 9 already buffered, batch 9, 11 with no inputs, 12. Frame 9 is
		// skipped, 11 is not stored, 12 is stored, and max becomes 12.
		for (int i = 0, imax = frames.Count; i < imax; i ++) {
			if (m_frameMap.TryGetValue(frames[i].frame, out find)) {
				continue;
			}
			if (frames[i].inputs.Count > 0) {
				m_frameMap.Add(frames[i].frame, frames[i]);
			}
			maxFrame = Mathf.Max(maxFrame, frames[i].frame);
		}
		m_currentMaxFrame = maxFrame;
		// While sync is active, the timer is allowed to run up to the newest frame received.
		if (m_isActivated) {
			GlobalTimer.getInstance().setSyncFrameTo(maxFrame, true);
		}
	}
	
	public void onReceiveCustomData (int charid, int state, int value) {
		// Only state 0 is handled; it carries a ping value sent by ping().
		if (state == 0) {
			//更新网速状态
			KeyValuePair vo = new KeyValuePair();
			vo.key = charid;
			vo.value = (int)RelayServerAppDefine.getNetworkStateByPing(value);
			ApplicationFacade.getInstance().SendNotification("TEAM_COPY_UPDATE_NETSTATE_NOTI", vo);
		}
	}
	
	/// <summary>
	/// Each case is a single-bit value, so a code with several bits set maps to UNDEFINED. This
	/// switch and getUserKeycode must stay exact inverses.
	/// </summary>
	protected RelayServerAppDefine.PlayerInputKeycode getInputKeycode (int userKeycode) {
		switch (userKeycode) {
		case 32:
			return RelayServerAppDefine.PlayerInputKeycode.ATTACK;
		case 1048576:
			return RelayServerAppDefine.PlayerInputKeycode.BIG_SKILL_01;
		case 2097152:
			return RelayServerAppDefine.PlayerInputKeycode.BIG_SKILL_02;
		case 4194304:
			return RelayServerAppDefine.PlayerInputKeycode.BIG_SKILL_03;
		case 8388608:
			return RelayServerAppDefine.PlayerInputKeycode.CALL_SERVANT;
		case 65536:
			return RelayServerAppDefine.PlayerInputKeycode.DO_ACTION;
		case 2:
			return RelayServerAppDefine.PlayerInputKeycode.DOWN;
		case 16:
			return RelayServerAppDefine.PlayerInputKeycode.JUMP;
		case 131072:
			return RelayServerAppDefine.PlayerInputKeycode.KILL_01;
		case 262144:
			return RelayServerAppDefine.PlayerInputKeycode.KILL_02;
		case 4:
			return RelayServerAppDefine.PlayerInputKeycode.LEFT;
		case 268435456:
			return RelayServerAppDefine.PlayerInputKeycode.MAGIC_SKILL;
		case 134217728:
			return RelayServerAppDefine.PlayerInputKeycode.MOVE;
		case 8:
			return RelayServerAppDefine.PlayerInputKeycode.RIGHT;
		case 64:
			return RelayServerAppDefine.PlayerInputKeycode.SKILL_01;
		case 128:
			return RelayServerAppDefine.PlayerInputKeycode.SKILL_02;
		case 256:
			return RelayServerAppDefine.PlayerInputKeycode.SKILL_03;
		case 512:
			return RelayServerAppDefine.PlayerInputKeycode.SKILL_04;
		case 1024:
			return RelayServerAppDefine.PlayerInputKeycode.SKILL_05;
		case 2048:
			return RelayServerAppDefine.PlayerInputKeycode.SKILL_06;
		case 4096:
			return RelayServerAppDefine.PlayerInputKeycode.SKILL_07;
		case 8192:
			return RelayServerAppDefine.PlayerInputKeycode.SKILL_08;
		case 16777216:
			return RelayServerAppDefine.PlayerInputKeycode.TEST_BE_ATTACK;
		case 67108864:
			return RelayServerAppDefine.PlayerInputKeycode.TEST_BE_ATTACK_FALL;
		case 33554432:
			return RelayServerAppDefine.PlayerInputKeycode.TEST_BE_ATTACK_FLY;
		case 524288:
			return RelayServerAppDefine.PlayerInputKeycode.UNIQUE_SKILL;
		case 1:
			return RelayServerAppDefine.PlayerInputKeycode.UP;
		case 536870912:
			return RelayServerAppDefine.PlayerInputKeycode.DODGE;
		default:
			return RelayServerAppDefine.PlayerInputKeycode.UNDEFINED;
		}
	}
	
	/// <summary>
	/// Returns 0 for unmapped keys; doProcessInput uses that 0 to drop the input.
	/// </summary>
	protected int getUserKeycode (RelayServerAppDefine.PlayerInputKeycode inputKeycode) {
		switch (inputKeycode) {
		case RelayServerAppDefine.PlayerInputKeycode.ATTACK:
			return 32;
		case RelayServerAppDefine.PlayerInputKeycode.BIG_SKILL_01:
			return 1048576;
		case RelayServerAppDefine.PlayerInputKeycode.BIG_SKILL_02:
			return 2097152;
		case RelayServerAppDefine.PlayerInputKeycode.BIG_SKILL_03:
			return 4194304;
		case RelayServerAppDefine.PlayerInputKeycode.CALL_SERVANT:
			return 8388608;
		case RelayServerAppDefine.PlayerInputKeycode.DO_ACTION:
			return 65536;
		case RelayServerAppDefine.PlayerInputKeycode.DOWN:
			return 2;
		case RelayServerAppDefine.PlayerInputKeycode.JUMP:
			return 16;
		case RelayServerAppDefine.PlayerInputKeycode.KILL_01:
			return 131072;
		case RelayServerAppDefine.PlayerInputKeycode.KILL_02:
			return 262144;
		case RelayServerAppDefine.PlayerInputKeycode.LEFT:
			return 4;
		case RelayServerAppDefine.PlayerInputKeycode.MAGIC_SKILL:
			return 268435456;
		case RelayServerAppDefine.PlayerInputKeycode.MOVE:
			return 134217728;
		case RelayServerAppDefine.PlayerInputKeycode.RIGHT:
			return 8;
		case RelayServerAppDefine.PlayerInputKeycode.SKILL_01:
			return 64;
		case RelayServerAppDefine.PlayerInputKeycode.SKILL_02:
			return 128;
		case RelayServerAppDefine.PlayerInputKeycode.SKILL_03:
			return 256;
		case RelayServerAppDefine.PlayerInputKeycode.SKILL_04:
			return 512;
		case RelayServerAppDefine.PlayerInputKeycode.SKILL_05:
			return 1024;
		case RelayServerAppDefine.PlayerInputKeycode.SKILL_06:
			return 2048;
		case RelayServerAppDefine.PlayerInputKeycode.SKILL_07:
			return 4096;
		case RelayServerAppDefine.PlayerInputKeycode.SKILL_08:
			return 8192;
		case RelayServerAppDefine.PlayerInputKeycode.TEST_BE_ATTACK:
			return 16777216;
		case RelayServerAppDefine.PlayerInputKeycode.TEST_BE_ATTACK_FALL:
			return 67108864;
		case RelayServerAppDefine.PlayerInputKeycode.TEST_BE_ATTACK_FLY:
			return 33554432;
		case RelayServerAppDefine.PlayerInputKeycode.UNIQUE_SKILL:
			return 524288;
		case RelayServerAppDefine.PlayerInputKeycode.UP:
			return 1;
		case RelayServerAppDefine.PlayerInputKeycode.DODGE:
			return 536870912;
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Input is dropped unless sync is active and the key is mapped. The enum value is sent, not
	/// the bit, and doProcessInput turns it back into the bit.
	/// </summary>
	public void syncPlayerInput(RelayServerAppDefine.PlayerInputType inputType, int userKeycode) {
		if (!isSyncAvailable()) {
			return;
		}
		RelayServerAppDefine.PlayerInputKeycode input_keycode = getInputKeycode(userKeycode);
		if (input_keycode == RelayServerAppDefine.PlayerInputKeycode.UNDEFINED) {
			return;
		}
		PlayerInput player_input = new PlayerInput();
		player_input.type = (int)inputType;
		player_input.charid = GameCommonInfo.MY_UID;
		player_input.keycode = (int)input_keycode;
		ApplicationFacade.getInstance().SendNotification("RELAY_SERVER_PLAYER_INPUT_DO", player_input);
	}
	
	/// <summary>
	/// Like the other upload methods and endGame, this sends nothing unless logged in with sync
	/// active.
	/// </summary>
	public void uploadPlayerDamageInfo(int charid, int damage) {
		if (!isSyncAvailable()) {
			return;
		}
		KeyValuePair vo = new KeyValuePair();
		vo.key = charid;
		vo.value = damage;
		ApplicationFacade.getInstance().SendNotification("RELAY_SERVER_PLAYER_DAMAGE_UPLOAD_DO", vo);
	}
	
	public void uploadPlayerStatusInfo(int charid, kCharStatus status) {
		if (!isSyncAvailable()) {
			return;
		}
		KeyValuePair vo = new KeyValuePair();
		vo.key = charid;
		vo.value = (int)status;
		ApplicationFacade.getInstance().SendNotification("RELAY_SERVER_PLAYER_STATUS_UPLOAD_DO", vo);
	}
	
	public void uploadPlayerKillInfo(int charid, int killCount) {
		if (!isSyncAvailable()) {
			return;
		}
		KeyValuePair vo = new KeyValuePair();
		vo.key = charid;
		vo.value = killCount;
		ApplicationFacade.getInstance().SendNotification("RELAY_SERVER_PLAYER_KILL_UPLOAD_DO", vo);
	}
	
	public void endGame() {
		if (!isSyncAvailable()) {
			return;
		}
		ApplicationFacade.getInstance().SendNotification("RELAY_SERVER_PLAYER_END_GAME_DO");
	}
	
	/**
	 * 外部要求触发帧同步，可以是本地的演示效果，也可以是接受到服务器发来的FrameData
	 */
	
	public bool onGlobalTimerSync (GlobalTimerParam param) {
		//走到这里表示万事俱备，可以开始为新的一帧作数据准备和处理了，以下的数据哪怕是没有，也要强制处理一次
		//要保证具有更新真正同步帧之前的所有本地数据
		int currentFrame = GlobalTimer.frameCount;
		// Frame 1 also announces the start of the fight.
		if (currentFrame == 1) {
			ApplicationFacade.getInstance().SendNotification("SERVER_TOLD_TEAM_START_FIGHT_NOTI");
		}
		
		m_cachedFrameData = null;
		// This frame's inputs are applied before the battle controller runs its sync step. The
		// entry is then removed, so the buffer keeps only frames not yet played.
		if (m_frameMap.TryGetValue(currentFrame, out m_cachedFrameData)) {
			if (m_cachedFrameData.inputs.Count > 0) {
				for (int i = 0, imax = m_cachedFrameData.inputs.Count; i < imax; i ++) {
					doProcessInput(m_cachedFrameData.inputs[i]);
				}
			}
			m_frameMap.Remove(currentFrame);
		}
		ApplicationControllerCenter.getInstance().battleApplicationController().onGlobalTimerSync(param);
		return false;
	}
	
	/// <summary>
	/// The local player is found through its own controller and others through the battle
	/// controller. Inputs for unknown characters are ignored, as are SYNC_FINISH and APPLY_INFO
	/// inputs.
	/// </summary>
	protected void doProcessInput (PlayerInput input) {
		IPlayer player = null;
		if (input.charid == GameCommonInfo.MY_UID) {
			player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
		} else {
			player = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(input.charid);
		}
		if (player == null) {
			return;
		}
		if (input.type == (int)RelayServerAppDefine.PlayerInputType.SYNC_FINISH) {
		} else if (input.type == (int)RelayServerAppDefine.PlayerInputType.APPLY_INFO) {
			//目前无需处理
		} else if (input.type == (int)RelayServerAppDefine.PlayerInputType.KeyDown) {
			int userKeycode = getUserKeycode((RelayServerAppDefine.PlayerInputKeycode)input.keycode);
			if (userKeycode == 0) {
				return;
			}
			player.getFighter().syncKeyDownEvent(userKeycode, true);
		} else if (input.type == (int)RelayServerAppDefine.PlayerInputType.KeyUp) {
			int userKeycode = getUserKeycode((RelayServerAppDefine.PlayerInputKeycode)input.keycode);
			if (userKeycode == 0) {
				return;
			}
			player.getFighter().syncKeyUpEvent(userKeycode, true);
		}
	}

#region 提示相关
	
	/// <summary>
	/// showPromptOnNextFrame also calls this directly with Ok for silent retries. Clearing the
	/// labels removes those it set. Any other button ends the copy and closes the connection.
	/// </summary>
	public void onPromptResponse (PromptDefine.ButtonStyle buttonStyle, object param) {
		ApplicationControllerCenter.getInstance().promptApplicationController().clearButtonLabel(PromptDefine.ButtonStyle.Ok);
		ApplicationControllerCenter.getInstance().promptApplicationController().clearButtonLabel(PromptDefine.ButtonStyle.Cancel);
		if (buttonStyle == PromptDefine.ButtonStyle.Ok) {
			restartConnection(m_cachedLogin);
		} else {
			m_cachedLogin = false;
			closeConnection();
			ApplicationFacade.getInstance().SendNotification("EXIT_COPY");
		}
	}

	protected void tryCheckConnectCD () {
		// A countdown of 0 or less turns the connect timeout off.
		if (GlobalTimer.SyncConnectCD <= 0) {
			return;
		}
		m_connectStartDT = DateTime.Now;
		listenLocal();
	}

	protected void listenLocal() {
		// The flag prevents double registration with the global timer.
		if (m_isListeningLocal) {
			return;
		}
		m_isListeningLocal = true;
		GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
	}

	protected void unlistenLocal() {
		if (!m_isListeningLocal) {
			return;
		}
		m_isListeningLocal = false;
		GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
	}

	public bool onGlobalTimerLocal (GlobalTimerParam param) {
		// Example with SyncConnectCD 10: after 4.7 seconds whole seconds are 4, so 6 is reported.
		// The timeout fires only once whole seconds exceed 10, that is, from 11 seconds on.
		m_connectIngDT = DateTime.Now;
		m_connectTimeSpan = m_connectIngDT - m_connectStartDT;
		int timeSpanSec = (int)m_connectTimeSpan.TotalSeconds;
		int leftSec = GlobalTimer.SyncConnectCD - timeSpanSec;
		if (leftSec < 0) {
			leftSec = 0;
		}
		ApplicationFacade.getInstance().SendNotification("RELAY_SERVER_CONNECT_COUNTDOWN", leftSec);
		if (timeSpanSec > GlobalTimer.SyncConnectCD) {
			unlistenLocal();
			onConnectionComplete(false, ActSocketClient.ConnectFailReason.Timeout);
		}
		return false;
	}
	
#endregion

	protected bool m_isActivated = false;
	protected int m_relayServerPort = 0;
	protected string m_relayServerIP = string.Empty;
	protected RelayServerAppDefine.ServerState m_relayServerState = RelayServerAppDefine.ServerState.Unknown;
	/// <summary>
	/// Buffered frames keyed by frame number; only frames with inputs that have not yet been played
	/// are kept.
	/// </summary>
	protected Dictionary<int, FrameData> m_frameMap = new Dictionary<int, FrameData>();
	protected FrameData m_cachedFrameData = null;
	/// <summary>
	/// Highest frame received; it does not move back until turnOffSync sets it to 0.
	/// </summary>
	protected int m_currentMaxFrame = 0;
	protected bool m_cachedLogin = false;
	/// <summary>
	/// Set by an EndGame disconnect notice and read through isRelayServerDisconnectLater.
	/// </summary>
	protected bool m_cachedDisconnect = false;
	protected int m_cachedRetryCount = 0;
	
	protected bool m_listeningLocal = false;
	protected long m_listeningLocalTime = 0;
	protected bool m_isListeningLocal = false;
	protected DateTime m_connectStartDT;
	protected DateTime m_connectIngDT;
	protected TimeSpan m_connectTimeSpan;
}

}
