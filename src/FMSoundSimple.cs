/*
 * Plays one FMOD Studio event at a time through a single pooled FMAudioPlayer, which is taken from
 * FMAudioPlayer.cachePool when the object is built and returned by dispose. A play request can do
 * one of three things: re-activate the path already held, switch to the new path at once, or stop
 * the current sound and park the new request. Parking happens for the stop mode with underlying
 * value 0, and the parked request stays in m_nextPlayData until update sees the player finish.
 * Bank changes are reported through the used/unused callbacks, and bank id 0 is set whenever
 * nothing is left to play. update has to run every frame, or parked requests and completions are
 * never handled.
 */
using System;
using System.Runtime.CompilerServices;
using FMOD.Studio;
using UnityEngine;


public class FMSoundSimple
{
    protected UIStatic.UIDelegate<int> m_bankUsedCallback;

    protected UIStatic.UIDelegate<int> m_bankUnUsedCallback;

    protected string m_name = string.Empty;

    protected int m_bankId;

    /// <summary>
    /// Path of the sound the player holds, or empty when idle. play and stop compare requests
    /// against it to decide whether to re-activate the current sound or switch.
    /// </summary>
    protected string m_currentPath = string.Empty;

    protected FMAudioPlayer m_currentPlayer;

    /// <summary>
    /// Request waiting for the current sound to finish stopping, stored as FMSoundSingle's PlayData
    /// type. update consumes it. A repeat play of the current path, any stop, or clear drops it.
    /// </summary>
    protected FMSoundSingle.PlayData m_nextPlayData;

    public FMSoundSimple(string vName)
    {
        this.m_name = vName;
        this.m_currentPlayer = FMAudioPlayer.cachePool.requestMember();
    }

    public string getGroupName()
    {
        return this.m_name;
    }

    /// <summary>
    /// Fires unused for the old id before used for the new one, so listeners see the release first.
    /// An unchanged id fires nothing. Passing 0 still notifies used with 0.
    /// </summary>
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

    /// <summary>
    /// Forwarded straight to the player, so it affects the sound playing now as well as later ones
    /// on the same player.
    /// </summary>
    public void setVolumeScale(float value)
    {
        this.m_currentPlayer.setVolumeScale(value);
    }

    public void setPitchScale(float value)
    {
        this.m_currentPlayer.setPitchScale(value);
    }

    public void play(int vBankId, string vPath, SoundLocation.Type vLocType, object vLocParam, float vDelay = 0f, int vLoop = 1, float vVolume = 1f, float vPercent = 1f, AudioPlayer.StartMode vStartMode = AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode vPreStopMode = AudioPlayer.StopMode.Immediate, float vFadeOutSpeed = -1f, float vFadeOutGradientSpeed = -1f, bool vUseEvtLoop = false)
    {
        // For the same non-empty path nothing restarts. A paused or pausing sound fades back in, a
        // stopping one has its stop cancelled, and one that is no longer playing is replayed with
        // vStartMode. A sound that is playing is left alone.
        if (!string.IsNullOrEmpty(vPath) && this.m_currentPath.Equals(vPath))
        {
            this.m_nextPlayData = null;
            if (this.m_currentPlayer.isPaused() || this.m_currentPlayer.isPausing())
            {
                this.m_currentPlayer.resume(AudioPlayer.StartMode.FadeIn);
            }
            else if (this.m_currentPlayer.isStopping())
            {
                this.m_currentPlayer.breakStop();
            }
            else if (!this.m_currentPlayer.isPlaying())
            {
                this.m_currentPlayer.replay(vStartMode);
            }
            return;
        }
        if (this.m_currentPlayer.isPlaying())
        {
            // With the stop mode of underlying value 0 the old sound ends over time, and a
            // positive vFadeOutSpeed selects the speed-based fade. The new request is stored and
            // started by update once the player reports it is done. The fade-out values are not
            // stored with it.
            if (vPreStopMode == 0)
            {
                if (vFadeOutSpeed > 0f)
                {
                    this.m_currentPlayer.stop(vFadeOutSpeed, vFadeOutGradientSpeed);
                }
                else
                {
                    this.m_currentPlayer.stop(vPreStopMode);
                }
                this.m_nextPlayData = new FMSoundSingle.PlayData();
                this.m_nextPlayData.bankId = vBankId;
                this.m_nextPlayData.path = vPath;
                this.m_nextPlayData.locType = vLocType;
                this.m_nextPlayData.locParam = vLocParam;
                this.m_nextPlayData.delay = vDelay;
                this.m_nextPlayData.loop = vLoop;
                this.m_nextPlayData.volume = vVolume;
                this.m_nextPlayData.percent = vPercent;
                this.m_nextPlayData.startMode = vStartMode;
                this.m_nextPlayData.useEvtLoop = vUseEvtLoop;
                return;
            }
            // Other stop modes end the old sound here, and the new one starts on the same player
            // in this call.
            this.m_currentPlayer.stop(vPreStopMode);
        }
        this.m_nextPlayData = null;
        EventDescription vEvt = null;
        // If the path is unavailable nothing plays. The previous sound has already been stopped at
        // this point, and m_currentPath keeps its old value.
        if (FMSoundGroup.isPathAvailable(vPath, ref vEvt))
        {
            this.playInner(vEvt, vBankId, vPath, vLocType, vLocParam, vDelay, vLoop, vVolume, vPercent, vStartMode, vUseEvtLoop);
        }
    }

