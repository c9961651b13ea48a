/*
 * Holds process-wide static switches that choose how each kind of battle data is synchronized.
 * Frame, key input, position, property, damage and trigger each get a SyncMode, and three flags
 * cover monster HP, monster hurt and player damage. updateSettings overwrites every field from the
 * battle type and the single flag, and clearSettings resets them. Every reader sees the same
 * static values, so the last call wins.
 */
using System;

namespace CyviDor
{
    public class BattleSyncSettings
    {
        public const int FRAME_SYNC_DELTA_MS = 33;
        /// <summary>
        /// The 33 ms step in seconds: 33 / 1000 = 0.033.
        /// </summary>
        public const float FRAME_SYNC_DELTA_TIME = (float)FRAME_SYNC_DELTA_MS / (float)1000;

        public static SyncMode FrameSyncMode = SyncMode.None;

        /// <summary>
        /// Fields without an initializer start as SyncMode.None, the first enum member, and the
        /// flags start false until updateSettings or clearSettings runs.
        /// </summary>
        public static SyncMode KeyCodeSyncMode;

        public static SyncMode PositionSyncMode;

        public static SyncMode PropertySyncMode;

        public static SyncMode DamageSyncMode;

        public static SyncMode TriggerSyncMode;

        public static Boolean SyncMonsterHP;

        public static Boolean SyncMonsterHurt;

        public static Boolean SyncPlayerDamage;

        public BattleSyncSettings(){
        }

        public static void updateSettings(BattleStateDefine.BattleType battleType, Boolean single)
        {
            // Team PvP, team PvE and team single all get the same values: frame and key input go
            // through Server, every other mode is None, and all three flags are false.
            if(battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP)
            {
                FrameSyncMode       = SyncMode.Server;
                KeyCodeSyncMode     = SyncMode.Server;
                PositionSyncMode    = SyncMode.None;
                PropertySyncMode    = SyncMode.None;
                DamageSyncMode      = SyncMode.None;
                TriggerSyncMode     = SyncMode.None;
                SyncMonsterHP       = false;
                SyncMonsterHurt     = false;
                SyncPlayerDamage    = false;
            }
            else if(battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE)
            {
                FrameSyncMode       = SyncMode.Server;
                KeyCodeSyncMode     = SyncMode.Server;
                PositionSyncMode    = SyncMode.None;
                PropertySyncMode    = SyncMode.None;
                DamageSyncMode      = SyncMode.None;
                TriggerSyncMode     = SyncMode.None;
                SyncMonsterHP       = false;
                SyncMonsterHurt     = false;
                SyncPlayerDamage    = false;
            }
            else if(battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY)
            {
                // A single team-activity battle takes exactly the clearSettings values, including
                // SyncMonsterHP true.
                if(single)
                {
                    clearSettings();
                }
                else
                {
                    FrameSyncMode       = SyncMode.None;
                    KeyCodeSyncMode     = SyncMode.Local;
                    PositionSyncMode    = SyncMode.Local;
                    PropertySyncMode    = SyncMode.Local;
                    DamageSyncMode      = SyncMode.Local;
                    TriggerSyncMode     = SyncMode.Local;
                    SyncMonsterHP       = false;
                    SyncMonsterHurt     = false;
                    SyncPlayerDamage    = true;
                }
            }
            else
            {
                // Example: updateSettings(BATTLE_TYPE_SINGLE_COPY, true) lands here and gives
                // DamageSyncMode Local, TriggerSyncMode Host and SyncPlayerDamage true, with key,
                // position and property sync off.
                if(single)
                {
                    FrameSyncMode = SyncMode.None;
                    KeyCodeSyncMode = SyncMode.None;
                    PositionSyncMode = SyncMode.None;
                    PropertySyncMode = SyncMode.None;
                    DamageSyncMode = SyncMode.Local;
                    TriggerSyncMode = SyncMode.Host;
                    SyncMonsterHP = false;
                    SyncMonsterHurt = false;
                    SyncPlayerDamage = true;
                }
                else
                {
                    // Multi-player variant: trigger stays Host, but key, position and property
                    // sync become Local and SyncMonsterHurt is on.
                    FrameSyncMode = SyncMode.None;
                    KeyCodeSyncMode = SyncMode.Local;
                    PositionSyncMode = SyncMode.Local;
                    PropertySyncMode = SyncMode.Local;
                    DamageSyncMode = SyncMode.Local;
                    TriggerSyncMode = SyncMode.Host;
                    SyncMonsterHP = false;
                    SyncMonsterHurt = true;
                    SyncPlayerDamage = true;
                }
            }
        }

        /// <summary>
        /// Resets every mode to None. In this file, SyncMonsterHP is set true only here.
        /// </summary>
        public static void clearSettings()
        {
            FrameSyncMode       = SyncMode.None;
            KeyCodeSyncMode     = SyncMode.None;
            PositionSyncMode    = SyncMode.None;
            PropertySyncMode    = SyncMode.None;
            DamageSyncMode      = SyncMode.None;
            TriggerSyncMode     = SyncMode.None;
            SyncMonsterHP       = true;
            SyncMonsterHurt     = false;
            SyncPlayerDamage    = false;
        }

        /// <summary>
        /// None: 不同步/不做任何操作
        /// 
        /// Local: 每机本地同步，不发送不接受消息
        /// 
        /// Host: 同一Host内的消息同步，角色进入副本时确定一个Host，在此Host内显示的所有怪物消息都在Host上合并作唯一一个同步，Host内其他人不广播动作，通过Host来得到结果
        ///       一般可使用Host为当前角色，这样该角色获取到的动作是最真实的
        ///       
        /// Direct: 直接同步，A的动作发送到服务器，服务器解析后快速返回，B可立即直接获取到A的操作，如PVP（可立即感知对方动作）
        /// 
        /// Server: 服务端同步，A的动作不会在本地直接执行，发到服务器，服务器验证合法性和匹配度后再广播给B（如PVE，减少单机模拟）
        /// 
        /// </summary>
        public enum SyncMode
        {
            /// <summary> 不同步/不做任何操作 </summary>
            None,

            /// <summary> 每机本地同步，不发送不接受消息 </summary>
            Local,

            /// <summary> 同一Host内的消息同步，角色进入副本时确定一个Host，在此Host内显示的所有怪物消息都在Host上合并作唯一一个同步，Host内其他人不广播动作，通过Host来得到结果 </summary>
            Host,

            /// <summary> 直接同步，A的动作发送到服务器，服务器解析后快速返回，B可立即直接获取到A的操作，如PVP（可立即感知对方动作）</summary>
            Direct,

            /// <summary> 服务端同步，A的动作不会在本地直接执行，发到服务器，服务器验证合法性和匹配度后再广播给B（如PVE，减少单机模拟）</summary>
            Server,
        }
    }
}
