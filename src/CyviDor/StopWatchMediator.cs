/*
 * Runs a stopwatch mini-game in which the player taps to stop a running timer inside a target
 * window [m_fMinTime, m_fMaxTime]. setPlayStatInner loads the config through initBase, chooses the
 * window, and after one second calls showReay. showReay plays a ready/go tween queue; when the
 * queue completes with "show_go", the watch is clicked and startGame runs 0.2 seconds later. Every
 * frame, Update either handles a new touch or advances time. There are two clocks: countTime
 * counts down the whole game, while m_runTime counts up and restarts every m_fRoundTime seconds. A
 * touch stops the run, judges the time, reports the result and ends the game, with a two-second
 * delay when checkLastTime is true.
 */
using UnityEngine;

namespace CyviDor
{
	// 秒表
	internal class StopWatchMediator : BaseGameMediator
	{
		public UILabel m_s1;            // 十位显示
		public UILabel m_s2;            // 个位显示
		public UILabel m_ms1;           // 毫秒百位
		public UILabel m_ms2;           // 毫秒十位
		public UILabel m_ms3;           // 毫秒个位
		public UISprite m_ready;
		public UISprite m_go;
		public UISprite m_watch;
		public UILabel m_timeLabel;
		public UILabel m_countdownLabel;
		private float m_fStartTime;
		/// <summary>
		/// Length of one lap of the displayed timer, taken from m_countSecs. When m_runTime reaches
		/// it, the lap restarts at zero.
		/// </summary>
		private float m_fRoundTime;
		private float m_runTime;
		private float m_fMinStartTime;
		private bool m_bRun = false;
		private float m_fMinTime;	// 最短时间
		private float m_fMaxTime;	// 最长时间
		/// <summary>
		/// Countdown for the whole game, reset to m_countSecs in setPlayStatInner. It is not reset
		/// between laps.
		/// </summary>
		private float countTime;		// 倒计时
		/// <summary>
		/// Width of the target window, so m_fMaxTime is m_fMinTime plus fRange.
		/// </summary>
		private float fRange;
		
		/// <summary>
		/// Holds the config step used last time. When the step changes, m_needRefreshTime forces a
		/// new target window to be rolled.
		/// </summary>
		private int m_lastGameIdInc = 0;
		private bool m_needRefreshTime = false;
		
		public string audioId_win = string.Empty;
		public string audioId_lose = string.Empty;
		public string audioId_readyGo = string.Empty;
		public string audioId_time = string.Empty;
		public string audioId_pushdown = string.Empty;
		
		
		private void Start()
		{
			
		}
		
		public StopWatchMediator()
		{
		}
		
		
		protected override void initBaseInner()
		{
			
			m_ready.gameObject.SetActive(false);
			m_go.gameObject.SetActive(false);
			// 根据当前游戏ID和加成数查询得到游戏配置信息
			CampusGameTempleteConfigData gameTempleteConfig = (CampusGameTempleteConfigData)ConfigDataManagerCenter.getInstance().
				getData(94, m_gameId);
			
			// The config id is the template's game id plus winSetCount times its increment. For
			// example, id 100, increment 10 and two won sets look up 120. If no config exists for
			// that id, winSetCount falls back to 0 and the base id is used.
			int incId = m_winSetCount*gameTempleteConfig.getGameIdInc();
			StopWatchConfig stopWatchConfig = ConfigDataManagerCenter.getInstance().
				getData(110, gameTempleteConfig.getGameId()+incId) as StopWatchConfig;
			if (stopWatchConfig == null)
			{
				m_winSetCount = 0;
				incId = m_winSetCount*gameTempleteConfig.getGameIdInc();
				stopWatchConfig = ConfigDataManagerCenter.getInstance().
					getData(110, gameTempleteConfig.getGameId()+incId) as StopWatchConfig;
			}
			
			if (m_lastGameIdInc != incId)
			{
				m_lastGameIdInc = incId;
				m_needRefreshTime = true;
			}
			else
			{
				m_needRefreshTime = false;
			}
				
			
			m_fMinStartTime = stopWatchConfig.getMinStartTime();
		
			m_fRoundTime = m_countSecs;
			fRange = stopWatchConfig.getTimeRange();
			clearTimeRange();
			
			m_bRun = false;
			autoScaleBack();
		}
		
