/*
 * Keeps one pooled FMSoundTrack per FMOD event path and routes play, pause, parameter and stop
 * calls to the track for a path. play resolves the path to an event description, creates and
 * registers a track the first time a path is used and reports its bank id through the bank-used
 * callback. update must run every frame: it pushes pending volume and pitch scale changes, updates
 * each track and recycles any track whose update returns false, reporting its bank id as unused.
 * m_trackPathList gives iteration order and m_trackMap the lookup; a path dropped from the map
 * leaves the list on the next update.
 */
using UnityEngine;
using System.Collections.Generic;
using FMODUnity;

using FMOD.Studio;

public class FMSoundGroup
{
	protected string m_name = string.Empty;								//名称

	/// <summary>
	/// Each callback receives a track's bank id when the track is created or released.
	/// </summary>
	protected UIStatic.UIDelegate<int> m_bankUsedCallback = null;		//音效bank使用回调
	protected UIStatic.UIDelegate<int> m_bankUnUsedCallback = null;		//音效bank释放回调

	#region 音效字典
	/// <summary>
	/// Iteration order for update, stop and clear; may briefly hold paths already removed from
	/// m_trackMap.
	/// </summary>
	protected List<string> m_trackPathList = new List<string>();		//路径列表
	protected Dictionary<string, FMSoundTrack> m_trackMap = new Dictionary<string, FMSoundTrack>();//路径与轨道映射
	#endregion

	#region 音效衰减
	protected float m_volumeScale = 1.0f;								//音量
	protected float m_pitchScale = 1.0f;								//音高
	/// <summary>
	/// Set by the scale setters and cleared at the end of update, so changes reach existing tracks
	/// on the next update rather than at once.
	/// </summary>
	protected bool m_volumeScaleChanged = false;						//音量变更
	protected bool m_pitchScaleChanged = false;							//音高变更
	#endregion

	#region 缓存信息
	/// <summary>
	/// Holds whichever track was last looked up; each accessor overwrites it.
	/// </summary>
	protected FMSoundTrack m_cachedSoundTrack = null;					//当前操作的音轨
	#endregion

	/// <summary>
	/// 构造函数(需要名称)
	/// </summary>
	public FMSoundGroup(string vName)
	{
		m_name = vName;
	}

	/// <summary>
	/// 转换为FMOD路径
	/// </summary>
	public static string convertToFMAudioEvt(string vPath)
	{
		// Example: "sfx\\hit" becomes "sfx/hit", then "/sfx/hit", then "event:/sfx/hit"; a path
		// already starting with "event:" and a null or empty path are returned unchanged.
		if (!string.IsNullOrEmpty(vPath))
		{
			if (vPath.IndexOf("event:") != 0)
			{
				vPath = vPath.Replace("\\", "/");

				if (vPath.IndexOf("/") != 0)
				{
					vPath = string.Format("/{0}", vPath);
				}

				vPath = string.Format("event:{0}", vPath);
			}
		}
		return vPath;
	}

	/// <summary>
	/// 路径可用
	/// </summary>
	public static bool isPathAvailable(string vPath, ref EventDescription vEvt)
	{
		// vEvt is reset first so a failed lookup never leaves an earlier description; any
		// exception from the lookup makes the result false.
		vEvt = null;

		bool bRet = !string.IsNullOrEmpty(vPath);

		if (bRet)
		{
			try
			{
				vEvt = RuntimeManager.GetEventDescription(vPath);
			}
			catch
			{
				bRet = false;
			}
		}

		return bRet;
	}

	/// <summary>
	/// 获取组名称
	/// </summary>
	public string getGroupName()
	{
		return m_name;
	}

	/// <summary>
	/// 设置Bank使用回调
	/// </summary>
	public void setBankUsedCallback(UIStatic.UIDelegate<int> vCallback)
	{
		m_bankUsedCallback = vCallback;
	}

	/// <summary>
	/// 设置Bank释放回调
	/// </summary>
	public void setBankUnUsedCallback(UIStatic.UIDelegate<int> vCallback)
	{
		m_bankUnUsedCallback = vCallback;
	}

	/// <summary>
	/// 调用创建音效回调
	/// </summary>
	protected void callOnTrackCreated(FMSoundTrack vTrack)
	{
		if (vTrack == null)
		{
			return;
		}

		if (m_bankUsedCallback != null)
		{
			m_bankUsedCallback(vTrack.getBankId());
		}
	}

	/// <summary>
	/// 调用释放音效回调
	/// </summary>
	protected void callOnTrackRelease(FMSoundTrack vTrack)
	{
		if (vTrack == null)
		{
			return;
		}

		if (m_bankUnUsedCallback != null)
		{
			m_bankUnUsedCallback(vTrack.getBankId());
		}
	}
	
