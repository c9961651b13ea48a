/*
 * Holds the string keys that identify UI mediators, a small enum of UI zones, and a lazily built
 * table that maps some of those keys to prefab names. Callers pass one of the constants to
 * getMediatorResByName. That method first calls initMediatorRes so the table exists, then returns
 * the mapped prefab name, or string.Empty when the key has no entry. The table is a single static
 * dictionary that every caller shares and that is filled once. Constants and table keys must agree
 * character for character, because lookup compares whole strings.
 */
using System.Collections.Generic;
using UnityEngine;
using CyviDor;


namespace CyviDor
{
    /// <summary>
    /// All members are static or const, so nothing here needs an instance, and the const strings
    /// compile into calling code as literals.
    /// </summary>
    public class WindowMediatorNameDefine
    {
        /// <summary>
        /// The members run from 1 to 5 with no member at 0. A ZoneType field left at its default
        /// value of 0 equals none of them, enmZNone included, so a switch over zones falls to its
        /// default branch for it. Casting the int 3 gives enmZBattleControllerMediator.
        /// </summary>
        public enum ZoneType
        {
            enmZNone = 1,
            enmZBattleMediator = 2,
            enmZBattleControllerMediator = 3,
            enmZControlPanelMediator = 4,
            enmZNormalUI = 5,
        }
        /// <summary>
        /// Each value below spells its own identifier, with one exception further down. A key
        /// resolves to a prefab only if initMediatorRes adds an entry for it, so defining a new
        /// constant alone gives getMediatorResByName nothing to return but string.Empty.
        /// </summary>
        public const string OFFICIAL_MAIN_NAVIGATION_MEDIATOR = "OFFICIAL_MAIN_NAVIGATION_MEDIATOR";
        public const string TOP_MEDIATOR = "TOP_MEDIATOR";
        public const string CONTROL_PANEL_MEDIATOR = "CONTROL_PANEL_MEDIATOR";
        public const string CONTROL_PANEL_DOUBLE_MEDIATOR = "CONTROL_PANEL_DOUBLE_MEDIATOR";
        public const string LOGIN_MEDIATOR = "LOGIN_MEDIATOR";
        public const string NEW_LOGIN_MEDIATOR = "NEW_LOGIN_MEDIATOR";
        public const string CREATE_ROLE_MEDIATOR = "CREATE_ROLE_MEDIATOR";
        public const string RESULT_MEDIATOR = "RESULT_MEDIATOR";
        public const string LEVEL_UP_MEDIATOR = "LEVEL_UP_MEDIATOR";
        public const string NEW_SYS_MEDIATOR = "NEW_SYS_MEDIATOR";
        public const string RANK_UP_PROMPT_MEDIATOR = "RANK_UP_PROMPT_MEDIATOR";
        public const string BUY_ATTR_MEDIATOR = "BUY_ATTR_MEDIATOR";
        public const string ATTR_GET_MEDIATOR = "ATTR_GET_MEDIATOR";
        public const string BOX_OPEN_MEDIATOR = "BOX_OPEN_MEDIATOR";
        public const string ROLE_CHECK_MEDIATOR = "ROLE_CHECK_MEDIATOR";
        public const string APP_INIT_MEDIATOR = "APP_INIT_MEDIATOR";
        public const string FIRST_LAUNCH_MEDIATOR = "FIRST_LAUNCH_MEDIATOR";
        public const string PLAYER_WITH_MEDIATOR = "PLAYER_WITH_MEDIATOR";
        public const string BATTLE_CONTROL_MEDIATOR = "BATTLE_CONTROL_MEDIATOR";
        public const string COPYLIST_MEDIATOR = "COPYLIST_MEDIATOR";
        public const string BATTLE_MEDIATOR = "BATTLE_MEDIATOR";
        public const string BATTLE_RESULT_MEDIATOR = "BATTLE_RESULT_MEDIATOR";
        public const string TEAM_RESULT_MEDIATOR = "TEAM_RESULT_MEDIATOR";
        public const string BAG_MEDIATOR = "BAG_MEDIATOR";
        public const string WORLDMAP_MEDIATOR = "WORLDMAP_MEDIATOR";
        public const string LOAD_MEDIATOR = "LOAD_MEDIATOR";
        public const string JINGJI_MEDIATOR = "JINGJI_MEDIATOR";
        public const string ELITE_PANLE_MEDIATOR = "ELITE_PANLE_MEDIATOR";
        public const string COPY_PANLE_MEDIATOR = "COPY_PANLE_MEDIATOR";
        public const string COPY_DETAILS_MEDIATOR = "COPY_DETAILS_MEDIATOR";
        public const string BUS_FIGHT_MEDIATOR = "BUS_FIGHT_MEDIATOR";
        public const string ROLE_INFO_MEDIATOR = "ROLE_INFO_MEDIATOR";
        /// <summary>
        /// Unlike its neighbours, this value is "FriendMediator", not the identifier's text. Code
        /// that builds or compares the key from the literal "FRIEND_MEDIATOR" will not match it, so
        /// refer to the constant.
        /// </summary>
        public const string FRIEND_MEDIATOR = "FriendMediator";
        public const string SERVER_SELECT_MEDIATOR = "SERVER_SELECT_MEDIATOR";
        public const string EQUIP_MEDIATOR = "EQUIP_MEDIATOR";
        public const string NPET_MEDIATOR = "NPET_MEDIATOR";
        public const string EFFECT_MEDIATOR = "EFFECT_MEDIATOR";
        public const string STORY_MEDIATOR = "STORY_MEDIATOR";
        public const string ROLE_TALANT_MEDIATOR = "ROLE_TALANT_MEDIATOR";
        public const string ROLE_RANKUP_MEDIATOR = "ROLE_RANKUP_MEDIATOR";
        public const string SKILL_MEDIATOR = "SKILL_MEDIATOR";
        public const string WEAPON_MEDIATOR = "WEAPON_MEDIATOR";
        public const string TASK_PANEL_MEDIATOR = "TASK_PANEL_MEDIATOR";
        public const string BUFF_SET_MEDIATOR = "BUFF_SET_MEDIATOR";
        public const string KNOWLEDGE_MEDIATOR = "KNOWLEDGE_MEDIATOR";
        public const string GANG_TASK_MEDIATOR = "GANG_TASK_MEDIATOR";
        public const string WEAPON_DRAW_MEDIATOR = "WEAPON_DRAW_MEDIATOR";
        public const string WEAPON_GAMBLE_MEDIATOR = "WEAPON_GAMBLE_MEDIATOR";
        public const string MAP_MEDIATOR = "MAP_MEDIATOR";
        public const string CHAT_MEDIATOR = "CHAT_MEDIATOR";
        public const string ROLE_HEAD_MEDIATOR = "ROLE_HEAD_MEDIATOR";
        public const string VIP_MEDIATOR = "VIP_MEDIATOR";
        public const string ROLE_MEDIATOR = "ROLE_MEDIATOR";
        public const string AVATAR_MEDIATOR = "AVATAR_MEDIATOR";
        public const string JIANCE_MEDIATOR = "JIANCE_MEDIATOR";
        public const string NPET_GAMBLE_MEDIATOR = "NPET_GAMBLE_MEDIATOR";
        public const string NEW_AVATAR_MEDIATOR = "NEW_AVATAR_MEDIATOR";
        public const string DECORATE_MEDIATOR = "DECORATE_MEDIATOR";
        public const string LING_QI_MEDIATOR = "LING_QI_MEDIATOR";
        public const string LING_SHOU_MEDIATOR = "LING_SHOU_MEDIATOR";
        public const string LING_SHOU_WINDOW_MEDIATOR = "LING_SHOU_WINDOW_MEDIATOR";
        public const string STONE_MEDIATOR = "STONE_MEDIATOR";
        public const string MY_BAND_MEDIATOR = "MY_BAND_MEDIATOR";
        public const string BAND_WINDOW_MEDIATOR = "BAND_WINDOW_MEDIATOR";
        public const string PK_SCORE_MEDIATOR = "PK_SCORE_MEDIATOR";
        public const string PK_SCORE_WINDOW_MEDIATOR = "PK_SCORE_WINDOW_MEDIATOR";
        public const string SINGLE_SCORE_MEDIATOR = "SINGLE_SCORE_MEDIATOR";
        public const string SINGLE_SCORE_WINDOW_MEDIATOR = "SINGLE_SCORE_WINDOW_MEDIATOR";
        public const string MY_GANG_MEDIATOR = "MY_GANG_MEDIATOR";
        public const string BOAT_MEDIATOR = "BOAT_MEDIATOR";
        public const string SHIP_SELECT_MEDIATOR = "SHIP_SELECT_MEDIATOR";
        public const string AVATAR_SHOP_MEDIATOR = "AVATAR_SHOP_MEDIATOR";
        public const string PRAY_MEDIATOR = "PRAY_MEDIATOR";
        public const string FLOWER_MEDIATOR = "FLOWER_MEDIATOR";
        public const string BOTTLE_AWARD_MEDIATOR = "BOTTLE_AWARD_MEDIATOR";
        public const string FLOWER_TITLE_MEDIATOR = "FLOWER_TITLE_MEDIATOR";
        public const string FLOWER_RANK_MEDIATOR = "FLOWER_RANK_MEDIATOR";
        public const string TOWER_COPY_MEDIATOR = "TOWER_COPY_MEDIATOR";
        public const string SE_ZI_MEDIATOR = "SE_ZI_MEDIATOR";
        public const string TOWER_RANK_MEDIATOR = "TOWER_RANK_MEDIATOR";
        public const string TOWER_AWARD_MEDIATOR = "TOWER_AWARD_MEDIATOR";
        public const string TOWER_RESULT_MEDIATOR = "TOWER_RESULT_MEDIATOR";
        public const string FU_WEN_COMPOSE_MEDIATOR = "FU_WEN_COMPOSE_MEDIATOR";
        public const string COMPOSE_MEDIATOR = "COMPOSE_MEDIATOR";
        public const string TOWER_DEAD_MEDIATOR = "TOWER_DEAD_MEDIATOR";
        public const string MAIL_MEDIATOR = "MAIL_MEDIATOR";
        public const string SYS_SET_MEDIATOR = "SYS_SET_MEDIATOR";
        public const string TEAM_MEDIATOR = "TEAM_MEDIATOR";
        public const string BE_STRONG_MEDIATOR = "BE_STRONG_MEDIATOR";
        public const string DECORATE_TIPS_MEDIATOR = "DECORATE_TIPS_MEDIATOR";
        public const string WEAPON_TIPS_MEDIATOR = "WEAPON_TIPS_MEDIATOR";
        public const string STONE_WINDOW_MEDIATOR = "STONE_WINDOW_MEDIATOR";
        public const string NO_MASK_WINDOW_MEDIATOR = "NO_MASK_WINDOW_MEDIATOR";
        public const string PK_MATCH_MEDIATOR = "PK_MATCH_MEDIATOR";
        public const string PK_MATCH_FIGHT_MEDIATOR = "PK_MATCH_FIGHT_MEDIATOR";
        public const string GUIDE_SELECT_MEDIATOR = "GUIDE_SELECT_MEDIATOR";
        public const string SKILL_SET_MEDIATOR = "SKILL_SET_MEDIATOR";
        public const string GANG_MEDIATOR = "GANG_MEDIATOR";
        public const string GANG_WINDOW_MEDIATOR = "GANG_WINDOW_MEDIATOR";
        public const string DAY_FIGHT_MEDIATOR = "DAY_FIGHT_MEDIATOR";
        public const string COMMON_WINDOW_MEDIATOR = "COMMON_WINDOW_MEDIATOR";
        public const string ACT_MEDIATOR = "ACT_MEDIATOR";
        public const string COMMON_WINDOW2_MEDIATOR = "COMMON_WINDOW2_MEDIATOR";
        public const string COMMON_WINDOW3_MEDIATOR = "COMMON_WINDOW3_MEDIATOR";
        public const string PK_INVITE_MEDIATOR = "PK_INVITE_MEDIATOR";
        public const string PK_ANSWER_MEDIATOR = "PK_ANSWER_MEDIATOR";
        public const string FLY_MEDIATOR = "FLY_MEDIATOR";
        public const string TEAM_WINDOW_MEDIATOR = "TEAM_WINDOW_MEDIATOR";
        public const string SINGLE_INVITE_MEDIATOR = "SINGLE_INVITE_MEDIATOR";
        public const string GB_WINDOW_MEDIATOR = "GB_WINDOW_MEDIATOR";
        public const string FIRST_PAY_MEDIATOR = "FIRST_PAY_MEDIATOR";
        public const string SIGN_MEDIATOR = "SIGN_MEDIATOR";
        public const string SECRET_RESULT_MEDIATOR = "SECRET_RESULT_MEDIATOR";
        public const string MG_SKILL_MEDIATOR = "MG_SKILL_MEDIATOR";
        public const string PK_RANK_MEDIATOR = "PK_RANK_MEDIATOR";
        public const string PK_SHOP_MEDIATOR = "PK_SHOP_MEDIATOR";
        public const string DIAMOND_SHOP_MEDIATOR = "DIAMOND_SHOP_MEDIATOR";
        public const string BUSINESS_SHOP_MEDIATOR = "BUSINESS_SHOP_MEDIATOR";
        public const string PK_LIST_MEDIATOR = "PK_LIST_MEDIATOR";
        public const string RANK_MEDIATOR = "RANK_MEDIATOR";
        public const string DAY_COPY_MEDIATOR = "DAY_COPY_MEDIATOR";
        public const string ELITE_COPY_MEDIATOR = "ELITE_COPY_MEDIATOR";
        public const string ELITE_MEDIATOR = "ELITE_MEDIATOR";
        public const string GB_MEDIATOR = "GB_MEDIATOR";
        public const string DAY_RESULT_MEDIATOR = "DAY_RESULT_MEDIATOR";
        public const string ELITE_WIPE_RESULT_MEDIATOR = "ELITE_WIPE_RESULT_MEDIATOR";
        public const string WIPE_MEDIATOR = "WIPE_MEDIATOR";
        public const string WIPE_COPY_LIST_MEDIATOR = "WIPE_COPY_LIST_MEDIATOR";
        public const string AWARD_ENERGY_MEDIATOR = "AWARD_ENERGY_MEDIATOR";
        public const string FLOWER_LOG_MEDIATOR = "FLOWER_LOG_MEDIATOR";
        public const string SIMPLE_FRIEND_MEDIATOR = "SIMPLE_FRIEND_MEDIATOR";
        public const string LOGIN_AWARD_MEDIATOR = "LOGIN_AWARD_MEDIATOR";
        public const string NEW_MAP_MEDIATOR = "NEW_MAP_MEDIATOR";
        public const string HELP_MEDIATOR = "HELP_MEDIATOR";
        public const string COMPUS_MEDIATOR = "COMPUS_MEDIATOR";
        public const string PVP_RESULT_MEDIATOR = "PVP_RESULT_MEDIATOR";
        public const string WANTED_RESULT_MEDIATOR = "WANTED_RESULT_MEDIATOR";
        public const string DAY_FIGHT_RESULT_MEDIATOR = "DAY_FIGHT_RESULT_MEDIATOR";
        public const string RECHARGE_ACT_MEDIATOR = "RECHARGE_ACT_MEDIATOR";
        public const string KAI_FU_MEDIATOR = "KAI_FU_MEDIATOR";
        public const string NOTICE_MEDIATOR = "NOTICE_MEDIATOR";
        public const string WORLD_BOSS_RESULT_MEDIATOR = "WORLD_BOSS_RESULT_MEDIATOR";
        public const string DAY_7_MEDIATOR = "DAY_7_MEDIATOR";
        public const string EXPEDITION_RESULT_MEDIATOR = "EXPEDITION_RESULT_MEDIATOR";
        public const string EXPEDITION_FIGHT_MEDIATOR = "EXPEDITION_FIGHT_MEDIATOR";
        public const string EXPEDITION_AWARD_MEDIATOR = "EXPEDITION_AWARD_MEDIATOR";
        public const string CAMPUS_MEDIATOR = "CAMPUS_MEDIATOR";
        public const string CAMPUS_SMALLGAME_MEDIATOR = "CAMPUS_SMALLGAME_MEDIATOR";
        public const string CAMPUS_STARTSMALLGAME_MEDIATOR = "CAMPUS_STARTSMALLGAME_MEDIATOR";
        public const string CAMPUS_INVITEWORLD_MEDIATOR = "CAMPUS_INVITEWORLD_MEDIATOR";
        public const string CAMPUS_COUNTBOX_MEDIATOR = "CAMPUS_COUNTBOX_MEDIATOR";
        public const string CAMPUS_SHAPE_MEDIATOR = "CAMPUS_SHAPE_MEDIATOR";
        public const string CAMPUS_RESULT_MEDIATOR = "CAMPUS_RESULT_MEDIATOR";
        public const string CAMPUS_COUNTDOWN_MEDIATOR = "CAMPUS_COUNTDOWN_MEDIATOR";
        public const string CAMPUS_GRADEUP_MEDIATOR = "CAMPUS_GRADEUP_MEDIATOR";
        public const string SPRITE_PROMPT_MEDIATOR = "SPRITE_PROMPT_MEDIATOR";
        public const string ST_POP_MEDIATOR = "ST_POP_MEDIATOR";
        public const string PAO_MA_DENG_MEDIATOR = "PAO_MA_DENG_MEDIATOR";
        public const string TASK_PROMPT_MEDIATOR = "TASK_PROMPT_MEDIATOR";
        public const string WANTED_FIGHT_MEDIATOR = "WANTED_FIGHT_MEDIATOR";
        public const string CAMPUS_SHOP_MEDIATOR = "CAMPUS_SHOP_MEDIATOR";
        public const string DAYCOPY_SHOP_MEDIATOR = "DAYCOPY_SHOP_MEDIATOR";
        public const string NPET_EXCHANGE_MEDIATOR = "NPET_EXCHANGE_MEDIATOR";
        public const string NPET_SHOP_MEDIATOR = "NPET_SHOP_MEDIATOR";
        public const string NPC_EVENT_MEDIATOR = "NPC_EVENT_MEDIATOR";
        public const string NPC_FIND_MEDIATOR = "NPC_FIND_MEDIATOR";
        public const string STAR_AWARD_MEDIATOR = "STAR_AWARD_MEDIATOR";
        public const string ALIVE_AWARD_MEDIATOR = "ALIVE_AWARD_MEDIATOR";
        public const string ACT_SHOW_MEDIATOR = "ACT_SHOW_MEDIATOR";
        public const string HUO_DONG_MEDIATOR = "HUO_DONG_MEDIATOR";
        public const string SHIP_SEA_MEDIATOR = "SHIP_SEA_MEDIATOR";
        public const string CAMPUS_ENTRY_MEDIATOR = "CAMPUS_ENTRY_MEDIATOR";
        public const string EXPEDITION_ENTRY_MEDIATOR = "EXPEDITION_ENTRY_MEDIATOR";
        public const string PROMPT_MEDIATOR = "PROMPT_MEDIATOR";
        public const string NPC_TALK_MEDIATOR = "NPC_TALK_MEDIATOR";
        public const string GUIDE_TALK_MEDIATOR = "GUIDE_TALK_MEDIATOR";
        public const string GUIDE_MEDIATOR = "GUIDE_MEDIATOR";
        public const string RISK_MEDIATOR = "RISK_MEDIATOR";
        public const string MAGIC_MEDIATOR = "MAGIC_MEDIATOR";
        public const string MAGIC_DRAW_MEDIATOR = "MAGIC_DRAW_MEDIATOR";
        public const string BUFF_DETAILS_MEDIATOR = "BUFF_DETAILS_MEDIATOR";
        public const string SECRET_FIGHT_MEDIATOR = "SECRET_FIGHT_MEDIATOR";
        public const string SECRET_EXTRA_MEDIATOR = "SECRET_EXTRA_MEDIATOR";
        public const string WANTED_COPY_MEDIATOR = "WANTED_COPY_MEDIATOR";
        public const string WANTED_COPY_RESULT_MEDIATOR = "WANTED_COPY_RESULT_MEDIATOR";
        public const string GANG_ENTRY_MEDIATOR = "GANG_ENTRY_MEDIATOR";
        public const string WORLD_BOSS_MEDIATOR = "WORLD_BOSS_MEDIATOR";
        public const string UPDATE_MEDIATOR = "UPDATE_MEDIATOR";
        public const string DA_TI_MEDIATOR = "DA_TI_MEDIATOR";
        public const string REVIVE_MEDIATOR = "REVIVE_MEDIATOR";
        public const string POCKET_WIPE_MEDIATOR = "POCKET_WIPE_MEDIATOR";
        public const string XIUXING_MEDIATOR = "XIUXING_MEDIATOR";
        public const string XIUXING_RESULT_MEDIATOR = "XIUXING_RESULT_MEDIATOR";
        public const string PET_COPY_MEDIATOR = "PET_COPY_MEDIATOR";
        public const string FLOOR_100_MEDIATOR = "FLOOR_100_MEDIATOR";
        public const string METER_100_MEDIATOR = "METER_100_MEDIATOR";
        public const string PK_SCORE_BATTLE_MEDIATOR = "PK_SCORE_BATTLE_MEDIATOR";
        public const string LOGIN_NOTICE_MEDIATOR = "LOGIN_NOTICE_MEDIATOR";

