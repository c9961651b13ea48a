/*
 * Plays one FMOD Studio event at a time, and also keeps a queue of upcoming requests and a set of
 * paused sounds that can be resumed later. m_playDataMap holds one PlayData per path.
 * m_playWaitQueue orders the paths to start next, and m_playCacheQueue lists paused paths, whose
 * entries keep their pooled players. play and stop change the current sound, then
 * onCurrentPlayComplete pops the wait queue to choose the next one. With stop mode value 0 that
 * step is left to update, which advances once the current player reports done. Bank changes go
 * through the used/unused callbacks, and volume and pitch scales are stored and pushed to players
 * lazily.
 */
using System;
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

public class FMSoundSingle
{
    public class PlayData
    {
        /// <summary>
        /// Event description resolved once when the entry is created, then reused every time the
        /// entry is played.
        /// </summary>
        public EventDescription evt;

        public int bankId;

        public SoundLocation.Type locType;

        public object locParam;

        public float delay = 0f;

        public bool useEvtLoop;

        /// <summary>
        /// True while the sound is paused and kept for resuming. While it is set, clearCurrent
        /// keeps the entry's player and map entry instead of recycling them.
        /// </summary>
        public bool cached = false;

        public int timelinePos = 0;

        /// <summary>
        /// Pooled player owned by this entry. onCurrentPlayComplete assigns it the first time the
        /// entry starts, and clearCurrent or clear returns it to the pool.
        /// </summary>
        public FMAudioPlayer player = null;

        public string path = string.Empty;

        public int loop = 1;

        public float volume = 1f;

        public float percent = 1f;

        public AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate;

        public PlayData()
        {
        }
    }

    protected UIStatic.UIDelegate<int> m_bankUsedCallback = null;

    protected UIStatic.UIDelegate<int> m_bankUnUsedCallback = null;

    protected string m_name = string.Empty;

    /// <summary>
    /// Paths of paused sounds, oldest first. stopResumeInner resumes from the front, and
    /// addToCacheQueue never adds a duplicate.
    /// </summary>
    protected List<string> m_playCacheQueue = new List<string>();

    /// <summary>
    /// Paths to start next, consumed from the front by onCurrentPlayComplete. The same path may
    /// appear more than once.
    /// </summary>
    protected List<string> m_playWaitQueue = new List<string>();

    /// <summary>
    /// One entry per path. A repeated request for a path already in the map reuses the existing
    /// entry and ignores the new parameters.
    /// </summary>
    protected Dictionary<string, PlayData> m_playDataMap = new Dictionary<string, PlayData>();

    protected int m_bankId = 0;

    protected PlayData m_currentData;

    protected float m_volumeScale = 1f;

    /// <summary>
    /// Set by setVolumeScale and cleared at the end of each update, so a change reaches the current
    /// player once. A sound started later gets the scale from onCurrentPlayComplete instead.
    /// </summary>
    protected bool m_volumeScaleChanged = false;

    protected float m_pitchScale = 1f;

    protected bool m_pitchScaleChanged = false;

    public FMSoundSingle(string vName)
    {
        this.m_name = vName;
    }

    public string getGroupName()
    {
        return this.m_name;
    }

    protected void setBankId(int bankId)
    {
        if (this.m_bankId == bankId)
        {
            return;
        }
        this.callOnBankUnUsed(this.m_bankId);
        this.m_bankId = bankId;
        this.callOnBankUsed(this.m_bankId);
    }

    public void setBankUsedCallback(UIStatic.UIDelegate<int> vCallback)
    {
        this.m_bankUsedCallback = vCallback;
    }

    public void setBankUnUsedCallback(UIStatic.UIDelegate<int> vCallback)
    {
        this.m_bankUnUsedCallback = vCallback;
    }

    protected void callOnBankUsed(int vBankId)
    {
        if (this.m_bankUsedCallback != null)
        {
            this.m_bankUsedCallback(vBankId);
        }
    }

    protected void callOnBankUnUsed(int vBankId)
    {
        if (this.m_bankUnUsedCallback != null)
        {
            this.m_bankUnUsedCallback(vBankId);
        }
    }