    /// <summary>
    /// Looks the event up again, so a parked path that has since become unavailable is dropped
    /// silently.
    /// </summary>
    protected void playInner(FMSoundSingle.PlayData vData)
    {
        EventDescription vEvt = null;
        if (FMSoundGroup.isPathAvailable(vData.path, ref vEvt))
        {
            this.playInner(vEvt, vData.bankId, vData.path, vData.locType, vData.locParam, vData.delay, vData.loop, vData.volume, vData.percent, vData.startMode, vData.useEvtLoop);
        }
    }

    protected void playInner(EventDescription vEvt, int vBankId, string vPath, SoundLocation.Type vLocType, object vLocParam, float vDelay = 0f, int vLoop = 1, float vVolume = 1f, float vPercent = 1f, AudioPlayer.StartMode vStartMode = AudioPlayer.StartMode.Immediate, bool vUseEvtLoop = false)
    {
        // The bank switch follows the same order as setBankId: unused for the old id first, then
        // used for the new one.
        this.m_currentPath = vPath;
        if (this.m_bankId != vBankId)
        {
            this.callOnBankUnUsed(this.m_bankId);
            this.m_bankId = vBankId;
            this.callOnBankUsed(this.m_bankId);
        }
        this.m_currentPlayer.play(vEvt, vLocType, vLocParam, vDelay, vLoop, vVolume, vPercent, vStartMode, vUseEvtLoop);
    }

    public void stop(string vPath, AudioPlayer.StopMode vStopMode = AudioPlayer.StopMode.Immediate, float vFadeOutSpeed = -1f, float vFadeOutGradientSpeed = -1f)
    {
        // Matches either the sound playing now or the pending one. A pending match also stops the
        // current sound, because the pending sound is waiting for it. A path that matches neither
        // is ignored.
        if (this.m_currentPath.Equals(vPath))
        {
            this.stop(vStopMode, vFadeOutSpeed, vFadeOutGradientSpeed);
        }
        else if (this.m_nextPlayData != null && this.m_nextPlayData.path.Equals(vPath))
        {
            this.stop(vStopMode, vFadeOutSpeed, vFadeOutGradientSpeed);
            this.m_nextPlayData = null;
        }
    }

    public void stop(AudioPlayer.StopMode vStopMode = AudioPlayer.StopMode.Immediate, float vFadeOutSpeed = -1f, float vFadeOutGradientSpeed = -1f)
    {
        this.m_nextPlayData = null;
        if (this.m_currentPlayer.isPlaying())
        {
            // With mode value 0, the path and bank stay set and update does the cleanup once the
            // player reports done. All other cases clear the path at once and release the bank by
            // setting id 0.
            if (vStopMode == 0)
            {
                if (vFadeOutSpeed > 0f)
                {
                    this.m_currentPlayer.stop(vFadeOutSpeed, vFadeOutGradientSpeed);
                }
                else
                {
                    this.m_currentPlayer.stop(vStopMode);
                }
                return;
            }
            this.m_currentPlayer.stop(vStopMode);
        }
        this.clearCurrent();
        this.setBankId(0);
    }

    public void update(float vDeltaTime)
    {
        // A true result is treated as the end of playback. The pending request starts if there is
        // one; otherwise the bank is released.
        if (this.m_currentPlayer.update(vDeltaTime))
        {
            this.clearCurrent();
            if (this.m_nextPlayData != null)
            {
                this.playInner(this.m_nextPlayData);
                this.m_nextPlayData = null;
            }
            else
            {
                this.setBankId(0);
            }
        }
    }

    protected void clearCurrent()
    {
        this.m_currentPath = string.Empty;
    }

    /// <summary>
    /// Forgets the path and the pending request without stopping the player or changing the bank.
    /// </summary>
    public void clear()
    {
        this.clearCurrent();
        this.m_nextPlayData = null;
    }

    /// <summary>
    /// Stops the sound immediately and returns the player to the pool. The instance holds no player
    /// afterwards, so calls that reach the player must not follow.
    /// </summary>
    public void dispose()
    {
        this.clear();
        if (this.m_currentPlayer != null)
        {
            this.m_currentPlayer.stop(AudioPlayer.StopMode.Immediate);
            FMAudioPlayer.cachePool.recycleMember(this.m_currentPlayer);
            this.m_currentPlayer = null;
        }
    }

    public class PlayData
    {
        public int bankId;

        public SoundLocation.Type locType;

        public object locParam;

        public float delay;

        public bool useEvtLoop;

        public string path = string.Empty;

        public int loop = 1;

        public float volume = 1f;

        public float percent = 1f;

        public AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate;

        public PlayData()
        {
        }
    }
}
