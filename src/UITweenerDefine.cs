/*
 * Shared definitions for driving UI tweens: bit-flag and style enums, a helper that reads live
 * values from a bound GameObject, and string constants used as data keys and message names. The
 * values read by TweenerDynamicProperty come from the object's transform or from NGUI-style widget
 * components found on it at call time. Nothing is cached, so each getter reflects the object's
 * current state. Its getters all dereference the bound object and need a live one.
 */
using UnityEngine;

/// <summary>
/// UITweener定义 - 通用ToMove数据！！！
/// </summary>
public class UITweenerDefine
{
    /// <summary>
    /// 动态索引 -- 获取UITweenerWrapper子控件的动态属性值
    /// </summary>
    public enum DynamicProperty
    {
        /// <summary>
        /// Values are single bits so they can be combined with bitwise OR and tested with AND, e.g.
        /// Position | Rotation gives 5.
        /// </summary>
        None        = 0,
        Position    = 1 << 0,
        Scale       = 1 << 1,
        Rotation    = 1 << 2,
    }

    /// <summary>
    /// 常规曲线移动的样式
    /// </summary>
    public enum MoveStyle
    {
        /// <summary>
        /// 播放时，使用远、近两个excessOffset配置，基于矛、中、盾模型
        /// </summary>
        Screen = 0,
        /// <summary>
        /// 播放时，使用type、excessOffset配置，可自定义
        /// </summary>
        Custom = 1
    }

    /// <summary>
    /// 常规曲线移动的四个方向
    /// </summary>
    public enum TweenerDirection
    {
        Left    = 0,
        Right   = 1,
        Top     = 2,
        Bottom  = 3
    }

    /// <summary>
    /// 动态属性对象 -- 非面板对象，由Behavior在初始化时，对其各个属性赋值，或为空(经测试，1080宽比例下，无性能消耗问题)
    /// </summary>
    public class TweenerDynamicProperty
    {
        /// <summary>
        /// Every getter dereferences this field, so callers should check isAvailable first; after
        /// dispose it is null and any getter would throw.
        /// </summary>
        public GameObject dynamicGo;
        /// <summary>
        /// Added to position, local position, scale and rotation results only; size, percent and
        /// number ignore it.
        /// </summary>
        public Vector3 offset = Vector3.zero;

        public TweenerDynamicProperty(GameObject vGo, Vector3 vOffset)
        {
            this.dynamicGo = vGo;
            this.offset = vOffset;
        }

        /// <summary>
        /// Only drops the reference; the GameObject itself is left untouched, and isAvailable
        /// returns false afterwards.
        /// </summary>
        public void dispose(bool destroy)
        {
            this.dynamicGo = null;
        }

        public bool isAvailable()
        {
            return (dynamicGo != null);
        }

        /// <summary>
        /// World-space position plus offset; getLocalPosition uses the parent-relative
        /// localPosition, so the same offset means different things in the two calls.
        /// </summary>
        public Vector3 getGlobalPosition()
        {
            return dynamicGo.transform.position + offset;
        }

        public Vector3 getLocalPosition()
        {
            return dynamicGo.transform.localPosition + offset;
        }

        public Vector3 getScale()
        {
            // Offset is added component-wise, e.g. localScale (1,1,1) with offset (0.5,0,0) gives
            // (1.5,1,1), not a multiplied scale.
            return dynamicGo.transform.localScale + offset;
        }

        public Vector3 getRotation()
        {
            // Unity reports localEulerAngles in the 0 to 360 range, so a rotation set to -30 is
            // read back as 330 before the offset is added.
            return dynamicGo.transform.localEulerAngles + offset;
        }

        public Vector3 getSize()
        {
            // Lookup order is UIWrapper, then UISpriteWrapper, then UILabelWrapper; the first one
            // found supplies the size.
            IUIWrapper bindUIWrapper = dynamicGo.GetComponent<UIWrapper>();
            if (bindUIWrapper == null)
            {
                bindUIWrapper = dynamicGo.GetComponent<UISpriteWrapper>();
            }
            if (bindUIWrapper == null)
            {
                bindUIWrapper = dynamicGo.GetComponent<UILabelWrapper>();
            }

            if (bindUIWrapper != null)
            {
                // The Vector2 converts implicitly to a Vector3 with z = 0, so a 200 by 100 widget
                // returns (200, 100, 0).
                return new Vector2(bindUIWrapper.width, bindUIWrapper.height);
            }

            return Vector2.zero;
        }