    public void setVolumeScale(float value)
    {
        if (this.m_volumeScale == value)
        {
            return;
        }
        this.m_volumeScale = value;
        this.m_volumeScaleChanged = true;
    }

    public void setPitchScale(float value)
    {
        if (this.m_pitchScale == value)
        {
            return;
        }
        this.m_pitchScale = value;
        this.m_pitchScaleChanged = true;
    }

    public bool isCurrentPath(string vPath)
    {
        return this.m_currentData != null && this.m_currentData.path.Equals(vPath);
    }

    /// <summary>
    /// Returns true if the path already has an entry or a new one was created. Returns false for an
    /// empty or unavailable path, in which case play queues nothing.
    /// </summary>
    protected bool addPlayData(int vBankId, string vPath, SoundLocation.Type vLocType, object vLocParam, float vDelay = 0f, int vLoop = 1, float vVolume = 1f, float vPercent = 1f, AudioPlayer.StartMode vStartMode = AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode vPreStopMode = AudioPlayer.StopMode.Immediate, bool vPreStopPause = false, bool vUseEvtLoop = false)
    {
        if (this.m_playDataMap.ContainsKey(vPath))
        {
            return true;
        }
        if (!string.IsNullOrEmpty(vPath))
        {
            EventDescription vEvt = null;
            if (FMSoundGroup.isPathAvailable(vPath, ref vEvt))
            {
                PlayData data = new PlayData();
                data.evt = vEvt;
                data.bankId = vBankId;
                data.path = vPath;
                data.locType = vLocType;
                data.locParam = vLocParam;
                data.delay = vDelay;
                data.loop = vLoop;
                data.volume = vVolume;
                data.percent = vPercent;
                data.startMode = vStartMode;
                data.useEvtLoop = vUseEvtLoop;
                this.m_playDataMap.Add(vPath, data);
                return true;
            }
        }
        return false;
    }

    protected void removeFromMap(string vPath)
    {
        if (this.m_playDataMap.ContainsKey(vPath))
        {
            this.m_playDataMap.Remove(vPath);
        }
    }

    protected void addToCacheQueue(string vPath)
    {
        if (!this.m_playCacheQueue.Contains(vPath))
        {
            this.m_playCacheQueue.Add(vPath);
        }
    }

    protected void removeFromCacheQueue(string vPath)
    {
        if (this.m_playCacheQueue.Contains(vPath))
        {
            this.m_playCacheQueue.Remove(vPath);
        }
    }

