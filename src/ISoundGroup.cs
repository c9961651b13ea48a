/*
 * Contract for a named group that plays a sound path, optionally at a world position, with style,
 * delay, loop count, volume and percent.
 */
using UnityEngine;
public interface ISoundGroup
{
    string getGroupName();
    void play(string vPath, SoundTrack.PlayStyle vStyle = SoundTrack.PlayStyle.Common, float vDelay = 0f, int vLoop = 1, float vVolume = 1f, float vPercent = 1f);
    void play(string vPath, Vector3 vPos, SoundTrack.PlayStyle vStyle = SoundTrack.PlayStyle.Common, float vDelay = 0f, int vLoop = 1, float vVolume = 1f, float vPercent = 1f);
}
