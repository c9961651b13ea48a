/*
 * Singleton MonoBehaviour that drives per-frame game services. Each Update polls Escape, advances
 * the global timer, processes received server messages unless in editor mode, updates audio and
 * keeps a smoothed delta time. Start ensures LateTimerMono and FixedTimerMono exist with the fixed
 * one disabled, and the static switch methods then toggle which one is enabled. Pause, focus and
 * quit events become notifications, statistics and connection shutdown, and a notification can be
 * deferred by one frame through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// mono 通过块
	/// </summary>
	public class TimerMono : MonoBehaviour{
		/// <summary>
		/// Moving average of Time.deltaTime that moves 10% toward each new frame delta in Update.
		/// </summary>
		public float deltaTime = 0.0f;										// 累积时间
		static TimerMono m_instance = null;									// 静态实例
		public static int BattleLevel = -1;									// 战斗难度

		AndroidJavaClass andClass;											// 安卓
		AndroidJavaObject andObject;										// 安卓

		/// <summary>
		/// The switch methods use these without null checks, so they rely on Start having filled
		/// them first.
		/// </summary>
		public  LateTimerMono lateMono = null;								// 普通祯mono
		public  FixedTimerMono fixedMono = null;							// 固定祯mono

		private string[] mVolObject = new string[]{					//需要播放的默认音效
		};

		/// <summary>
		/// 返回 当唯一实例
		/// </summary>
		public static TimerMono instance{
			get{
				return m_instance;	
			}
		}

		/// <summary>
		/// 切换到普通帧数的update
		/// </summary>
		public static void swithToFrameMono()
		{
			if(m_instance != null)
			{
				m_instance.lateMono.enabled = true;
				m_instance.fixedMono.enabled = false;
			}
		}

		/// <summary>
		/// 切换到固定帧数的update
		/// </summary>
		public static void switchToFixedMono()
		{
			if(m_instance != null)
			{
				m_instance.lateMono.enabled = false;
				m_instance.fixedMono.enabled = true;
			}
		}
		
		/// <summary>
		/// 唤醒阶段
		/// </summary>
		void Awake() {
			m_instance = this;
		}

		/// <summary>
		/// 开始
		/// </summary>
		void Start() {
			if (GameCommonInfo.bShowNetworkInfo)
			{
				TimerDetails _details = this.gameObject.GetComponent<TimerDetails>();
				if (_details == null)
				{
					_details = this.gameObject.AddComponent<TimerDetails>();
				}
				_details.timerMono = this;
			}

			// An inspector-assigned component is kept; otherwise one already on the GameObject is
			// reused before a new one is added.
			if(lateMono == null)
			{
				lateMono = this.gameObject.GetComponent<LateTimerMono>();
			}
			if(lateMono == null)
			{
				lateMono = this.gameObject.AddComponent<LateTimerMono>();
			}

			if(fixedMono == null)
			{
				fixedMono= this.gameObject.GetComponent<FixedTimerMono>();
			}
			if(fixedMono == null)
			{
				fixedMono = this.gameObject.AddComponent<FixedTimerMono>();
			}
			fixedMono.enabled = false;

		}

		void Update()
		{
			// GetKey is true on every frame the key is held, so the quit notification repeats
			// while Escape stays down.
			if (Input.GetKey(KeyCode.Escape))
			{
				ApplicationFacade.getInstance().SendNotification("TRY_QUIT_GAME");
			}

			// 更新全局定时器
			GlobalTimer.getInstance().update(Time.deltaTime);

			// 更新服务器状态
			if(!GameCommonInfo.bGameEditor)
			{
				ApplicationControllerCenter.getInstance().keepConnectionApplicationController().HandleReceivedMessage();
			}
			//更新音频
			ApplicationControllerCenter.getInstance().audioApplicationController().updateFixed(Time.unscaledDeltaTime);
				
			// With timeScale 0 the average keeps its last value instead of decaying; for example
			// 0.02 and a 0.03 frame give 0.02 + 0.001 = 0.021.
			if(Time.timeScale != 0)
			{
				deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
			}
		}

		public void OnApplicationPause(bool pause)
		{

			if(pause && GameCommonInfo.bGameConnected)
			{
				ApplicationFacade.getInstance().SendNotification("POST_STATISTICS_PAUSE_ACCOUNT");
			}

			// -2 is SleepTimeout.SystemSetting and -1 is SleepTimeout.NeverSleep, so the screen is
			// kept awake while the app runs.
			if (pause)
				Screen.sleepTimeout = -2;
			else
				Screen.sleepTimeout = -1;

			if(!pause)
			{
				GlobalTimer.getInstance().addNextFrameExecute(reconnectServerOnNextFrame);
			}

			ApplicationFacade.getInstance().SendNotification("APP_PAUSE_NOTI",pause);
		}

		protected void reconnectServerOnNextFrame()
		{
			if (UIRootWrapper.instance != null)
			{
				UIRootWrapper.instance.flagRefreshScreenSize();
			}
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().reconnectServerSafely();
		}

		public void OnApplicationFocus(bool focus)
		{
			ApplicationFacade.getInstance().SendNotification("APP_FOCUS_NOTI",focus);
		}

		/// <summary>
		/// 关掉程序
		/// </summary>
		public void OnApplicationQuit()
		{
			if (GameCommonInfo.bGameConnected)
			{
				ApplicationFacade.getInstance().SendNotification("POST_STATISTICS_LOGOUT_ACCOUNT", false);
			}

			// Statistic 35 gets 3 when connected with a positive uid, 2 when connected without, 1
			// when disconnected with uid, 0 otherwise.
			if (ActSocket.GetInstance().ConnectionTest())
			{
				StatisticsVo.send(35, GameCommonInfo.MY_UID > 0 ? 3 : 2);
			}
			else
			{
				StatisticsVo.send(35, GameCommonInfo.MY_UID > 0 ? 1 : 0);
			}

			HttpThread.close();
			ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().turnOffSync();
			ActSocket.GetInstance().tryCloseRelaySocket();
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().logout();
			ActThread.closeAll();
		}

		/// <summary>
		/// get android include package 
		/// </summary>
		public AndroidJavaObject androidObject
		{
			get{
				if(andObject == null){
					andClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					andObject = andClass.GetStatic<AndroidJavaObject>("currentActivity");
				}
				return andObject;
			}
		}



		/// <summary>
		/// 在下一帧发送通知
		/// </summary>
		/// <param name="noity">NotiConst.</param>
		public static void SendNotiyByNextFrame(string noity)
		{
			// Without an instance there is nothing to run the coroutine, so the notification is
			// sent at once instead.
			if( null != instance)
			{
				instance.doSendNextFrame(noity);
			}
			else
			{
				ApplicationFacade.instance.SendNotification(noity);
			}
		}

		/// <summary>
		/// 执行下一帧发送
		/// </summary>
		/// <param name="noity">NotiConst.</param>
		private void doSendNextFrame(string noity)
		{
			 StartCoroutine(SendNextFrame(noity));
		}

		//IEnum
		IEnumerator SendNextFrame(string noity)
		{
			 yield return null;
			 ApplicationFacade.instance.SendNotification(noity);
		}
	}
}
