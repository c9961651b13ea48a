using CyviDor;

namespace CyviDor {
    /// <summary>
    /// Holds the battle type and battle state enums, plus the mapping from a stage's copy type
    /// number to a battle type.
    /// </summary>
    public class BattleStateDefine
    {
        public BattleStateDefine(){
        }

        public enum BattleType
        {
            BATTLE_TYPE_NONE = -1,				// 没有
            BATTLE_TYPE_SINGLE_COPY = 0,	    // 单人模式战斗
            BATTLE_TYPE_TEAM_PVE = 1,			// 组队PVE战斗
            BATTLE_TYPE_TEAM_PVP = 2,			// 组队PVP战斗
            BATTLE_TYPE_PK_MATCH = 3,			// PK赛PVP
            BATTLE_TYPE_TEAM_GVG = 4,			// 组队GVG战斗
            BATTLE_TYPE_DUMMY = 5,				// 训练师模式
            BATTLE_TYPE_TEAM_ACTIVITY = 6,		// 组队活动战斗
            BATTLE_TYPE_PK_SCORE = 7,			// PK积分赛
            BATTLE_TYPE_TEAM_SINGLE = 8,        // 组队的挂机战斗
        }

        /// <summary>
        /// Several copy types share one battle type. Types 26 and 1 are the only ones where hasTeam
        /// matters. Any number not listed, including unknown ones, falls back to
        /// BATTLE_TYPE_SINGLE_COPY, so a new copy type silently plays as single unless it is added
        /// here.
        /// </summary>
        public static BattleType getBattleTypeByCopyType(int copyType, bool hasTeam)
        {
            switch (copyType)
            {
                case 10:
                    return BattleType.BATTLE_TYPE_DUMMY;
                case 18:
                case 8:
                case 9:
                    return BattleType.BATTLE_TYPE_PK_MATCH;
                case 34:
                case 6:
                    return BattleType.BATTLE_TYPE_TEAM_PVE;
                case 33:
                case 7:
                    return BattleType.BATTLE_TYPE_TEAM_PVP;
                case 23:
                case 35:
                case 36:
                    return BattleType.BATTLE_TYPE_TEAM_GVG;
                case 22:
                    return BattleType.BATTLE_TYPE_TEAM_ACTIVITY;
                case 25:
                    return BattleType.BATTLE_TYPE_TEAM_ACTIVITY;
                case 32:
                    return BattleType.BATTLE_TYPE_PK_SCORE;
                case 26:
                case 1:
                    if(hasTeam){
                        return BattleType.BATTLE_TYPE_TEAM_SINGLE;
                    }else{
                        return BattleType.BATTLE_TYPE_SINGLE_COPY;
                    }
                default:
                    return BattleType.BATTLE_TYPE_SINGLE_COPY;
            }
        }

        /// <summary>
        /// TYPE_BATTLE_WAIT_TO_NEXT_SUBCOPY sits after success and failure, so code that compares
        /// states by order should not treat it as the last state.
        /// </summary>
        public enum BattleState
        {
            TYPE_OUT_OF_BATTLE,				// 未进入战斗
            TYPE_READY_FIGHT,				// 就绪
            TYPE_BATTLE_FIGHTING,		    // 战斗中
            TYPE_BATTLE_SUCCESS,		    // 战斗成功
            TYPE_BATTLE_FAILED,			    // 战斗失败
            TYPE_BATTLE_LAST_HIT,			// 战斗收尾
            TYPE_BATTLE_WAIT_TO_NEXT_SUBCOPY,// 因为是连续副本，怪物已经全部死亡，只需要等待服务器第二次判断成功，进入下一个副本即可
        }

        /// <summary>
        /// MessageCopyEndNoti.sucess of a passed copy (the other files compare sucess with 1).
        /// </summary>
        public const int COPY_PASS_SUCCESS = 1;

        /// <summary>
        /// Copy type of the show stages; the next number after the last type in CopyDefine.
        /// </summary>
        public const int COPY_TYPE_SHOW = 37;

        /// <summary>
        /// Sub type of the multi-player copies where a magic book may be replaced.
        /// </summary>
        public const int MAGIC_BOOK_REPLACE_COPY_SUB_TYPE = 1;

        /// <summary>
        /// Guide ids 1 to this are marked used on the freshman stage: one per freshman guide
        /// (GameCommonInfo.FRESHMAN_GUIDE_ID_MIN + 1 to FRESHMAN_GUIDE_ID_MAX).
        /// </summary>
        public const int FRESHMAN_GUIDE_COUNT = GameCommonInfo.FRESHMAN_GUIDE_ID_MAX - GameCommonInfo.FRESHMAN_GUIDE_ID_MIN;

        /// <summary>
        /// Near and far distances passed to setCustomHideDistance for PvP and arena players (near
        /// infinite as WantedNPCObject passes it; far is GameCommonInfo.MaxAudioDistance's 20).
        /// </summary>
        public const float CUSTOM_PLAYER_HIDE_DISTANCE = float.PositiveInfinity;
        public const float CUSTOM_PLAYER_SHOW_NAME_DISTANCE = 20f;
    }
}
