/*
 * Holds one process-wide table of game state values keyed by StateType, and tells registered
 * listeners when a bool or int entry changes. Each key owns three independent slots, one in each
 * of the bool, int and object arrays, and the setter overload picked by the argument's type
 * decides which slot is written. The constructor fills every slot with false, -1 or null, creates
 * the listener manager and then runs reset, which writes the starting values through the same
 * setters. For bool and int, a setter stores a differing value first and then calls
 * notifyListenerStateChange with the previous value, so listeners can read the new value through
 * the getters.
 */
using System.Collections.Generic;
namespace CyviDor
{
    /// <summary>
    /// 全局状态中心
    /// </summary>
    /// <remarks>全局状态中心</remarks>
    public class GlobalStateCenter
    {
        /// <summary>
        /// Each member's numeric value is used directly as an index into the three state arrays, so
        /// values must stay contiguous from 0 with StateTypeCount kept last; a value at or above
        /// StateTypeCount would throw IndexOutOfRangeException in the getters and setters.
        /// </summary>
        public enum StateType
        {
            /// <summary>
            /// 是否在城镇中
            /// </summary>
            IN_CITY = 0,
            /// <summary>
            /// 服务器当前时间
            /// </summary>
            SERVER_TIME = 1,
            /// <summary>
            /// reset writes this key as a bool, so its int slot stays at the constructor's -1.
            /// </summary>
            FRAME_RECORD = 2,
            /// <summary>
            /// 是否自动战斗
            /// </summary>
            AUTO_FIGHT = 3,
            /// <summary>
            /// 是否处于加载状态
            /// </summary>
            LOADING = 4,
            /// <summary>
            /// 是否需要忽略重力(保持横向移动)
            /// </summary>
            IGNORE_GRAVITY = 5,
            /// <summary>
            /// 是否需要打开副本界面
            /// </summary>
            NEED_OPEN_COPY_PANEL = 6,
            /// <summary>
            /// 初始化的副本及背包ID(公共)
            /// </summary>
            INIT_COPY_BAG_ID = 7,
            /// <summary>
            /// 虚拟摇杆是否按下
            /// </summary>
            JOYSTICK_STATE = 8,
            /// <summary>
            /// 我们的副本和包袱ID
            /// </summary>
            NEXT_NEW_COPY_BAG_ID = 9,
            /// <summary>
            /// 是否锁定一切场景事件
            /// </summary>
            LOCK_SCENE_EVENT = 10,
            /// <summary>
            /// 副本返回的界面Mediator
            /// </summary>
            COPY_RETURN_MEDIATOR = 11,
            /// <summary>
            /// 是否处于showtime剧情状态下
            /// </summary>
            PLAYER_SHOWTIME = 12,
            /// <summary>
            /// 是否锁定摄像机的自动复位
            /// </summary>
            LOCK_CAMERA_RESET = 13,
            /// <summary>
            /// PK的当前场景
            /// </summary>
            CURRENT_PK_SCENE = 14,
            /// <summary>
            /// 当前的NpcEvent
            /// </summary>
            CURRENT_NPC_EVENT = 15,
            /// <summary>
            /// reset stores null here through the object overload, which never notifies listeners.
            /// </summary>
            OLD_ROLE_ATTR_LIST = 16,
            /// <summary>
            /// 下一个将要所见的场景的问建筑物
            /// </summary>
            NEXT_SCENE_BUILDING = 17,
            /// <summary>
            /// 之前的分组名次
            /// </summary>
            OLD_PK_MATCH_RANK = 18,
            /// <summary>
            /// 本次的分组名次
            /// </summary>
            TARGET_PK_MATCH_RANK = 19,
            /// <summary>
            /// 是否处于新手引导状态下
            /// </summary>
            FRESHMAN_GUIDE_MODE = 20,
            /// <summary>
            /// 正在进行的新手引导ID
            /// </summary>
            FRESHMAN_GUIDE_ID = 21,
            /// <summary>
            /// 正在进行的新手引导步骤
            /// </summary>
            FRESHMAN_GUIDE_STEP = 22,
            /// <summary>
            /// 当前是否在做功能引导
            /// </summary>
            FUNCTION_GUIDE_NOW = 23,
            /// <summary>
            /// UI刷新场景地面
            /// </summary>
            JUDGE_SCENE_GROUND = 24,
            /// <summary>
            /// 场景地面高度
            /// </summary>
            SCENE_GROUND = 25,
            /// <summary>
            /// 是否处在新手引导UI乾坤袋引导状态
            /// </summary>
            PET_DROP_GUIDE_MODE = 26,
            /// <summary>
            /// 上次出发前的任务面板(新手引导选副本用)
            /// </summary>
            LAST_COMMIT_TASK = 27,
            /// <summary>
            /// boss副本剧情前新手引导动画GUIDE
            /// </summary>
            FRESHMAN_BOSS_GUIDE = 28,
            /// <summary>
            /// 战斗必杀技新手引导动画GUIDE
            /// </summary>
            FRESHMAN_BIG_SKILL = 29,
            /// <summary>
            /// 是否强制将BIGSKILL抑制
            /// </summary>
            BIG_SKILL_FORCE_END = 30,
            /// <summary>
            /// 当前副本之前的数据
            /// </summary>
            CUR_COPY_OLD_DATA = 31,
            /// <summary>
            /// 当前副本之前的经验
            /// </summary>
            CUR_COPY_OLD_ROLE_EXP = 32,
            /// <summary>
            /// 密宝副本当前的概念
            /// </summary>
            SECRET_PART_INDEX = 33,
            /// <summary>
            /// 外界召唤boss的
            /// </summary>
            BIG_SKILL_ATTACK_MODE = 34,
            /// <summary>
            /// 十二宗门切磋，新兼容字段
            /// </summary>
            BIG_SKILL_MODE = 35,
            /// <summary>
            /// 是否锁定UI点击事件
            /// </summary>
            LOCK_UI_EVENT = 36,
            /// <summary>
            /// 随机提示任务ID
            /// </summary>
            NOTICE_TASK_ID = 37,
            /// <summary>
            /// 随机提示任务状态
            /// </summary>
            NOTICE_TASK_STATUS = 38,
            /// <summary>
            /// 校园世界邀请CD
            /// </summary>
            CAMPUS_WORLD_INVITE_CD = 39,
            /// <summary>
            /// 在调到副本spot界面时，是否弹出fight界面
            /// </summary>
            NEED_OPEN_COPY_ELITE_PANEL = 40,
            /// <summary>
            /// 进入的前线副本难度
            /// </summary>
            LAST_FIGHT_ELITE_SPOT = 41,
            /// <summary>
            /// 是否启用360度旋转
            /// </summary>
            ENABLE_ROTATION_360 = 42,
            /// <summary>
            /// 故事模式状态
            /// </summary>
            STORY_MODE = 43,
            /// <summary>
            /// 下一个剧情CG
            /// </summary>
            NEXT_SCENE_CG = 44,
            /// <summary>
            /// 上次禁足的城镇
            /// </summary>
            LAST_CITY_ID = 45,
            /// <summary>
            /// 应用进入后台标志
            /// </summary>
            APP_FOCUS_OUT = 46,
            /// <summary>
            /// 故事模式，仙女指路开关1
            /// </summary>
            STORY_FAIRY_READY = 47,
            /// <summary>
            /// 故事模式，仙女指路开关2
            /// </summary>
            STORY_FAIRY_ON = 48,
            /// <summary>
            /// 初次触发新手引导的标志
            /// </summary>
            FIRST_GUIDE_MODE = 49,
            /// <summary>
            /// 寻路寻路寻路
            /// </summary>
            FIND_PATH_NOW = 50,
            /// <summary>
            /// 是否处于暂停状态
            /// </summary>
            APP_PAUSED = 51,
            /// <summary>
            /// 漂流瓶当前UID
            /// </summary>
            CURRENT_DRIFT_BOTTLE = 52,
            /// <summary>
            /// reset writes 0 to this key's int slot; the first reset moves it from -1 to 0 and so
            /// notifies listeners.
            /// </summary>
            DISCONNECT_DAY_OF_WEEK = 53,
            /// <summary>
            /// 当前副本场景ID
            /// </summary>
            CURRENT_SECRET_COPY_SCENE_ID = 54,
            /// <summary>
            /// 在寻路状态下准备降落
            /// </summary>
            LANDING_NOW = 55,
            /// <summary>
            /// 在寻路状态下降落之后的一段时间保留
            /// </summary>
            UNLANDING_NOW = 56,
            LOCK_BATTLE_UIS = 57,
            /// <summary>
            /// 本次通知是否已经弹过，用于处理系统错误提示被重复弹的BUG
            /// </summary>
            IS_NOTICE_POP_YET = 58,
            /// <summary>
            /// 本次通知是否已经弹过，用于处理拾取炫蛋错误提示被重复弹的BUG
            /// </summary>
            IS_IMAGE_POP_YET = 59,
            /// <summary>
            /// 本次属性增加时是否显示角色属性变强提示
            /// </summary>
            SHOW_STRONG = 60,
            ACTIVITY_BATTLE_NOW = 61,
            /// <summary>
            /// 怪物血条是否被保持隐藏
            /// </summary>
            MONSTER_HP_BAR_KEEP_HIDE = 62,
            /// <summary>
            /// 战斗按钮是否被保持隐藏
            /// </summary>
            AUTO_FIGHT_BTN_KEEP_HIDE = 63,
            /// <summary>
            /// 玩家是否在boss战低点点地图世界死亡
            /// </summary>
            PLAYER_DEAD_STATE_IN_WORLDBOSS = 64,
            /// <summary>
            /// 是否执行服务器指令的通知怪物血量变化的全局标志
            /// </summary>
            SERVER_SYNC_MONSTER_HP_MODE = 65,
            /// <summary>
            /// 当前战斗技能不可切换
            /// </summary>
            LOCK_BATTLE_SKILLS_UIS = 66,
            /// <summary>
            /// 当前地图是否需要跑马灯
            /// </summary>
            NEED_PAO_MA_DENG = 67,
            /// <summary>
            /// 修行副本关卡ID
            /// </summary>
            XIUXING_COPY_KEY = 68,
            /// <summary>
            /// 修行副本part
            /// </summary>
            XIUXING_COPY_PART_ID = 69,
            /// <summary>
            /// reset stores string.Empty in this key's object slot, while its int slot keeps -1.
            /// </summary>
            COPY_END_DIG_UID = 70,
            CHECK_SKIP = 71,
            /// <summary>
            /// 修行副本退出标志
            /// </summary>
            XIUXING_COPY_EXIT_FLAG = 72,
            /// <summary>
            /// 摇杆锁定
            /// </summary>
            LOCK_JOYSTICK_STATE = 73,
            SKIP_CURRENT_GUIDE = 74,
            PET_COPY_FIRST_AWARD = 75,
            /// <summary>
            /// 道长斗法 存储战斗开始前的自动战斗状态
            /// </summary>
            CONTINUE_AUTO_FIGHT = 76,
            OLD_SERVER_HOUR = 77,
            //PK匹配后的赛季段位Id
            PK_SCORE_TARGET_BAND_ID = 78,
            PK_SCORE_OLD_SCORE = 79,
            OLD_ACTIVE_NOTICE_ID = 80,
            IS_ACTIVE_NOTICE_SHOW = 81,
            IS_SIGN_SHOW = 82,
            SINGLE_SCORE_OLD_SCORE = 83,
            IS_ELITE_MAIN_TEAM = 84,
            //修行副本组队标志
            XIUXING_COPY_TEAM_FLAG = 85,
            //秘境boss倍数
            TEAM_SECRET_BEI = 86,
            //收听队员聊天
            TEAM_CAN_EAR=87,
            //自己是否可以说话
            TEAM_CAN_MIC=88,
            //语音信息缓存
            TEAM_VOICE_SESSION=89,
            /// <summary>
            /// Not a state: its value equals the number of keys declared before it and sizes the
            /// three arrays in the constructor, so new keys go above this line. Passing it to a
            /// getter or setter throws IndexOutOfRangeException.
            /// </summary>
            StateTypeCount,
        }
        /// <summary>
        /// 状态监听器管理器
        /// </summary>
        /// <remarks>状态监听器管理器</remarks>
        protected ListenersManager<IGlobalStateCenterEventListener> m_listeners;
        /// <summary>
        /// 基础状态数值数组
        /// </summary>
        /// <remarks>基础状态数值数组</remarks>
        protected bool[] m_boolState;
        /// <summary>
        /// Int slot of each key, indexed by the StateType value; the constructor seeds every entry
        /// with -1, so a key that reset never writes as an int reads back -1.
        /// </summary>
        protected int[] m_intState;
        /// <summary>
        /// Object slot of each key, seeded with null; writes through the object setter replace the
        /// entry without notifying listeners.
        /// </summary>
        protected object[] m_objState;
        /// <summary>
        /// 唯一实例
        /// </summary>
        /// <remarks>唯一实例</remarks>
        protected static GlobalStateCenter m_instance;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <remarks>构造函数</remarks>
        protected GlobalStateCenter()
        {
            // The enum's last member gives the array length, so every key from 0 to StateTypeCount
            // - 1 has a slot in each array.
            int stateTotal = (int)StateType.StateTypeCount;
            m_boolState = new bool[stateTotal];
            m_intState = new int[stateTotal];
            m_objState = new object[stateTotal];
            // The -1 written to the int slots is the only seed that differs from what a new array
            // already holds, and it is what makes reset's first write of 0 count as a change.
            for (int i = 0; i < stateTotal; ++i)
            {
                m_boolState[i] = false;
                m_intState[i] = -1;
                m_objState[i] = null;
            }
            // Must exist before doInit: reset calls setGlobalState, and any bool or int change
            // reaches notifyListenerStateChange, which reads m_listeners. No listener has been
            // registered through addGlobalStateCenterEventListener yet, so the notifications
            // raised by this first reset reach nobody.
            m_listeners = new ListenersManager<IGlobalStateCenterEventListener>(false);
            doInit();
        }
        /// <summary>
        /// Scratch index shared by the three setters; each setter assigns it and finishes writing
        /// its slot before calling notifyListenerStateChange, so a listener that calls a setter
        /// during notification does not change which slot the outer call wrote.
        /// </summary>
        private int nTempType;

