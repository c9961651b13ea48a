/*
 * Game moments that can trigger an emitter; None is zero and the default.
 */
using UnityEngine;

namespace FMODUnity
{
	public enum EmitterGameEvent
	{
		None,
		LevelStart,
		LevelEnd,
		TriggerEnter,
		TriggerExit,
		CollisionEnter,
		CollisionExit
	}
}
