/*
 * Abstract MonoBehaviour base that holds a list of tween setups (UITweenerWrapperData components
 * on the same GameObject), selects one as current, and forwards playback queries and state resets
 * to it. init runs once and initialises every stored setup; useTweenerData then picks a setup by
 * clamped index and applies it to this wrapper. Queries such as hideOnStart return false, zero,
 * None or empty while nothing is selected. References to sibling UI components are cached either
 * all at once by doPreCache or one by one by the lazy getBind getters. Child list edits raise a
 * reset flag, and dispose tears everything down once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI移动容器模块，自动计算目标位置，自定义宽度，自动计算移动速度、距离、当前移动位置
/// </summary>
[ExecuteInEditMode]
public abstract class UITweenerWrapper : MonoBehaviour, IDispose
{
    [HideInInspector]
    public int id = -1;                                                 // 行为Id，区分不同过场动画
    // 滑动效果统一参数
    [HideInInspector]
    public int selectedDataIndex       = 0;
    [HideInInspector]
    public int selectedTemplateIndex   = 0;
    [HideInInspector]
    public float duration;                          // 正向移动时长，若切换行为后该属性未重设！还是指代上一次的行为设置！
    [HideInInspector]
    public float reverseDuration;                   // 反向移动时长，若切换行为后该属性未重设！还是指代上一次的行为设置！
    [HideInInspector]
    public float delay                 = 0f;        // 正向移动前延时
    [HideInInspector]
    public float reverseDelay          = 0f;        // 反向移动前延时
    [HideInInspector]
    public float childDuration;                     // 正向子节点动画时长
    [HideInInspector]
    public float childReverseDuration;              // 反向子节点动画时长
    [HideInInspector]
    public bool enableAlphaMove;                    // 开启透明动画
    [HideInInspector]
    public float alphaDuration;                     // 正向透明显示动画时长
    [HideInInspector]
    public float reverseAlphaDuration;              // 反向透明隐藏动画时长
    [HideInInspector]
    public float childAlphaDuration;                // 正向子节点透明显示动画时长
    [HideInInspector]
    public float childReverseAlphaDuration;         // 反向子节点透明隐藏动画时长
    [HideInInspector]
    public float alphaDelay            = 0f;        // 正向透明动画延时
    [HideInInspector]
    public float reverseAlphaDelay     = 0f;        // 反向透明动画延时

    /// <summary>
    /// Activated and deactivated together with this GameObject by show and hide.
    /// </summary>
    public GameObject tweenerContainer = null;      // 过场动画容器
    /// <summary>
    /// Kept free of duplicates by addChild and addChildAt; every successful edit through the child
    /// methods sets m_needResetTweenData.
    /// </summary>
    public List<GameObject> children = new List<GameObject>();    // 过场动画子控件
    
    
    [HideInInspector]
    public bool childrenReverse         = false;    // 子控件反序
    [HideInInspector]
    public Vector2 tweenerSize          = Vector2.zero;
    [HideInInspector]
    public UIWidget.Pivot pivot;                    // 过场动画容器的枢纽类型！！！

    // 行为序列控大开关（包含Effect和AutoMove，其实是一个UI前端的播放权限，并不影响AutoMove和Effect组件的数据序列！）
    [HideInInspector]
    public bool waitForTweenEnd;
    [HideInInspector]
    public bool waitForEffectEnd        = false;
    [HideInInspector]
    public bool waitForBehaviorEnd      = false;
    [HideInInspector]
    public bool waitForNumberEnd        = false;

    [HideInInspector]
    public bool isTweenEnd              = false;
    [HideInInspector]
    public bool isEffectEnd             = false;
    [HideInInspector]
    public bool isBehaviorEnd           = false;
    [HideInInspector]
    public bool isNumberEnd             = false;

    // 行为数据装载
    private IUITweenData m_data             = null;
    /// <summary>
    /// Guards init so onInit and each setup's initTweenerData run only once per component.
    /// </summary>
    private bool m_initialized              = false;
    private bool m_currentReverse           = false;
    private bool m_currentEndHide;
    private bool m_needResetTweenData       = false;
    /// <summary>
    /// Set only through useTweenerData and cleared by dispose; when null, every forwarding method
    /// below returns its default value.
    /// </summary>
    private UITweenerWrapperData m_currentTweenerData   = null;     // 代表当前UITweener的数据
    private bool m_disposed                 = false;
    /// <summary>
    /// A list index doubles as each entry's id; slots may be null after a middle removal or
    /// setTweenerData with null.
    /// </summary>
    [HideInInspector]
    public List<UITweenerWrapperData> tweenerDataList   = new List<UITweenerWrapperData>();

    /// <summary>
    /// When true, the getBind getters return what doPreCache stored and skip their own lookups.
    /// </summary>
    [HideInInspector]
    public bool m_alreadyDoPreCache                 = false;
    [HideInInspector]
    public bool m_initBindUIWrapper                 = false;
    /// <summary>
    /// Each m_initBind flag marks a finished lazy lookup, so a null result is remembered too and
    /// GetComponent is not called again.
    /// </summary>
    [HideInInspector]
    public bool m_initBindUISpriteWrapper           = false;
    [HideInInspector]
    public bool m_initBindUILabelWrapper            = false;
    [HideInInspector]
    public bool m_initBindBasicSprite               = false;
    [HideInInspector]
    public bool m_initBindProgressBar               = false;
    [HideInInspector]
    public bool m_initBindNumberWrapper             = false;
    [HideInInspector]
    public bool m_initBindRenderHookWrapper         = false;
    [HideInInspector]
    public bool m_initBindEffectHookWrapper         = false;

    /// <summary>
    /// Within this class only doPreCache assigns it, so hasScroll, hasScrollBlock and resetScrolls
    /// see no scroll until doPreCache has run.
    /// </summary>
    [HideInInspector]
    public UIScrollViewWrapper m_bindScroll         = null;
    [HideInInspector]
    public UIWrapper m_bindUIWrapper                = null;
    [HideInInspector]
    public UISpriteWrapper m_bindUISpriteWrapper    = null;
    [HideInInspector]
    public UILabelWrapper m_bindUILabelWrapper      = null;
    [HideInInspector]
    public UIBasicSprite m_bindBasicSprite          = null;
    [HideInInspector]
    public UIProgressBar m_bindProgressBar          = null;
    [HideInInspector]
    public MonoBehaviour m_bindNumberWrapper        = null;
    [HideInInspector]
    public UIRenderHookWrapper m_bindRenderHookWrapper = null;
    [HideInInspector]
    public UIAbstractEffectHookWrapper m_bindEffectHookWrapper = null;

    /// <summary>
    /// Resolves every binding eagerly in one pass, overwriting any earlier lazy results.
    /// </summary>
    public void doPreCache()
    {
        m_alreadyDoPreCache         = true;
        m_bindScroll                = GetComponent<UIScrollViewWrapper>();
        if (m_bindScroll == null)
        {
            // Passing true includes inactive descendants; only the first match is used.
            var scrollViewComponents = GetComponentsInChildren<UIScrollViewWrapper>(true);
            if (scrollViewComponents != null && scrollViewComponents.Length > 0)
            {
                m_bindScroll            = scrollViewComponents[0];
            }
        }

        m_bindUIWrapper             = gameObject.GetComponent<UIWrapper>();
        m_bindUISpriteWrapper       = gameObject.GetComponent<UISpriteWrapper>();
        m_bindUILabelWrapper        = gameObject.GetComponent<UILabelWrapper>();

        m_bindBasicSprite       = gameObject.GetComponent<UIBasicSprite>();
        m_bindProgressBar       = gameObject.GetComponent<UIProgressBar>();
        // Found by type name string and kept as a plain MonoBehaviour; null when the object has no
        // such component.
        m_bindNumberWrapper     = (object)gameObject.GetComponent("AnimationNumberWrapper") as MonoBehaviour;

        m_bindRenderHookWrapper     = gameObject.GetComponent<UIRenderHookWrapper>();
        // Priority is particle hook, then animation hook, then the generic effect hook; the lazy
        // getter below uses the same order.
        m_bindEffectHookWrapper     = gameObject.GetComponent<UIParticleHookWrapper>();
        if (m_bindEffectHookWrapper == null)
        {
            m_bindEffectHookWrapper = gameObject.GetComponent<UIAnimationHookWrapper>();
        }
        if (m_bindEffectHookWrapper == null)
        {
            m_bindEffectHookWrapper = gameObject.GetComponent<UIEffectHookWrapper>();
        }
    }
    /// <summary>
    /// Clears the cached references and the precache flag but not the m_initBind flags, so a getter
    /// whose flag was already set returns null afterwards without looking again.
    /// </summary>
    public void undoPreCache()
    {
        m_alreadyDoPreCache = false;
        m_bindScroll        = null;
        m_bindUIWrapper     = null;
        m_bindUISpriteWrapper = null;
        m_bindUILabelWrapper = null;
        m_bindBasicSprite   = null;
        m_bindProgressBar   = null;
        m_bindNumberWrapper = null;
        m_bindRenderHookWrapper = null;
        m_bindEffectHookWrapper = null;
    }

    /// <summary>
    /// Lazy pattern shared by all getBind getters: without precache, the first call does the
    /// GetComponent and sets its flag, and later calls return the stored field.
    /// </summary>
    public UIWrapper getBindUIWrapper()
    {
        if (!m_alreadyDoPreCache)
        {
            if (!m_initBindUIWrapper)
            {
                m_initBindUIWrapper = true;
                m_bindUIWrapper     = gameObject.GetComponent<UIWrapper>();
            }
        }
        return m_bindUIWrapper;
    }
    public UISpriteWrapper getBindUISpriteWrapper()
    {
        if (!m_alreadyDoPreCache)
        {
            if (!m_initBindUISpriteWrapper)
            {
                m_initBindUISpriteWrapper   = true;
                m_bindUISpriteWrapper       = gameObject.GetComponent<UISpriteWrapper>();
            }
        }
        return m_bindUISpriteWrapper;
    }
    public UILabelWrapper getBindUILabelWrapper()
    {
        if (!m_alreadyDoPreCache)
        {
            if (!m_initBindUILabelWrapper)
            {
                m_initBindUILabelWrapper    = true;
                m_bindUILabelWrapper        = gameObject.GetComponent<UILabelWrapper>();
            }
        }
        return m_bindUILabelWrapper;
    }
    public UIBasicSprite getBindBasicSprite()
    {
        if (!m_alreadyDoPreCache)
        {
            if (!m_initBindBasicSprite)
            {
                m_initBindBasicSprite   = true;
                m_bindBasicSprite       = gameObject.GetComponent<UIBasicSprite>();
            }
        }
        return m_bindBasicSprite;
    }
    public UIProgressBar getBindProgressBar()
    {
        if (!m_alreadyDoPreCache)
        {
            if (!m_initBindProgressBar)
            {
                m_initBindProgressBar   = true;
                m_bindProgressBar       = gameObject.GetComponent<UIProgressBar>();
            }
        }
        return m_bindProgressBar;
    }
    /// <summary>
    /// Uses the same string-name lookup as doPreCache.
    /// </summary>
    public MonoBehaviour getBindNumberWrapper()
    {
        if (!m_alreadyDoPreCache)
        {
            if (!m_initBindNumberWrapper)
            {
                m_initBindNumberWrapper     = true;
                m_bindNumberWrapper         = (object)gameObject.GetComponent("AnimationNumberWrapper") as MonoBehaviour;
            }
        }
        return m_bindNumberWrapper;
    }
    public UIRenderHookWrapper getBindRenderHookWrapper()
    {
        if (!m_alreadyDoPreCache)
        {
            if (!m_initBindRenderHookWrapper)
            {
                m_initBindRenderHookWrapper = true;
                m_bindRenderHookWrapper     = gameObject.GetComponent<UIRenderHookWrapper>();
            }
        }
        return m_bindRenderHookWrapper;
    }
    public UIAbstractEffectHookWrapper getBindEffectHookWrapper()
    {
        if (!m_alreadyDoPreCache)
        {
            if (!m_initBindEffectHookWrapper)
            {
                m_initBindEffectHookWrapper = true;
                m_bindEffectHookWrapper     = gameObject.GetComponent<UIParticleHookWrapper>();
                if (m_bindEffectHookWrapper == null)
                {
                    m_bindEffectHookWrapper = gameObject.GetComponent<UIAnimationHookWrapper>();
                }
                if (m_bindEffectHookWrapper == null)
                {
                    m_bindEffectHookWrapper = gameObject.GetComponent<UIEffectHookWrapper>();
                }
            }
        }
        return m_bindEffectHookWrapper;
    }

    /// <summary>
    /// Later calls return at once, so any setup added after the first call is not initialised here.
    /// </summary>
    public void init()
    {
        if (m_initialized)
        {
            return;
        }

        m_initialized = true;
        // Runs before the setups are initialised, so an override can prepare state they rely on.
        onInit();

        if (tweenerDataList.Count > 0)
        {
            for (int i = 0; i < tweenerDataList.Count; i++)
            {
                if (tweenerDataList[i] != null)
                {
                    tweenerDataList[i].initTweenerData(this);
                }
            }
        }
    }

    protected virtual void onInit()
    {
    }

    /// <summary>
    /// This and the flag properties below are false when no setup is selected, so callers need no
    /// null check.
    /// </summary>
    public bool hideOnStart
    {
        get { return ((m_currentTweenerData != null) && m_currentTweenerData.hideOnStart); }
    }

    public bool tweenWithParticle
    {
        get
        {
            return ((m_currentTweenerData != null) && m_currentTweenerData.tweenWithParticle);
        }
    }
    public bool tweenWithAnimation
    {
        get
        {
            return ((m_currentTweenerData != null) && m_currentTweenerData.tweenWithAnimation);
        }
    }
    public bool playUntilMoveEnd
    {
        get
        {
            return ((m_currentTweenerData != null) && m_currentTweenerData.playUntilMoveEnd);
        }
    }
    public bool configEffectDuration
    {
        get
        {
            return ((m_currentTweenerData != null) && m_currentTweenerData.configEffectDuration);
        }
    }
    public float effectDuration
    {
        get
        {
            return (m_currentTweenerData != null) ? m_currentTweenerData.effectDuration : 0f;
        }
    }
    public bool tweenWithBehavior
    {
        get
        {
            return ((m_currentTweenerData != null) && m_currentTweenerData.tweenWithBehavior);
        }
    }
    public UITweenerDefine.ActionType behaviorActionType
    {
        get
        {
            return m_currentTweenerData != null ? m_currentTweenerData.behaviorActionType : UITweenerDefine.ActionType.None;
        }
    }
    /// <summary>
    /// Returns 0 when no setup is selected.
    /// </summary>
    public int getCurrentBehaviorId()
    {
        return (m_currentTweenerData != null) ? m_currentTweenerData.behaviorId : 0;
    }
    public string getCurrentAnimationName()
    {
        return (m_currentTweenerData != null) ? m_currentTweenerData.animationName : string.Empty;
    }
    public bool getIgnoreParticleDelay()
    {
        return (m_currentTweenerData != null) && m_currentTweenerData.ignoreParticleDelay;
    }
    public bool enableNumberMove
    {
        get { return ((m_currentTweenerData != null) && m_currentTweenerData.enableNumberMove); }
    }
    public bool playNumberAudio
    {
        get { return ((m_currentTweenerData != null) && m_currentTweenerData.playNumberAudio); }
    }

    // tweenerdata的管理接口
    public void createTweenerData(bool applyCurrent = false)
    {
        // Each setup is a component added to this same GameObject; its id is the count before the
        // add, which equals its new index, e.g. the third entry gets id 2.
        UITweenerWrapperData data = gameObject.AddComponent<UITweenerWrapperData>();
        if (applyCurrent)
        {
            data.applyFrom(this);
        }
        data.id = tweenerDataList.Count;
        tweenerDataList.Add(data);
    }

    /// <summary>
    /// Returns null unless the current setup enables number movement; the direction passed along is
    /// whatever switchReverse last set.
    /// </summary>
    public UITweenData getNumberTweenData(int originNumber = -1)
    {
        return ((m_currentTweenerData != null) && m_currentTweenerData.enableNumberMove)
                ? m_currentTweenerData.createCustomNumberTweenData(this, isReverseNow(), originNumber)
                : null;
    }

    /// <summary>
    /// 指定下标创建新的UITweenerData
    /// </summary>
    public void createTweenerDataAt(int index)
    {
        // Only fills an existing null slot. An index at or past Count does nothing, so this never
        // grows the list.
        if (index < 0)
        {
            return;
        }
        if (index >= tweenerDataList.Count)
        {
            return;
        }
        if (tweenerDataList[index] != null)
        {
            return;
        }

        UITweenerWrapperData data = gameObject.AddComponent<UITweenerWrapperData>();
        data.id = index;
        tweenerDataList[index] = data;
    }
    /// <summary>
    /// 追加UITweenerData到末尾下标
    /// </summary>
    public void addTweenerData(UITweenerWrapperData data)
    {
        // A null entry is accepted and takes up a slot; a non-null one gets an id equal to its
        // index.
        if (data != null)
        {
            data.id = tweenerDataList.Count;
        }
        tweenerDataList.Add(data);
    }
    /// <summary>
    /// 给指定下标先关联UITweenerData
    /// </summary>
    public void setTweenerData(int index, UITweenerWrapperData data)
    {
        if (index < 0)
        {
            return;
        }
        // Accepts indexes up to and including Count; index equal to Count appends, and anything
        // beyond is ignored.
        if (index > tweenerDataList.Count)
        {
            return;
        }

        if (index == tweenerDataList.Count)
        {
            addTweenerData(data);
        }
        else
        {
            // A non-null replacement overwrites the slot without destroying the component that was
            // there before.
            if (data != null)
            {
                data.id = index;
            }
            else if (tweenerDataList[index] != null)
            {
                // Clearing a slot with null destroys the old setup first.
                UIWrapperHelper.instance.destroy(tweenerDataList[index], false, true);
                tweenerDataList[index] = null;
            }
            
            // data == null && tweenerData == null 允许
            tweenerDataList[index] = data;
        }
    }
    
    /// <summary>
    /// 删除指定UITweenerData，并销毁UITweenerData
    /// </summary>
    public void removeTweenerData(UITweenerWrapperData data)
    {
        // Removing the last entry shrinks the list, while removing any other leaves a null so
        // later indexes and ids stay valid; e.g. removing index 1 of [a,b,c] gives [a,null,c], but
        // removing index 2 gives [a,b].
        var i = tweenerDataList.IndexOf(data);
        if (i != -1)
        {
            UIWrapperHelper.instance.destroy(data, false, true);
            if (i >= tweenerDataList.Count - 1)
            {
                tweenerDataList.RemoveAt(i);
            }
            else
            {
                tweenerDataList[i] = null;
            }
        }
    }
    /// <summary>
    /// 删除指定UITweenerData，并销毁UITweenerData
    /// </summary>
    public void removeTweenerDataAt(int index)
    {
        if (index < 0 || index >= tweenerDataList.Count)
        {
            return;
        }

        // Unlinks the slot first and destroys afterwards, with the same shrink-or-null rule as
        // removeTweenerData.
        UITweenerWrapperData data = tweenerDataList[index];
        if (index >= tweenerDataList.Count - 1)
        {
            tweenerDataList.RemoveAt(index);
        }
        else
        {
            tweenerDataList[index] = null;
        }

        UIWrapperHelper.instance.destroy(data, false, true);
    }

    public UITweenerWrapperData getTweenerData(int id)
    {
        // Out-of-range ids are clamped rather than rejected, e.g. with three entries id 7 returns
        // entry 2 and id -1 returns entry 0; only an empty list gives null.
        if (tweenerDataList.Count <= 0)
        {
            return null;
        }

        if (id < 0)
        {
            id = 0;
        }
        else if (id >= tweenerDataList.Count)
        {
            id = tweenerDataList.Count - 1;
        }

        return tweenerDataList[id];
    }

    /// <summary>
    /// 开始播放标准UITweenerEffect行为
    /// </summary>
    public void useTweenerData(int id)
    {
        // Cleared first so an empty list leaves no setup selected rather than keeping the previous
        // one.
        m_currentTweenerData = null;

        if (tweenerDataList.Count <= 0)
        {
            return;
        }

        if (id < 0)
        {
            id = 0;
        }
        else if (id >= tweenerDataList.Count)
        {
            id = tweenerDataList.Count - 1;
        }
        
        // A clamped id may point at a null slot that removal left behind, and then no setup is applied.
        m_currentTweenerData = tweenerDataList[id];
        if (m_currentTweenerData != null)
        {
            // The selected setup configures this wrapper's settings.
            m_currentTweenerData.applyTo(this);
        }
    }
    /// <summary>
    /// Returns null when no setup is selected.
    /// </summary>
    public IUITweenData createTweenData(bool reverse)
    {
        return (m_currentTweenerData != null) ? m_currentTweenerData.createTweenData(this, reverse) : null;
    }
    public bool isAudioTweenOnly()
    {
        return (m_currentTweenerData != null) && m_currentTweenerData.isAudioTweenOnly(this);
    }

    // 显示
    public void show()
    {
        // An already active object is left alone, so onShow runs only on a real inactive-to-active
        // change.
        if (gameObject.activeSelf)
        {
            return;
        }

        gameObject.SetActive(true);

        if (tweenerContainer != null)
        {
            tweenerContainer.SetActive(true);
        }

        onShow();
    }
    // 隐藏
    public void hide()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        
        // onHide runs while the object is still active, before both it and the container are
        // deactivated.
        onHide();

        gameObject.SetActive(false);

        if (tweenerContainer != null)
        {
            tweenerContainer.SetActive(false);
        }
    }
    protected virtual void onShow()
    {
    }
    protected virtual void onHide()
    {
    }

    public void addChild(GameObject child)
    {
        if (children.Contains(child))
        {
            return;
        }

        children.Add(child);
        m_needResetTweenData = true;
    }
    public void addChildAt(int index, GameObject child)
    {
        if (children.Contains(child))
        {
            return;
        }

        // The index must name an existing slot, so this cannot append; with two children, index 2
        // is ignored.
        if ((index < 0) || (index >= children.Count))
        {
            return;
        }

        children.Insert(index, child);
        m_needResetTweenData = true;
    }
    public void removeChild(GameObject child)
    {
        if (!children.Contains(child))
        {
            return;
        }

        children.Remove(child);
        m_needResetTweenData = true;
    }
    public void removeChildAt(int index)
    {
        if ((index < 0) || (index >= children.Count))
        {
            return;
        }

        children.RemoveAt(index);
        m_needResetTweenData = true;
    }
    public void removeChildren()
    {
        // The reset flag is raised only if there was something to clear.
        if (children.Count > 0)
        {
            children.Clear();
            m_needResetTweenData = true;
        }
    }

    public void resetTweenerStateInEditor(bool reverse)
    {
        // Scroll items are refreshed before the setup resets, whether or not a setup is selected.
        resetScrolls(reverse);

        if (m_currentTweenerData != null)
        {
            m_currentTweenerData.resetTweenerStateInEditor(this, reverse);
            return;
        }
    }
    /// <summary>
    /// With no setup selected, the incoming direction is returned unchanged; otherwise the setup
    /// decides the result.
    /// </summary>
    public bool resetTweenerState(bool reverse)
    {
        resetScrolls(reverse);

        if (m_currentTweenerData != null)
        {
            return m_currentTweenerData.resetTweenerState(this, reverse);
        }

        return reverse;
    }
    /// <summary>
    /// Uses the clamped entry for dataId without changing the current selection.
    /// </summary>
    public bool resetTweenerStateBy(bool reverse, int dataId)
    {
        resetScrolls(reverse);

        UITweenerWrapperData tweenerData = getTweenerData(dataId);
        if (tweenerData != null)
        {
            return tweenerData.resetTweenerState(this, reverse);
        }

        return reverse;
    }
    public void resetTweenerShow()
    {
        if (m_currentTweenerData != null)
        {
            m_currentTweenerData.resetTweenerShow(this);
        }
    }
    /// <summary>
    /// Refreshes the scroll's items only when that scroll's item container is bound to this
    /// wrapper.
    /// </summary>
    protected void resetScrolls(bool reverse)
    {
        if (m_bindScroll != null)
        {
            if (m_bindScroll.getItemContainer() != null)
            {
                if (this.Equals(m_bindScroll.getItemContainer().getBindTweener()))
                {
                    m_bindScroll.getItemContainer().updateScrollItems();
                }
            }
        }
    }

    public bool hasScroll()
    {
        return m_bindScroll != null;
    }

    /// <summary>
    /// 是否是不允许滑动的（即战力、boss等战斗界面）或有ScrollBlock的（角色没有滑动，但挂了相应的ScrollBlock脚本）
    /// </summary>
    public bool hasScrollBlock()
    {
        // False whenever no scroll was cached.
        return m_bindScroll != null && m_bindScroll.isScrollBlock();
    }

    /// <summary>
    /// 同步过场动画组件状态
    /// </summary>
    public bool completeTweenerState(bool reverse)
    {
        // Returns the incoming direction unchanged when no setup is selected.
        if (m_currentTweenerData != null)
        {
            return m_currentTweenerData.completeTweenerState(this, reverse);
        }

        return reverse;
    }

    /// <summary>
    /// Stored flag read by getNumberTweenData; nothing here changes it automatically.
    /// </summary>
    public void switchReverse(bool reverse)
    {
        m_currentReverse = reverse;
    }
    public bool isReverseNow()
    {
        return m_currentReverse;
    }
    public void switchEndHide(bool value)
    {   
        m_currentEndHide = value;
    }
    public bool isEndHide()
    {
        return m_currentEndHide;
    }

    public void dispose(bool destroy)
    {
        // One-shot: a second call does nothing, even with a different destroy value.
        if (m_disposed)
        {
            return;
        }

        m_disposed          = true;
        tweenerContainer    = null;

        children.Clear();

        m_data                  = null;
        m_currentTweenerData    = null;

        m_bindScroll            = null;

        if (tweenerDataList.Count > 0)
        {
            for (int i = 0; i < tweenerDataList.Count; i++)
            {
                if (tweenerDataList[i] != null)
                {
                    // Each setup is disposed with the same destroy flag before the list is
                    // emptied.
                    tweenerDataList[i].dispose(destroy);
                }
            }
            tweenerDataList.Clear();
        }
    }
}