        /// <summary>
        /// 获得唯一实例
        /// </summary>
        /// <returns>唯一实例</returns>
        /// <remarks>获得唯一实例</remarks>
        public static GlobalStateCenter getInstance()
        {
            // Created on the first call, which also runs the constructor's reset; later calls
            // return the same object.
            if (m_instance == null)
            {
                m_instance = new GlobalStateCenter();
            }
            return m_instance;
        }

        /// <summary>
        /// Only runs reset, so calling it later restores the starting values and notifies listeners
        /// of each bool or int key that differs from them.
        /// </summary>
        public void doInit()
        {
            reset();
        }

        /// <summary>
        /// Writes starting values through the normal setters, so a call after construction notifies
        /// listeners for every bool or int key whose value differs from the one written here. The
        /// type of each literal picks the slot: 0 and -1 go to the int array, true and false to the
        /// bool array, and strings or null to the object array. Example: SERVER_TIME's int slot is
        /// -1 after construction, so writing 0 stores 0 and calls
        /// notifyListenerStateChange(SERVER_TIME, -1); SECRET_PART_INDEX is written as -1, equal to
        /// the seed, so the first reset does not notify for it.
        /// </summary>
        public void reset()
        {
            // IN_CITY and TEAM_CAN_EAR are the only bool keys reset sets to true; each changes
            // from the constructor's false and notifies on the first reset.
            setGlobalState(StateType.IN_CITY, true);
            setGlobalState(StateType.FRAME_RECORD, false);
            setGlobalState(StateType.AUTO_FIGHT, false);
            setGlobalState(StateType.SERVER_TIME, 0);
            setGlobalState(StateType.OLD_SERVER_HOUR, 0);
            setGlobalState(StateType.PK_SCORE_OLD_SCORE, 0);
            setGlobalState(StateType.OLD_ACTIVE_NOTICE_ID, 0);
            setGlobalState(StateType.SINGLE_SCORE_OLD_SCORE, 0);
            // One of two int keys reset does not start at 0; the other is SECRET_PART_INDEX at -1.
            setGlobalState(StateType.TEAM_SECRET_BEI, 1);
            setGlobalState(StateType.DISCONNECT_DAY_OF_WEEK, 0);

            setGlobalState(StateType.IGNORE_GRAVITY, false);
            setGlobalState(StateType.IS_ACTIVE_NOTICE_SHOW, false);
            setGlobalState(StateType.IS_SIGN_SHOW, false);
            setGlobalState(StateType.IS_ELITE_MAIN_TEAM, false);
            setGlobalState(StateType.TEAM_CAN_EAR, true);
            setGlobalState(StateType.TEAM_CAN_MIC, false);
            setGlobalState(StateType.NEED_OPEN_COPY_PANEL, false);
            setGlobalState(StateType.JOYSTICK_STATE, false);
            setGlobalState(StateType.INIT_COPY_BAG_ID, 0);
            setGlobalState(StateType.NEXT_NEW_COPY_BAG_ID, 0);
            setGlobalState(StateType.LOCK_SCENE_EVENT, false);
            setGlobalState(StateType.LOCK_CAMERA_RESET, false);
            setGlobalState(StateType.CHECK_SKIP, false);
            // PLAYER_SHOWTIME takes 0, an int, so this and the later 0 for
            // NEED_OPEN_COPY_ELITE_PANEL set int slots, leaving their bool slots at the
            // constructor's false.
            setGlobalState(StateType.PLAYER_SHOWTIME, 0);
            setGlobalState(StateType.CURRENT_PK_SCENE, 0);
            setGlobalState(StateType.CURRENT_NPC_EVENT, 0);
            setGlobalState(StateType.NEXT_SCENE_BUILDING, 0);
            setGlobalState(StateType.OLD_PK_MATCH_RANK, 0);
            setGlobalState(StateType.TARGET_PK_MATCH_RANK, 0);
            setGlobalState(StateType.IS_IMAGE_POP_YET, false);
            setGlobalState(StateType.IS_NOTICE_POP_YET, false);
            setGlobalState(StateType.SHOW_STRONG, false);
            setGlobalState(StateType.FRESHMAN_GUIDE_MODE, false);
            setGlobalState(StateType.FRESHMAN_GUIDE_ID, 0);
            setGlobalState(StateType.FRESHMAN_GUIDE_STEP, 0);
            setGlobalState(StateType.FRESHMAN_BOSS_GUIDE, 0);
            setGlobalState(StateType.FRESHMAN_BIG_SKILL, 0);
            setGlobalState(StateType.LAST_COMMIT_TASK, 0);
            setGlobalState(StateType.NOTICE_TASK_ID, 0);
            setGlobalState(StateType.NOTICE_TASK_STATUS, 0);
            setGlobalState(StateType.FUNCTION_GUIDE_NOW, false);
            setGlobalState(StateType.JUDGE_SCENE_GROUND, false);
            setGlobalState(StateType.SCENE_GROUND, 0);
            setGlobalState(StateType.PET_DROP_GUIDE_MODE, false);
            setGlobalState(StateType.BIG_SKILL_FORCE_END, false);
            setGlobalState(StateType.SECRET_PART_INDEX, -1);
            setGlobalState(StateType.BIG_SKILL_ATTACK_MODE, false);
            setGlobalState(StateType.BIG_SKILL_MODE, false);
            setGlobalState(StateType.LOCK_UI_EVENT, false);
            setGlobalState(StateType.CAMPUS_WORLD_INVITE_CD, 0);
            setGlobalState(StateType.LAST_FIGHT_ELITE_SPOT, 0);
            setGlobalState(StateType.NEED_OPEN_COPY_ELITE_PANEL, 0);
            setGlobalState(StateType.ENABLE_ROTATION_360, false);
            setGlobalState(StateType.STORY_MODE, false);
            setGlobalState(StateType.NEXT_SCENE_CG, 0);
            setGlobalState(StateType.LAST_CITY_ID, 0);
            setGlobalState(StateType.APP_FOCUS_OUT, false);
            // Strings and null go to the object slot, which is replaced without notifying
            // listeners.
            setGlobalState(StateType.TEAM_VOICE_SESSION, (object)string.Empty);
            
            // null equals the constructor's seed, so this write changes nothing on the first
            // reset; on later resets it drops the stored reference.
            setGlobalState(StateType.OLD_ROLE_ATTR_LIST, (object)null);
            setGlobalState(StateType.COPY_RETURN_MEDIATOR, (object)string.Empty);
            setGlobalState(StateType.CUR_COPY_OLD_DATA, (object)null);
            setGlobalState(StateType.CUR_COPY_OLD_ROLE_EXP, (object)null);
            setGlobalState(StateType.STORY_FAIRY_READY , false);
            setGlobalState(StateType.STORY_FAIRY_ON, false);
            setGlobalState(StateType.FIRST_GUIDE_MODE, false);
            setGlobalState(StateType.FIND_PATH_NOW, false);
            setGlobalState(StateType.APP_PAUSED, false);
            setGlobalState(StateType.CURRENT_DRIFT_BOTTLE, 0);
            setGlobalState(StateType.LANDING_NOW, false);
            setGlobalState(StateType.UNLANDING_NOW, false);
            setGlobalState(StateType.LOCK_BATTLE_UIS, false);
            setGlobalState(StateType.ACTIVITY_BATTLE_NOW, false);
            setGlobalState(StateType.MONSTER_HP_BAR_KEEP_HIDE, false);
            setGlobalState(StateType.AUTO_FIGHT_BTN_KEEP_HIDE, false);
            setGlobalState(StateType.PLAYER_DEAD_STATE_IN_WORLDBOSS, false);
            setGlobalState(StateType.SERVER_SYNC_MONSTER_HP_MODE, false);
            setGlobalState(StateType.LOCK_BATTLE_SKILLS_UIS, false);
            setGlobalState(StateType.NEED_PAO_MA_DENG, false);
            setGlobalState(StateType.XIUXING_COPY_KEY, 0);
            setGlobalState(StateType.XIUXING_COPY_PART_ID, 0);
            setGlobalState(StateType.COPY_END_DIG_UID, (object)string.Empty);
            setGlobalState(StateType.XIUXING_COPY_EXIT_FLAG, false);
            setGlobalState(StateType.LOCK_JOYSTICK_STATE, false);
            setGlobalState(StateType.SKIP_CURRENT_GUIDE, false);
            setGlobalState(StateType.PET_COPY_FIRST_AWARD, (object)null);
        }

