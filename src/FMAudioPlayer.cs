/*
 * Wraps one FMOD Studio event instance with its own playback state machine for delay, fade-in,
 * fade-out, pause, resume and loop counting, driven by update being called every frame with the
 * elapsed time. play resets the flags, loads the instance through setData, places it in 3D space
 * and either starts at once or leaves the start to update once the delay runs out. Fades move
 * m_gradientVolume by speed times deltaTime and push it, multiplied by m_volumeScale, to the
 * instance. onUpdate polls the timeline position and playback state at most once per frame, and
 * the loop, completion and isPlaying checks read those cached values. Players are reused through a
 * shared pool whose recycle step calls clear.
 */
using UnityEngine;
using FMOD.Studio;
using FMODUnity;

/// <summary>
/// FMOD播放器事件
/// </summary>
public class FMAudioPlayer
{
	/// <summary>
	/// Fade-in rate used by resume(FadeIn); fades are measured in volume units per second.
	/// </summary>
	public const float FADE_IN_OUT_SPEED_WHEN_RESUME		= 0.45f;						//Resume时的渐变速度
	
	/// <summary>
	/// At 0.8 with a target volume of 1 and frames of 0.1 s, each frame adds 0.08, so a full
	/// fade-in lasts 1.25 s.
	/// </summary>
	public const float FADE_IN_OUT_SPEED					= 0.8f;						//标准渐变速度
	public const float FADE_IN_OUT_SPEED_FOR_LOGIN			= 1.5f;						//登录渐变速度
	public const float FADE_IN_OUT_SPEED_FOR_LANDING		= 0.45f;						//LOADING渐变速度
	
	/// <summary>
	/// A positive gradient is added to the fade speed each second; at 0 the fade runs at a constant
	/// rate.
	/// </summary>
	public const float FADE_IN_OUT_GRADIENT_SPEED			= 0f;						//标准渐变加速度
	public const float FADE_IN_OUT_GRADIENT_SPEED_FOR_LOGIN	= 0f;						//登录渐变加速度
	public const float FADE_IN_OUT_GRADIENT_SPEED_FOR_LANDING = 0f;						//LOADING渐变加速度
	
	/// <summary>
	/// Used by triggerSound(true): at 20 per second a volume of 1 fades to silence in 0.05 s.
	/// </summary>
	public const float TRIGGER_FADE_OUT_SPEED				= 20f;							//触发渐变速度
	public const float TRIGGER_FADE_OUT_GRADIENT_SPEED		= 0f;						//触发渐变加速度
	
	/// <summary>
	/// Built on first access to cachePool and shared by every player.
	/// </summary>
	private static SimplePool<FMAudioPlayer> m_pool = null;

	/// <summary>
	/// Set by dispose so that a second dispose does nothing.
	/// </summary>
	private bool m_disposed = false;

	protected string m_key 							= string.Empty;

	/// <summary>
	/// m_playing stays true through delay, fade-in, pause and resume; m_stopping only takes effect
	/// once m_playing is false, during a faded stop.
	/// </summary>
	protected bool m_playing						= false;					//正在播放
	protected bool m_starting						= false;					//正在开始
	protected bool m_stopping						= false;					//正在停止
	protected bool m_pausing						= false;					//正在暂停
	protected bool m_resuming						= false;					//正在重启
	protected bool m_paused							= false;					//已经暂停

	protected int m_length							= 0;						//长度(毫秒)
	protected int m_position						= 0;						//播放位置(毫秒)
	
	protected float m_delay							= 0.0f;						//延时
	/// <summary>
	/// A loop of 0 disables the end-of-length check, so update never stops on length and isComplete
	/// stays false.
	/// </summary>
	protected int m_loop							= 1;						//循环数
	protected int m_loopCount						= 0;						//循环计数
	
	protected float m_volume						= 1f;						//音量
	protected float m_pitch							= 1f;						//音高
	/// <summary>
	/// Fraction of the event length treated as its end, clamped to 0..1 by play.
	/// </summary>
	protected float m_percent						= 1f;						//百分比
	
	protected float m_volumeScale					= 1f;						//音量
	protected float m_pitchScale					= 1f;						//音高
	