	/// <summary>
	/// 设置音量衰减
	/// </summary>
	public void setVolumeScale(float value)
	{
		// Equal values are skipped so update does not reapply an unchanged scale.
		if (m_volumeScale == value)
		{
			return;
		}
		
		m_volumeScale = value;
		m_volumeScaleChanged = true;
	}
	
	/// <summary>
	/// 设置音调衰减
	/// </summary>
	public void setPitchScale(float value)
	{
		if (m_pitchScale == value)
		{
			return;
		}
		
		m_pitchScale = value;
		m_pitchScaleChanged = true;
	}

	/// <summary>
	/// 暂停
	/// </summary>
	public void pause(string vPath)
	{
		// Paths without a track are ignored; pause and resume here are always immediate.
		if (m_trackMap.ContainsKey(vPath))
		{
			m_cachedSoundTrack = m_trackMap[vPath];
			m_cachedSoundTrack.pause(AudioPlayer.StopMode.Immediate);
		}
	}

	/// <summary>
	/// 重新开始
	/// </summary>
	public void resume(string vPath)
	{
		if (m_trackMap.ContainsKey(vPath))
		{
			m_cachedSoundTrack = m_trackMap[vPath];
			m_cachedSoundTrack.resume(AudioPlayer.StartMode.Immediate);
		}
	}

	/// <summary>
	/// 设置音高
	/// </summary>
	public void setPitch(string vPath, float vValue)
	{
		if (m_trackMap.ContainsKey(vPath))
		{
			m_cachedSoundTrack = m_trackMap[vPath];
			m_cachedSoundTrack.setPitch(vValue);
		}
	}

	/// <summary>
	/// 获取播放长度
	/// </summary>
	public float getLength(string vPath)
	{
		if (m_trackMap.ContainsKey(vPath))
		{
			m_cachedSoundTrack = m_trackMap[vPath];
			return m_cachedSoundTrack.getLangth();
		}
		return 0f;
	}

	/// <summary>
	/// 获取播放位置
	/// </summary>
	public float getTimeAt(string vPath, int vIndex)
	{
		if (m_trackMap.ContainsKey(vPath))
		{
			m_cachedSoundTrack = m_trackMap[vPath];
			return m_cachedSoundTrack.getTimeAt(vIndex);
		}
		return 0f;
	}

	/// <summary>
	/// 设置参数
	/// </summary>
	public void setParameter(string vPath, string vKey, float vValue)
	{
		if (m_trackMap.ContainsKey(vPath))
		{
			m_cachedSoundTrack = m_trackMap[vPath];
			m_cachedSoundTrack.setParameter(vKey, vValue);
		}
	}

	/// <summary>
	/// 触发音效
	/// </summary>
	public void triggerSound(string vPath, bool forStop)
	{
		if (m_trackMap.ContainsKey(vPath))
		{
			m_cachedSoundTrack = m_trackMap[vPath];
			m_cachedSoundTrack.triggerSound(forStop);
		}
	}

	/// <summary>
	/// 是否正在播放
	/// </summary>
	public bool isPlaying(string vPath, string vKey)
	{
		// False when no track exists for the path.
		return (m_trackMap.ContainsKey(vPath) && m_trackMap[vPath].isPlaying(vKey));
	}

	#region 播放操作
	/// <summary>
	/// 播放音效
	/// </summary>
	public bool play(int vBankId, string vPath, 
		SoundLocation.Type vLocType, object vLocParam, SoundTrack.PlayStyle vStyle = SoundTrack.PlayStyle.Common, 
		float vWait = 0f, float vDelay = 0f, int vLoop = 1, float vVolume = 1f, float vPercent = 1f,
		AudioPlayer.StartMode vStartMode = AudioPlayer.StartMode.Immediate,
		AudioPlayer.StopMode vPreStopMode = AudioPlayer.StopMode.Immediate,
		bool vUseEvtLoop = false)
	{
		// Forwards with an empty key.
		return play(vBankId, vPath, string.Empty, vLocType, vLocParam, vStyle, vWait, vDelay, vLoop, vVolume, vPercent, vStartMode, vPreStopMode, vUseEvtLoop);
	}

