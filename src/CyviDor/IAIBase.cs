/*
 * Minimal AI contract: start, stop, and two separate kinds of reset.
 */
using UnityEngine;

namespace CyviDor{
	/// <summary>
	/// AI基础接口
	/// </summary>
	public interface IAIBase {
		void StartAI();
		void StopAI();
		void ResetAI();
		void ResetAIState();
	}
}