		private void Update()
		{
			if (Input.touchCount > 0)
			{
				// Only the first touch is checked. On the frame its Began phase is seen, time is
				// not advanced.
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					onTouch();
					return;
				}
			}
			updateTime();
	
		}
		
		protected override void playTimeUpAnswerInner()
		{
			base.playTimeUpAnswerInner();
			notifyFailed();
			// checkLastTime decides whether endGame runs now or after two seconds.
			if (checkLastTime())
				Invoke("endGame", 2.0f);
			else
				endGame();
		}
		
		private void startGame()
		{
			showDoingState();
			m_go.gameObject.SetActive(false);
			m_gameResult = 0;
			startRound();
		}

		protected override void endGameInner()
		{
			m_bRun = false;
		}

		private void startRound()
		{
			m_bRun = true;
			m_runTime = 0.0f;
			AppCC.instance.audioApplicationController().playUISound(audioId_time, true, false);
			updateNumber();
			m_fStartTime = Time.time;
			
		}
		
		private void updateTime()
		{
			if (!m_bRun)
				return;

			// The countdown drops by the frame delta. At or below zero, the run stops with result
			// 0 and the time-over animator plays before the lap time is touched.
			countTime -= Time.deltaTime;
			doCountTime(countTime,false);
			if (countTime <= 0.0f)
			{
				// 倒计时结束
				AppCC.instance.audioApplicationController().stopUISound(audioId_time);
				m_bRun = false;
				m_gameResult = 0;
				callPlayTimeOverAnimator();
				return;
			}
			
			// 时间值增加
			m_runTime = Time.time - m_fStartTime;
			// A lap wraps by calling startRound, which resets m_fStartTime and replays the ticking
			// sound.
			if (m_runTime >= m_fRoundTime)
			{
				// 时间重置为0，开启下一回合
				startRound();
				return;
			}
			
			updateNumber();
		}

		private void onTouch()
		{
			if(!m_bRun || !canBeOp())
				return;
			AppCC.instance.audioApplicationController().stopUISound(audioId_time);
			// 停止计时
			int msTime = (int)(m_runTime * 1000.0f);
			float time = msTime / 1000.0f;
			if (time < m_fMinTime || time > m_fMaxTime)
			{
				notifyFailed();
			}
			else
			{
				notifySuccess();
			}
			tellServerResult(false);
			playClickWatch();
			// The delay lets the click animation play first. playResultSound reads the
			// m_gameResult set just above.
			Invoke("playResultSound",0.5f);
			if (checkLastTime())
				Invoke("endGame",2.0f);
			else
				endGame();
			
		}
		
