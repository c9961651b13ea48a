/*
 * Manages one FMOD event description and the pooled FMAudioPlayer instances that play it, so the
 * same event can sound several times at once. Callers get tracks from cachePool, set the event
 * with setData, then call play. play throttles by a wait time, chooses among the Common, Replace
 * and New styles, and either reuses a listed player or requests one from FMAudioPlayer.cachePool.
 * Volume and pitch scales are stored on the track and pushed to every player, including ones
 * started later. update must be called regularly: it advances each player and recycles those that
 * finished or stopped, which is how players stopped with a non-immediate mode finally leave the
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 音频轨
/// </summary>
public class FMSoundTrack {

    /// <summary>
    /// Shared across all tracks; created on first access to cachePool, which also wires the create,
    /// recycle and clear handlers.
    /// </summary>
    private static SimplePool<FMSoundTrack> m_pool;
    /// <summary>
    /// Holds the most recently created pool member; onCreatePoolMember writes it and returns it.
    /// </summary>
    private static FMSoundTrack m_tmpSoundTrack;

    /// <summary>
    /// 音频库Id
    /// </summary>
    protected int m_bankId;

    /// <summary>
    /// 音频数据 {FMOD.Studio.EventDescription}
    /// </summary>
    protected FMOD.Studio.EventDescription m_evt;

    /// <summary>
    /// 播放器 {FMAudioPlayer列表}
    /// </summary>
    protected List<FMAudioPlayer> m_players = new List<FMAudioPlayer>();

    /// <summary>
    /// 音量系数
    /// </summary>
    protected float m_volumeScale = 1.0f;

    /// <summary>
    /// 播放速度系数
    /// </summary>
    protected float m_pitchScale = 1.0f;

    /// <summary>
    /// 缓存的播放器
    /// </summary>
    protected FMAudioPlayer m_cachedPlayer;

    /// <summary>
    /// 缓存的字符串
    /// </summary>
    protected string m_cachedEvtKey = string.Empty;

    /// <summary>
    /// 缓存的运行状态
    /// </summary>
    protected bool m_cachedRunning;

    /// <summary>
    /// 缓存的时间长度
    /// </summary>
    protected int m_cachedLength;

    /// <summary>
    /// 缓存计数
    /// </summary>
    private int m_pCount;

    /// <summary>
    /// 缓存索引
    /// </summary>
    private int m_pIndex;

    /// <summary>
    /// 缓存的播放时间
    /// </summary>
    private float m_cachedPlayTime;

    /// <summary>
    /// 缓存的播放时间<key, 时间>
    /// </summary>
    private Dictionary<string, float> m_cachedKeyPlayTime;

    //------------------------------------------------------------------------------
    // interface
    //------------------------------------------------------------------------------

    /// <summary>
    /// 缓存池
    /// </summary>
    public static SimplePool<FMSoundTrack> cachePool {
        get {
            if (m_pool == null) {
                m_pool = new SimplePool<FMSoundTrack>();
                // Recycling a member runs clear, so a track returned to the pool stops and
                // recycles its players and drops its event before reuse; clearing the pool runs
                // dispose on each member.
                m_pool.setCeateHandler(onCreatePoolMember);
                m_pool.setRecycleHandler(onRecyclePoolMember);
                m_pool.setClearHandler(onClearPoolMember);
            }
            return m_pool;
        }
    }

    /// <summary>
    /// 创建池成员
    /// </summary>
    private static FMSoundTrack onCreatePoolMember() {
        m_tmpSoundTrack = new FMSoundTrack();
        return m_tmpSoundTrack;
    }

    /// <summary>
    /// 回收池成员
    /// </summary>
    private static void onRecyclePoolMember(FMSoundTrack vMember) {
        vMember.clear();
    }

    /// <summary>
    /// 释放池成员
    /// </summary>
    private static void onClearPoolMember(FMSoundTrack vMember) {
        vMember.dispose();
    }

    /// <summary>
    /// 设置音频库Id
    /// </summary>
    public void setBankId(int id) {
        m_bankId = id;
    }

    /// <summary>
    /// 获取音频库Id
    /// </summary>
    public int getBankId() {
        return m_bankId;
    }

    /// <summary>
    /// 设置事件键值
    /// </summary>
    public void setEventKey(string value) {
        m_cachedEvtKey = value;
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void setData(FMOD.Studio.EventDescription vData) {
        m_evt = vData;

        // The length is read once here and kept in milliseconds, and getLangth converts it to
        // seconds. With no event, the previously cached length is left as it is.
        if (m_evt != null) {
            m_evt.getLength(out m_cachedLength);
        }
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    public FMOD.Studio.EventDescription getData() {
        return m_evt;
    }

    /// <summary>
    /// 获取时间( second )
    /// </summary>
    protected float getPlayTime(string key) {
        // A key with its own recorded time uses it. Any other key, including one never played,
        // falls back to the time of the last unkeyed play, so an unkeyed play can throttle a new
        // key.
        if (m_cachedKeyPlayTime != null && m_cachedKeyPlayTime.ContainsKey(key)) {
            return m_cachedKeyPlayTime[key];
        }

        return m_cachedPlayTime;
    }

    /// <summary>
    /// 记录播放时间
    /// </summary>
    protected void recordePlayTime(string key) {
        // Null or empty keys share the single unkeyed timestamp. Other keys each get their own
        // entry in a dictionary that is created on first use.
        if (string.IsNullOrEmpty(key)) {
            m_cachedPlayTime = Time.time;
        } else {
            if (m_cachedKeyPlayTime == null) {
                m_cachedKeyPlayTime = new Dictionary<string, float>();
            }

            if (!m_cachedKeyPlayTime.ContainsKey(key)) {
                m_cachedKeyPlayTime.Add(key, Time.time);
            } else {
                m_cachedKeyPlayTime[key] = Time.time;
            }
        }
    }

    /// <summary>
    /// 重置播放时间
    /// </summary>
    protected void resetPlayTime() {
        if (m_cachedKeyPlayTime != null) {
            m_cachedKeyPlayTime.Clear();
        }

        m_cachedPlayTime = 0;
    }

    /// <summary>
    /// 需要等待
    /// </summary>
    protected bool needWait(string key, float wait) {
        // 计算间隔时间( second )
        float last = getPlayTime(key);
        // Seconds since the last play for this key. Example: last play at 10.0, now 10.3 and wait
        // 0.5 give pass 0.3, which is within the wait, so the play is skipped. Time.time does not
        // advance within a frame and the test is <=, so even wait 0 blocks a second play in the
        // same frame.
        float pass = Time.time - last;

        return pass <= wait;
    }

    #region 播放

    /// <summary>
    /// 播放
    /// 注意:播放生命周期中, 应该保证播放器唯一性
    /// </summary>
    public void play(SoundLocation.Type locType, object locParam, SoundTrack.PlayStyle style = SoundTrack.PlayStyle.Common, float wait = 0.0f, float delay = 0, int loop = 0, float volume = 1.0f, float percent = 1.0f, AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, bool useEvtLoop = false) {
        // 匹配等待时间
        if (needWait(string.Empty, wait)) {
            return;
        }

        // Common refuses to start while something is already playing, Replace reuses a listed
        // player, and New always adds another player. Any other value falls through to Common.
        if (style == SoundTrack.PlayStyle.Replace) {
            playReplace(string.Empty, locType, locParam, delay, loop, volume, percent, startMode, useEvtLoop);
        } else if (style == SoundTrack.PlayStyle.New) {
            playNew(string.Empty, locType, locParam, delay, loop, volume, percent, startMode, useEvtLoop);
        } else {
            playCommon(string.Empty, locType, locParam, delay, loop, volume, percent, startMode, useEvtLoop);
        }
    }

    /// <summary>
    /// 播放( 可指定key进行匹配 )
    /// </summary>
    public void play(string key, SoundLocation.Type locType, object locParam, SoundTrack.PlayStyle style = SoundTrack.PlayStyle.Common, float wait = 0.0f, float delay = 0, int loop = 0, float volume = 1.0f, float percent = 1.0f, AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, bool useEvtLoop = false) {
        // 匹配等待时间
        if (needWait(key, wait)) {
            return;
        }

        // 组合类型
        if (style == SoundTrack.PlayStyle.Replace) {
            // 替换规则
            playReplace(key, locType, locParam, delay, loop, volume, percent, startMode, useEvtLoop);
        } else if (style == SoundTrack.PlayStyle.New) {
            // 新建规则
            playNew(key, locType, locParam, delay, loop, volume, percent, startMode, useEvtLoop);
        } else {
            // 常规规则
            playCommon(key, locType, locParam, delay, loop, volume, percent, startMode, useEvtLoop);
        }
    }

    /// <summary>
    /// 播放常规音轨
    /// </summary>
    public void playCommon(string key, SoundLocation.Type locType, object locParam, float delay = 0, int loop = 0, float volume = 1.0f, float percent = 1.0f, AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, bool useEvtLoop = false) {
        // An empty key checks every player and refuses only when one is actively playing and not
        // fading out. A non-empty key refuses as soon as any player with that key is listed,
        // whatever its state, so a keyed Common play waits until update or stop removes the old
        // player.
        if (string.IsNullOrEmpty(key)) {
            for (int i = 0, count = m_players.Count; i < count; i++) {
                // 播放器已存在( 运行条件下不允许重复播放, 不支持key匹配 )
                if (m_players[i].isPlaying() && !m_players[i].isStopping()) {
                    return;
                }
            }
        } else {
            // 播放器是否已经存在
            if (existPlayerByKey(key)) {
                return;
            }
        }

        // 播放
        play(key, locType, locParam, delay, loop, volume, percent, startMode, useEvtLoop);
    }

    /// <summary>
    /// 播放替换音轨( 若返回null, 使用play新建代替 )
    /// </summary>
    public void playReplace(string key, SoundLocation.Type locType, object locParam, float delay = 0, int loop = 0, float volume = 1.0f, float percent = 1.0f, AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, bool useEvtLoop = false) {
        // With no players at all there is nothing to replace, so a new player is created below.
        if (m_players.Count > 0) {
            FMAudioPlayer player = null;

            // 获取替换播放器, 尝试替换
            if (getReplacePlayerByKey(key, ref player)) {
                if (player != null) {
                    playInner(player, locType, locParam, delay, loop, volume, percent, startMode, useEvtLoop);
                }

                return;
            }
        }

        // 进行播放
        play(key, locType, locParam, delay, loop, volume, percent, startMode, useEvtLoop);
    }

    /// <summary>
    /// 播放新建音轨( 若返回null, 使用play新建代替 )
    /// </summary>
    public void playNew(string key, SoundLocation.Type locType, object locParam, float delay = 0, int loop = 0, float volume = 1.0f, float percent = 1.0f, AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, bool useEvtLoop = false) {
        // 进行播放
        play(key, locType, locParam, delay, loop, volume, percent, startMode, useEvtLoop);
    }

    /// <summary>
    /// 播放内部缓成
    /// </summary>
    protected void play(string key, SoundLocation.Type locType, object locParam, float delay = 0, int loop = 0, float volume = 1.0f, float percent = 1.0f, AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, bool useEvtLoop = false) {
        // 检测获取播放器
        FMAudioPlayer player = FMAudioPlayer.cachePool.requestMember();
        // The pool may hand out nothing. In that case the play is dropped and no play time is
        // recorded.
        if (player == null) {
            return;
        }

        // 设置播放键值
        player.setKey(key);

        // 添加播放
        m_players.Add(player);

        // 进行播放
        playInner(player, locType, locParam, delay, loop, volume, percent, startMode, useEvtLoop);
    }

    /// <summary>
    /// 播放( 尽量使用每个播放器具备位置辨识, 不能使用传入locationobj作为成员, 因为gameobject实时销毁 )
    /// </summary>
    protected void playInner(FMAudioPlayer player, SoundLocation.Type locType, object locParam, float delay = 0, int loop = 0, float volume = 1.0f, float percent = 1.0f, AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate, bool useEvtLoop = false) {
        // 记录播放时间
        recordePlayTime(player.getKey());

        // 更新播放参数
        player.setVolumeScale(m_volumeScale);
        // The scales come from the track, so a player started after setVolumeScale or
        // setPitchScale still gets them. The play time was recorded just above under the player's
        // key, and needWait reads it later.
        player.setPitchScale(m_pitchScale);

        // 进行播放
        player.play(m_evt, locType, locParam, delay, loop, volume, percent, startMode, useEvtLoop);
    }

    #endregion

    #region 停止

    /// <summary>
    /// 停止
    /// </summary>
    public void stop(AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.Immediate) {
        // m_pCount and m_pIndex are fields reused by every loop in this class, so one loop must
        // not call, through a player, another looping method of this track. The loop runs from the
        // end of the list.
        m_pCount = m_players.Count;
        m_pIndex = m_pCount - 1;

        while (m_pIndex >= 0) {
            m_players[m_pIndex].stop(stopMode);

            // Only an immediate stop recycles the players and empties the list. With a fading stop
            // mode the players stay listed until update finds them no longer playing and recycles
            // them.
            if (stopMode == AudioPlayer.StopMode.Immediate) {
                FMAudioPlayer.cachePool.recycleMember(m_players[m_pIndex]);
            }
            m_pIndex--;
        }

        if (stopMode == AudioPlayer.StopMode.Immediate) {
            m_players.Clear();
        }
    }

    /// <summary>
    /// 停止( 按key匹配,若key为空则停止所有 )
    /// </summary>
    public void stop(string key, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.Immediate) {
        if (string.IsNullOrEmpty(key)) {
            stop(stopMode);
        } else {
            stopPlayerByKey(key, stopMode);
        }
    }

    /// <summary>
    /// 停止指定索引(注意:截至此函数停止播放后, 播发器会从列表里移除)
    /// </summary>
    public void stopAt(int index, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.Immediate) {
        // For an immediate stop the player is removed from the list before being recycled, so
        // later indices shift down by one. For other modes it stays listed and update removes it.
        // An out-of-range index does nothing.
        m_cachedPlayer = getPlayerAt(index, stopMode == AudioPlayer.StopMode.Immediate);
        if (m_cachedPlayer != null) {
            m_cachedPlayer.stop(stopMode);

            if (stopMode == AudioPlayer.StopMode.Immediate) {
                FMAudioPlayer.cachePool.recycleMember(m_cachedPlayer);
            }
        }
    }

    #endregion

    #region 暂停 / 继续

    /// <summary>
    /// 暂停所有播放中的音效
    /// </summary>
    public void pause(AudioPlayer.StopMode pauseMode = AudioPlayer.StopMode.Immediate) {
        m_pCount = m_players.Count;
        m_pIndex = m_pCount - 1;

        while (m_pIndex >= 0) {
            m_players[m_pIndex].pause(pauseMode);
            m_pIndex--;
        }
    }

    /// <summary>
    /// 继续
    /// </summary>
    public void resume(AudioPlayer.StartMode resumeMode = AudioPlayer.StartMode.Immediate) {
        m_pCount = m_players.Count;
        m_pIndex = m_pCount - 1;

        while (m_pIndex >= 0) {
            m_players[m_pIndex].resume(resumeMode);
            m_pIndex--;
        }
    }

    #endregion

    #region 设置

    /// <summary>
    /// 设置播放速度
    /// </summary>
    public void setPitch(float value) {
        // Unlike setPitchScale, this value is not stored on the track, so players started later do
        // not get it.
        m_pCount = m_players.Count;
        m_pIndex = m_pCount - 1;

        while (m_pIndex >= 0) {
            m_players[m_pIndex].setPitch(value);
            m_pIndex--;
        }
    }

    /// <summary>
    /// 设置音量系数
    /// </summary>
    public void setVolumeScale(float value) {
        // Stored so that playInner applies it to players started later, then pushed to every
        // current player.
        m_volumeScale = value;

        m_pCount = m_players.Count;
        m_pIndex = m_pCount - 1;

        while (m_pIndex >= 0) {
            m_players[m_pIndex].setVolumeScale(value);
            m_pIndex--;
        }
    }

    /// <summary>
    /// 设置播放速度系数
    /// </summary>
    public void setPitchScale(float value) {
        m_pitchScale = value;

        m_pCount = m_players.Count;
        m_pIndex = m_pCount - 1;

        while (m_pIndex >= 0) {
            m_players[m_pIndex].setPitchScale(value);
            m_pIndex--;
        }
    }

    /// <summary>
    /// 设置参数
    /// </summary>
    public void setParameter(string key, float value) {
        if (m_players.Count > 0) {
            m_pCount = m_players.Count;
            m_pIndex = m_pCount - 1;

            while (m_pIndex >= 0) {
                m_players[m_pIndex].setParameter(key, value);
                m_pIndex--;
            }
        }
    }

    /// <summary>
    /// 触发音效播放
    /// </summary>
    public void triggerSound(bool forStop) {
        if (m_players.Count > 0) {
            m_pCount = m_players.Count;
            m_pIndex = m_pCount - 1;

            while (m_pIndex >= 0) {
                m_players[m_pIndex].triggerSound(forStop);
                m_pIndex--;
            }
        }
    }

    #endregion

    #region 播放器

    /// <summary>
    /// 是否在播放中
    /// </summary>
    public bool isPlaying(string key) {
        // An empty key looks only at the player at index 0. A non-empty key gives true when any
        // player with that key is playing.
        if (string.IsNullOrEmpty(key)) {
            return isPlayingAt(0);
        }

        m_pCount = m_players.Count;
        m_pIndex = m_pCount - 1;

        while (m_pIndex >= 0) {
            if (!key.Equals(m_players[m_pIndex].getKey())) {
                m_pIndex--;
                continue;
            }

            if (m_players[m_pIndex].isPlaying()) {
                return true;
            }

            m_pIndex--;
        }

        return false;
    }

    /// <summary>
    /// 是否在播放中
    /// </summary>
    public bool isPlayingAt(int index) {
        // getPlayerAt returns null for an index outside the list, which makes this false.
        m_cachedPlayer = getPlayerAt(index);
        return m_cachedPlayer != null && m_cachedPlayer.isPlaying();
    }

    /// <summary>
    /// 是否在停止中 control event asset
    /// </summary>
    public bool isStoppingAt(int index) {
        m_cachedPlayer = getPlayerAt(index);
        return m_cachedPlayer != null && m_cachedPlayer.isStopping();
    }

    /// <summary>
    /// 重新播放
    /// </summary>
    public void replayAt(int index) {
        m_cachedPlayer = getPlayerAt(index);
        if (m_cachedPlayer != null) {
            m_cachedPlayer.replay(AudioPlayer.StartMode.Immediate);
        }
    }

    /// <summary>
    /// 暂停播放
    /// </summary>
    public void pauseAt(int index) {
        m_cachedPlayer = getPlayerAt(index);
        if (m_cachedPlayer != null) {
            // The index-based pause and resume always use FadeOut and FadeIn. The whole-track
            // pause and resume instead take the mode as an argument.
            m_cachedPlayer.pause(AudioPlayer.StopMode.FadeOut);
        }
    }

    /// <summary>
    /// 继续播放
    /// </summary>
    public void resumeAt(int index) {
        m_cachedPlayer = getPlayerAt(index);
        if (m_cachedPlayer != null) {
            m_cachedPlayer.resume(AudioPlayer.StartMode.FadeIn);
        }
    }

    /// <summary>
    /// 是否在暂停中
    /// </summary>
    public bool isPausingAt(int index) {
        m_cachedPlayer = getPlayerAt(index);
        return m_cachedPlayer != null && m_cachedPlayer.isPausing();
    }

    /// <summary>
    /// 是否已暂停
    /// </summary>
    public bool isPausedAt(int index) {
        m_cachedPlayer = getPlayerAt(index);
        return m_cachedPlayer != null && m_cachedPlayer.isPaused();
    }

    //------------------------------------------------------------------------------
    // interface cuslink
    //------------------------------------------------------------------------------

    /// <summary>
    /// 设置播放速度
    /// </summary>
    public void setPitchAt(int index, float value) {
        m_cachedPlayer = getPlayerAt(index);
        if (m_cachedPlayer != null) {
            m_cachedPlayer.setPitch(value);
        }
    }

    /// <summary>
    /// 获取总时长
    /// </summary>
    public float getLangth() {
        if (m_evt != null) {
            // The cached length is in milliseconds, so 2500 becomes 2.5 seconds.
            return (float)m_cachedLength * 0.001f;
        }

        return 0;
    }

    /// <summary>
    /// 获取时间
    /// </summary>
    public float getTimeAt(int index) {
        m_cachedPlayer = getPlayerAt(index);
        if (m_cachedPlayer != null) {
            return m_cachedPlayer.getTime();
        }

        return 0;
    }

    /// <summary>
    /// 获取时间线位置
    /// </summary>
    public int getTimelinePositionAt(int index) {
        m_cachedPlayer = getPlayerAt(index);
        if (m_cachedPlayer != null) {
            return m_cachedPlayer.getTimelinePosition();
        }

        return 0;
    }

    /// <summary>
    /// 设置时间线位置
    /// </summary>
    public void setTimelinePositionAt(int index, int position) {
        m_cachedPlayer = getPlayerAt(index);
        if (m_cachedPlayer != null) {
            m_cachedPlayer.setTimelinePosition(position);
        }
    }

    /// <summary>
    /// 设置音量缩放系数
    /// </summary>
    public void setVolumeScaleAt(int index, float value) {
        m_cachedPlayer = getPlayerAt(index);
        if (m_cachedPlayer != null) {
            m_cachedPlayer.setVolumeScale(value);
        }
    }

    /// <summary>
    /// 设置参数
    /// </summary>
    public void setParameterAt(int index, string key, float value) {
        m_cachedPlayer = getPlayerAt(index);
        if (m_cachedPlayer != null) {
            m_cachedPlayer.setParameter(key, value);
        }
    }

    #endregion

    #region 更新

    /// <summary>
    /// 更新
    /// </summary>
    public bool update(float deltaTime) {
        // Iterating from the end lets removePlayerAt drop the current entry without skipping any
        // player not yet visited.
        if (m_players.Count > 0) {
            m_pCount = m_players.Count;
            m_pIndex = m_pCount - 1;

            while (m_pIndex >= 0) {
                m_players[m_pIndex].update(deltaTime);

                // 回收已完成，或未播放中的播放器
                if (m_players[m_pIndex].isComplete() || !m_players[m_pIndex].isPlaying()) {
                    // A player that finished, or that is no longer playing, for example after a
                    // fading stop ends, is returned to its pool and removed here.
                    FMAudioPlayer.cachePool.recycleMember(m_players[m_pIndex]);
                    removePlayerAt(m_pIndex);
                }

                m_pIndex--;
            }

            // True means the list had players when update began, even if all of them were removed
            // during this call.
            return true;
        }

        return false;
    }

    #endregion

    #region 播放匹配

    /// <summary>
    /// 播放器是否已经存在
    /// </summary>
    protected bool existPlayerByKey(string key) {
        // Any listed player with the key counts, whatever its state.
        m_pCount = m_players.Count;
        m_pIndex = m_pCount - 1;

        while (m_pIndex >= 0) {
            if (!key.Equals(m_players[m_pIndex].getKey())) {
                m_pIndex--;
                continue;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// 通过key获取播放器(for replace)
    /// </summary>
    protected bool getReplacePlayerByKey(string key, ref FMAudioPlayer player) {
        // m_cachedPlayer is reused here to remember the first match seen, which is the one nearest
        // the end of the list.
        m_cachedPlayer = null;

        m_pCount = m_players.Count;
        m_pIndex = m_pCount - 1;

        while (m_pIndex >= 0) {
            if (!key.Equals(m_players[m_pIndex].getKey())) {
                m_pIndex--;
                continue;
            }

            // 如果已完成播放, 则直接替换
            if (m_players[m_pIndex].isComplete()) {
                // A completed player with this key is preferred and taken at once.
                player = m_players[m_pIndex];
                return true;
            }

            // 记录已停止的播发器
            if (m_cachedPlayer == null) {
                m_cachedPlayer = m_players[m_pIndex];
            }

            m_pIndex--;
        }

        // 如果没有播放完成的播发器，且存在已停止的播发器
        if (m_cachedPlayer != null) {
            // Without a completed match, the most recently added player with the key is handed
            // back for reuse, even if it is still playing.
            player = m_cachedPlayer;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 停止播放器 ( by key )
    /// </summary>
    protected void stopPlayerByKey(string key, AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.Immediate) {
        m_pCount = m_players.Count;
        m_pIndex = m_pCount - 1;

        while (m_pIndex >= 0) {
            if (!key.Equals(m_players[m_pIndex].getKey())) {
                m_pIndex--;
                continue;
            }

            m_players[m_pIndex].stop(stopMode);

            // As in stop, only an immediate stop recycles and unlists the matching players, and
            // the backward loop keeps removal from skipping entries.
            if (stopMode == AudioPlayer.StopMode.Immediate) {
                FMAudioPlayer.cachePool.recycleMember(m_players[m_pIndex]);
                removePlayerAt(m_pIndex);
            }

            m_pIndex--;
        }
    }

    #endregion

    #region 清理 / 获取播放器

    /// <summary>
    /// 清理( 保留播放器池不清理 )
    /// </summary>
    public void clear() {
        // Stops and recycles every player and forgets all recorded play times, so the next play is
        // not throttled. Then it releases the event's instances and drops the event. The volume
        // and pitch scales are kept.
        stop(AudioPlayer.StopMode.Immediate);

        resetPlayTime();

        if (m_evt != null) {
            m_evt.releaseAllInstances();
        }
        m_evt = null;
        m_bankId = 0;
    }

    /// <summary>
    /// 释放(包括播放器池)
    /// </summary>
    public void dispose() {
        // Same teardown as clear; this runs when the track pool itself is cleared.
        clear();
    }

    /// <summary>
    /// 获取指定索引的播放器( 注意:removeIfExist为true时, 播发器会从列表移除 )
    /// </summary>
    protected FMAudioPlayer getPlayerAt(int index, bool removeIfExist = false) {
        // Out-of-range indices, including negatives, return null.
        if (index >= 0 && index < m_players.Count) {

            // With removeIfExist, the player is taken out of the list and the caller must recycle
            // it, as stopAt does.
            if (removeIfExist) {
                m_cachedPlayer = m_players[index];
                m_players.RemoveAt(index);

                return m_cachedPlayer;
            } else {
                return m_players[index];
            }
        }

        return null;
    }

    /// <summary>
    /// 移除指定索引的播发器
    /// </summary>
    protected void removePlayerAt(int index) {
        // Out-of-range indices are ignored.
        if (index >= 0 && index < m_players.Count) {
            m_players.RemoveAt(index);
        }
    }

    #endregion
}