	/// <summary>
	/// 播放音效
	/// </summary>
	public bool play(int vBankId, string vPath, string vKey,
		SoundLocation.Type vLocType, object vLocParam, SoundTrack.PlayStyle vStyle = SoundTrack.PlayStyle.Common, 
		float vWait = 0f, float vDelay = 0f, int vLoop = 1, float vVolume = 1f, float vPercent = 1f,
		AudioPlayer.StartMode vStartMode = AudioPlayer.StartMode.Immediate,
		AudioPlayer.StopMode vPreStopMode = AudioPlayer.StopMode.Immediate,
		bool vUseEvtLoop = false)
	{
		EventDescription evt = null;

		// Returns false and creates nothing when the path does not resolve.
		if (isPathAvailable(vPath, ref evt))
		{
			FMSoundTrack track = null;
			
			// A new track takes the bank id and the scales current at creation; later calls for
			// the same path reuse it and their bank id is not applied.
			if (!m_trackMap.ContainsKey(vPath))
			{
				track = FMSoundTrack.cachePool.requestMember();
				track.setBankId(vBankId);
				track.setData(evt);
				track.setVolumeScale(m_volumeScale);
				track.setPitchScale(m_pitchScale);
				
				m_trackMap.Add(vPath, track);
				if (!m_trackPathList.Contains(vPath))
				{
					m_trackPathList.Add(vPath);
				}

				callOnTrackCreated(track);
			}
			else
			{
				track = m_trackMap[vPath];
			}
			
			track.play(vKey, vLocType, vLocParam, vStyle, vWait, vDelay, vLoop, vVolume, vPercent, vStartMode, vUseEvtLoop);
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// 停止音效
	/// </summary>
	public void stopByKey(string vPath, string vKey, 
		AudioPlayer.StopMode vStopMode = AudioPlayer.StopMode.Immediate)
	{
		if (m_trackMap.ContainsKey(vPath))
		{
			m_trackMap[vPath].stop(vKey, vStopMode);
		}
	}

	/// <summary>
	/// 停止音效
	/// </summary>
	public void stop(string vPath, 
		AudioPlayer.StopMode vStopMode = AudioPlayer.StopMode.Immediate)
	{
		if (m_trackMap.ContainsKey(vPath))
		{
			m_trackMap[vPath].stop(vStopMode);
		}
	}

	/// <summary>
	/// 停止音效
	/// </summary>
	public void stop(AudioPlayer.StopMode vStopMode = AudioPlayer.StopMode.Immediate)
	{
		if (m_trackPathList.Count > 0)
		{
			int nCount = m_trackPathList.Count;
			
			for (int nIndex = 0; nIndex < nCount; nIndex++)
			{
				// Paths whose tracks were already recycled are skipped.
				if (!m_trackMap.ContainsKey(m_trackPathList[nIndex]))
				{
					continue;
				}
				m_trackMap[m_trackPathList[nIndex]].stop(vStopMode);
			}
		}
	}
	#endregion

	#region 主更新操作
	/// <summary>
	/// 更新
	/// </summary>
	public void update(float vDeltaTime)
	{
		if (m_trackPathList.Count > 0)
		{
			int nCount = m_trackPathList.Count;

			for (int i = 0; i < nCount; i++)
			{
				// Leftover paths are removed and i and nCount step back so none is skipped: with
				// A, B, C and B missing, i=1 removes B, drops to 0, then 1 visits C.
				if (!m_trackMap.ContainsKey(m_trackPathList[i]))
				{
					m_trackPathList.RemoveAt(i);
					nCount -= 1;
					i -= 1;
				}
				else
				{
					m_cachedSoundTrack = m_trackMap[m_trackPathList[i]];
					
					if (m_volumeScaleChanged)
					{
						m_cachedSoundTrack.setVolumeScale(m_volumeScale);
					}
					
					if (m_pitchScaleChanged)
					{
						m_cachedSoundTrack.setPitchScale(m_pitchScale);
					}
					
					// A track whose update returns false is reported, recycled and dropped from
					// the map; its path stays in the list until the next update.
					if (!m_cachedSoundTrack.update(vDeltaTime))
					{
						callOnTrackRelease(m_cachedSoundTrack);

						#region 释放无用对象
						FMSoundTrack.cachePool.recycleMember(m_cachedSoundTrack);
						m_trackMap.Remove(m_trackPathList[i]);
						#endregion
					}
				}
			}
		}

		// Flags reset even with no tracks, so a scale set while empty reaches later tracks only
		// through play.
		m_volumeScaleChanged = false;
		m_pitchScaleChanged = false;
	}
	#endregion

	/// <summary>
	/// 清理
	/// </summary>
	public void clear()
	{
		// Every registered track is reported as released and recycled before both collections are
		// emptied.
		if (m_trackPathList.Count > 0)
		{
			int nCount = m_trackPathList.Count;

			for (int i = 0; i < nCount; i++)
			{
				if (!m_trackMap.ContainsKey(m_trackPathList[i]))
				{
					continue;
				}

				m_cachedSoundTrack = m_trackMap[m_trackPathList[i]];
				callOnTrackRelease(m_cachedSoundTrack);

				#region 释放无用对象
				FMSoundTrack.cachePool.recycleMember(m_cachedSoundTrack);
				#endregion
			}
		}

		m_trackPathList.Clear();
		m_trackMap.Clear();
	}
}
