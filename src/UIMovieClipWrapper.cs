/*
 * Plays a frame animation on one sprite by switching spriteName through a list of sprite names at
 * a set frame rate. OnUpdate adds up elapsed time, turns whole frame durations into a step through
 * increaseFrameIndex, and shows the frame through updateFrameName, which also resizes the sprite.
 * m_totalFrames is a cached count that the spriteList setter, removeSpriteAt and gotoAndPlay
 * refresh. Listeners get onFrameEnd only when a non-looping clip reaches its end.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMovieClipWrapper : UISpriteWrapper, IUIMovieClipWrapper
{
	[SerializeField]
	private List<string> m_spriteList;
	
	public List<string> spriteList
	{
		get { return m_spriteList; }
		// Assigning a new list recounts the frames, stops playback if the list is null or empty,
		// and refreshes the frame duration; assigning the same list does nothing.
		set { 
			if(m_spriteList == value){
				return;
			}
			
			m_spriteList = value;
			
			if(m_spriteList != null){
				m_totalFrames = m_spriteList.Count;
			}else{
				m_totalFrames = 0;
			}
			
			if(m_totalFrames <= 0){
				stop();
			}
			
			updateFpsValue();
		}
	}
	
	[SerializeField]
	private int m_fps = 60;
	
	public int fps
	{
		get { return m_fps; }
		set {
			if(m_fps == value){
				return;
			}
			m_fps = value;
			
			updateFpsValue();
		}
	}
	
	[SerializeField]
	private bool m_loop;
	
	public bool loop{
		get{ return m_loop;}
		set{ m_loop = value;}
	}
	
	[SerializeField]
	private bool m_playOnStart;
	public bool playOnStart
	{
		get { return m_playOnStart; }
		set { m_playOnStart = value; }
	}
	
	[SerializeField]
	private bool m_keepMaxSize;
	public bool keepMaxSize
	{
		get { return m_keepMaxSize; }
		set { m_keepMaxSize = value;}
	}
	
	public bool isPlaying
	{
		get{ return m_isPlaying;}
	}
	
	public int totleFrameIndex{
		get{ return m_totalFrames;}
	}
	
	public int currentFrameIndex{
		get{ return m_currentFrameIndex;}
	}
	
	[SerializeField]
	private bool m_ignoreTimeScale;
	
	/// <summary>
	/// Seconds per frame, 1/fps. It stays 0 until fps is positive and the list has frames, and it
	/// keeps its old value when fps is set to zero or less.
	/// </summary>
	private float m_fpsVal;
	
	private bool m_isPlaying;
	private int m_currentFrameIndex;
	private int m_totalFrames;
	private float m_playTime;
	
	private List<IUIMovieClipWrapperEventListener> m_listeners;
	
	protected override void OnInit()
	{
		base.OnInit();
		
		if(m_listeners == null){
			m_listeners = new List<IUIMovieClipWrapperEventListener>();
		}
	}
	
	protected override void OnStart ()
	{
		base.OnStart ();
		
		if(Application.isPlaying && m_playOnStart)
		{
			play();
		}
	}
	
	protected override void OnUpdate ()
	{
		base.OnUpdate ();
		
		if(m_isPlaying){
			// RealTime.deltaTime is used instead of the scaled Time.deltaTime when
			// m_ignoreTimeScale is set.
			m_playTime += m_ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
			
			if(m_playTime > m_fpsVal)
			{
				updateFpsValue();
				
				// Counts whole frame durations. At 60 fps (about 0.0167 s each), a playTime of
				// 0.04 s gives 2 frames. With a zero duration nothing advances and time keeps
				// adding up.
				int frameCount = 0;
				if(m_fpsVal > 0)
				{
					frameCount = (int)(m_playTime / m_fpsVal);
				}
				
				if(frameCount > 0)
				{
					// When a non-looping clip reaches its end, the last frame is shown, listeners
					// are told, and playback stops.
					if(!increaseFrameIndex(frameCount))
					{
						updateFrameName(m_spriteList[m_currentFrameIndex]);
						onPlayEnd();
						stop();
					}else{
						updateFrameName(m_spriteList[m_currentFrameIndex]);
						// Only the time used is removed: 0.04 - 2 * 0.0167 leaves about 0.0067 s
						// toward the next frame. The clamp stops float error from making it
						// negative.
						m_playTime = m_playTime - m_fpsVal * frameCount;
						if(m_playTime < 0)
						{
							m_playTime = 0;
						}
					}
				}
			}
		}
	}
	
	public void addListener(IUIMovieClipWrapperEventListener listener)
	{
		if(m_listeners == null)
		{
			m_listeners = new List<IUIMovieClipWrapperEventListener> ();
		}
		
		if(!m_listeners.Contains(listener))
		{
			m_listeners.Add (listener);
		}
	}
	
	public void removeListener(IUIMovieClipWrapperEventListener listener)
	{
		if(m_listeners == null){
			return;
		}
		
		if(m_listeners.Contains(listener))
		{
			m_listeners.Remove (listener);
		}
	}
	
	public void setSpriteAt(int index, string sptName)
	{
		if(m_spriteList == null){
			return;
		}
		
		if(index < 0 || index >= m_spriteList.Count){
			return;
		}
		
		m_spriteList[index] = sptName;
	}
	
	/// <summary>
	/// Does not update m_totalFrames; gotoAndPlay and removeSpriteAt recount it later.
	/// </summary>
	public void addEmptySprite()
	{
		if(m_spriteList == null){
			m_spriteList = new List<string>();
		}
		
		m_spriteList.Add(string.Empty);
	}
	
	public void removeSpriteAt(int index)
	{
		if(m_spriteList == null){
			return;
		}
		
		if(index < 0 || index >= m_spriteList.Count){
			return;
		}
		
		m_spriteList.RemoveAt(index);
		m_totalFrames = m_spriteList.Count;
		if(m_totalFrames <= 0){
			stop();
		}
	}
	
	/// <summary>
	/// Clamps the index and shows that frame when the list has frames; playback is stopped either
	/// way.
	/// </summary>
	public void gotoAndStop(int frameIndex)
	{
		if(updateFrameIndex(frameIndex))
		{
			updateFrameName(m_spriteList[m_currentFrameIndex]);
		}
		
		m_playTime = 0;
		m_isPlaying = false;
	}
	
	/// <summary>
	/// Clamps the index, recounts the frames and restarts timing from zero; with a null or empty
	/// list it stops instead.
	/// </summary>
	public void gotoAndPlay(int frameIndex)
	{
		if(updateFrameIndex(frameIndex)){
			m_totalFrames = m_spriteList.Count;
			updateFrameName(m_spriteList[m_currentFrameIndex]);
			m_playTime = 0;
			m_isPlaying = true;
		}else{
			stop ();
		}
	}
	
	/// <summary>
	/// Moves one frame without wrapping and does not change whether the clip is playing.
	/// </summary>
	public void nextFrame()
	{
		if(m_spriteList == null || m_spriteList.Count <= 0){
			return;
		}
				
		if(m_currentFrameIndex + 1 >= m_spriteList.Count){
			return;
		}
		
		m_currentFrameIndex = m_currentFrameIndex + 1;
		updateFrameName(m_spriteList[m_currentFrameIndex]);
	}
	
	public void previousFrame()
	{
		if(m_spriteList == null || m_spriteList.Count <= 0){
			return;
		}
		
		if(m_currentFrameIndex - 1 < 0){
			return;
		}
		
		m_currentFrameIndex = m_currentFrameIndex - 1;
		updateFrameName(m_spriteList[m_currentFrameIndex]);
	}
	
	public void play()
	{
		gotoAndPlay(m_currentFrameIndex);
	}
	
	public void stop()
	{
		m_isPlaying = false;
		m_playTime = 0;
	}
	
	protected void onPlayEnd()
	{
		if(m_listeners != null && m_listeners.Count > 0){
			for(int i = 0; i < m_listeners.Count; i++)
			{
				m_listeners [i].onFrameEnd (this);
			}
		}
	}
	
	protected void updateFpsValue()
	{
		if(m_fps > 0 && m_spriteList != null && m_spriteList.Count > 0)
		{
			m_fpsVal = 1.0f / m_fps;
		}
	}
	
	/// <summary>
	/// Clamps into range: -3 becomes 0, and 12 with 10 frames becomes 9. Returns false only for a
	/// null or empty list, leaving the index unchanged.
	/// </summary>
	protected bool updateFrameIndex(int frameIndex)
	{
		if(m_spriteList != null && m_spriteList.Count > 0)
		{
			if(frameIndex < 0){
				m_currentFrameIndex = 0;
			}else if(frameIndex >= m_spriteList.Count){
				m_currentFrameIndex = m_spriteList.Count - 1;
			}else{
				m_currentFrameIndex = frameIndex;
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// With keepMaxSize the widget is sized to the largest frame, so it keeps one size through the
	/// whole clip.
	/// </summary>
	protected void updateFrameName(string name)
	{
		spriteName = name;
		
		if(m_keepMaxSize)
		{
			snapWithMaxSize();
		}
		else
		{
			snap ();
		}
	}
	
	/// <summary>
	/// Looping wraps past the end: with 10 frames, index 8 and a step of 5, q is 1 and the index
	/// becomes 3. Without looping the index stops at the last frame and the method returns false.
	/// </summary>
	protected bool increaseFrameIndex(int frameCount)
	{
		if(m_currentFrameIndex + frameCount >= m_totalFrames){
			if(!m_loop){
				m_currentFrameIndex = m_totalFrames - 1;
				return false;
			}
			
			int q = (m_currentFrameIndex + frameCount) / m_totalFrames;
			m_currentFrameIndex = m_currentFrameIndex + frameCount - m_totalFrames * q;
			
			if(m_currentFrameIndex < 0){
				m_currentFrameIndex = 0;
			}else if(m_currentFrameIndex >= m_totalFrames){
				m_currentFrameIndex = m_totalFrames - 1;
			}
			
		}else{
			m_currentFrameIndex += frameCount;
		}
		
		return true;
	}
	
	public override void snap ()
	{
		MakePixelPerfect ();
	}
	
	/// <summary>
	/// Width and height are each the largest over the frames found in the atlas, so they can come
	/// from different frames. Names not in the atlas are skipped, and with no atlas the size is 0
	/// by 0.
	/// </summary>
	public void snapWithMaxSize()
	{
		int width = 0;
		int height = 0;
		
		if(atlas != null && (m_spriteList.Count > 0))
		{
			UISpriteData data = null;
			for (int i = 0, imax = m_spriteList.Count; i < imax; i++)
			{
				data = atlas.GetSprite(m_spriteList [i]);
				if(data == null){
					continue;
				}
				
				width = Mathf.Max(width, data.width);
				height = Mathf.Max(height, data.height);
			}
		}
		
		this.width = width;
		this.height = height;
	}
	
	protected override void onDispose (bool destroy)
	{
		m_spriteList = null;
		
		if(m_listeners != null)
		{
			m_listeners.Clear();
		}
		
		base.onDispose(destroy);
	}
}