    /// <summary>
    /// Peeks at the oldest cached path, or pops it when vRemove is true. Returns false only when
    /// the queue is empty.
    /// </summary>
    protected bool getFromCacheQueue(ref string  vPath, bool  vRemove)
    {
        if (this.m_playCacheQueue.Count > 0)
        {
            vPath = this.m_playCacheQueue[0];
            if (vRemove)
            {
                this.m_playCacheQueue.RemoveAt(0);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works like the overload above but also returns the path's map entry, or null if it has none.
    /// A true result still only means a path was found.
    /// </summary>
    protected bool getFromCacheQueue(ref string  vPath, ref PlayData  data, bool  vRemove)
    {
        if (this.m_playCacheQueue.Count > 0)
        {
            vPath = this.m_playCacheQueue[0];
            if (this.m_playDataMap.ContainsKey(vPath))
            {
                data = this.m_playDataMap[vPath];
            }
            else
            {
                data = null;
            }
            if (vRemove)
            {
                this.m_playCacheQueue.RemoveAt(0);
            }
            return true;
        }
        return false;
    }

    protected void clearCacheQueue()
    {
        this.m_playCacheQueue.Clear();
    }

    protected void clearWaitQueue()
    {
        this.m_playWaitQueue.Clear();
    }

    public void play(int vBankId, string vPath, SoundLocation.Type vLocType, object vLocParam, float vDelay = 0f, int vLoop = 1, float vVolume = 1f, float vPercent = 1f, AudioPlayer.StartMode vStartMode = AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode vPreStopMode = AudioPlayer.StopMode.Immediate, float vFadeOutSpeed = -1f, float vFadeOutGradientSpeed = -1f, bool vPreStopPause = false, bool vUseEvtLoop = false)
    {
        // Repeating the current path resumes it, cancels its stop or replays it, and empties the
        // wait queue so the current sound stays.
        if (this.m_currentData != null && this.m_currentData.path.Equals(vPath))
        {
            this.clearWaitQueue();
            if (this.m_currentData.player.isPaused() || this.m_currentData.player.isPausing())
            {
                this.m_currentData.player.resume(AudioPlayer.StartMode.FadeIn);
            }
            else if (this.m_currentData.player.isStopping())
            {
                this.m_currentData.player.breakStop();
            }
            else if (!this.m_currentData.player.isPlaying())
            {
                this.m_currentData.player.replay(vStartMode);
            }
            return;
        }
        if (this.addPlayData(vBankId, vPath, vLocType, vLocParam, vDelay, vLoop, vVolume, vPercent, vStartMode, vPreStopMode, vPreStopPause, vUseEvtLoop))
        {
            // IndexOf gives -1 for a new path, which is below Count - 1, so a new path is
            // appended. A path already at the tail is not added again, but one earlier in the
            // queue is appended a second time. Example: with queue [a, b], play(b) finds index 1,
            // equal to Count - 1, so nothing is added; play(a) finds 0, which is below 1, so the
            // queue becomes [a, b, a].
            if (this.m_playWaitQueue.Count <= 0)
            {
                this.m_playWaitQueue.Add(vPath);
            }
            else
            {
                int queueIndex = this.m_playWaitQueue.IndexOf(vPath);
                if (queueIndex < this.m_playWaitQueue.Count - 1)
                {
                    this.m_playWaitQueue.Add(vPath);
                }
            }
        }
        if (this.m_currentData != null)
        {
            // Pausing instead of stopping marks the current entry cached and adds it to the resume
            // list, so clearCurrent keeps its player.
            if (vPreStopPause)
            {
                this.m_currentData.cached = true;
                this.addToCacheQueue(this.m_currentData.path);
                if (this.m_currentData.player.isPlaying())
                {
                    // Mode value 0 with a playing sound defers the switch: the method returns
                    // here, and update starts the next queued sound once the player reports done.
                    if (vPreStopMode == 0)
                    {
                        if (vFadeOutSpeed > 0f)
                        {
                            this.m_currentData.player.pause(vFadeOutSpeed, vFadeOutGradientSpeed);
                        }
                        else
                        {
                            this.m_currentData.player.pause(vPreStopMode);
                        }
                        return;
                    }
                    this.m_currentData.player.pause(vPreStopMode);
                }
            }
            else
            {
                // Stopping for good takes the path off the resume list, so clearCurrent recycles
                // its player and drops its entry.
                this.m_currentData.cached = false;
                this.removeFromCacheQueue(this.m_currentData.path);
                if (this.m_currentData.player.isPlaying())
                {
                    if (vPreStopMode == 0)
                    {
                        if (vFadeOutSpeed > 0f)
                        {
                            this.m_currentData.player.stop(vFadeOutSpeed, vFadeOutGradientSpeed);
                        }
                        else
                        {
                            this.m_currentData.player.stop(vPreStopMode);
                        }
                        return;
                    }
                    this.m_currentData.player.stop(vPreStopMode);
                }
            }
            this.clearCurrent();
        }
        // Reached when nothing was current, or after the current sound was cleared, and starts the
        // front of the wait queue at once.
        this.onCurrentPlayComplete();
    }

    protected bool getNextWaitData(ref PlayData data)
    {
        if (this.m_playWaitQueue.Count > 0)
        {
            string key = this.m_playWaitQueue[0];
            this.m_playWaitQueue.RemoveAt(0);
            // A path whose entry has been removed yields null but still counts as taken from the
            // queue.
            data = (!this.m_playDataMap.ContainsKey(key)) ? null : this.m_playDataMap[key];
            return true;
        }
        return false;
    }

    protected void onCurrentPlayComplete()
    {
        PlayData data = null;
        if (this.getNextWaitData(ref data))
        {
            // Skips removed entries by recursing until it finds a mapped path or the queue is
            // empty.
            if (data == null)
            {
                this.onCurrentPlayComplete();
            }
            else
            {
                this.m_currentData = data;
                this.setBankId(this.m_currentData.bankId);
                if (this.m_currentData.player == null)
                {
                    this.m_currentData.player = FMAudioPlayer.cachePool.requestMember();
                    this.m_currentData.player.setVolumeScale(this.m_volumeScale);
                    this.m_currentData.player.setPitchScale(this.m_pitchScale);
                }
                this.m_currentData.player.setVolumeScale(this.m_volumeScale);
                this.m_currentData.player.setPitchScale(this.m_pitchScale);
                // Cached entries continue from where they were paused, with a fade-in that ignores
                // startMode. Other entries play from the start with their stored settings.
                if (this.m_currentData.cached)
                {
                    this.m_currentData.cached = false;
                    this.m_currentData.player.resume(AudioPlayer.StartMode.FadeIn);
                }
                else
                {
                    this.m_currentData.player.play(this.m_currentData.evt, this.m_currentData.locType, this.m_currentData.locParam, this.m_currentData.delay, this.m_currentData.loop, this.m_currentData.volume, this.m_currentData.percent, this.m_currentData.startMode, this.m_currentData.useEvtLoop);
                }
            }
        }
        else
        {
            // With the queue empty, the bank is released by setting id 0.
            this.setBankId(0);
        }
    }

    public void stop(string vPath, AudioPlayer.StopMode vStopMode = AudioPlayer.StopMode.Immediate, bool vRemoveCache = false, float vFadeOutSpeed = -1f, float vFadeOutGradientSpeed = -1f, bool vStopPause = false, bool vStopResume = false, AudioPlayer.StartMode vResumeMode = AudioPlayer.StartMode.Immediate)
    {
        if (this.m_currentData != null && this.m_currentData.path.Equals(vPath))
        {
            this.stop(vStopMode, vRemoveCache, vFadeOutSpeed, vFadeOutGradientSpeed, vStopPause, vStopResume, vResumeMode);
        }
        else
        {
            if (vRemoveCache)
            {
                this.removeFromCacheQueue(vPath);
            }
            // A queued path is cancelled along with every path ahead of it; all of them are
            // removed from the queue and the map. The current sound is then stopped so playback
            // moves on. Example: with queue [a, b, c], stop(b) leaves [c]. For a path that is
            // neither current nor queued, the only effect is removing it from the resume list when
            // vRemoveCache is set.
            int queueIndex = this.m_playWaitQueue.IndexOf(vPath);
            if (queueIndex != -1)
            {
                for (int i = queueIndex; i >= 0; i--)
                {
                    this.removeFromMap(this.m_playWaitQueue[i]);
                    this.m_playWaitQueue.RemoveAt(i);
                }
                this.stop(vStopMode, false, vFadeOutSpeed, vFadeOutGradientSpeed, vStopPause, vStopResume, vResumeMode);
            }
        }
    }

    public void stop(AudioPlayer.StopMode vStopMode = AudioPlayer.StopMode.Immediate, bool vRemoveCache = false, float vFadeOutSpeed = -1f, float vFadeOutGradientSpeed = -1f, bool vStopPause = false, bool vStopResume = false, AudioPlayer.StartMode vResumeMode = AudioPlayer.StartMode.Immediate)
    {
        if (this.m_currentData != null)
        {
            if (this.m_currentData.player.isPlaying())
            {
                // vStopPause keeps the sound for resuming, the same way play does. vRemoveCache is
                // applied afterwards and takes the path back off the resume list, even if it was
                // just added.
                if (vStopPause)
                {
                    this.m_currentData.cached = true;
                    this.addToCacheQueue(this.m_currentData.path);
                    if (vStopMode == 0 && vFadeOutSpeed > 0f)
                    {
                        this.m_currentData.player.pause(vFadeOutSpeed, vFadeOutGradientSpeed);
                    }
                    else
                    {
                        this.m_currentData.player.pause(vStopMode);
                    }
                }
                else if (vStopMode == 0 && vFadeOutSpeed > 0f)
                {
                    this.m_currentData.player.stop(vFadeOutSpeed, vFadeOutGradientSpeed);
                }
                else
                {
                    this.m_currentData.player.stop(vStopMode);
                }
                if (vRemoveCache)
                {
                    this.removeFromCacheQueue(this.m_currentData.path);
                }
                // Any resume of a cached sound is set up before the current sound is cleared, so
                // the resumed sound can be the next one picked.
                this.stopResumeInner(vStopResume, vResumeMode);
                // Mode value 0 leaves clearing and advancing to update. Other modes, or a current
                // sound that was not playing, advance here.
                if (vStopMode == 0)
                {
                    return;
                }
            }
            this.clearCurrent();
            this.onCurrentPlayComplete();
        }
    }

    /// <summary>
    /// Pops the oldest cached path. If that path is the current sound, it is re-activated and the
    /// wait queue is emptied; otherwise the path is appended to the wait queue and resumes after
    /// the current one. Returns false when no resume was requested or the list was empty, and also
    /// when the popped path had no entry. vResumeMode is stored in startMode, which only matters if
    /// the entry is later played from the start.
    /// </summary>
    protected bool stopResumeInner(bool vStopResume = false, AudioPlayer.StartMode vResumeMode = AudioPlayer.StartMode.Immediate)
    {
        if (vStopResume)
        {
            string path = string.Empty;
            PlayData data = null;
            if (this.getFromCacheQueue(ref path, ref data, true) && data != null)
            {
                data.startMode = vResumeMode;
                if (this.m_currentData != null && this.m_currentData.path.Equals(path))
                {
                    this.clearWaitQueue();
                    if (this.m_currentData.player.isPaused() || this.m_currentData.player.isPausing())
                    {
                        this.m_currentData.player.resume(AudioPlayer.StartMode.FadeIn);
                    }
                    else if (this.m_currentData.player.isStopping())
                    {
                        this.m_currentData.player.breakStop();
                    }
                    else if (!this.m_currentData.player.isPlaying())
                    {
                        this.m_currentData.player.replay(vResumeMode);
                    }
                    return true;
                }
                this.m_playWaitQueue.Add(path);
                return true;
            }
        }
        return false;
    }

    public void update(float vDeltaTime)
    {
        if (this.m_currentData != null)
        {
            if (this.m_volumeScaleChanged)
            {
                this.m_currentData.player.setVolumeScale(this.m_volumeScale);
            }
            if (this.m_pitchScaleChanged)
            {
                this.m_currentData.player.setPitchScale(this.m_pitchScale);
            }
            // A true result is treated as the end of the current sound, and the next sound starts
            // within this same call.
            if (this.m_currentData.player.update(vDeltaTime))
            {
                this.clearCurrent();
                this.onCurrentPlayComplete();
            }
        }
        // The flags reset even when there is no current sound. The stored scales still reach the
        // next player when it starts.
        this.m_volumeScaleChanged = false;
        this.m_pitchScaleChanged = false;
    }

    /// <summary>
    /// Does not stop the player, so callers stop or pause it first. A non-cached entry leaves the
    /// map and its player goes back to the pool; a cached one keeps both.
    /// </summary>
    protected void clearCurrent()
    {
        if (this.m_currentData != null)
        {
            if (!this.m_currentData.cached)
            {
                this.removeFromMap(this.m_currentData.path);
                FMAudioPlayer.cachePool.recycleMember(this.m_currentData.player);
                this.m_currentData.player = null;
            }
            this.m_currentData = null;
        }
    }

    public void clear()
    {
        this.clearCurrent();
        // Paused sounds return their players to the pool and their data leaves the map.
        foreach (PlayData data in this.m_playDataMap.Values)
        {
            if (data.cached && data.player != null)
            {
                FMAudioPlayer.cachePool.recycleMember(data.player);
                data.player = null;
            }
        }
        this.m_playDataMap.Clear();
        this.clearCacheQueue();
        this.clearWaitQueue();
    }

    /// <summary>
    /// Only empties the resume list. Cached entries keep their flags, players and map entries until
    /// clear.
    /// </summary>
    public void clearCache()
    {
        this.clearCacheQueue();
    }

    /// <summary>
    /// Also releases the bank, which clear leaves unchanged.
    /// </summary>
    public void dispose()
    {
        this.clear();
        this.setBankId(0);
    }
}