	/// <summary>
	/// Current fade level between 0 and m_volume; the instance receives it multiplied by
	/// m_volumeScale.
	/// </summary>
	protected float m_gradientVolume				= 1f;						//渐变音量
	protected float m_realPitch						= 1f;						//真实的音高
	
	/// <summary>
	/// When set, onUpdate re-reads this location every frame and moves the instance with it.
	/// </summary>
	protected SoundLocation m_loc					= null;						//位置
	protected Vector3 m_locPoint					= Vector3.zero;				//位置点
	
	protected bool m_srcIsOneShot					= false;
	
	protected float m_fadeInSpeed					= 0f;						//淡入速度(设置正数开始默认音量为0)
	protected float m_fadeInGradientSpeed			= 0f;						//淡入渐变速度
	
	protected float m_fadeOutSpeed					= 0f;						//淡出速度(设置正数结束将停止)
	protected float m_fadeOutGradientSpeed			= 0f;						//淡出渐变速度
	
	private EventInstance m_inst					= null;
	private EventDescription m_evt					= null;
	protected PLAYBACK_STATE m_playbackState 		= PLAYBACK_STATE.STOPPED;

	/// <summary>
	/// Frame number of the last poll; onUpdate skips further polls in the same frame.
	/// </summary>
	private int m_lastUpdateFrame					= 0;						//最近的一帧
	
	public FMAudioPlayer()
	{
		
	}
	
	#region 对象池操作
	/// <summary>
	/// The first access builds the pool and wires its handlers: recycled players are cleared, and
	/// members cleared out of the pool are disposed.
	/// </summary>
	public static SimplePool<FMAudioPlayer> cachePool
	{
		get
		{
			if (m_pool == null)
			{
				m_pool = new SimplePool<FMAudioPlayer>();
				m_pool.setCeateHandler(onCreatePoolMember);
				m_pool.setRecycleHandler(onRecyclePoolMember);
				m_pool.setClearHandler(onClearPoolMember);
			}
			return m_pool;
		}
	}
	
	private static FMAudioPlayer onCreatePoolMember()
	{
		return new FMAudioPlayer();
	}
	
	private static void onRecyclePoolMember(FMAudioPlayer vMember)
	{
		vMember.clear();
	}
	
	private static void onClearPoolMember(FMAudioPlayer vMember)
	{
		vMember.dispose();
	}
	#endregion
	
	#region 功能函数

	/// <summary>
	/// 获取名称
	/// </summary>
	public string getKey()
	{
		return m_key;
	}

	/// <summary>
	/// 设置名称
	/// </summary>
	public void setKey(string vKey)
	{
		m_key = vKey;
	}

	/// <summary>
	/// 设置数据
	/// </summary>
	protected void setData(EventDescription vData, bool multiSound)
	{
		// When the new description has the same path as the current one, the existing instance is
		// kept and nothing is reloaded.
		if (!isSameData(vData))
		{
			// The old instance is released before being replaced, so a player holds one instance
			// at a time.
			if (m_inst != null)
			{
				m_inst.release();
				m_inst = null;
			}

			m_evt = vData;

			if (m_evt != null)
			{
				m_evt.createInstance(out m_inst);

				m_evt.getLength(out m_length);
				m_evt.isOneshot(out m_srcIsOneShot);

				// The new instance gets the current volume and pitch at once; play lowers the
				// volume to 0 afterwards when it fades in.
				onSetVolume(m_volumeScale, m_volume);
				onSetPitch(m_pitchScale, m_pitch);
			}
		}
	}

	/// <summary>
	/// 设置位置
	/// </summary>
	protected void setPosition(Vector3 vPos)
	{
		if (m_inst != null)
		{
			m_inst.set3DAttributes(vPos.To3DAttributes());
		}
	}

	/// <summary>
	/// 设置位置(类形)
	/// </summary>
	protected void setLocation(SoundLocation vLoc)
	{
		// m_loc is stored even when it cannot be resolved now, so onUpdate keeps polling it; only
		// a location with a transform and a successful getLocation moves the instance here.
		m_loc = vLoc;

		if (m_loc != null)
		{
			if (m_loc.transform != null)
			{
				if (m_inst != null)
				{
					if (m_loc.getLocation(ref m_locPoint))
					{
						m_inst.set3DAttributes(m_locPoint.To3DAttributes());
					}
				}
			}
		}
	}