        /// <summary>
        /// Null until the first call to initMediatorRes or getMediatorResByName; after that it
        /// holds the same dictionary for the rest of the run, since nothing here resets or replaces
        /// it. Keys use the default string comparer, which is ordinal and case-sensitive, so
        /// "bag_mediator" finds nothing while BAG_MEDIATOR finds "bagPF".
        /// </summary>
        private static Dictionary<string, string> m_mediatorResMap = null;

        /// <summary>
        /// Builds the table once. Only the eighteen keys added below have a prefab; every other key
        /// defined above resolves to an empty string in getMediatorResByName.
        /// </summary>
        public static void initMediatorRes()
        {
            // The null test makes repeat calls cheap and keeps the Add calls below from running
            // twice, which would throw ArgumentException on the first duplicate key.
            if (m_mediatorResMap != null)
            {
                return;
            }

            // The dictionary is assigned to the field before it is filled. If one of the Add calls
            // threw, the field would stay non-null, and later calls would return early with
            // whatever entries had been added up to that point.
            m_mediatorResMap = new Dictionary<string, string>();

            // Each key may appear only once in this list; a second Add for the same constant
            // throws when the table is first built, inside whichever lookup comes first. Several
            // values here equal constants in WindowPrefabNameDefine, so the returned name can be
            // passed straight to its layer checks.
            m_mediatorResMap.Add(OFFICIAL_MAIN_NAVIGATION_MEDIATOR, "OfficialMainPF");
            m_mediatorResMap.Add(ROLE_MEDIATOR, "RolePF");
            m_mediatorResMap.Add(CONTROL_PANEL_MEDIATOR, "ControlPanelPF");
            m_mediatorResMap.Add(COPY_PANLE_MEDIATOR, "CopyPanelPF");
            m_mediatorResMap.Add(BATTLE_MEDIATOR, "BattlePF");
            // Values are not derived from keys: EQUIP_MEDIATOR resolves to "PetPF", so the prefab
            // for a key has to be read from this table rather than inferred from its name.
            m_mediatorResMap.Add(EQUIP_MEDIATOR, "PetPF");
            m_mediatorResMap.Add(SKILL_MEDIATOR, "SkillPF");
            m_mediatorResMap.Add(WEAPON_MEDIATOR, "WeaponPF");
            m_mediatorResMap.Add(TOP_MEDIATOR, "TopPF");
            m_mediatorResMap.Add(ROLE_HEAD_MEDIATOR, "RoleHeadPF");
            // Worked trace: getMediatorResByName(MAP_MEDIATOR) returns "StSmallMapPF", which
            // equals WindowPrefabNameDefine.MAP_PF, so isNavigationLayerPF on that result returns
            // true.
            m_mediatorResMap.Add(MAP_MEDIATOR, "StSmallMapPF");
            // Returned exactly as written, lowercase first letter included. "bagPF" matches no
            // constant in WindowPrefabNameDefine, so every layer check there returns false for it.
            m_mediatorResMap.Add(BAG_MEDIATOR, "bagPF");
            m_mediatorResMap.Add(CREATE_ROLE_MEDIATOR, "CreateRolePF");
            // "NPCEventPF" here and "NPCFindPF" on the next line both equal navigation-layer
            // constants in WindowPrefabNameDefine.
            m_mediatorResMap.Add(NPC_EVENT_MEDIATOR, "NPCEventPF");
            m_mediatorResMap.Add(NPC_FIND_MEDIATOR, "NPCFindPF");
            // "LevelUpPF" equals WindowPrefabNameDefine.LEVEL_UP_PF, which isPromptLayerPF
            // accepts, so this mediator's prefab is classed as prompt layer, not navigation layer.
            m_mediatorResMap.Add(LEVEL_UP_MEDIATOR, "LevelUpPF");
            m_mediatorResMap.Add(NPC_TALK_MEDIATOR, "NPCTalkPF");
            // "GuideTalkPF" has no counterpart in WindowPrefabNameDefine, and GUIDE_PF there is
            // "GuidePF", so isGuideLayerPF returns false for this value.
            m_mediatorResMap.Add(GUIDE_TALK_MEDIATOR, "GuideTalkPF");
        }

        /// <summary>
        /// Maps a mediator key to its prefab name. The key must not be null, because
        /// Dictionary.ContainsKey throws ArgumentNullException for a null key. For example,
        /// BAG_MEDIATOR gives "bagPF". CHAT_MEDIATOR is defined above but never added, so it gives
        /// string.Empty, the same as an unknown or misspelt name.
        /// </summary>
        public static string getMediatorResByName(string name)
        {
            // Building on demand means callers need not call initMediatorRes themselves; after the
            // first call this only performs the null check.
            initMediatorRes();

            // ContainsKey followed by the indexer looks the key up twice; the check is what keeps
            // the indexer from throwing KeyNotFoundException for unmapped keys.
            if (m_mediatorResMap.ContainsKey(name))
            {
                return m_mediatorResMap[name];
            }

            // Missing entries yield string.Empty rather than null, so a caller that tests the
            // result only against null would treat an unmapped key as found.
            return string.Empty;
        }
    }
}