        /// <summary>
        /// 通知每个监听器状态改变
        /// </summary>
        /// <param name="oldState">旧状态</param>
        /// <remarks>通知每个监听器状态改变</remarks>
        public void notifyListenerStateChange(StateType type, int oldState)
        {
            // The list is taken with getListenersList(true) and released with unlockListeners
            // after the loop, so the pair brackets every callback. The count is read once before
            // the loop and null entries are skipped. Listeners get the previous value, and the new
            // value is already stored, so getGlobalStateInt inside the callback returns it.
            List<IGlobalStateCenterEventListener> listeners = m_listeners.getListenersList(true);
            for (int i = 0, imax = listeners.Count; i < imax; ++i)
            {
                if (listeners[i] != null)
                {
                    listeners[i].onGlobalStateChange(type, oldState);
                }
            }
            m_listeners.unlockListeners();
        }

        /// <summary>
        /// 通知每个监听器状态改变
        /// </summary>
        /// <param name="oldState">旧状态</param>
        /// <remarks>通知每个监听器状态改变</remarks>
        public void notifyListenerStateChange(StateType type, bool oldState)
        {
            // Same sequence as the int overload; the bool oldState selects the bool
            // onGlobalStateChange overload on each listener.
            List<IGlobalStateCenterEventListener> listeners = m_listeners.getListenersList(true);
            for (int i = 0, imax = listeners.Count; i < imax; ++i)
            {
                if (listeners[i] != null)
                {
                    listeners[i].onGlobalStateChange(type, oldState);
                }
            }
            m_listeners.unlockListeners();
        }

