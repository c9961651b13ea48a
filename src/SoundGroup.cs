using UnityEngine;

/// <summary>
/// 音频组
/// </summary>
public class SoundGroup {

    #region 方法

    /// <summary>
    /// 组类型
    /// </summary>
    public enum GroupType {
        /// <summary>
        /// Used only as a category here; no cap is enforced in this code.
        /// </summary>
        Singleton,  // 该分组在同一时间所有取样数之和不能播放超过一定上限
        Multiple,   // 该分组在同一时间所有取样数不限制
    }

    #endregion
}