	/// <summary>
	/// 是否相同数据
	/// </summary>
	protected bool isSameData(EventDescription vData)
	{
		// Gives false whenever either side is null or a path cannot be read, which makes setData
		// build a fresh instance.
		if (vData != null)
		{
			if (m_evt != null)
			{
				string path = string.Empty;
				FMOD.RESULT result = vData.getPath(out path);
				if (result == FMOD.RESULT.OK)
				{
					return isSameEvent(path);
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 是否相同事件
	/// </summary>
	protected bool isSameEvent(string evt)
	{
		if (m_evt != null)
		{
			if (!string.IsNullOrEmpty(evt))
			{
				string path = string.Empty;
				FMOD.RESULT result = m_evt.getPath(out path);
				if (result == FMOD.RESULT.OK)
				{
					// Paths are compared exactly, with ordinal case-sensitive equality.
					return path.Equals(evt);
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 播放
	/// </summary>
	public void play(EventDescription vData, SoundLocation.Type vLocType, object vLocParam, float delay = 0f, int loop = 1, float volume = 1f, float percent = 1f,
		AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, bool vUseEvtLoop = false)
	{
		// An immediate stop first, so a new play never inherits a previous fade or pause state.
		stop(AudioPlayer.StopMode.Immediate);
		
		m_playing		= true;
		m_starting		= (startMode == AudioPlayer.StartMode.FadeIn);
		m_stopping		= false;
		m_pausing		= false;
		m_resuming		= false;
		m_paused		= false;

		m_volume		= volume;
		m_gradientVolume= m_volume;
		m_pitch			= 1f;

		m_delay			= delay;
		m_loop			= loop;
		m_percent		= percent;

		m_position		= 0;
		m_loopCount		= 0;

		if (vLocType == SoundLocation.Type.Location)
		{
			m_loc = vLocParam as SoundLocation;
		}
		else
		{
			m_loc = null;
		}

		m_fadeInSpeed		= 0f;
		m_fadeInGradientSpeed = 0f;

		// Clamps percent: 1.5 becomes 1 and -0.2 becomes 0.
		if (m_percent < 0f)
		{
			m_percent = 0f;
		}
		else if (m_percent > 1f)
		{
			m_percent = 1f;
		}

		// Runs after the state reset and before positioning, because positioning needs the
		// instance that setData creates.
		setData(vData, vUseEvtLoop);

		if (vLocType == SoundLocation.Type.Location)
		{
			if (vLocParam != null)
			{
				if (vLocParam is SoundLocation)
				{
					setLocation(vLocParam as SoundLocation);
				}
				else if (vLocParam is Transform)
				{
					// A Transform gives only a starting position; it is not followed afterwards
					// since m_loc is cleared.
					setPosition((vLocParam as Transform).position);
					setLocation(null);
				}
			}
		}
		else if (vLocType == SoundLocation.Type.Vector)
		{
			// Vector placement is a snapshot: a SoundLocation is read once, and any other non-null
			// value is unboxed as a Vector3.
			Vector3 point = Vector3.zero;

			if (vLocParam is SoundLocation)
			{
				(vLocParam as SoundLocation).getLocation(ref point);
			}
			else if (vLocParam != null)
			{
				point = (Vector3)vLocParam;
			}

			setPosition(point);
			setLocation(null);
		}
		else
		{
			setLocation(null);
		}
		
		// With the event's own looping, a one-shot event plays once while any other event gets
		// loop 0, so this player never ends it by length.
		if (vUseEvtLoop)
		{
			if (m_srcIsOneShot)
			{
				m_loop = 1;
			}
			else
			{
				m_loop = 0;
			}
		}

		// A fade-in starts silent and climbs at FADE_IN_OUT_SPEED in update.
		if (m_starting)
		{
			m_gradientVolume = 0f;
			m_fadeInSpeed = FADE_IN_OUT_SPEED;
			m_fadeInGradientSpeed = 0f;
			
			onSetVolume(m_volumeScale, 0f);
		}
		
		// With a positive delay the start is left to update once the delay has counted down.
		if (m_delay <= 0f)
		{
			onStart();
		}
	}

	/// <summary>
	/// 停止
	/// </summary>
	public void stop(EventDescription vData, 
		AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.Immediate)
	{
		// Stops only when vData names the same event path as the loaded one.
		if (isSameData(vData))
		{
			stop(stopMode);
		}
	}

	/// <summary>
	/// 停止
	/// </summary>
	public void stop(AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.Immediate)
	{
		m_delay					= 0f;
		
		m_fadeOutSpeed			= 0f;
		m_fadeOutGradientSpeed	= 0f;
		
		m_playing				= false;
		
		m_starting				= false;
		m_stopping				= false;
		m_pausing				= false;
		m_resuming				= false;
		m_paused				= false;
		
		// A fade-out leaves the instance running; update lowers m_gradientVolume and calls
		// stopSelf once it reaches zero.
		if (stopMode == AudioPlayer.StopMode.FadeOut)
		{
			m_stopping = true;
			
			m_fadeOutSpeed = FADE_IN_OUT_SPEED;
			m_fadeOutGradientSpeed = 0f;
		}
		else
		{
			onStop(AudioPlayer.StopMode.Immediate);
		}
	}

	/// <summary>
	/// 停止
	/// </summary>
	public void stop(float fadeOutSpeed, float fadeOutGradientSpeed)
	{
		// Always a faded stop with the given rates; unlike the mode overload it never stops the
		// instance directly.
		m_delay = 0f;
		
		m_fadeOutSpeed = fadeOutSpeed;
		m_fadeOutGradientSpeed = fadeOutGradientSpeed;
		
		m_playing = false;
		
		m_starting = false;
		m_stopping = true;
		m_pausing = false;
		m_resuming = false;
		m_paused = false;
	}

	/// <summary>
	/// 冲破Stop
	/// </summary>
	public void breakStop()
	{
		// Cancels a faded stop still in progress and returns to playing; if the fade had lowered
		// the level, it fades back up from there, for example from 0.3 to a volume of 1.
		if (!m_stopping)
		{
			return;
		}
		
		m_stopping = false;
		
		m_playing = true;
		
		if (m_gradientVolume < m_volume)
		{
			m_starting = true;
			m_fadeInSpeed = FADE_IN_OUT_SPEED;
			m_fadeInGradientSpeed = 0f;
		}
	}

	/// <summary>
	/// 重新播放 
	/// </summary>
	public void replay(AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate)
	{
		// Ignored while still playing; otherwise restarts the existing instance without reloading
		// data or resetting loop counters.
		if (m_playing)
		{
			return;
		}
		
		m_playing = true;
		m_starting = (startMode == AudioPlayer.StartMode.FadeIn);
		
		if (m_starting)
		{
			m_gradientVolume = 0f;
			m_fadeInSpeed = FADE_IN_OUT_SPEED;
			m_fadeInGradientSpeed = 0f;
			
			onSetVolume(m_volumeScale, 0f);
		}
		else
		{
			m_gradientVolume = m_volume;
			onSetVolume(m_volumeScale, m_volume);
		}
		
		onStart();
	}

	/// <summary>
	/// 暂停
	/// </summary>
	public void pause(AudioPlayer.StopMode pauseMode = AudioPlayer.StopMode.Immediate)
	{
		// Nothing happens when not playing, during a stop fade, or when already paused; a faded
		// pause is completed by update.
		if (!isPlaying())
		{
			return;
		}
		
		if (isStopping())
		{
			return;
		}
		
		if (m_paused)
		{
			return;
		}
		
		m_pausing = false;
		m_resuming = false;
		
		if (pauseMode == AudioPlayer.StopMode.FadeOut)
		{
			m_pausing = true;
			m_fadeOutSpeed = FADE_IN_OUT_SPEED;
			m_fadeOutGradientSpeed = 0f;
		}
		else
		{
			m_paused = true;
			onPause();
		}
	}

	/// <summary>
	/// 暂停
	/// </summary>
	public void pause(float fadeOutSpeed, float fadeOutGradientSpeed)
	{
		if (!isPlaying())
		{
			return;
		}
		
		if (isStopping())
		{
			return;
		}
		
		if (m_paused)
		{
			return;
		}
		
		m_resuming = false;
		
		m_pausing = true;
		m_fadeOutSpeed = fadeOutSpeed;
		m_fadeOutGradientSpeed = fadeOutGradientSpeed;
	}

	/// <summary>
	/// 重新开始
	/// </summary>
	public void resume(AudioPlayer.StartMode resume = AudioPlayer.StartMode.Immediate)
	{
		// Acts only while pausing or paused; the instance is unpaused immediately even when the
		// volume then fades in.
		if (!isPlaying())
		{
			return;
		}
		
		if (isStopping())
		{
			return;
		}
		
		if ((!m_pausing)
			&& (!m_paused))
		{
			return;
		}
		
		m_pausing = false;
		m_resuming = false;
		m_paused = false;
		
		onResume();
		
		// A faded resume climbs from the current level, which is 0 after a completed pause fade,
		// at FADE_IN_OUT_SPEED_WHEN_RESUME.
		if (resume == AudioPlayer.StartMode.FadeIn)
		{
			m_resuming = true;
			
			m_fadeInSpeed = FADE_IN_OUT_SPEED_WHEN_RESUME;
			m_fadeInGradientSpeed = 0f;
		}
		else
		{
			// The immediate resume sets the fade level straight back to m_volume.
			m_gradientVolume = m_volume;
			onSetVolume(m_volumeScale, m_gradientVolume);
		}
	}

	/// <summary>
	/// 设置音调
	/// </summary>
	public void setPitch(float value)
	{
		m_pitch = value;
		onSetPitch(m_pitchScale, value);
	}

	/// <summary>
	/// 获取音调
	/// </summary>
	public float getPitch()
	{
		return onGetPitch();
	}

	/// <summary>
	/// 设置音量
	/// </summary>
	public void setVolume(float value)
	{
		m_volume = value;
		onSetVolume(m_volumeScale, m_volume);
	}

	/// <summary>
	/// 获取音量
	/// </summary>
	public float getVolume()
	{
		return onGetVolume();
	}

	///<summary>
	/// 设置音量衰减
	/// </summary>
	public void setVolumeScale(float value)
	{
		// Reapplies through getVolume, which yields the fade level only while starting or
		// stopping.
		m_volumeScale = value;
		onSetVolume(m_volumeScale, getVolume());
	}

	///<summary>
	/// 设置音调衰减
	/// </summary>
	public void setPitchScale(float value)
	{
		m_pitchScale = value;
		onSetPitch(m_pitchScale, getPitch());
	}

	/// <summary>
	/// 获取时间(秒)
	/// </summary>
	public float getTime()
	{
		// While playing, the value comes from the per-frame poll, so calls within one frame agree;
		// 1500 ms gives 1.5 s.
		if (m_playing)
		{
			onUpdate();
			return m_position * 0.001f;
		}
		return onGetTime();
	}

	/// <summary>
	/// 获取进度(毫秒)
	/// </summary>
	public int getTimelinePosition()
	{
		if (m_playing)
		{
			onUpdate();
			return m_position;
		}
		return onGetTimelinePosition();
	}

	/// <summary>
	/// 设置进度
	/// </summary>
	public void setTimelinePosition(int position)
	{
		onSetTimelinePosition(position);
	}

	/// <summary>
	/// 获取长度
	/// </summary>
	public float getLength()
	{
		// While playing, the length cached by setData is used; otherwise it is read again from the
		// description.
		if (m_playing)
		{
			return m_length * 0.001f;
		}
		return onGetLength();
	}

	/// <summary>
	/// 设置参数
	/// </summary>
	public void setParameter(string key, float value)
	{
		onSetParameter(key, value);
	}

	/// <summary>
	/// 触发音效
	/// </summary>
	public void triggerSound(bool forStop)
	{
		onTriggerSound(forStop);
	}

	/// <summary>
	/// 执行
	/// </summary>
	public bool update(float deltaTime)
	{
		// Returns true on the frame the player stops itself or a pause fade completes, false
		// otherwise; while paused it does nothing.
		if (m_playing)
		{
			if (m_paused)
			{
				return false;
			}
			
			// The delay counts down by deltaTime and the instance starts on the frame it reaches
			// zero; fades begin on the following frame.
			if (m_delay > 0f)
			{
				m_delay -= deltaTime;
				
				if (m_delay <= 0f)
				{
					onStart();
				}
			}
			else
			{
				if (m_starting)
				{
					// Fade-in example: level 0.5, volume 1, speed 0.8 and delta 0.1 give 0.58; any
					// overshoot is clamped to m_volume.
					if (m_gradientVolume >= m_volume)
					{
						m_starting = false;
					}
					else
					{
						m_gradientVolume += getFadeInSpeed(deltaTime);
						
						if (m_gradientVolume > m_volume)
						{
							m_gradientVolume = m_volume;
						}
						
						onSetVolume(m_volumeScale, m_gradientVolume);
					}
				}
				else if (m_resuming)
				{
					if (m_gradientVolume >= m_volume)
					{
						m_resuming = false;
					}
					else
					{
						m_gradientVolume += getFadeInSpeed(deltaTime);
						
						if (m_gradientVolume > m_volume)
						{
							m_gradientVolume = m_volume;
						}
						
						onSetVolume(m_volumeScale, m_gradientVolume);
					}
				}
				else if (m_pausing)
				{
					// The instance is paused only on a frame after the level has already reached
					// 0.
					if (m_gradientVolume <= 0f)
					{
						m_pausing = false;
						m_paused = true;
						onPause();
						return true;
					}
					else
					{
						m_gradientVolume -= getFadeOutSpeed(deltaTime);
						
						if (m_gradientVolume < 0f)
						{
							m_gradientVolume = 0f;
						}
						
						onSetVolume(m_volumeScale, m_gradientVolume);
						
						onUpdate();
					}
				}
				
				// Polls position and playback state before the loop check reads them.
				onUpdate();
				
				//调整循环播放
				if (m_loop > 0)
				{
					// Each update that finds the position at or past the end adds one to the loop
					// count and moves the timeline back to the start for the next pass.
					if (m_position >= m_length * m_percent)
					{
						m_loopCount++;
						// With length 2000 ms, percent 0.5 and loop 2, reaching 1000 ms twice
						// stops the player; a full-length one-shot instead keeps rewinding to 0.
						if (m_loopCount >= m_loop)
						{
							if ((m_percent < 1f)
								|| (!m_srcIsOneShot))
							{
								stopSelf();
								return true;
							}
						}
						onSetTimelinePosition(0);
						m_position = 0;
					}
				}

				//调整OneShot
				if (m_srcIsOneShot)
				{
					// A one-shot that FMOD reports as stopped is started again, so it repeats
					// while the player stays playing.
					if (m_playbackState == PLAYBACK_STATE.STOPPED)
					{
						//如果已经停止,重新播放
						onStart();
					}
				}
			}
		}
		else if (m_stopping)
		{
			// The instance is stopped only on a frame after the level has reached 0.
			if (m_gradientVolume <= 0f)
			{
				stopSelf();
				return true;
			}
			else
			{
				m_gradientVolume -= getFadeOutSpeed(deltaTime);
				
				if (m_gradientVolume < 0f)
				{
					m_gradientVolume = 0f;
				}
				
				onSetVolume(m_volumeScale, m_gradientVolume);
				
				onUpdate();
			}
		}
		
		return false;
	}

	/// <summary>
	/// 获取淡入速度
	/// </summary>
	protected float getFadeInSpeed(float deltaTime)
	{
		// A positive gradient raises the speed for the rest of this fade; the step is then speed
		// times deltaTime.
		if (m_fadeInGradientSpeed > 0f)
		{
			m_fadeInSpeed += m_fadeInGradientSpeed * deltaTime;
		}
		
		return m_fadeInSpeed * deltaTime;
	}

	/// <summary>
	/// 获取淡出速度
	/// </summary>
	protected float getFadeOutSpeed(float deltaTime)
	{
		if (m_fadeOutGradientSpeed > 0f)
		{
			m_fadeOutSpeed += m_fadeOutGradientSpeed * deltaTime;
		}
		
		return m_fadeOutSpeed * deltaTime;
	}

	/// <summary>
	/// 是否已经播放完成
	/// </summary>
	public bool isComplete()
	{
		// Only a playing, unpaused, undelayed player with a positive loop and an instance can be
		// complete.
		if (m_playing)
		{
			if (m_pausing
				|| m_paused)
			{
				return false;
			}
			else if (m_delay > 0f)
			{
				return false;
			}
			else if (m_loop > 0)
			{
				if (isDataAvailable())
				{
					// For a single full-length play, completion also requires FMOD not to report
					// PLAYING.
					if ((m_percent >= 1f)
						&& (m_loop == 1))
					{
						if (m_playbackState != PLAYBACK_STATE.PLAYING)
						{
							if (m_loopCount >= m_loop)
							{
								return true;
							}

							if (m_position >= m_length * m_percent)
							{
								return true;
							}
						}
						return false;
					}
					else
					{
						if (m_loopCount >= m_loop)
						{
							return true;
						}

						if (m_position >= m_length * m_percent)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 是否正在播放
	/// </summary>
	public bool isPlaying()
	{
		// During a delay or with loop 0 this reports true without polling; otherwise it follows
		// the polled FMOD playback state.
		if (m_playing)
		{
			if (m_delay <= 0f)
			{
				if (m_loop > 0)
				{
					onUpdate();
					return m_playbackState != PLAYBACK_STATE.STOPPED;
				}
			}
			return true;
		}
		else if (m_stopping)
		{
			onUpdate();
			return m_playbackState != PLAYBACK_STATE.STOPPED;
		}
		return false;
	}

	/// <summary>
	/// 是否正在停止
	/// </summary>
	public bool isStopping()
	{
		if (m_playing)
		{
			return false;
		}
		return m_stopping;
	}

	/// <summary>
	/// 是否已经暂停
	/// </summary>
	public bool isPaused()
	{
		return m_playing && m_paused;
	}

	/// <summary>
	/// 是否正在暂停
	/// </summary>
	public bool isPausing()
	{
		return m_playing && m_pausing;
	}

	/// <summary>
	/// 是否正在重新开始
	/// </summary>
	public bool isResuming()
	{
		return m_playing && m_resuming;
	}

	/// <summary>
	/// 停止自己
	/// </summary>
	public void stopSelf()
	{
		// Stops the instance immediately but keeps it, so replay can start it again.
		onStop(AudioPlayer.StopMode.Immediate);

		m_playing = false;
		m_stopping = false;
	}

	/// <summary>
	/// 清除
	/// </summary>
	public void clear()
	{
		// Stops and releases the instance and restores defaults; the volume and pitch scales and
		// the key are kept.
		stop(AudioPlayer.StopMode.Immediate);

		m_loop				= 1;
		m_loopCount			= 0;

		m_delay				= 0f;

		m_position			= 0;

		m_volume			= 1f;
		m_gradientVolume	= 1f;
		m_pitch				= 1f;

		m_percent			= 1f;

		m_loc				= null;

		m_evt = null;
		
		onClear();
	}

	/// <summary>
	/// 释放
	/// </summary>
	public void dispose()
	{
		// Runs clear only once per player.
		if (m_disposed)
		{
			return;
		}
		m_disposed = true;

		clear();
	}

	/// <summary>
	/// 是否可用
	/// </summary>
	protected bool isDataAvailable()
	{
		return m_inst != null;
	}

	/// <summary>
	/// 开始
	/// </summary>
	protected virtual void onStart()
	{
		if (m_inst != null)
		{
			m_inst.start();
		}
	}

	/// <summary>
	/// 停止
	/// </summary>
	protected virtual void onStop(AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.Immediate)
	{
		if (m_inst != null)
		{
			m_inst.stop(stopMode == AudioPlayer.StopMode.FadeOut ? STOP_MODE.ALLOWFADEOUT : STOP_MODE.IMMEDIATE);
		}
	}

	/// <summary>
	/// 暂停
	/// </summary>
	protected void onPause()
	{
		if (m_inst != null)
		{
			m_inst.setPaused(true);
		}
	}

	/// <summary>
	/// 重新开始
	/// </summary>
	protected void onResume()
	{
		if (m_inst != null)
		{
			m_inst.setPaused(false);
		}
	}

	/// <summary>
	/// 设置音高
	/// </summary>
	protected void onSetPitch(float scale, float value)
	{
		if (m_inst != null)
		{
			m_inst.setPitch(scale * value);
		}
	}

	/// <summary>
	/// 获取音高
	/// </summary>
	protected float onGetPitch()
	{
		return m_pitch;
	}

	/// <summary>
	/// 设置音量
	/// </summary>
	protected void onSetVolume(float scale, float value)
	{
		if (m_inst != null)
		{
			m_inst.setVolume(scale * value);
		}
	}

	/// <summary>
	/// 获取音量
	/// </summary>
	protected float onGetVolume()
	{
		// During pausing or resuming this returns m_volume, not the fade level.
		if (m_starting
			|| m_stopping)
		{
			return m_gradientVolume;
		}
		return m_volume;
	}

	/// <summary>
	/// 获取时间
	/// </summary>
	protected float onGetTime()
	{
		if (m_inst != null)
		{
			// Also refreshes the cached m_position.
			m_inst.getTimelinePosition(out m_position);
			return m_position * 0.001f;
		}
		return 0;
	}

	/// <summary>
	/// 获取进度
	/// </summary>
	protected int onGetTimelinePosition()
	{
		if (m_inst != null)
		{
			m_inst.getTimelinePosition(out m_position);
			return m_position;
		}
		return 0;
	}

	/// <summary>
	/// 设置进度
	/// </summary>
	protected void onSetTimelinePosition(int position)
	{
		if (m_inst != null)
		{
			m_inst.setTimelinePosition(position);
		}
	}

	/// <summary>
	/// 获取长度
	/// </summary>
	protected float onGetLength()
	{
		if (m_evt != null)
		{
			m_evt.getLength(out m_length);
			return m_length * 0.001f;
		}
		return 0;
	}

	/// <summary>
	/// 设置参数
	/// </summary>
	protected void onSetParameter(string key, float value)
	{
		if (m_inst != null)
		{
			m_inst.setParameterValue(key, value);
		}
	}

	/// <summary>
	/// 触发音效
	/// </summary>
	protected void onTriggerSound(bool forStop)
	{
		if (m_inst != null)
		{
			// triggerCue moves the event past its sustain point; with forStop a fast faded stop
			// follows.
			m_inst.triggerCue();

			if (forStop)
			{
				stop(TRIGGER_FADE_OUT_SPEED, TRIGGER_FADE_OUT_GRADIENT_SPEED);
			}
		}
	}

	/// <summary>
	/// 更新
	/// </summary>
	protected void onUpdate()
	{
		// Several getters call this, so the Time.frameCount check keeps FMOD polled once per
		// frame.
		if (m_lastUpdateFrame < Time.frameCount)
		{
			m_lastUpdateFrame = Time.frameCount;
			
			// Without an instance there is nothing to poll.
			if (m_inst == null)
			{
				return;
			}
			
			m_inst.getTimelinePosition(out m_position);
			m_inst.getPlaybackState(out m_playbackState);
			
			//刷新位置信息
			if (m_loc != null)
			{
				if (m_loc.getLocation(ref m_locPoint))
				{
					m_inst.set3DAttributes(m_locPoint.To3DAttributes());
				}
				else
				{
					// When the location can no longer be resolved, the loop is made to end: loop 0
					// becomes 1 and a count above 1 is marked as used up, so the next
					// end-of-length check stops the player.
					if (m_loop != 1)
					{
						if (m_loop == 0)
						{
							m_loop = 1;
						}
						else
						{
							m_loopCount = m_loop;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// 清除
	/// </summary>
	protected void onClear()
	{
		if (m_inst != null)
		{
			m_inst.release();
			m_inst = null;
		}

		m_evt = null;

		// Reset so the next use of a pooled player polls on its first frame.
		m_lastUpdateFrame = 0;
	}
	#endregion
}
