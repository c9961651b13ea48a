/*
 * Provides a NONE pass condition where the player's own death does not end the challenge, leaving
 * the outcome to outside notification.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 等待通知结果
    /// 没有胜利条件
    /// 某些全部是波次类型的，主从类型会使用该胜利条件
    /// 等待全局结束
    /// </summary>
    public class NonePassConditionProcessor : BasePassConditionProcessor
    {
        public NonePassConditionProcessor():base(CopyPartConfigData.PassCondition.NONE)
        {
            // 自身死亡不直接结束挑战
            setSelfDeadEnd(false);
        }
    }
}
