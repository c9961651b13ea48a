/*
 * Wraps one playing sound: its read-only settings come from a SoundFrameConfigData passed at
 * construction, while the caller assigns the public m_source and m_sound afterwards to name the
 * group and the sound that playback calls act on. Every playback method returns without effect
 * while m_source is null, and the private m_paused flag keeps pause and resume calls paired.
 */
using System;

namespace CyviDor
{
//音效句柄
public class AudioEffectToken
{
    /// <summary>
    /// 音频实例
    /// </summary>
    public FMSoundGroup m_source;

    /// <summary>
    /// 声源
    /// </summary>
    public string m_sound;

    /// <summary>
    /// 标志当前音效是否暂停
    /// </summary>
    private bool m_paused;

    /// <summary>
    /// 音效设置
    /// </summary>
    private SoundFrameConfigData m_config;

    /// <summary>
    /// 音效设置
    /// </summary>
    public AudioEffectToken(SoundFrameConfigData config)
    {
        // The getters below forward to this config, so it must be non-null for them to work.
        m_config = config;
        m_paused = false;
    }

    public string getAudioId()
    {
        return m_config.getAudioId();
    }

    public bool getCanBePause()
    {
        return m_config.getPause();
    }

    public int getType()
    {
        return m_config.getType();
    }

    public int getLoop()
    {
        return m_config.getLoop();
    }

    public SoundTrack.PlayStyle getPlayStyle()
    {
        // The config stores the style as an int, and the cast maps it to the enum value with the
        // same number.
        return (SoundTrack.PlayStyle)m_config.getPlayStyle();
    }

    public bool getEndStop()
    {
        return m_config.getEndStop();
    }

    /// <summary>
    /// 停止自己
    /// </summary>
    public void stopSelf()
    {
        if (m_source == null)
        {
            return;
        }

        m_source.stop(m_sound, AudioPlayer.StopMode.Immediate);

        // Clearing the flag means a later resumeSelf finds nothing paused and does not call resume
        // on a stopped sound.
        m_paused = false;
    }

    /// <summary>
    /// 暂停自己
    /// </summary>
    public void pauseSelf()
    {
        if (m_source == null)
        {
            return;
        }

        // Repeated pauses return here, so the source sees at most one pause until resumeSelf runs.
        if (m_paused)
        {
            return;
        }

        m_paused = true;

        m_source.pause(m_sound);
    }

    /// <summary>
    /// 恢复自己
    /// </summary>
    public void resumeSelf()
    {
        if (m_source == null)
        {
            return;
        }

        if (!m_paused)
        {
            return;
        }

        m_paused = false;

        m_source.resume(m_sound);
    }

    /// <summary>
    /// 改变pitch值
    /// </summary>
    /// <param name="value"></param>
    public void setPitchSelf(float value)
    {
        if (m_source == null)
        {
            return;
        }

        m_source.setPitch(m_sound,value);
    }

    /// <summary>
    /// 获得剩余时间
    /// </summary>
    /// <returns></returns>
    public float getRemainingTime()
    {
        if(m_source == null)
        {
            return 0;
        }

        // The sound's length minus the value getTimeAt gives for this sound; with no source the
        // method reports 0 instead.
        return m_source.getLength(m_sound) - m_source.getTimeAt(m_sound, 0);
    }

    /// <summary>
    ///  设置参数
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void setParameterSelf(String key, float value)
    {
        if (m_source == null)
        {
            return;
        }

        m_source.setParameter(m_sound,key,value);
    }

    public void triggerSound(bool forStop)
    {
        if (m_source == null)
        {
            return;
        }

        m_source.triggerSound(m_sound, forStop);
    }
}
}
