/*
 * Declares two nested enums, each choosing between fading and an immediate switch.
 */
using UnityEngine;

#region defines
public class AudioPlayer
{
	public enum StartMode
	{
		FadeIn,
		Immediate,
	}
	
	public enum StopMode
	{
		FadeOut,
		Immediate,
	}
}
#endregion
