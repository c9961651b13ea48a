/*
 * Declares the audio half of an application controller. Background music is keyed four ways: by
 * scene, by UI id, by trigger id, or by a scene, part, building and landing tuple. Talk audio is
 * keyed by name or by a name array with an index. UI, effect and environment sounds take an audio
 * id plus an optional key. Bank loading, listener placement, pitch and volume scaling and an
 * unscaled per-tick update are declared next to the playback calls.
 */
using System;

namespace CyviDor
{
	public interface IAudioApplicationController : IApplicationController
	{
		/// <summary>
		/// The four ints follow the same order as the playBGM and stopBGM tuple overloads: scene,
		/// part, building, landing.
		/// </summary>
		bool isCurrentBGM(int scene, int part, int building, int landing);
		/// <summary>
		/// A fade speed of -1 is the default on every play and stop overload, so callers that omit
		/// it all pass the same value. Omitting startMode gives Immediate and omitting stopMode
		/// gives FadeOut.
		/// </summary>
		void playBGMByScene(int sceneId, AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut, float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f, bool stopPause = false);
		void playBGMByUI(int uiId, AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut, float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f, bool stopPause = false);
		/// <summary>
		/// The id parameter here is named uiId, as in playBGMByUI, so a named argument must be
		/// written as uiId: even for a trigger.
		/// </summary>
		void playBGMByTrigger(int uiId, AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut, float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f, bool stopPause = false);
		/// <summary>
		/// The tuple comes first, followed by the same optional tail the other play methods share.
		/// </summary>
		void playBGM(int sceneId, int partIndex, int buildingType, int landingId, AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut, float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f, bool stopPause = false);
		void playBGMCurrent(AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut, float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f, bool stopPause = false);
		/// <summary>
		/// In the stop overloads the optional list starts with stopMode and then removeCache,
		/// before the fade speeds. A positional argument list copied from a play call would
		/// therefore bind to the wrong parameters.
		/// </summary>
		void stopBGMByScene(int sceneId, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut, bool removeCache = false, float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f, bool stopPause = false, bool stopResume = false, AudioPlayer.StartMode resumeMode = AudioPlayer.StartMode.Immediate, bool includeEnv = true);
		void stopBGMByUI(int uiId, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut, bool removeCache = false, float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f, bool stopPause = false, bool stopResume = false, AudioPlayer.StartMode resumeMode = AudioPlayer.StartMode.Immediate, bool includeEnv = true);
		void stopBGMByTrigger(int uiId, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut, bool removeCache = false, float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f, bool stopPause = false, bool stopResume = false, AudioPlayer.StartMode resumeMode = AudioPlayer.StartMode.Immediate, bool includeEnv = true);
		void stopBGM(int sceneId, int partIndex, int buildingType, int landingId, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut, bool removeCache = false, float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f, bool stopPause = false, bool stopResume = false, AudioPlayer.StartMode resumeMode = AudioPlayer.StartMode.Immediate, bool includeEnv = true);
		/// <summary>
		/// This is the stopBGM overload without a key. A bare stopBGM() call resolves here, because
		/// the other overload needs four ints.
		/// </summary>
		void stopBGM(AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut, bool removeCache = false, float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f, bool stopPause = false, bool stopResume = false, AudioPlayer.StartMode resumeMode = AudioPlayer.StartMode.Immediate, bool includeEnv = true);
		void clearBGMCache();
		void playTalkAudio(string name, bool stopOnFailed = true);
		/// <summary>
		/// Overload choice depends on the argument types. playTalkAudio("a") picks the single-name
		/// form, ("a", 2) picks this string form, and (array, 2) picks the string[] form.
		/// </summary>
		void playTalkAudio(string names, int index, bool stopOnFailed = true);
		void playTalkAudio(string[] names, int index, bool stopOnFailed = true);
		/// <summary>
		/// Stopping declares a single name and a name array with an index, but no single string
		/// with an index.
		/// </summary>
		void stopTalkAudio(string name, bool forced = false);
		void stopTalkAudio(string[] names, int index, bool forced = false);
		bool isTalkAudioPlaying(string name);
		/// <summary>
		/// UI sounds default stopOnFailed to false, while talk audio defaults it to true.
		/// </summary>
		void playUISound(string audioId, bool loop = false, bool stopOnFailed = false);
		void playUISound(string audioId, string key, bool loop = false, bool stopOnFailed = false);
		/// <summary>
		/// playUISound(id, 0.5f) binds to this percent form, which has no loop or stopOnFailed
		/// flags. playUISound(id, "k") binds to the key form instead.
		/// </summary>
		void playUISound(string audioId, float percent);
		void playUISound(string audioId, SoundTrack.PlayStyle vStyle, bool loop = false, bool stopOnFailed = false);
		void playUISound(string audioId, string key, SoundTrack.PlayStyle vStyle, bool loop = false, bool stopOnFailed = false);
		void stopUISound(string audioId);
		void stopUISound(string audioId, string key);
		/// <summary>
		/// These checks take a SoundConfigData, not the string audio id that the play methods use.
		/// </summary>
		bool isSoundPlaying(SoundConfigData config);
		bool isSoundPlaying(SoundConfigData config, string key);
		/// <summary>
		/// Here loop is an int defaulting to 1, unlike the bool loop on UI sounds. The owner token
		/// defaults to null.
		/// </summary>
		void playEffectSound(string audioId, string key, SoundLocation.Type locType, object locParam, AudioEffectToken owner = null, SoundTrack.PlayStyle style = SoundTrack.PlayStyle.Common, float wait = 0f, int loop = 1, bool stopOnFailed = false);
		void stopEffectSound(string audioId, string key);
		void playEnvironmentSound(string audioId, SoundLocation.Type locType, object locParam, SoundTrack.PlayStyle style = SoundTrack.PlayStyle.Common, float wait = 0f, float delay = 0f, int loop = 1, float volume = 1f, float percent = 1f, AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, bool stopOnFailed = false);
		/// <summary>
		/// The key is a string and locType is an enum, so (id, "k", type, p) and (id, type, p) each
		/// resolve to exactly one overload.
		/// </summary>
		void playEnvironmentSound(string audioId, string key, SoundLocation.Type locType, object locParam, SoundTrack.PlayStyle style = SoundTrack.PlayStyle.Common, float wait = 0f, float delay = 0f, int loop = 1, float volume = 1f, float percent = 1f, AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, bool stopOnFailed = false);
		/// <summary>
		/// Environment sounds default to StopMode.Immediate, whereas music stops default to FadeOut.
		/// </summary>
		void stopEnvironmentSound(string audioId, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.Immediate);
		void stopEnvironmentSound(string audioId, string key, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.Immediate);
		/// <summary>
		/// Both calls take the same object user and forced flag, with identical defaults.
		/// </summary>
		void volumeDown(object user, bool forced = false);
		void unVolumeDown(object user, bool forced = false);
		void clearOnLoad();
		void presetup();
		void setup();
		void loadBank(int bankId);
		/// <summary>
		/// Unloading takes a forced flag that defaults to false. Loading has no such flag.
		/// </summary>
		void unloadBank(int bankId, bool forced = false);
		void unloadDynamicBanks();
		void unloadBattleBanks();
		/// <summary>
		/// Returns a List&lt;int&gt;; its element type matches the int bank ids used by loadBank
		/// and unloadBank.
		/// </summary>
		System.Collections.Generic.List<int> getBattleBanks();
		void setListenerLocation(UnityEngine.Vector3 pos, UnityEngine.Vector3 forward);
		void adjustPitchScale(float pitchScale);
		void setPlayerVolumeScale(string groupName, float volumeScale);
		/// <summary>
		/// The parameter is an unscaled delta time, not a scaled one.
		/// </summary>
		void updateFixed(float unscaledDeltaTime);
		void initPlayerVolumes();
		void stopAll();
	}
}
