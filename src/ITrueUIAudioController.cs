/// <summary>
/// UI audio contract: start and stop a default number sound, play or stop UI sounds by id with an
/// optional key, and play button sounds chosen by button type or resource name.
/// </summary>
public interface ITrueUIAudioController
{
    void playDefaultNumberSound();
    void stopDefaultNumberSound();
    void playUISound(string audioId, SoundTrack.PlayStyle style = SoundTrack.PlayStyle.Replace, bool loop = false, bool stopOnFailed = false);
    void playUISound(string audioId, string key, SoundTrack.PlayStyle style = SoundTrack.PlayStyle.Replace, bool loop = false, bool stopOnFailed = false);
    void playUIButtonSound(UIButtonWrapperDefine.ButtonType buttonType, string customAudio);
    void playUIButtonSound(string buttonRes, string customAudio);
    void stopUISound(string audioId);
    void stopUISound(string audioId, string key);
}
