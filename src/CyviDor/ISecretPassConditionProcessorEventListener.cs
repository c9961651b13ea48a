/*
 * Secret copy listener for monster deaths (old, new and full progress), the boss, time running out
 * and player death.
 */
using UnityEngine;

namespace CyviDor
{
	public interface ISecretPassConditionProcessorEventListener
	{
		void onSecretMonsterDead(Vector3 pos,int oldProgress,int newProgress,int full);
		void onSecretCopyBossCanShow();
		void onSecretCopyBossShow(IPlayer player);
        void onSecretCopyTimesOut();
        void onSecretCopyPlayerDead(int leftSec);
	}
}
