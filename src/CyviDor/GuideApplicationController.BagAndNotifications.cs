/*
 * Tracks how far one guide has run and which trigger strings it has seen, and wraps how
 * notifications reach the guide controller. `GuideBag` holds a guide's ordered steps, a
 * `currentStep` cursor and per-step caches of distinct condition strings. A step counts as
 * satisfied once its cache holds as many entries as the step (or the bag's story-end set) lists.
 * `GuideNotifications` defines the notification and guide-id constants. Its static helpers forward
 * a notification to the guide application controller only while at least one related guide is
 * incomplete. `GuideTargetHandlers` is a set of string keys only.
 */
namespace CyviDor {
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// One guide's runtime state. `steps` is the ordered step list, and `currentStep` indexes into
    /// it. The three cache maps record, per step, which distinct condition strings have arrived so
    /// far.
    /// </summary>
    public class GuideBag
    {
        public List<GuideStepConfigData> steps = new List<GuideStepConfigData>();
        public int guideId;
        public int guideType;
        public string[] guideValues;
        /// <summary>
        /// The first-story variant is the regular story-end set plus `GUIDE_FIRST_STORY_NEXT`, so
        /// it needs four distinct conditions rather than three before a story step counts as ended.
        /// </summary>
        public static string[] DefaultFirstStoryEndConditions = new string[] { GuideNotifications.GUIDE_FIRST_STORY_NEXT, GuideNotifications.GUIDE_TALK_NEXT, GuideNotifications.GUIDE_MOVIE_NEXT, GuideNotifications.GUIDE_TRIGGER_NEXT };
        public static string[] DefaultStoryEndConditions = new string[] { GuideNotifications.GUIDE_TALK_NEXT, GuideNotifications.GUIDE_MOVIE_NEXT, GuideNotifications.GUIDE_TRIGGER_NEXT };
        public int currentStep;
        public string[] storyEndConditions;
        /// <summary>
        /// Distinct end conditions already received per step, checked against the step's own
        /// end-condition list.
        /// </summary>
        public Dictionary<GuideStepConfigData, List<string>> conditionCacheMap = new Dictionary<GuideStepConfigData, List<string>>();
        public Dictionary<GuideStepConfigData, List<string>> startConditionCacheMap = new Dictionary<GuideStepConfigData, List<string>>();
        /// <summary>
        /// Created lazily by `addStepStoryEndCondition`, which is why `clearCache` and
        /// `isStepStoryEndConditionFull` check it for null.
        /// </summary>
        public Dictionary<GuideStepConfigData, List<string>> storyEndConditionCacheMap;
        public bool guideCanSkip = false;

        public int getStepCount()
        {
            return this.steps.Count;
        }

        /// <summary>
        /// Returns null when the cursor is outside the step list, for example after `addStep` has
        /// moved past the last step, or when the list is empty.
        /// </summary>
        public GuideStepConfigData getCurrentStep()
        {
            if (((this.currentStep < 0) || (this.currentStep >= this.steps.Count)))
            {
                return null;
            }
            return this.steps[this.currentStep];
        }

        /// <summary>
        /// Returns the step just before the cursor. It is valid for cursor values 1 to
        /// `steps.Count`, so it still works one past the end, right after the final `addStep`.
        /// </summary>
        public GuideStepConfigData getLastStep()
        {
            if (((this.currentStep <= 0) || (this.currentStep > this.steps.Count)))
            {
                return null;
            }
            return this.steps[(this.currentStep - 1)];
        }

        /// <summary>
        /// No bound check here; `getCurrentStep` and `isStepEnd` deal with a cursor past the end.
        /// </summary>
        public void addStep()
        {
            this.currentStep = (this.currentStep + 1);
        }

        public void resetStep()
        {
            this.currentStep = 0;
        }

        /// <summary>
        /// Returns empty for an out-of-range index. `guideValues` must already be assigned, since
        /// its `Length` is read without a null check.
        /// </summary>
        public string getGuildValueAt(int index)
        {
            if (((index >= 0) && (index < this.guideValues.Length)))
            {
                return this.guideValues[index];
            }
            return string.Empty;
        }