        public float getPercent()
        {
            // A progress bar takes priority; a sprite counts only when its type is Filled, and any
            // other case yields 0.
            UIProgressBar bindProgressBar = dynamicGo.GetComponent<UIProgressBar>();
            if (bindProgressBar != null)
            {
                return bindProgressBar.value;
            }
            UISprite uiSprite = dynamicGo.GetComponent<UISprite>();
            if (uiSprite != null && uiSprite.type == UIBasicSprite.Type.Filled)
            {
                return uiSprite.fillAmount;
            }

            return 0;
        }

        public int getNumber()
        {
            UILabelWrapper bindUILabelWrapper = dynamicGo.GetComponent<UILabelWrapper>();
            if (bindUILabelWrapper != null)
            {
                int number = 0;
                
                // Text that is not a plain integer, such as "12a" or an empty string, yields 0
                // rather than throwing.
                if (int.TryParse(bindUILabelWrapper.getText(), out number))
                {
                    return number;
                }
                return 0;
            }
            // Looked up by type name string and then cast to the interface; if the component is
            // missing or does not implement IAnimationNumberWrapper, the cast gives null and the
            // method returns 0.
            IAnimationNumberWrapper bindAnimationNumberWrapper = (object)dynamicGo.GetComponent("AnimationNumberWrapper") as IAnimationNumberWrapper;
            if (bindAnimationNumberWrapper != null)
            {
                return bindAnimationNumberWrapper.getNum();
            }
            return 0;
        }
    }

    /// <summary>
    /// 行为动作类型（触发行为的）
    /// </summary>
    public enum ActionType
    {
        None        = 0,
        Attack      = 1,
        BeAttack    = 2,
    }

    /// <summary>
    /// 常规值比较类型
    /// </summary>
    public enum CompareType
    {
        /// <summary>
        /// Each inline comment names which configured bound the comparison reads; ValueIntBetween
        /// includes both min and max.
        /// </summary>
        None                    = 0,
        ValueStringEqual        = 1,        // stringValue 单个字符串相等比较
        ValueIntLessThan        = 2,        // ( < ) max
        ValueIntLessThanOrEqual = 3,        // ( <= ) min
        ValueIntGreaterThan     = 4,        // ( > ) min
        ValueIntGreaterThanOrEqual = 5,     // ( >= ) max
        ValueIntBetween         = 6,        // [ >= && <= ] min && max
        ValueStringListContains = 7,        // 符合stringList中其中一条就算满足
    }

    /// <summary>
    /// Each static key here has a counterpart with a _d suffix in the next block; when adding a
    /// property, add both so the static and dynamic forms stay paired.
    /// </summary>
    public const string KEY_POSITION_START              = "ps";  //设置位置起点
    public const string KEY_POSITION_END                = "pe";  //设置位置终点
    public const string KEY_SCALE_START                 = "ss";  //设置缩放起点
    public const string KEY_SCALE_END                   = "se";  //设置缩放终点
    public const string KEY_ROTATION_START              = "rs";  //设置旋转起点
    public const string KEY_ROTATION_END                = "re";  //设置旋转终点
    public const string KEY_SIZE_START                  = "sss";  //设置尺寸起点
    public const string KEY_SIZE_END                    = "sse";  //设置尺寸终点
    public const string KEY_PERCENT_START               = "pps"; //设置进度起点
    public const string KEY_PERCENT_END                 = "ppe"; //设置进度终点
    public const string KEY_PERCENT_ROUND               = "ppr"; //设置进度取整
    public const string KEY_ORIGINAL_GLOBAL_POSITION    = "ogp"; //设置原始全局位置
    public const string KEY_ORIGINAL_LOCAL_POSITION     = "olp"; //设置原始偏移位置
    public const string KEY_BEHAVIOR_NAME               = "bn";  //设置行为Key
    public const string KEY_BEHAVIOR_ACTION_TYPE        = "bat";  //设置行为类型
    public const string KEY_BEHAVIOR_SKILL_ID           = "bsi";  //技能Id （播放指定技能，获取指定技能的动作！）

