/*
 * This tweener ignores the tween factor and plays the UI sound audioId once, through the shared
 * audio controller, in the update that reports the tween finished.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Audio")]
public class TweenAudio : UITweener
{
    public string audioId = string.Empty;
    public SoundTrack.PlayStyle clipStyle = SoundTrack.PlayStyle.Replace;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (isFinished)
        {
            TrueUIAudioControllerCenter.instance.playUISound(audioId, clipStyle);
        }
    }
}
