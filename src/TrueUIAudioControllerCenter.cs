/*
 * A lazily created singleton that forwards UI sound requests to one controller set through
 * setController. The requests cover number sounds, UI sounds played or stopped by audio id and
 * key, and button sounds. Until a controller is set, or after it is set to null, every call does
 * nothing instead of failing. UI code can therefore call these methods before any controller is
 * registered.
 */
using UnityEngine;

/// <summary>
///  TrueUI 音频控制中心
/// </summary>
public class TrueUIAudioControllerCenter {

    #region 属性

    private static TrueUIAudioControllerCenter m_instance;

    /// <summary>
    /// TrueUI音频控制器
    /// </summary>
    private ITrueUIAudioController m_controller;

    #endregion

    #region 方法

    public static TrueUIAudioControllerCenter instance {
        get {
            if (m_instance == null) {
                m_instance = new TrueUIAudioControllerCenter();
            }

            return m_instance;
        }
    }

    /// <summary>
    /// Replaces any earlier controller. Passing null turns every forwarding call into a no-op.
    /// </summary>
    public void setController(ITrueUIAudioController controller) {
        m_controller = controller;
    }

    /// <summary>
    /// 播放默认的数字音
    /// </summary>
    public void playDefaultNumberSound () {
        if (m_controller != null) {
            m_controller.playDefaultNumberSound();
        }
    }

    /// <summary>
    /// 停止播放数字音
    /// </summary>
    public void stopDefaultNumberSound () {
        if (m_controller != null) {
            m_controller.stopDefaultNumberSound();
        }
    }

    #endregion

    #region FMOD 

    /// <summary>
    /// 播放UI音效
    /// </summary>
    public void playUISound(string audioId, SoundTrack.PlayStyle style = SoundTrack.PlayStyle.Replace, bool loop = false, bool stopOnFailed = false) {
        // The default style here is Replace, not the Common default used by FMSoundTrack.play.
        if (m_controller != null) {
            m_controller.playUISound(audioId, style, loop, stopOnFailed);
        }
    }

    /// <summary>
    /// 播放UI音效
    /// </summary>
    public void playUISound (string audioId, string key, SoundTrack.PlayStyle style = SoundTrack.PlayStyle.Replace, bool loop = false, bool stopOnFailed = false) {
        if (m_controller != null) {
            m_controller.playUISound(audioId, key, style, loop, stopOnFailed);
        }
    }

    #endregion

    /// <summary>
    /// Button sounds are picked either by button type or by a resource string. How the custom audio
    /// id is used is decided by the controller.
    /// </summary>
    public void playUIButtonSound(UIButtonWrapperDefine.ButtonType buttonType, string customAudioId) {
        if (m_controller != null) {
            m_controller.playUIButtonSound(buttonType, customAudioId);
        }
    }

    public void playUIButtonSound(string buttonRes, string customAudioId) {
        if (m_controller != null) {
            m_controller.playUIButtonSound(buttonRes, customAudioId);
        }
    }

    #region FMOD 

    /// <summary>
    /// 停止播放UI音效
    /// </summary>
    public void stopUISound(string audioId) {
        if (m_controller != null) {
            m_controller.stopUISound(audioId);
        }
    }

    /// <summary>
    /// 停止播放UI音效
    /// </summary>
    public void stopUISound(string audioId, string key) {
        if (m_controller != null) {
            m_controller.stopUISound(audioId, key);
        }
    }

    #endregion
}