        /// <summary>
        /// Non-numeric and missing values both give 0. For example, "7" gives 7, while "x" or an
        /// index past the end gives 0, so 0 cannot be told apart from a real zero value.
        /// </summary>
        public int getGuideValueIntAt(int index)
        {
            string guildValueAt = this.getGuildValueAt(index);
            if (!string.IsNullOrEmpty(guildValueAt))
            {
                int parsedValue;
                if (int.TryParse(guildValueAt, out parsedValue))
                {
                    return parsedValue;
                }
            }
            return 0;
        }

        /// <summary>
        /// Restarts the guide. It moves the cursor to the first step and empties every condition
        /// cache, but keeps the steps, `guideValues` and the chosen story-end set.
        /// </summary>
        public void clearCache()
        {
            this.currentStep = 0;
            this.conditionCacheMap.Clear();
            this.startConditionCacheMap.Clear();
            if (this.storyEndConditionCacheMap != null)
            {
                this.storyEndConditionCacheMap.Clear();
            }
        }

        /// <summary>
        /// True when the cursor is on the last step or beyond. With 3 steps, cursor 2 gives 2 &gt;=
        /// 2, so true. With no steps the bound is -1, so any non-negative cursor counts as ended.
        /// </summary>
        public bool isStepEnd()
        {
            return (this.currentStep >= (this.steps.Count - 1));
        }

