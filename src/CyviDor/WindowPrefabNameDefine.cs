/*
 * Names the prefabs of on-screen UI pieces and sorts some of them into layers through five string
 * predicates: navigation, guide, prompt, float prompt and background. Each predicate compares the
 * given name with a fixed set of the constants. The sets do not overlap, so at most one predicate
 * returns true for a name. A name outside all of them, such as "StPopPF" or "TaskPromptPF", gets
 * false from every one.
 */
using System;
namespace CyviDor
{
    public class WindowPrefabNameDefine
    {
        public const string OFFICIAL_MAIN_NAVIGATION_PF = "OfficialMainPF";
        public const string TOP_PF = "TopPF";
        public const string CONTROL_PANEL_PF = "ControlPanelPF";
        public const string LEVEL_UP_PF = "LevelUpPF";
        public const string NEW_SYS_PF = "NewSysPF";
        public const string RANK_UP_PROMPT_PF = "RankUpPromptPF";
        public const string BUY_ATTR_PF = "BuyAttrPF";
        public const string ATTR_GET_PF = "AttrGetPF";
        public const string BOX_OPEN_PF = "BoxOpenPF";
        public const string ROLE_CHECK_PF = "CheckRolePF";
        public const string BATTLE_PF = "BattlePF";
        public const string MAP_PF = "StSmallMapPF";
        public const string ROLE_HEAD_PF = "RoleHeadPF";
        public const string PK_MATCH_PF = "PkMatchPF";
        public const string PK_ANSWER_PF = "AnswerPkPF";
        public const string ELITE_PF = "ElitePF";
        public const string SPRITE_PROMPT_PF = "SpritePromptPF";
        public const string ST_POP_PF = "StPopPF";
        public const string PAO_MA_DENG_PF = "PaoMaDengPF";
        public const string TASK_PROMPT_PF = "TaskPromptPF";
        public const string NPC_EVENT_PF = "NPCEventPF";
        public const string NPC_FIND_PF = "NPCFindPF";
        public const string SHIP_SEA_PF = "ShipSeaPF";
        public const string CAMPUS_ENTRY_PF = "CampusEntryPF";
        public const string EXPEDITION_ENTRY_PF = "ExpeditionEntryPF";
        public const string PROMPT_PF = "PromptPF";
        public const string GUIDE_PF = "GuidePF";
        public const string FLOAT_PROMPT_PF = "FloatPromptPF";
        public const string DISTANCE_VIEWER_PF = "DistanceViewerPF";
        public const string SHIP_HEADER_INFO_PF = "ShipHeaderInfo";
        public const string GANG_ENTRY_PF = "GangEntryPF";
        public const string WORLD_BOSS_PF = "WorldBossPF";
        public const string DA_TI_PF = "DaTiPF";
        public const string FLOOR_100_PF = "Floor100PF";
        public const string METER_100_PF = "Meter100PF";
        public const string PK_SCORE_BATTLE_PF = "PKScoreBattlePF";

        /// <summary>
        /// Returns true for the navigation prefabs listed in the condition, for instance "BattlePF"
        /// or "StSmallMapPF"; anything else, including names from the prompt set, returns false.
        /// </summary>
        public static bool isNavigationLayerPF(string name)
        {
            // String.Equals is an instance call doing ordinal, case-sensitive comparison, here and
            // in every predicate below. A null name throws NullReferenceException, and "battlePF"
            // does not match "BattlePF".
            if (name.Equals(OFFICIAL_MAIN_NAVIGATION_PF) || name.Equals(ROLE_HEAD_PF) 
                || name.Equals(MAP_PF) || name.Equals(TOP_PF) || name.Equals(BATTLE_PF) 
                || name.Equals(SHIP_SEA_PF) || name.Equals(CAMPUS_ENTRY_PF) || name.Equals(CONTROL_PANEL_PF)
                || name.Equals(EXPEDITION_ENTRY_PF) || name.Equals(EXPEDITION_ENTRY_PF)
                || name.Equals(ELITE_PF) || name.Equals(NPC_EVENT_PF) || name.Equals(PK_MATCH_PF)
                || name.Equals(GANG_ENTRY_PF) || name.Equals(WORLD_BOSS_PF) || name.Equals(DA_TI_PF)
                || name.Equals(FLOOR_100_PF) || name.Equals(METER_100_PF) || name.Equals(PK_SCORE_BATTLE_PF)
                || name.Equals(NPC_FIND_PF))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only "GuidePF" passes; "GuideTalkPF" does not, since the whole string must match.
        /// </summary>
        public static bool isGuideLayerPF(string name)
        {
            if (name.Equals(GUIDE_PF))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Values, not identifiers, are compared: ROLE_CHECK_PF is "CheckRolePF" and PK_ANSWER_PF
        /// is "AnswerPkPF", so callers must pass those exact strings. "LevelUpPF", which the
        /// mediator table maps from LEVEL_UP_MEDIATOR, returns true here.
        /// </summary>
        public static bool isPromptLayerPF(string name)
        {
            if (name.Equals(PROMPT_PF) || name.Equals(ATTR_GET_PF) || name.Equals(BOX_OPEN_PF)
                || name.Equals(BUY_ATTR_PF) || name.Equals(LEVEL_UP_PF) || name.Equals(NEW_SYS_PF)
                || name.Equals(RANK_UP_PROMPT_PF) || name.Equals(PK_ANSWER_PF) || name.Equals(SPRITE_PROMPT_PF)
                || name.Equals(ROLE_CHECK_PF))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only "FloatPromptPF" passes, and it belongs to no other layer set.
        /// </summary>
        public static bool isFloatPromptLayerPF(string name)
        {
            if (name.Equals(FLOAT_PROMPT_PF))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts "DistanceViewerPF" and "ShipHeaderInfo". The latter has no PF suffix, so a name
        /// built by appending "PF" to it would not match.
        /// </summary>
        public static bool isBackgroundLayerPF(string name)
        {
            if (name.Equals(DISTANCE_VIEWER_PF) || name.Equals(SHIP_HEADER_INFO_PF))
            {
                return true;
            }
            
            return false;
        }
    }
}