        /// <summary>
        /// 获取相关状态
        /// </summary>
        public int getGlobalStateInt(StateType type)
        {
            // A key whose int slot was never written returns -1, and a value outside 0 to
            // StateTypeCount - 1 throws IndexOutOfRangeException.
            return m_intState[(int)type];
        }

        public bool getGlobalStateBool(StateType type)
        {
            // Returns false for any key never written as a bool.
            return m_boolState[(int)type];
        }

        public object getGlobalStateObject(StateType type)
        {
            // Returns null unless something was stored through the object overload.
            return m_objState[(int)type];
        }

        /// <summary>
        /// 设置相关状态
        /// </summary>
        public void setGlobalState(StateType type, int state)
        {
            nTempType = (int)type;
            // Stores and notifies only when the value differs, so writing the same value twice
            // sends one notification. Example: 0 over -1 stores 0 and reports -1 as the old value.
            int oldState = m_intState[nTempType];
            if (state != oldState)
            {
                m_intState[nTempType] = state;
                notifyListenerStateChange(type, oldState);
            }
        }

        /// <summary>
        /// 设置相关状态
        /// </summary>
        public void setGlobalState(StateType type, bool state)
        {
            nTempType = (int)type;
            // A change from false to true stores true and then reports false as the old value.
            bool oldState = m_boolState[nTempType];
            if (state != oldState)
            {
                m_boolState[nTempType] = state;
                notifyListenerStateChange(type, oldState);
            }
        }