		private void playResultSound()
		{
			if (m_gameResult == 1) // 成功
			{
				AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);
			}
			else
			{
				AppCC.instance.audioApplicationController().playUISound(audioId_lose, false, false);
			}
		}
		
		private int s1;
		private int s2;
		private int ms1;
		private int ms2;
		private int ms3;
		private void updateNumber()
		{
			// 更新显示数字
			s1 = ((int)m_runTime) % 100;
			s2 = s1 % 10;
			s1 = s1 / 10;
			m_s1.text = s1.ToString();
			
			m_s2.text = s2.ToString();
			
			ms1 = ((int)(m_runTime * 1000)) % 1000;
			ms3 = ms1 % 10;
			ms2 = (ms1 % 100) / 10;
			ms1 = ms1 / 100;
			m_ms1.text = ms1.ToString();
			
			m_ms2.text = ms2.ToString();
			
			m_ms3.text = ms3.ToString();
		}
		
		public void setTimeRange(float min, float max)
		{
			m_fMinTime = min;
			m_fMaxTime = max;
			m_timeLabel.text = string.Format("{0:0.000} -- {1:0.000}", min, max);
		}
		
		public void clearTimeRange()
		{
			// Only the label is cleared. m_fMinTime and m_fMaxTime keep their values, which the
			// else-branch of setPlayStatInner reuses.
			m_timeLabel.text = string.Format("{0:0.000} -- {1:0.000}", 0, 0);
		}

		
		private void notifySuccess()
		{
			m_gameResult = 1;
			// Sets the result and stops the run through endGameInner only. The caller still
			// decides when endGame runs.
			endGameInner(); // 我先自己弄一个，外面的那个在后面的提交服务器要用
		}
		
		private void notifyFailed()
		{
			m_gameResult = 0;
			endGameInner(); // 我先自己弄一个，外面的那个在后面的提交服务器要用
		}
		
		
		
		private void showReay()
		{
			m_runTime =0.0f;
			m_bRun = false;
			updateNumber();
			AppCC.instance.audioApplicationController().playUISound(audioId_readyGo, false, false);
			// The "show_go" param is what onUITweenerWrapperQueueComplete matches to start the
			// game.
			UITweenerWrapperManager.instance.playTweenerQueue("SmallGame_9000007", 2, null, false, this, "show_go");
		}
		
		
		protected override void setPlayStatInner()
		{
			
			if (m_isPlay)
			{
				initBase();
				m_watch.spriteName = string.Format("mb_{0}", 0);
				if (m_curLoopId == 1 || m_needRefreshTime)
				{
					// A new window is rolled on the first loop or when the config step changed:
					// (round time minus range) times (server random mod 10)/10. For example, a
					// round of 20, range 2 and random 37 give 18 × 0.7 = 12.6, so the window is
					// 12.6 to 14.6. A positive fixed start time overrides the roll, and rolls
					// below 5 are raised to 5.
					float rand = (m_fRoundTime - fRange) * (getServerRandom() % 10 / 10.0f);
					if (m_fMinStartTime > 0f) // 固定时间的情况
						rand = m_fMinStartTime;
					else if (rand < 5.0f) // 如果随机出来的数字比较小，那么直接弄成5也行
						rand = 5.0f;
					
					setTimeRange(rand, rand+fRange);
				}
				else
				{
					setTimeRange(m_fMinTime, m_fMaxTime);
				}
				
				countTime = m_countSecs;
				
				Invoke("showReay", 1.0f);

			}
			else
			{
				// When not playing, the game ends straight away, with no ready sequence.
				endGame();
			}
		}
		
		/// <summary>
		/// 一局结束是复位表指针的动画
		/// </summary>
		private void playResetWatchAnimation()
		{
			pushDownWatch(); // 压一下表
			m_runTime = 0.0f;
			updateNumber(); // 这两句先执行上去
			// After the press and the display reset, the watch pops up after 0.15 seconds, and
			// showReay follows one second later.
			Invoke("playWatchUpAnimation", 0.15f); // 表弹起来
		}
		
		private void playWatchUpAnimation()
		{
			pushUpWatch();
			Invoke("showReay", 1.0f);
		}
		
		private void playClickWatch()
		{
			pushDownWatch(); // 压一下表
			Invoke("pushUpWatch", 0.15f); // 表弹起来
		}
		
		private void pushDownWatch()
		{
			AppCC.instance.audioApplicationController().playUISound(audioId_pushdown, false, false);
			setWatchImg(1);
		}
		
		
		private void pushUpWatch()
		{
			setWatchImg(0);
		}
		
		private void setWatchImg(int imgid)
		{
			// Sprite mb_0 is the raised watch and mb_1 the pressed watch.
			m_watch.spriteName = string.Format("mb_{0}", imgid);
		}
		public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
		{
			// This is a reference comparison. It matches because showReay passes the same interned
			// literal; a string with equal text built at runtime would not match.
			if (param == (object)"show_go")
			{
				playClickWatch();
				Invoke("startGame", 0.2f);
			}
		}

	}
}
