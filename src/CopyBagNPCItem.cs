/*
 * Drives one copy-bag marker on the copy map. setNPCState looks up the NPC config and its copy-bag
 * config and shows either the pass layout with stars or the open layout. An open state with a true
 * param leaves the markers at zero scale, waiting for a reveal. onLookAtStart records the item in
 * the static animatingItem and asks CopyCamera to centre on it. When the camera is done,
 * onLookAtComplete plays the particle effect and playSpotAnimation. That tween's completion starts
 * the looping label animation, releases animatingItem and sends any pending animationEndNoti once.
 * Elite island items are filled through setEliteNpcData instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;
using CyviDor;


public class CopyBagNPCItem : SceneNPCObject
{
    public GameObject m_passSpotImage;
    public GameObject m_newSpotImage;
    public GameObject m_myPlayerImage;
    public GameObject m_qiZiImage;
    public GameObject m_newZiImage;
    public MeshUILabelWrapper m_labelTxt;
    public GameObject m_starContainer;
    public List<GameObject> m_starObjList;
    public ParticleSystem m_newOpenTeXiao;
    bool m_bPlayerNewEffect;

    public GameObject m_lockLvObj;
    public MeshUILabelWrapper m_needLvTxt;

    /// <summary>
    /// Shared by every item, so at most one item is recorded as running the reveal sequence. It is
    /// set in onLookAtStart and cleared when that item's spot tween completes, or when any item is
    /// destroyed.
    /// </summary>
    public static CopyBagNPCItem animatingItem = null;
    /// <summary>
    /// Name of a notification that is sent once, when the recorded item's spot animation ends, and
    /// then emptied. An empty string means nothing is sent.
    /// </summary>
    public static string animationEndNoti = string.Empty;

    /// <summary>
    /// Tweens are stopped first, while their targets are still alive, and then the child objects
    /// are disposed. animatingItem is also released here.
    /// </summary>
    protected override void onDestroyInner()
    {
        UITweenHelper.instance.killTween(m_newZiImage);
        UITweenHelper.instance.killTween(m_newSpotImage);
        UITweenHelper.instance.killTween(m_myPlayerImage);
        UITweenHelper.instance.killTween(this.gameObject);

        UIWrapperHelper.instance.dispose(m_needLvTxt, false, true);
        m_needLvTxt = null;

        UIWrapperHelper.instance.dispose(m_lockLvObj, false, true);
        m_lockLvObj = null;

        UIWrapperHelper.instance.dispose(m_passSpotImage, false, true);
        m_passSpotImage = null;
        UIWrapperHelper.instance.dispose(m_newSpotImage, false, true);
        m_newSpotImage = null;
        UIWrapperHelper.instance.dispose(m_myPlayerImage, false, true);
        m_myPlayerImage = null;
        UIWrapperHelper.instance.dispose(m_qiZiImage, false, true);
        m_qiZiImage = null;
        UIWrapperHelper.instance.dispose(m_newZiImage, false, true);
        m_newZiImage = null;
        UIWrapperHelper.instance.dispose(m_labelTxt, false, true);
        m_labelTxt = null;

        UIWrapperHelper.instance.dispose(m_starContainer, false, true);
        m_starContainer = null;
        UIWrapperHelper.instance.dispose<GameObject>(m_starObjList, false, true);
        m_starObjList = null;

        m_newOpenTeXiao = null;
        animatingItem = null;

        base.onDestroyInner();
    }

    /// <summary>
    /// Every tween that carries a parameter is handled here and never reaches the base handler,
    /// even when its key does not match. Only the "playSpotAnimation" key does any work. Tweens
    /// with no parameter are passed to the base.
    /// </summary>
    public override void onUITweenWrapperComplete(IUITweenWrapper tween)
    {
        if (tween.getParam() != null)
        {
            string tweenKey = (string)tween.getParam();
            if (tweenKey.Equals("playSpotAnimation"))
            {
                // The reveal has finished, so the looping "new" label takes over from the spot
                // tween.
                playZiLoopAnimation();

                // exit animation
                if (animatingItem == this)
                {
                    // Only the item that started the look-at releases the shared flag and sends
                    // the notification, so a tween finishing on another item cannot end this
                    // sequence.
                    animatingItem = null;
                    if (!string.IsNullOrEmpty(animationEndNoti))
                    {
                        ApplicationFacade.getInstance().SendNotification(animationEndNoti);
                        animationEndNoti = string.Empty;
                    }
                }

                // The level lock is checked only now, because a pending reveal from setNPCState
                // skipped it. The check stops quietly if the NPC config or copy-bag config is
                // missing.
                NPCConfigData config = ConfigDataManagerCenter.getInstance().getData(8, getNPCID()) as NPCConfigData;
                if (config == null) return;
                CopyBagConfigData copyBagConfig = ConfigDataManagerCenter.getInstance().getData(17, config.getCopyBagID()) as CopyBagConfigData;
                if (copyBagConfig == null) return;
                CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(9, copyBagConfig.getFirstCopyID()) as CopyConfigData;

                int playerLevel = AppCC.instance.myPlayerController.getRoleData().getLevel();
                // For example, with player level 20 and open level 25 the lock object is shown and
                // the text is built from 25. At level 25 or above the lock stays hidden.
                if (playerLevel < copyConfig.getOpenLevel() && m_lockLvObj != null)
                {
                    m_lockLvObj.SetActive(true);
                    this.m_needLvTxt.text = LanguageConfig.instance.getCommonString(2674, copyConfig.getOpenLevel());
                }
            }
            return;
        }
        base.onUITweenWrapperComplete(tween);
    }

    protected override void onAwakeInner()
    {
        base.onAwakeInner();
        setAnimationScript(string.Empty);

        // Scale is reset and every marker is hidden, so the item starts blank until setNPCState or
        // setEliteNpcData fills it in.
        this.transform.localScale = Vector3.one;
        reset();
    }

    /// <summary>
    /// Builds a queue that runs in order: a 1 s pause, the spot image growing from 0 to 1 over 0.5
    /// s, then the player image growing over 0.5 s. Last comes a side-by-side group in which the
    /// flag drops from z 3.75 to 0.48 over 1 s after a 0.1 s delay, while it scales up over 0.1 s.
    /// Each step ignores the time scale.
    /// </summary>
    void playSpotAnimation()
    {
        UITweenData data = null;
        UITweenDataQueue queue1 = new UITweenDataQueue();
        queue1.setQueueType(UITweenDataQueue.QueueType.Order);

        data = new UITweenData(UITweenData.TweenType.Pause);
        data.ignoreTimeScale = true;
        data.duration = 1f;
        queue1.addData(data);

        data = new UITweenData(UITweenData.TweenType.Scale);
        data.ignoreTimeScale = true;
        data.duration = 0.5f;
        data.setFrom(Vector3.zero);
        data.setTo(Vector3.one);
        data.replacedTarget = this.m_newSpotImage;
        queue1.addData(data);

        data = new UITweenData(UITweenData.TweenType.Scale);
        data.ignoreTimeScale = true;
        data.duration = 0.5f;
        data.setFrom(Vector3.zero);
        data.setTo(Vector3.one);
        data.replacedTarget = this.m_myPlayerImage;
        queue1.addData(data);

        UITweenDataQueue queue2 = new UITweenDataQueue();
        queue2.setQueueType(UITweenDataQueue.QueueType.Abreast);
        
        data = new UITweenData(UITweenData.TweenType.Position);
        data.ignoreTimeScale = true;
        data.duration = 1f;
        data.delay = 0.1f;
        data.setFrom(new Vector3(0f, 0.45f, 3.75f));
        // This end point is the same local position that setNPCState gives the flag in its static
        // layouts, so the animated and static layouts line up.
        data.setTo(new Vector3(0f, 0.45f, 0.48f));
        data.replacedTarget = this.m_qiZiImage;
        queue2.addData(data);
        
        data = new UITweenData(UITweenData.TweenType.Scale);
        data.ignoreTimeScale = true;
        data.duration = 0.1f;
        data.setFrom(Vector3.zero);
        data.setTo(Vector3.one);
        data.replacedTarget = this.m_qiZiImage;
        queue2.addData(data);

        queue1.addData(queue2);

        // The key and the listener this send the completion back to onUITweenWrapperComplete on
        // this item.
        UITweenHelper.instance.startTween(this.gameObject, queue1, "playSpotAnimation", this, null);
    }

    /// <summary>
    /// Repeats a 3 s cycle on the label's y scale. It grows from 0 to 1.2 in 0.3 s and settles to 1
    /// in 0.2 s. It then holds at 1 for 2.5 s, because the last step has equal from and to values
    /// and acts as a pause.
    /// </summary>
    void playZiLoopAnimation()
    {
        m_newZiImage.SetActive(true);

        UITweenData data;

        UITweenDataQueue queue1 = new UITweenDataQueue();
        queue1.setQueueType(UITweenDataQueue.QueueType.Order);
        queue1.setStyle(UITweener.Style.Loop);

    data = new UITweenData(UITweenData.TweenType.Scale);
    data.ignoreTimeScale = true;
    data.duration = 0.3f;
        data.setFrom(new Vector3(1f, 0f, 1f));
        data.setTo(new Vector3(1f, 1.2f, 1f));
    queue1.addData(data);
        
    data = new UITweenData(UITweenData.TweenType.Scale);
    data.ignoreTimeScale = true;
    data.duration = 0.2f;
        data.setFrom(new Vector3(1f, 1.2f, 1f));
        data.setTo(new Vector3(1f, 1f, 1f));
    queue1.addData(data);

    data = new UITweenData(UITweenData.TweenType.Scale);
    data.ignoreTimeScale = true;
    data.duration = 2.5f;
        data.setFrom(new Vector3(1f, 1f, 1f));
        data.setTo(new Vector3(1f, 1f, 1f));
        queue1.addData(data);
        
   	// No key or listener is passed, so this looping tween never reaches onUITweenWrapperComplete.
   	UITweenHelper.instance.startTween(m_newZiImage, queue1);
    }

    /// <summary>
    /// Elite items only hide the lock and stop there. Items whose flag image is not assigned are
    /// skipped entirely. Otherwise every marker, star and the particle effect is hidden.
    /// </summary>
    void reset()
    {
        if (m_isEliteIsland) {
            m_lockLvObj.SetActive(false);
            return;
        }
        if (m_qiZiImage == null) return;
        m_passSpotImage.SetActive(false);
        m_newSpotImage.SetActive(false);
        foreach (GameObject go in m_starObjList)
        {
            go.SetActive(false);
        }

        m_bPlayerNewEffect = false;
        m_newOpenTeXiao.gameObject.SetActive(false);
        m_qiZiImage.SetActive(false);
        m_newZiImage.SetActive(false);
        m_starContainer.SetActive(false);
        if(m_lockLvObj != null) {
            m_lockLvObj.SetActive(false);
        }
        m_myPlayerImage.SetActive(false);
    }

    int m_eliteSpot = 0;
    /// <summary>
    /// Built on the first call and reused afterwards, so it reflects the elite spot that was read
    /// that first time.
    /// </summary>
    List<CopyBagConfigData> m_eliteCopyBagList;
    public bool m_isEliteIsland = false;
    public void setEliteNpcData() {
        reset();
        NPCConfigData config = ConfigDataManagerCenter.getInstance().getData(8, getNPCID()) as NPCConfigData;
        if (config == null) return;
        m_eliteSpot = config.getEliteSpot();
        if (m_eliteCopyBagList == null) {
            m_eliteCopyBagList = new List<CopyBagConfigData>();
            Dictionary<int, BaseConfigData> dic = ConfigDataManagerCenter.getInstance().getDataArray(17);
            foreach (CopyBagConfigData data in dic.Values) {
                // Keeps only copy bags of bag type 5 whose elite spot matches this NPC's spot.
                if (data.getBagType() != 5) continue;
                if (data.getEliteSpot() == m_eliteSpot) {
                    m_eliteCopyBagList.Add(data);
                }
            }
        }
        if (m_eliteCopyBagList.Count == 0) return;
        // Only the first match is used, in the order the config dictionary yields its values.
        CopyBagConfigData copyBagConfig = m_eliteCopyBagList[0];
        int state = AppCC.instance.copyController.getEliteCopyBagState(copyBagConfig.getId());
        m_labelTxt.text = copyBagConfig.getName();
        // State 0 hides the item. Any other state shows it, with the level lock if the player is
        // below the first copy's open level.
        if (state != 0)
        {
            show();
            CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(9, copyBagConfig.getFirstCopyID()) as CopyConfigData;
            int needLevel = copyConfig.getOpenLevel();
            int playerLevel = AppCC.instance.myPlayerController.getRoleData().getLevel();
            if (needLevel > playerLevel) {
                m_lockLvObj.SetActive(true);
                this.m_needLvTxt.text = LanguageConfig.instance.getCommonString(2674, needLevel);
            }
        }
        else {
            hide();
        }
    }

    /// <summary>
    /// Returns before the base call when the flag image is missing, so the base never sees the
    /// state. Otherwise everything is reset first, and only NPCs of config type 99 with a copy-bag
    /// config go on to show anything. States other than 1 and 2 stay hidden.
    /// </summary>
    public override void setNPCState(int state, object param)
    {
        if (m_qiZiImage == null) return;
        base.setNPCState(state, param);

        reset();

        NPCConfigData config = ConfigDataManagerCenter.getInstance().getData(8, getNPCID()) as NPCConfigData;
        if (config == null) return;
        if (config.getType() != 99)
        {
            return;
        }
        CopyBagConfigData copyBagConfig = ConfigDataManagerCenter.getInstance().getData(17, config.getCopyBagID()) as CopyBagConfigData;
        if (copyBagConfig == null) return;
        m_labelTxt.text = copyBagConfig.getName();

        if (state == 2)
        {
            m_starContainer.SetActive(true);
            m_passSpotImage.SetActive(true);
            m_qiZiImage.SetActive(true);
            // A pending reveal leaves these at zero scale, so they are set back to full size here.
            m_newSpotImage.transform.localScale = Vector3.one;
            m_qiZiImage.transform.localScale = Vector3.one;
            m_myPlayerImage.transform.localScale = Vector3.one;
            m_qiZiImage.gameObject.transform.localPosition = new Vector3(0f, 0.45f, 0.48f);

            if (copyBagConfig.getBagType() == 5) {
                KeyValueVO conditionData = ApplicationControllerCenter.getInstance().copyApplicationController().getEliteCopyBagStar(copyBagConfig.getId());
            }
            else if (copyBagConfig.getBagType() == 1) {
                CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(9, copyBagConfig.getFirstCopyID()) as CopyConfigData;
                List<KeyValueVO> conditions = copyConfig.getPassConditionList();
                // One star object per pass condition, matched by order. For example, with three
                // conditions where only the first two are achieved, stars 0 and 1 are on and star
                // 2 is off. The star list must hold at least as many objects as there are
                // conditions.
                int i = 0;
                foreach (KeyValueVO kv in conditions)
                {
                    int key = kv.m_key;
                    GameObject starObj = m_starObjList[i];
                    bool isStarGet = ApplicationControllerCenter.getInstance().copyApplicationController().isCopyStarGet(key, copyConfig.getID());
                    if (!isStarGet)
                    {
                        starObj.SetActive(false);
                    }
                    else
                    {
                        starObj.SetActive(true);
                    }
                    i++;
                }
            }
        }
        else if (state == 1)
        {
            show();
            // A true bool means a reveal is pending. The markers are active but at zero scale, so
            // playSpotAnimation can grow them, and the lock and looping label wait for its
            // completion. A false or non-bool param shows the final layout at once.
            if (param is bool && (bool)param)
            {
                m_newSpotImage.SetActive(true);
                m_qiZiImage.SetActive(true);
                m_newSpotImage.transform.localScale = Vector3.zero;
                m_qiZiImage.transform.localScale = Vector3.zero;
                m_myPlayerImage.transform.localScale = Vector3.zero;
            }
            else
            {
                m_newSpotImage.SetActive(true);
                m_qiZiImage.SetActive(true);
                m_newSpotImage.transform.localScale = Vector3.one;
                m_qiZiImage.transform.localScale = Vector3.one;
                m_myPlayerImage.transform.localScale = Vector3.one;
                m_qiZiImage.gameObject.transform.localPosition = new Vector3(0f, 0.45f, 0.48f);

                CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(9, copyBagConfig.getFirstCopyID()) as CopyConfigData;
                int needLevel = copyConfig.getOpenLevel();
                int playerLevel = AppCC.instance.myPlayerController.getRoleData().getLevel();
                if (playerLevel < needLevel && m_lockLvObj != null)
                {
                    m_lockLvObj.SetActive(true);
                    this.m_needLvTxt.text = LanguageConfig.instance.getCommonString(2674, needLevel);
                }

                playZiLoopAnimation();
            }
        }
    }

    public void onLookAtStart()
    {
        // Set before the camera call, because tryLookAtCopyItem may invoke onLookAtComplete
        // straight away when there is no camera or the item is already selected.
        animatingItem = this;
        CopyCamera.tryLookAtCopyItem(this, onLookAtComplete);
    }

    public void onLookAtComplete()
    {
        m_newOpenTeXiao.gameObject.SetActive(true);
        m_newOpenTeXiao.Play(true);
        m_bPlayerNewEffect = true;

        playSpotAnimation();
    }

    protected override bool checkNeedUpdate()
    {
        return false;
    }
}