        /// <summary>
        /// 设置相关状态
        /// </summary>
        public void setGlobalState(StateType type, object state)
        {
            nTempType = (int)type;
            object oldState = m_objState[nTempType];
            // The comparison is by reference on object, so two equal strings held in different
            // instances still count as a change; unlike the other setters, no listener is
            // notified.
            if (state != oldState)
            {
                m_objState[nTempType] = state;
            }
        }

        /// <summary>
        /// 获取所有的Int状态列表
        /// </summary>
        /// <returns></returns>
        public int[] getAllIntStates()
        {
            // Returns the live array, not a copy: writes through it change state without any
            // notification, and reads see later setter writes.
            return m_intState;
        }

        /// <summary>
        /// 获取所有的Bool状态列表
        /// </summary>
        /// <returns></returns>
        public bool[] getAllBoolStates()
        {
            // Same live-array behaviour as getAllIntStates.
            return m_boolState;
        }

        /// <summary>
        /// 增加监听器
        /// </summary>
        /// <param name="listener">监听器</param>
        /// <remarks>增加监听器</remarks>
        public void addGlobalStateCenterEventListener(IGlobalStateCenterEventListener listener)
        {
            // A listener added here receives every later bool or int change, including those
            // raised by any later reset.
            m_listeners.addListenerObject(listener, 0);
        }

        /// <summary>
        /// 删除监听器
        /// </summary>
        /// <param name="listener">监听器</param>
        /// <remarks>删除监听器</remarks>
        public void removeGlobalStateCenterEventListener(IGlobalStateCenterEventListener listener)
        {
            m_listeners.removeListenerObject(listener);
        }
    }
}