    /// <summary>
    /// Const strings are compiled into every caller, so changing a value here requires rebuilding
    /// all code that uses it.
    /// </summary>
    public const string KEY_POSITION_START_DYNAMIC = "ps_d"; // 动态设置位置起点
    public const string KEY_POSITION_END_DYNAMIC = "pe_d"; // 动态设置位置终点
    public const string KEY_SCALE_START_DYNAMIC = "ss_d"; // 动态设置缩放起点
    public const string KEY_SCALE_END_DYNAMIC = "se_d"; // 动态设置缩放终点
    public const string KEY_ROTATION_START_DYNAMIC = "rs_d"; // 动态设置旋转起点
    public const string KEY_ROTATION_END_DYNAMIC = "re_d"; // 动态设置旋转终点
    public const string KEY_SIZE_START_DYNAMIC = "sss_d"; // 动态设置尺寸起点
    public const string KEY_SIZE_END_DYNAMIC = "sse_d"; // 动态设置尺寸终点
    public const string KEY_PERCENT_START_DYNAMIC = "pps_d"; // 动态设置进度起点
    public const string KEY_PERCENT_END_DYNAMIC = "ppe_d"; // 动态设置进度终点
    public const string KEY_ORIGINAL_GLOBAL_POSITION_DYNAMIC = "ogp_d"; // 动态获取原始全局位置
    public const string KEY_ORIGINAL_LOCAL_POSITION_DYNAMIC = "olp_d"; // 获取父节点下，相对于原始返回（局部）的偏移位置
    public const string KEY_NUMBER_START_DYNAMIC = "nums_d"; // 动态设置起始数字
    public const string KEY_NUMBER_END_DYNAMIC = "nume_d"; // 动态设置截止数字

    // 角色等级变更事件
    public const string MSG_ROLE_RANK_UP_BIG        = "ROLE_RANK_UP_BIG"; // 角色等级提升大提示
    public const string MSG_ROLE_RANK_UP_SMALL      = "ROLE_RANK_UP_SMALL"; // 角色等级提升小提示

    // 宠物激活事件
    public const string MSG_PET_ENHANCE             = "PET_ENHANCE"; // 宠物升级

    // 角色天赋解锁事件
    public const string MSG_ROLE_TALANT_UNLOCK      = "MSG_ROLE_TALANT_UNLOCK"; // 角色天赋解锁提示

    // 技能等级变更事件
    public const string MSG_SKILL_RANK_UP_BIG       = "SKILL_RANK_UP_BIG"; // 技能等级提升大提示
    public const string MSG_SKILL_RANK_UP_SMALL     = "SKILL_RANK_UP_SMALL"; // 技能等级提升小提示

    public const string MSG_SKILL_RANK_UP           = "SKILL_RANK_UP"; // 技能等级提升提示
    
    public const string DKEY_ROLE_TALENT_LV_UP_POS  = "ROLE_TALENT_LV_UP_POS"; // 角色天赋升级 - 指定图标播放闪光特效

    public const string DKEY_DO_SKILL_ACTION        = "DO_SKILL_ACTION"; // 开始播放技能

    // 爱心值增加
    public const string DKEY_PET_AIXIN              = "PET_AIXIN";                       // 指定宠物图标 - 爱心值增加动画

    // 爱心值已满 - 人物到达合体点动画
    public const string DKEY_PET_FULL_POSITION      = "PET_FULL_POSITION";               // 指定宠物图标 - 爱心值满，走向合体点

    /// <summary>
    /// 副本完成界面显示目标
    /// </summary>
    #region 结算经验
    public const string DKEY_BATTLE_RESULT_EXP      = "BATTLE_RESULT_EXP";         // 战斗结果结算,从开始显示递增到结束显示
    public const string DKEY_BATTLE_RESULT_BAREXP   = "BATTLE_RESULT_BAREXP";      // 开始显示
    public const string DKEY_BATTLE_RESULT_COIN     = "BATTLE_RESULT_COIN";        // 同上
    public const string DKEY_BATTLE_RESULT_TF       = "BATTLE_RESULT_TF";          // 同上
    public const string DKEY_BATTLE_RESULT_FP       = "BATTLE_RESULT_FP";          // 同上
    #endregion
    /// <summary>
    /// 星灵,宠物强化界面
    /// </summary>
    public const string DKEY_SALARY_BAREXP = "DKEY_SALARY_BAREXP";
    public const string DKEY_PET_ENHANCE_BAREXP = "DKEY_PET_ENHANCE_BAREXP";
    
    /// <summary>
    /// 天天副本界面
    /// </summary>
    public const string DKEY_DAYCOPY_PROGRESS = "DAYCOPY_PROGRESS";
    public const string DKEY_DAYCOPY_CURRENT_GET = "DAYCOPY_CURRENT_GET";
}