        /// <summary>
        /// Records a condition only if it is in the step's end-condition list and not yet recorded.
        /// True means a new condition was stored. An unrelated or repeated condition returns false
        /// and changes nothing.
        /// </summary>
        public bool addStepCondition(GuideStepConfigData step, string condition)
        {
            string[] endConditions = step.getEndConditions();
            if (((endConditions != null) && this.containsCondition(endConditions, condition)))
            {
                if (!this.conditionCacheMap.ContainsKey(step))
                {
                    this.conditionCacheMap.Add(step, new List<string>());
                }
                if (!this.conditionCacheMap[step].Contains(condition))
                {
                    this.conditionCacheMap[step].Add(condition);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns 1 when a new matching start condition is stored. Returns -1 when the step has
        /// start conditions but this one is not among them or was already stored. Returns 0 when
        /// the step has no start conditions at all.
        /// </summary>
        public int addStepStartCondition(GuideStepConfigData step, string condition)
        {
            string[] startConditions = step.getStartConditions();
            if ((startConditions != null) && (startConditions.Length > 0))
            {
                if (this.containsCondition(startConditions, condition))
                {
                    if (!this.startConditionCacheMap.ContainsKey(step))
                    {
                        this.startConditionCacheMap.Add(step, new List<string>());
                    }
                    if (!this.startConditionCacheMap[step].Contains(condition))
                    {
                        this.startConditionCacheMap[step].Add(condition);
                        return 1;
                    }
                }
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Drops the step's start-condition progress so it has to be collected again from nothing.
        /// </summary>
        public void clearStepStartConditionCache(GuideStepConfigData step)
        {
            if (this.startConditionCacheMap.ContainsKey(step))
            {
                this.startConditionCacheMap.Remove(step);
            }
        }

        /// <summary>
        /// Picks which shared default set later story-end checks use. True selects the four-entry
        /// first-story set.
        /// </summary>
        public void initStoryEndConditions(bool firstOrLast)
        {
            this.storyEndConditions = firstOrLast ? DefaultFirstStoryEndConditions : DefaultStoryEndConditions;
        }

        /// <summary>
        /// Unlike end and start conditions, this checks against the bag-wide `storyEndConditions`
        /// chosen by `initStoryEndConditions`, not against anything on the step. It stays false
        /// until that method has run.
        /// </summary>
        public bool addStepStoryEndCondition(GuideStepConfigData step, string condition)
        {
            if ((((this.storyEndConditions != null) && (this.storyEndConditions.Length > 0)) && this.containsCondition(this.storyEndConditions, condition)))
            {
                if (this.storyEndConditionCacheMap == null)
                {
                    this.storyEndConditionCacheMap = new Dictionary<GuideStepConfigData, List<string>>();
                }
                if (!this.storyEndConditionCacheMap.ContainsKey(step))
                {
                    this.storyEndConditionCacheMap.Add(step, new List<string>());
                }
                if (!this.storyEndConditionCacheMap[step].Contains(condition))
                {
                    this.storyEndConditionCacheMap[step].Add(condition);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Linear scan using `string.Equals`, an ordinal, case-sensitive match.
        /// </summary>
        protected bool containsCondition(string[] conds, string cond)
        {
            for (int i = 0; i < conds.Length; i++)
            {
                if (conds[i].Equals(cond))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Full once the number of distinct recorded conditions reaches the length of the step's
        /// end-condition list. A step with no end-condition list counts as full at once. For
        /// example, with two end conditions and one recorded, 1 &gt;= 2 is false.
        /// </summary>
        public bool isStepConditionFull(GuideStepConfigData step)
        {
            string[] endConditions = step.getEndConditions();
            if (endConditions != null)
            {
                if ((this.conditionCacheMap.ContainsKey(step) && (this.conditionCacheMap[step].Count >= endConditions.Length)))
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        public void clearStepConditionCache(GuideStepConfigData step)
        {
            if (this.conditionCacheMap.ContainsKey(step))
            {
                this.conditionCacheMap.Remove(step);
            }
        }

        /// <summary>
        /// Unlike end conditions, a step without start conditions is never reported full, matching
        /// the 0 result of `addStepStartCondition`.
        /// </summary>
        public bool isStepStartConditionFull(GuideStepConfigData step)
        {
            string[] startConditions = step.getStartConditions();
            if ((startConditions != null) && (startConditions.Length > 0))
            {
                if ((this.startConditionCacheMap.ContainsKey(step) && (this.startConditionCacheMap[step].Count >= startConditions.Length)))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Compares the step's recorded count with the bag-wide story-end set. For example, with
        /// the default three-entry set, three distinct arrivals make it full. If no set was chosen,
        /// it is treated as full.
        /// </summary>
        public bool isStepStoryEndConditionFull(GuideStepConfigData step)
        {
            if (this.storyEndConditions != null)
            {
                if (((this.storyEndConditionCacheMap != null) && this.storyEndConditionCacheMap.ContainsKey(step) && (this.storyEndConditionCacheMap[step].Count >= this.storyEndConditions.Length)))
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Walks the steps in order and returns the first skip target found. It returns -1 when no
        /// step's end notification carries the skip marker.
        /// </summary>
        public int getSkipGuide()
        {
            int index = -1;
            for (int i = 0; i < this.steps.Count; i++)
            {
                index = this.getSkipGuide(this.steps[i]);
                if (index != -1)
                {
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Splits the end notification on '|' and finds the first segment holding
        /// `DoSkipGuideNoti`. It skips the marker plus one more character and parses the rest as an
        /// int. For example, the segment "DoSkipGuideNoti:5" yields 5.
        /// </summary>
        protected int getSkipGuide(GuideStepConfigData step)
        {
            string endNoti = step.getEndNoti();
            if (!string.IsNullOrEmpty(endNoti))
            {
                string[] strArray = endNoti.Split(new char[] { '|' });
                if ((strArray != null) && (strArray.Length > 0))
                {
                    int startIndex = -1;
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        startIndex = strArray[i].IndexOf("DoSkipGuideNoti");
                        if (startIndex != -1)
                        {
                            return int.Parse(strArray[i].Substring((startIndex + "DoSkipGuideNoti".Length) + 1));
                        }
                    }
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// Holds the notification names the guide system listens for, a few guide ids, and static
    /// helpers that forward a notification to the guide application controller.
    /// </summary>
    public class GuideNotifications
    {
        public const string GUIDE_TALK_NEXT = "GUIDE_TALK_NEXT";
        public const string GUIDE_TALK_COMPLETE = "GUIDE_TALK_COMPLETE";
        public const string GUIDE_MOVIE_NEXT = "GUIDE_MOVIE_NEXT";
        public const string GUIDE_TRIGGER_NEXT = "GUIDE_TRIGGER_NEXT";
        public const string GUIDE_FIRST_STORY_NEXT = "GUIDE_FIRST_STORY_NEXT";
        public const string GUIDE_PROMPT_NEXT = "GUIDE_PROMPT_NEXT";
        public const string GUIDE_STEP_NEXT = "GUIDE_STEP_NEXT";
        public const string GUIDE_STEP_NEXT_TEST = "GUIDE_STEP_NEXT_TEST";
        /// <summary>
        /// Composite format patterns: the `{0}` placeholder is filled with `string.Format` to build
        /// per-mediator open/close names.
        /// </summary>
        public const string OPEN_MEDIATOR_PREFIX = "OPEN__{0}";
        public const string CLOSE_MEDIATOR_PREFIX = "CLOSE__{0}";
        public const string BATTLE_ATTACK_END = "BATTLE_ATTACK_END";
        public const string BATTLE_SKILL_1_CLICK = "BATTLE_SKILL_1_CLICK";
        public const string BATTLE_SKILL_MP_END = "BATTLE_SKILL_MP_END";
        public const string BATTLE_BIGSKILL_CLICK = "BATTLE_BIGSKILL_CLICK";
        public const string BATTLE_BIGSKILL_CLICK_BUTTON = "BATTLE_BIGSKILL_CLICK_BUTTON";
        public const string BATTLE_CALLSKILL_CLICK_BUTTON = "BATTLE_CALLSKILL_CLICK_BUTTON";
        public const string CLICK_AUTO_DO_TASK = "CLICK_AUTO_DO_TASK";
        public const string GUIDE_CLICK_ATTACK = "GUIDE_CLICK_ATTACK";
        public const string GUIDE_CLICK_JUMP = "GUIDE_CLICK_JUMP";
        public const string GUIDE_PROMPT_CLICK = "GUIDE_PROMPT_CLICK";
        public const string NEW_SYS_OPEN_COMPLETE = "NEW_SYS_OPEN_COMPLETE";
        public const string BATTLE_REAL_START_S = "BATTLE_REAL_START_S";
        public const string COPY_CLICK_ITEM = "COPY_CLICK_ITEM";
        public const string COPY_CLICK_FIGHT = "COPY_CLICK_FIGHT";
        public const string SKILL_DETAILS_UI_PREPARED_S = "SKILL_DETAILS_UI_PREPARED_S";
        public const string SKILL_LV_UP_UI_PREPARED = "SKILL_LV_UP_UI_PREPARED";
        public const string SKILL_RANK_UP_UI_PREPARED_S = "SKILL_RANK_UP_UI_PREPARED_S";
        public const string SKILL_RANK_UP_BIG_CHANGE_S = "SKILL_RANK_UP_BIG_CHANGE_S";
        public const string SKILL_RANK_UP_BIG_END_E = "SKILL_RANK_UP_BIG_END_E";
        public const string SKILL_RANK_UP_BIG_TWEEN_END_S = "SKILL_RANK_UP_BIG_TWEEN_END_S";
        public const string SKILL_LV_UP_EFFECT_SUCCESS = "SKILL_LV_UP_EFFECT_SUCCESS";
        public const string SKILL_EQUIP_EFFECT_SUCCESS = "SKILL_EQUIP_EFFECT_SUCCESS";
        public const string WEAPON_REPLACE_UI_PREPARED_S = "WEAPON_REPLACE_UI_PREPARED_S";
        public const string WEAPON_BUFF_UI_PREPARED_S = "WEAPON_BUFF_UI_PREPARED_S";
        public const string WEAPON_EAT_UI_PREPARED_S = "WEAPON_EAT_UI_PREPARED_S";
        public const string WEAPON_ENHANCE_UI_PREPARED_S = "WEAPON_ENHANCE_UI_PREPARED_S";
        public const string WEAPON_ADVANCE_UI_PREPARED_S = "WEAPON_ADVANCE_UI_PREPARED_S";
        public const string WEAPON_EAT_COMPLETE_S = "WEAPON_EAT_COMPLETE_S";
        public const string WEAPON_ENHANCE_COMPLETE_S = "WEAPON_ENHANCE_COMPLETE_S";
        public const string WEAPON_DETAILS_UI_PREPARED_S = "WEAPON_DETAILS_UI_PREPARED_S";
        public const string WEAPON_RANKUP_COMPLETE_S = "WEAPON_RANKUP_COMPLETE_S";
        public const string ROLE_RANK_UP_UI_PREPARED_S = "ROLE_RANK_UP_UI_PREPARED_S";
        public const string ROLE_RANK_UP_BIG_CHANGE_S = "ROLE_RANK_UP_BIG_CHANGE_S";
        public const string ROLE_RANK_UP_BIG_END_E = "ROLE_RANK_UP_BIG_END_E";
        public const string ROLE_RANK_UP_BIG_TWEEN_END_S = "ROLE_RANK_UP_BIG_TWEEN_END_S";
        public const string ROLE_TALENT_UI_PREPARED_S = "ROLE_TALENT_UI_PREPARED_S";
        public const string ROLE_TALENT_TWEEN_END_S = "ROLE_TALENT_TWEEN_END_S";
        public const string ROLE_NPET_UI_PREPARED = "ROLE_NPET_UI_PREPARED";
        public const string ROLE_MAGIC_SKILL_UI_PREPARED = "ROLE_MAGIC_SKILL_UI_PREPARED";
        public const string PET_ENHANCE_UI_PREPARED_S = "PET_ENHANCE_UI_PREPARED_S";
        public const string PET_ENHANCE_TWEEN_END_S = "PET_ENHANCE_TWEEN_END_S";
        public const string PET_RANK_UP_UI_PREPARED_S = "PET_RANK_UP_UI_PREPARED_S";
        public const string PET_RANK_UP_TWEEN_END_S = "PET_RANK_UP_TWEEN_END_S";
        public const string NPET_ENHANCE_UI_PREPARED = "NPET_ENHANCE_UI_PREPARED";
        public const string NPET_RANKUP_UI_PREPARED = "NPET_RANKUP_UI_PREPARED";
        public const string NPET_SELECTION_CONFIRM = "NPET_SELECTION_CONFIRM";
        public const string NPET_STARUP_UI_PREPARED = "NPET_STARUP_UI_PREPARED";
        public const string NPET_EQUIP_COMPLETE = "NPET_EQUIP_COMPLETE";
        public const string AVATAR_MY_UI_PREPARED_S = "AVATAR_MY_UI_PREPARED_S";
        public const string AVATAR_MY_WEAR_EFFECT_COMPLETE = "AVATAR_MY_WEAR_EFFECT_COMPLETE";
        public const string NEW_AVATAR_SUIT_PREPARED = "NEW_AVATAR_SUIT_PREPARED";
        public const string NEW_AVATAR_EQUIP_COMPLETE = "NEW_AVATAR_EQUIP_COMPLETE";
        public const string MAGIC_CLICK_DRAW = "MAGIC_CLICK_DRAW";
        public const string MAGIC_DRAW_COMPLETE = "MAGIC_DRAW_COMPLETE";
        public const string TASK_PANEL_DO_TASK = "TASK_PANEL_DO_TASK";
        public const string GUIDE_TALK_HIDE = "GUIDE_TALK_HIDE";
        public const string DO_OPEN_MAP = "DO_OPEN_MAP";
        public const string AUTO_PATH_AT_MAP = "AUTO_PATH_AT_MAP";
        public const string MAGIC_TOOL_OPEN = "MAGIC_TOOL_OPEN";
        public const string MAGIC_FIND_PATH_CLICK = "MAGIC_FIND_PATH_CLICK";
        public const string MAGIC_CONTROL_CLICK = "MAGIC_CONTROL_CLICK";
        public const string MAGIC_FROZEN_CLICK = "MAGIC_FROZEN_CLICK";
        public const string MAGIC_DISSOLVE_CLICK = "MAGIC_DISSOLVE_CLICK";
        public const string DRAG_MAGIC_START = "DRAG_MAGIC_START";
        public const string MAGIC_CLICK_GUIDE_COMPLETE = "MAGIC_CLICK_GUIDE_COMPLETE";
        public const string MAGIC_ZHAOCAI_COMPLETE = "MAGIC_ZHAOCAI_COMPLETE";
        public const string SELECT_MAGIC_13 = "SELECT_MAGIC_13";
        public const string OFFICIAL_SKILL_SHOW_COMPLETE = "OFFICIAL_SKILL_SHOW_COMPLETE";
        public const string DAY_FIGHT_LIST_PREPARED = "DAY_FIGHT_LIST_PREPARED";
        public const string WINDOW_PETAWARD_OPENED = "WINDOW_PETAWARD_OPENED";
        public const string WINDOW_PETAWARD_CLOSED = "WINDOW_PETAWARD_CLOSED";
        public const string BOAT_BUY_UI_PREPARED = "BOAT_BUY_UI_PREPARED";
        public const string MAGIC_CHUANSON_UI_PREPARED = "MAGIC_CHUANSON_UI_PREPARED";
        public const string LINGSHOU_WINDOW_LEVELUP_UI_PREPARED = "LINGSHOU_WINDOW_LEVELUP_UI_PREPARED";
        public const string LINGSHOU_WINDOW_STONE_UI_PREPARED = "LINGSHOU_WINDOW_STONE_UI_PREPARED";
        public const string SHIP_SEA_SELECT_UI_PREPARED = "SHIP_SEA_SELECT_UI_PREPARED";
        public const string LING_QI_EFFECT_COMPLETE = "LING_QI_EFFECT_COMPLETE";
        public const string LING_QI_BIG_UPGRADE_COMPLETE = "LING_QI_BIG_UPGRADE_COMPLETE";
        public const string PET_TIPS_PROMPT_UI_PREPARED = "PET_TIPS_PROMPT_UI_PREPARED";
        public const string WEAPON_BAG_UI_PREPARED = "WEAPON_BAG_UI_PREPARED";
        public const string WEAPON_TIPS_UI_PREPARED = "WEAPON_TIPS_UI_PREPARED";
        public const string PET_COPY_UI_PREPARED = "PET_COPY_UI_PREPARED";
        public const string DECORATE_TIPS_UI_PREPARED = "DECORATE_TIPS_UI_PREPARED";
        public const string DECORATE_TIPS_WASH_UI_PREPARED = "DECORATE_TIPS_WASH_UI_PREPARED";
        public const string ELITE_WIPT_TARGET_UI_PREPARED = "ELITE_WIPT_TARGET_UI_PREPARED";
        public const string ELITE_WIPE_TARGET_RESULT_UI_PREPARED = "ELITE_WIPE_TARGET_RESULT_UI_PREPARED";
        public const string XIUXING_COPY_UI_PREPARED = "XIUXING_COPY_UI_PREPARED";
        /// <summary>
        /// Int guide ids of the kind the `gid` parameters below check for completion.
        /// </summary>
        public const int GID_SKILL_LV_UP = 0x3e9;
        public const int GID_SKILL_2_LV_UP = 0x44d;
        public const int GID_SKILL_AOYI_LV_UP = 0x44e;
        public const int GID_SKILL_RANK_UP = 0x3ea;
        public const int GID_WEAPON_REPLACE = 0x3eb;
        public const int GID_WEAPON_EAT = 0x3ec;
        public const int GID_WEAPON_ENHANCE = 0x3ed;
        public const int GID_ROLE_RANK_UP = 0x3ee;
        public const int GID_ROLE_TALENT = 0x3ef;
        public const int GID_PET_ENHANCE = 0x3f0;
        public const int GID_PET_RANK_UP = 0x3f1;

        /// <summary>
        /// A gid of 0 or less skips the completion check and always forwards. The return value
        /// tells whether the notification was sent. A call with exactly one int argument binds to
        /// this overload, not the params one.
        /// </summary>
        public static bool notifyGuideStart(string noti, int gid)
        {
            if (((gid > 0) && ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(gid)))
            {
                return false;
            }
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart(noti);
            return true;
        }

        /// <summary>
        /// Mirrors the single-id `notifyGuideStart` check but forwards to `notifyGuideComplete`.
        /// </summary>
        public static bool notifyGuideComplete(string noti, int gid)
        {
            if (((gid > 0) && ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(gid)))
            {
                return false;
            }
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(noti);
            return true;
        }

        /// <summary>
        /// Forwards when no ids are given, or when at least one id is incomplete. For example, with
        /// {1001, 1002} where only 1001 is complete, 1002 makes it forward. Unlike the single-id
        /// form, ids of 0 or less are still checked.
        /// </summary>
        public static bool notifyGuideStart(string noti, params int[] gids)
        {
            if ((gids != null) && (gids.Length > 0))
            {
                bool hasIncompleteGuide = false;
                for (int i = 0; i < gids.Length; i++)
                {
                    if (!ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(gids[i]))
                    {
                        hasIncompleteGuide = true;
                        break;
                    }
                }
                if (!hasIncompleteGuide)
                {
                    return false;
                }
            }
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart(noti);
            return true;
        }

        /// <summary>
        /// Same any-incomplete rule as the params `notifyGuideStart`, forwarding to
        /// `notifyGuideComplete` instead.
        /// </summary>
        public static bool notifyGuideComplete(string noti, params int[] gids)
        {
            if ((gids != null) && (gids.Length > 0))
            {
                bool hasIncompleteGuide = false;
                for (int i = 0; i < gids.Length; i++)
                {
                    if (!ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(gids[i]))
                    {
                        hasIncompleteGuide = true;
                        break;
                    }
                }
                if (!hasIncompleteGuide)
                {
                    return false;
                }
            }
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(noti);
            return true;
        }
    }

    /// <summary>
    /// String keys only; this class contains no lookup logic of its own.
    /// </summary>
    public class GuideTargetHandlers
    {
        public const string FIRST_UNEQUIPED_WEAPON = "FIRST_UNEQUIPED_WEAPON";
        public const string FIRST_CANEQUIP_AVATAR = "FIRST_CANEQUIP_AVATAR";
        public const string FIRST_WANTED = "FIRST_WANTED";
        public const string MAGIC_BY_ID = "MAGIC_BY_ID";
        public const string MAX_LEVEL_RISK_TASK = "MAX_LEVEL_RISK_TASK";
        public const string NPET_BY_QUALITY = "NPET_BY_QUALITY";
        public const string NPET_BY_INDEX = "NPET_BY_INDEX";
        public const string NPET_BY_INDEX_POS = "NPET_BY_INDEX_POS";
        public const string EAT_WEAPON_BY_INDEX = "EAT_WEAPON_BY_INDEX";
        public const string EQUIPED_NPET_BY_INDEX = "EQUIPED_NPET_BY_INDEX";
        public const string BACK_NPET_BY_INDEX = "BACK_NPET_BY_INDEX";
        public const string DAY_COPY_FIGHT_BY_INDEX = "DAY_COPY_FIGHT_BY_INDEX";
        public const string FIRST_EMPTY_NPET_SLOT = "FIRST_EMPTY_NPET_SLOT";
        public const string NEW_AVATAR_BUY_ITEM_BY_INDEX = "NEW_AVATAR_BUY_ITEM_BY_INDEX";
        public const string GET_EAT_NPET_BY_ITEM_ID = "GET_EAT_NPET_BY_ITEM_ID";
        public const string BOAT_BUY_ITEM_BY_INDEX = "BOAT_BUY_ITEM_BY_INDEX";
        public const string MAGIC_CHUANSONG_BY_INDEX = "MAGIC_CHUANSONG_BY_INDEX";
        public const string BACK_UNEQUIPED_NPET_BY_INDEX = "BACK_UNEQUIPED_NPET_BY_INDEX";
        public const string GET_GANG_ACT_ITEM_BY_INDEX = "GET_GANG_ACT_ITEM_BY_INDEX";
        public const string BAG_ITEM_BY_ITEM_ID = "BAG_ITEM_BY_ITEM_ID";
        public const string EQUIP_DECORATE_BY_ITEM_ID = "EQUIP_DECORATE_BY_ITEM_ID";
        public const string EQUIP_LINGSHOU_UP_MATERIAL_BY_INDEX = "EQUIP_LINGSHOU_UP_MATERIAL_BY_INDEX";
        public const string EQUIP_LINGSHOU_BY_INDEX = "EQUIP_LINGSHOU_BY_INDEX";
        public const string SELECT_STONE_ITEM_BY_INDEX = "SELECT_STONE_ITEM_BY_INDEX";
        public const string SELECT_HUODONG_ITEM_BY_SYS_ID = "SELECT_HUODONG_ITEM_BY_SYS_ID";
        public const string SELECT_ACTIVE_ITEM_BY_INDEX = "SELECT_ACTIVE_ITEM_BY_INDEX";
        public const string SELECT_XIUXING_COPY_BY_INDEX = "SELECT_XIUXING_COPY_BY_INDEX";
        public const string SELECT_SKILL_BY_INDEX = "SELECT_SKILL_BY_INDEX";
        public const string SELECT_PK_SHOW_ITEM_BY_INDEX = "SELECT_PK_SHOW_ITEM_BY_INDEX";
    }
}
