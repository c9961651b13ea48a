/*
 * Plays a frame animation on a mesh UI element by stepping through a list of sprite names at a
 * fixed rate. Update adds elapsed time, scaled or real, and once that passes the per-frame
 * duration it advances the index by whole frames through increaseFrameIndex. That method wraps the
 * index when looping, or clamps it and reports the end otherwise. Each frame change reaches the
 * base class through updateFrameName. play and gotoAndPlay set m_isPlaying, m_playTime and
 * m_currentFrameIndex, while stop and gotoAndStop clear the first two. When a non-looping clip
 * passes its last frame, listeners get onFrameEnd and playback stops.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MeshUIMovieClipWrapper : MeshUIWrapper, IUIMovieClipWrapper
{
	[SerializeField] private int m_fps = 60;
	[SerializeField] private List<string> m_spriteList;
	[SerializeField] private bool m_loop;
	[SerializeField] private bool m_playOnStart;
	[SerializeField] private bool m_keepMaxSize;
	[SerializeField] private bool m_ignoreTimeScale;

	/// <summary>
	/// Seconds per frame, for example about 0.0167 at 60 fps. It stays 0 until updateFpsValue runs
	/// with a positive fps and a non-empty list.
	/// </summary>
	private float m_fpsVal;
	private bool m_isPlaying;
	private int m_currentFrameIndex;
	/// <summary>
	/// Cached count used by increaseFrameIndex. It is refreshed only by the spriteList setter and
	/// gotoAndPlay and removeSpriteAt, so the add method leaves it stale until the next play.
	/// </summary>
	private int m_totalFrames;
    private float m_playTime = 0f;
	private List<IUIMovieClipWrapperEventListener> m_listeners;

	public MeshUIMovieClipWrapper()
	{
	}

    protected override void Awake()
    {
        base.Awake();

        // addListener may already have created the list before Awake runs.
        if (m_listeners == null)
        {
            m_listeners = new List<IUIMovieClipWrapperEventListener>();
        }
    }

    protected override string namePrefix
    {
        get
        {
            return @"UIMeshMovieClip";
        }
    }

    protected override void Start()
    {
        base.Start();
        
        // Autoplay happens only in play mode, not while editing.
        if (Application.isPlaying)
        {
            if (m_playOnStart)
            {
                this.play();
            }
        }
    }
	
	public void Update()
	{
		if (m_isPlaying)
		{
			// 添加上次的刷新间隔
			m_playTime += m_ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;

			// 计算下一帧前的总间隔,需要时执行帧切换
			if (m_playTime > m_fpsVal)
			{
				// Recomputed before dividing, so a list that came from serialization, which
				// bypasses the setter, gets its frame duration on the first tick.
				updateFpsValue();

				int nIndexDelta = 0;
				if (m_fpsVal > 0.0f)
				{
					// At 60 fps with 0.04 s accumulated, this gives 2 frames, and about 0.0067 s
					// carries over to the next tick.
					nIndexDelta = (int)(m_playTime / m_fpsVal);
				}
				if (nIndexDelta > 0)
				{
					// 增加帧索引及总帧数的判断
					if (!increaseFrameIndex(nIndexDelta))
					{
						// 防止中断更新
						updateFrameName(m_spriteList[m_currentFrameIndex]);

						// 播放结束
						this.onPlayEnd();
						// Listeners are notified before stop, so during onFrameEnd isPlaying still
						// reads true.
						this.stop();
					}
					else
					{
						// 更改显示
						updateFrameName(m_spriteList[m_currentFrameIndex]);

						// 计算剩余的间隔时间
						m_playTime -= m_fpsVal * nIndexDelta;
						// This guards against a tiny negative remainder left by float rounding.
						if (m_playTime < 0.0f)
						{
							m_playTime = 0.0f;
						}
					}
				}
			}
		}
	}

	// Public Interface

	public bool isPlaying
	{
		get
		{
			return m_isPlaying;
		}
	}

	public List<string> spriteList
	{
		get
		{
			return m_spriteList;
		}
		set
		{
			// An early return on the same reference means in-place edits to the list do not
			// refresh m_totalFrames here.
			if (m_spriteList == value)
            {
				return;
            }
			m_spriteList = value;

			if (m_spriteList != null)
			{
				m_totalFrames = m_spriteList.Count;
			}
			else
			{
				m_totalFrames = 0;
			}
			// Assigning null or an empty list leaves the previous frame duration in place.
			updateFpsValue();
		}
	}

    /// <summary>
    /// 控制帧率 默认60
    /// </summary>
	public int fps
	{
		get
		{
			return m_fps;
		}
		set
		{
			if (m_fps == value)
            {
				return;
            }
			m_fps = value;
			updateFpsValue();
		}
	}

	public bool loop
	{
		get
		{
			return m_loop;
		}
		set
		{
			m_loop = value;
		}
	}

	public bool playOnStart
	{
		get
		{
			return m_playOnStart;
		}
		set
		{
			m_playOnStart = value;
		}
	}
	
	public bool keepMaxSize
	{
		get
		{
			return m_keepMaxSize;
		}
		set
		{
			m_keepMaxSize = value;
		}
	}

	/// <summary>
	/// Returns the cached frame count, not the index of the last frame.
	/// </summary>
	public int totleFrameIndex
	{
		get
		{
			return m_totalFrames;
		}
	}

	public int currentFrameIndex
	{
		get
		{
			return m_currentFrameIndex;
		}
	}

	public void addListener(IUIMovieClipWrapperEventListener listener)
	{
		if (m_listeners == null)
		{
			m_listeners = new List<IUIMovieClipWrapperEventListener>();
		}
		if (!m_listeners.Contains(listener))
		{
			m_listeners.Add(listener);
		}
	}

	public void removeListener(IUIMovieClipWrapperEventListener listener)
	{
		if (m_listeners == null)
		{
			return;
		}
		if (m_listeners.Contains(listener))
		{
			m_listeners.Remove(listener);
		}
	}

	public void setSpriteAt(int index, string sptName)
	{
		if (m_spriteList == null)
        {
			return;
        }
		if (index < 0 || index >= m_spriteList.Count)
        {
			return;
        }
		
		// Replacing a name does not refresh the display, even for the current frame.
		m_spriteList[index] = sptName;
	}
	
	public void addEmptySprite()
    {
		if (m_spriteList == null)
        {
			m_spriteList = new List<string>();
        }
		m_spriteList.Add(string.Empty);
	}
	
	public void removeSpriteAt(int index)
	{
		if (m_spriteList == null)
        {
			return;
        }
		if (index < 0 || index >= m_spriteList.Count)
        {
			return;
        }
		m_spriteList.RemoveAt(index);
		// The current index is not reset here and can end up past the shortened list. The next
		// gotoAndPlay or gotoAndStop clamps it.
		m_totalFrames = m_spriteList.Count;
		if (m_totalFrames == 0)
		{
			this.stop();
		}
	}

	public void gotoAndStop(int frameIndex)
	{
		// With a null or empty list the display is left as is, but playback still stops.
		if (updateFrameIndex(frameIndex))
		{
			// 即使同帧显示,更新,只更新一帧,无所谓
			updateFrameName(m_spriteList[m_currentFrameIndex]);
		}
		m_playTime = 0f;
		m_isPlaying = false;
	}
	
	public void gotoAndPlay(int frameIndex)
	{
		if (updateFrameIndex(frameIndex))
		{
			// 即使同帧显示,更新,只更新一帧,无所谓
			m_totalFrames = m_spriteList.Count;
			updateFrameName(m_spriteList[m_currentFrameIndex]);
			
			m_playTime = 0f;
			m_isPlaying = true;
		}
		else
		{
			// A null or empty list leaves nothing to play.
			this.stop();
		}
	}
	
	public void nextFrame()
	{
		if (m_spriteList == null || m_spriteList.Count <= 0)
        {
			return;
        }
		// Manual stepping stops at either end even when loop is set, and it does not change the
		// playing state.
		if (m_currentFrameIndex + 1 >= m_spriteList.Count)
        {
			return;	// 长度不够
        }
		
		m_currentFrameIndex ++;
		updateFrameName(m_spriteList[m_currentFrameIndex]);
	}
	
	public void previousFrame()
	{
		if (m_spriteList == null || m_spriteList.Count <= 0)
        {
			return;
        }
		if (m_currentFrameIndex - 1 < 0)
        {
			return; // 长度不够
        }
		
		m_currentFrameIndex --;
		updateFrameName(m_spriteList[m_currentFrameIndex]);
	}
	
	public void play()
	{
		// Play resumes from the current index. After a non-looping clip has finished, the index
		// sits on the last frame, so the next advance ends playback again and fires onFrameEnd;
		// use gotoAndPlay(0) to restart.
		gotoAndPlay(m_currentFrameIndex);
	}
	
	public void stop()
	{
		m_isPlaying = false;
		m_playTime = 0f;
	}
	
	// Inner Implement
	
	protected void onPlayEnd()
	{
		if (m_listeners != null && m_listeners.Count > 0)
		{
			for (int i = 0; i < m_listeners.Count; i ++)
			{
				m_listeners[i].onFrameEnd(this);
			}
		}
	}

	protected void updateFpsValue()
	{
		if (m_fps > 0 && m_spriteList != null && m_spriteList.Count > 0)
		{
			// Without a positive fps and frames, the old value is kept.
			m_fpsVal = 1.0f / m_fps; // ! 标清为每帧显示时间
		}
	}
	
	protected bool updateFrameIndex(int frameIndex)
	{
		// Out-of-range requests are clamped: with 10 frames, 12 becomes 9 and -3 becomes 0.
		if (m_spriteList != null && m_spriteList.Count > 0)
		{
			if (frameIndex < 0)
			{
				m_currentFrameIndex = 0;
			}
			else if (frameIndex >= m_spriteList.Count)
			{
				m_currentFrameIndex = m_spriteList.Count - 1;
			}
			else
			{
				m_currentFrameIndex = frameIndex;
			}
			return true;
		}
		return false;
	}

    protected void updateFrameName(string name)
    {
        this.updateTextureWith(name, true);
    }

	// return: 取值成功与否
	protected bool increaseFrameIndex(int frameCount)
	{
		if (m_currentFrameIndex + frameCount >= m_totalFrames)
		{
			if (!m_loop)
			{
				// A non-looping clip parks on the last frame and reports false, so Update ends
				// playback.
				m_currentFrameIndex = m_totalFrames - 1;
				return false;
			}

			// With 5 frames, index 3 and an advance of 4, the sum is 7, giving one full loop and a
			// new index of 2.
			int nLoopCount = (m_currentFrameIndex + frameCount) / m_totalFrames;
			m_currentFrameIndex = m_currentFrameIndex + frameCount - m_totalFrames * nLoopCount;

			if (m_currentFrameIndex < 0)
			{
				m_currentFrameIndex = 0;
			}
			else if (m_currentFrameIndex >= m_totalFrames)
			{
				m_currentFrameIndex = m_totalFrames - 1;
			}
		}
		else 
		{
			// 未大于最大值
			m_currentFrameIndex += frameCount;
		}
		return true;
	}
	
	protected override void onDestroyTextureInner()
	{
		// Clearing the sprite list and the listeners lets the base teardown run after this
		// wrapper's references are gone.
		m_spriteList = null;
		if (m_listeners != null)
		{
			m_listeners.Clear();
		}
		
		base.onDestroyTextureInner();
	}

    /// <summary>
    /// The explicit interface members forward to the inherited show and hide.
    /// </summary>
    void IUIMovieClipWrapper.show()
    {
        this.show();
    }

    void IUIMovieClipWrapper.hide()
    {
        this.hide();
    }
}
