using UnityEngine;

/// <summary>
/// 音频轨
/// </summary>
public class SoundTrack {

    #region 方法

    /// <summary>
    /// 播放样式
    /// </summary>
    public enum PlayStyle {
        /// <summary>
        /// Common blocks a new play while a matching player exists, Replace reuses a matching
        /// player, and New always adds a player.
        /// </summary>
        Common,  // 常规( 不可创建多个, 如果播放中在生命周期中播放器具有唯一性 )
        Replace, // 替换( 不可创建多个, 如果存在音轨正在播放, 则直接替换已播放完的播放器 )
        New,     // 新建( 可以创建多个, 重新创建音轨播放器 )
    }

    #endregion
}
