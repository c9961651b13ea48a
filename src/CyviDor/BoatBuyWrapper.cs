/*
 * Drives a boat list and upgrade panel: it lists the boat models of the current type in a pooled
 * grid, shows the selected boat's details and sends upgrade requests. updateAvatarTap rebuilds the
 * list through initAvatarList and createitem and then picks an item. Item clicks come in through
 * onClickHookWrapper, which marks the selection with setCheck and fills the right-hand side with
 * setBoatDetails. Button clicks become facade notifications, and the two upgrade buttons fill the
 * shared m_msg and set m_isClick. playAnimation queues the returned exp gains, and playCurExp
 * shows them one at a time on m_timer callbacks before calling updateAvatarTap again. m_isPlay and
 * m_isClick keep a refresh or a second upgrade from cutting into a running animation.
 */
namespace CyviDor {
    using com.bridano.v2.item;
    using com.bridano.v2.mail;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class BoatBuyWrapper : UIWrapper, IPromptEventListener, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        public UIWrapper m_AvatarContainer;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Pool of item wrappers that createitem fills; an item's index here is the grid index
        /// passed to lookAt and the base of m_curCount. Items past m_sortList.Count are hidden
        /// rather than removed, which is why the scans below check visible.
        /// </summary>
        protected List<BoatBuyItemWrapper> m_mySelectList;
        public UIWrapper m_levelCon;
        public UILabelWrapper m_LowCountTxt;
        public UIImageButtonWrapper m_btnLow;
        public UIImageButtonWrapper m_btnHigh;
        public TextFieldWrapper m_PBExp;
        public UILabelWrapper m_fullTxt;
        public UIImageButtonWrapper m_btnEquip;
        public UIWrapper m_copyCon;
        public UIImageButtonWrapper m_btnFight;
        public UIWrapper m_notGetCon;
        public UILabelWrapper m_openTxt;
        public TextFieldWrapper m_nameTxt;
        /// <summary>
        /// Rows for the selected boat's per-level attributes; each filler stops at this list's
        /// count, so attributes beyond it are not shown.
        /// </summary>
        public List<TextFieldWrapper> m_attrList;
        /// <summary>
        /// Each wrapper's GameObject name must parse as an int attribute id, because onInitWrapper
        /// calls int.Parse on it and stores the id as the wrapper's param.
        /// </summary>
        public List<TextFieldWrapper> m_totleAttrList;
        public UIWrapper m_talantCon;
        /// <summary>
        /// Same naming rule as m_totleAttrList; onInitWrapper gives each button the key "talant",
        /// which the click handler uses to open the tips.
        /// </summary>
        public List<UIImageButtonWrapper> m_talantList;
        public UIDragHookWrapper m_boatHook;
        public TextFieldWrapper m_countTxt;
        public UIImageButtonWrapper m_btnPaoShang;
        public TextFieldWrapper m_attr34Txt;
        public TextFieldWrapper m_goldTxt;
        public UIImageButtonWrapper m_btnAttr34;
        public UIImageButtonWrapper m_btnGold;
        public UIEffectHookWrapper m_effectLv1;
        public UIEffectHookWrapper m_effectLv2;
        public UIEffectHookWrapper m_effectBaoji;
        public TweenPosition m_waitTween;
        /// <summary>
        /// Created in onInitWrapper with the m_waitSecs interval and onTimeCount as its callback,
        /// then stopped; playCurExp starts it and stopTimer halts it.
        /// </summary>
        private STTimer m_timer;
        public UIWrapper m_containFloat;
        public EffectUILablWrapper m_sourceTxt;
        /// <summary>
        /// Item id of the last item shown by setBoatDetails; updateAvatarTap selects this item
        /// again first when it rebuilds the list.
        /// </summary>
        [HideInInspector]
        public int m_curWearKey;
        /// <summary>
        /// Boat type used by initAvatarList to filter the Boat config table.
        /// </summary>
        [HideInInspector]
        public int m_curBoatType;
        /// <summary>
        /// Transport id of the boat on the right-hand side; resetRight sets it to 0, and the
        /// upgrade requests and playAnimation read it.
        /// </summary>
        private int m_selectBoatid;
        [HideInInspector]
        public int m_totleCount;
        [HideInInspector]
        public int m_curCount;
        /// <summary>
        /// One request object, created once and refilled before each upgrade notification.
        /// </summary>
        private MessageRiseTransportReq m_msg;
        private CarrierScene m_scene;
        /// <summary>
        /// Running exp value for the animation. playAnimation sets it to the transport's exp minus
        /// all queued gains, and each step adds one gain back: exp 150 with gains [20, 30] gives
        /// 100, then 120, then 150.
        /// </summary>
        private int m_addOn;
        /// <summary>
        /// Index of the next gain in m_addExpList that playCurExp will show.
        /// </summary>
        private int m_curIndex;
        /// <summary>
        /// True while gains are being animated; the upgrade buttons and a second start in
        /// playAnimation are ignored while it is set.
        /// </summary>
        private bool m_isPlay;
        /// <summary>
        /// Set when an upgrade request is sent and cleared when the animation ends or on reset;
        /// while it is true, updateAvatarTap does nothing.
        /// </summary>
        private bool m_isClick;
        private List<int> m_addExpList;
        /// <summary>
        /// Temporary transport record, reused on each animation step to show the intermediate exp
        /// and level without touching the real transport.
        /// </summary>
        private ClientTransportInfo fakeInfo;
        /// <summary>
        /// Models of m_curBoatType with a non-negative active id, in the Boat table's enumeration
        /// order.
        /// </summary>
        private List<BoatModelConfigData> m_sortList;
        /// <summary>
        /// Used both as the wait tween's duration and as the animation timer's interval.
        /// </summary>
        public float m_waitSecs = 0.1f;
        private bool m_bFirstSet = true;

        /// <summary>
        /// Fills the grid from m_sortList and reuses existing item wrappers before creating new
        /// ones. Listeners are added only to newly created items, so a reused item is never
        /// subscribed twice. If the list shrinks, the extra pooled items past m_sortList.Count are
        /// hidden after this loop.
        /// </summary>
        public void createitem()
        {
            int usedCount = 0;
            int count = this.m_sortList.Count;
            // The counters restart with each fill; m_curCount stays 0 until setCheck marks an
            // item.
            this.m_totleCount = count;
            this.m_curCount = 0;
            for (int i = 0; i < count; i++)
            {
                BoatModelConfigData config = this.m_sortList[i];
                BoatBuyItemWrapper item = null;
                if (usedCount >= this.m_mySelectList.Count)
                {
                    GameObject itemObject = this.m_MyGrid.createItem();
                    item = itemObject.GetComponent<BoatBuyItemWrapper>();
                    item.addListener(this);
                    item.buttonKey = StringUtils.combine("avatar", new object[0]);
                    item.m_equipAnimation.initWrapperImmediate();
                    this.m_mySelectList.Add(item);
                }
                else
                {
                    item = this.m_mySelectList[usedCount];
                }
                // A reused item may still show an equip animation from an earlier fill, so every
                // item hides it before getting new details.
                item.m_equipAnimation.hide();
                item.show();
                item.setDetails(config);
                usedCount++;
            }
            for (int j = usedCount; j < this.m_mySelectList.Count; j++)
            {
                this.m_mySelectList[j].hide();
            }
            this.m_bFirstSet = false;
        }

        /// <summary>
        /// Returns null before onInitWrapper creates the pool or for an index outside it; the index
        /// is a pool index, so the item returned may be hidden.
        /// </summary>
        public GameObject getItemByIndex(int index)
        {
            return ((((this.m_mySelectList != null) && (index >= 0)) && (index < this.m_mySelectList.Count)) ? this.m_mySelectList[index].gameObject : null);
        }

        /// <summary>
        /// Looks up the active config for the given level and this transport's id. When the lookup
        /// returns null, an empty dictionary comes back, so callers such as updateFosterInfo can
        /// loop over the result without a null check.
        /// </summary>
        public static Dictionary<int, int> getBoatAddAttrDic(ClientTransportInfo transInfo, int realLv)
        {
            BoatActiveConfigData config = ConfigDataManagerCenter.getBoatActiveConfigByLevel(realLv, transInfo.transport_id);
            if (config == null)
            {
                return new Dictionary<int, int>();
            }
            return config.getAttrDic();
        }

        /// <summary>
        /// Refills m_sortList in place. Every value in the Boat table must be a
        /// BoatModelConfigData, because the foreach cast throws otherwise; models with a negative
        /// active id are skipped.
        /// </summary>
        private void initAvatarList()
        {
            if (this.m_sortList == null)
            {
                this.m_sortList = new List<BoatModelConfigData>();
            }
            else
            {
                this.m_sortList.Clear();
            }
            Dictionary<int, BaseConfigData> boatConfigs = CDMC.instance.getDataArray(ConfigDataType.Boat);
            foreach (BoatModelConfigData item in boatConfigs.Values)
            {
                if (item.getType() == this.m_curBoatType)
                {
                    if (item.getBoatActiveID() < 0)
                    {
                        continue;
                    }
                    this.m_sortList.Add(item);
                }
            }
        }

        /// <summary>
        /// Only the pooled BoatBuyItemWrapper items register this listener (in createitem), so the
        /// cast holds for every wrapper that reaches here; the selection marker is set, then the
        /// detail side is filled.
        /// </summary>
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            this.setCheck((BoatBuyItemWrapper)wrapper);
            this.setBoatDetails((BoatBuyItemWrapper)wrapper);
        }

        /// <summary>
        /// Disposes each child wrapper through the helper and nulls the field so nothing later
        /// reaches a disposed wrapper; m_scene is only dereferenced.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_levelCon, false, destroy, true);
            this.m_levelCon = null;
            UIWrapperHelper.instance.dispose(this.m_LowCountTxt, false, destroy, true);
            this.m_LowCountTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnLow, false, destroy, true);
            this.m_btnLow = null;
            UIWrapperHelper.instance.dispose(this.m_btnHigh, false, destroy, true);
            this.m_btnHigh = null;
            UIWrapperHelper.instance.dispose(this.m_btnEquip, false, destroy, true);
            this.m_btnEquip = null;
            UIWrapperHelper.instance.dispose(this.m_fullTxt, false, destroy, true);
            this.m_fullTxt = null;
            UIWrapperHelper.instance.dispose(this.m_PBExp, false, destroy, true);
            this.m_PBExp = null;
            UIWrapperHelper.instance.dispose(this.m_copyCon, false, destroy, true);
            this.m_copyCon = null;
            UIWrapperHelper.instance.dispose(this.m_notGetCon, false, destroy, true);
            this.m_notGetCon = null;
            UIWrapperHelper.instance.dispose(this.m_openTxt, false, destroy, true);
            this.m_openTxt = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_attrList, false, destroy, true);
            this.m_attrList = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_totleAttrList, false, destroy, true);
            this.m_totleAttrList = null;
            UIWrapperHelper.instance.dispose(this.m_talantCon, false, destroy, true);
            this.m_talantCon = null;
            UIWrapperHelper.instance.dispose(this.m_boatHook, false, destroy, true);
            this.m_boatHook = null;
            UIWrapperHelper.instance.dispose(this.m_countTxt, false, destroy, true);
            this.m_countTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnPaoShang, false, destroy, true);
            this.m_btnPaoShang = null;
            UIWrapperHelper.instance.dispose(this.m_attr34Txt, false, destroy, true);
            this.m_attr34Txt = null;
            UIWrapperHelper.instance.dispose(this.m_goldTxt, false, destroy, true);
            this.m_goldTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnAttr34, false, destroy, true);
            this.m_btnAttr34 = null;
            UIWrapperHelper.instance.dispose(this.m_btnGold, false, destroy, true);
            this.m_btnGold = null;
            UIWrapperHelper.instance.dispose(this.m_containFloat, false, destroy, true);
            this.m_containFloat = null;
            UIWrapperHelper.instance.dispose(this.m_sourceTxt, false, destroy, true);
            this.m_sourceTxt = null;
            UIWrapperHelper.instance.dispose(this.m_effectLv1, false, destroy, true);
            this.m_effectLv1 = null;
            UIWrapperHelper.instance.dispose(this.m_effectLv2, false, destroy, true);
            this.m_effectLv2 = null;
            UIWrapperHelper.instance.dispose(this.m_effectBaoji, false, destroy, true);
            this.m_effectBaoji = null;
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(this.m_talantList, false, destroy, true);
            this.m_talantList = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_attrList, false, destroy, true);
            this.m_attrList = null;
            UIWrapperHelper.instance.dispose(this.m_AvatarContainer, false, destroy, true);
            this.m_AvatarContainer = null;
            UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy, true);
            this.m_MyGrid = null;
            UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
            this.m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose<BoatBuyItemWrapper>(this.m_mySelectList, false, destroy, true);
            this.m_mySelectList = null;
            UIWrapperHelper.instance.dispose(this.m_btnFight, false, destroy, true);
            this.m_btnFight = null;
            UIWrapperHelper.instance.dispose(this.m_btnLow, false, destroy, true);
            this.m_btnLow = null;
            UIWrapperHelper.instance.dispose(this.m_nameTxt, false, destroy, true);
            this.m_nameTxt = null;
            this.m_scene = null;
        }

        /// <summary>
        /// Must run before the other methods, because it creates the pool list, the timer and the
        /// reused request, and it wires this object as listener of every button.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            this.m_mySelectList = new List<BoatBuyItemWrapper>();
            this.m_btnLow.addListener(this);
            this.m_btnHigh.addListener(this);
            this.m_btnFight.addListener(this);
            this.m_btnEquip.addListener(this);
            this.m_btnPaoShang.addListener(this);
            this.m_btnGold.addListener(this);
            this.m_btnAttr34.addListener(this);
            // The wait tween only gets its duration here; it is left disabled at its start.
            this.m_waitTween.duration = this.m_waitSecs;
            this.m_waitTween.enabled = false;
            this.m_waitTween.ResetToBeginning();
            this.m_timer = new STTimer(this.m_waitSecs, new STTimer.EventHandler(this.onTimeCount));
            this.m_timer.Stop();
            this.m_msg = new MessageRiseTransportReq();
            foreach (TextFieldWrapper wrapper in this.m_totleAttrList)
            {
                // Throws FormatException if a wrapper's name is not a number; the parsed id picks
                // the icon sprite and becomes the param that updateTotleAttr reads.
                int attrID = int.Parse(wrapper.name);
                wrapper.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", attrID);
                wrapper.setParam(attrID);
            }
            foreach (UIImageButtonWrapper talantBtn in this.m_talantList)
            {
                // The talent id from the name drives the icon, the label text and the param that
                // updateTalantInfo and the tips notification read.
                int talantID = int.Parse(talantBtn.name);
                talantBtn.setParam(talantID);
                talantBtn.m_btnIconSP.spriteName = StringUtils.combine("spe", talantID);
                talantBtn.m_imageLabel.text = ConfigDataManagerCenter.getTalantName(talantID);
                talantBtn.addListener(this);
                talantBtn.buttonKey = "talant";
            }
        }

        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string str = (string) param;
            }
        }

        /// <summary>
        /// Dispatches on which button was clicked. The specific buttons are compared by identity
        /// first, and only if none of them matches is the "talant" key checked.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_btnEquip))
            {
                // setBoatDetails writes 0 to this param for boats with status 0 or 1 and 1 for
                // other statuses; with 0, a guide prompt is shown instead of an equip request.
                if (((int) this.m_btnEquip.m_imageLabel.getParam()) == 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x850, new object[0]), true, PromptDefine.AudioStyle.Common);
                }
                else
                {
                    // For equippable boats, setBoatDetails stores the item's uid string as the
                    // button's param, which is sent as m_param.
                    string param = (string) this.m_btnEquip.getParam();
                    KeyValueVO data = new KeyValueVO(0, 0) {
                        m_key = 0,
                        m_param = param
                    };
                    ApplicationFacade.getInstance().SendNotification("AVATAR_REQ_DO", data);
                }
            }
            else if (wrapper.Equals(this.m_btnLow))
            {
                // updateFosterInfo writes 1 here when the player holds enough of the normal
                // upgrade's consumable and 0 when not; with 0, the acquire window is opened
                // instead.
                int lowAffordable = (int) this.m_btnLow.m_userLabel.getParam();
                if (lowAffordable == 0)
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", 0x22);
                }
                else
                {
                    // A click while gains are still animating is dropped, so no new request is
                    // sent mid-animation.
                    if (this.m_isPlay)
                    {
                        return;
                    }
                    // The rise type is kept on the progress bar's content label so that playCurExp
                    // can choose between the normal and advanced critical checks.
                    this.m_PBExp.m_content.setParam(1);
                    this.m_isClick = true;
                    this.m_msg.transport_id = this.m_selectBoatid;
                    // The rise count is the enhance count from the level's active config, which
                    // updateFosterInfo stored on this label.
                    this.m_msg.rise_count = (int) this.m_LowCountTxt.getParam();
                    this.m_msg.rise_type = 1;
                    ApplicationFacade.getInstance().SendNotification("FOSTER_TRANSPORT_DO", this.m_msg);
                }
            }
            else if (wrapper.Equals(this.m_btnFight))
            {
                // The fight button's param is the copy id that setBoatDetails stores for boats
                // with status 1.
                int key = (int) ((IUIParamWrapper) wrapper).getParam();
                ApplicationFacade.getInstance().SendNotification("ENTER_SINGLE_COPY_DO", key);
            }
            else if (wrapper.Equals(this.m_btnHigh))
            {
                // Set by updateFosterInfo from the advanced consumable count; with 0, a VIP
                // upgrade notification is sent with a language string.
                int highAffordable = (int) this.m_btnHigh.m_userLabel.getParam();
                if (highAffordable == 0)
                {
                    string s = LanguageConfig.instance.getCommonString(0x73d, new object[0]);
                    ApplicationFacade.getInstance().SendNotification("ASK_UP_VIP", s);
                }
                else
                {
                    if (this.m_isPlay)
                    {
                        return;
                    }
                    this.m_PBExp.m_content.setParam(2);
                    this.m_isClick = true;
                    this.m_msg.transport_id = this.m_selectBoatid;
                    // The advanced path always requests a single rise.
                    this.m_msg.rise_count = 1;
                    this.m_msg.rise_type = 2;
                    ApplicationFacade.getInstance().SendNotification("FOSTER_TRANSPORT_DO", this.m_msg);
                }
            }
            else if (wrapper.buttonKey.Equals("talant"))
            {
                int cardID = (int) ((IUIParamWrapper) wrapper).getParam();
                ApplicationFacade.getInstance().SendNotification("OPEN_BOAT_TALANT_TIPS", cardID);
            }
            else if (wrapper.Equals(this.m_btnPaoShang))
            {
                // The window leaves its boat scene (the role walks back) before the scene change
                // tears the role's model down.
                GameFunction.hideMediator(WindowMediatorNameDefine.BOAT_MEDIATOR);
                ApplicationFacade.getInstance().SendNotification("ENTER_SHIP_SCENE");
            }
            else if (wrapper.Equals(this.m_btnGold))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
            }
            else if (wrapper.Equals(this.m_btnAttr34))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", 0x22);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Appends the new gains to the queue and sets m_addOn back to the exp before those gains,
        /// using the transport's current exp. The animation starts only if none is running; if the
        /// transport is not found, nothing happens.
        /// </summary>
        public void playAnimation(List<int> expList)
        {
            ClientTransportInfo transport = AppCC.instance.itemController.getTransport(this.m_selectBoatid);
            if (transport != null)
            {
                if (this.m_addExpList == null)
                {
                    this.m_addExpList = new List<int>();
                }
                this.m_addOn = transport.exp;
                foreach (int gainExp in expList)
                {
                    this.m_addExpList.Add(gainExp);
                    this.m_addOn -= gainExp;
                }
                if (!this.m_isPlay)
                {
                    this.m_isPlay = true;
                    this.m_curIndex = 0;
                    this.playCurExp();
                }
            }
        }

        /// <summary>
        /// Shows one queued gain per call; the timer callback calls it again until the queue is
        /// used up. At the end it clears the animation state and then calls updateAvatarTap, which
        /// only works because m_isClick was cleared first.
        /// </summary>
        private void playCurExp()
        {
            if (this.m_curIndex >= this.m_addExpList.Count)
            {
                this.stopTimer();
                this.m_isPlay = false;
                this.m_isClick = false;
                this.m_curIndex = 0;
                this.m_addExpList.Clear();
                this.m_addOn = 0;
                this.updateAvatarTap(this.m_curBoatType);
            }
            else
            {
                ClientTransportInfo transport = AppCC.instance.itemController.getTransport(this.m_selectBoatid);
                if (transport != null)
                {
                    int gainExp = this.m_addExpList[this.m_curIndex];
                    // The configs before and after adding this gain are compared, so a level
                    // change is detected per step: exp 90 plus gain 20 crossing a range that ends
                    // at 99 gives two different levels.
                    BoatActiveConfigData oldConfig = ConfigDataManagerCenter.getBoatActiveConfigBy(this.m_addOn, transport.transport_id);
                    this.m_addOn += gainExp;
                    BoatActiveConfigData newConfig = ConfigDataManagerCenter.getBoatActiveConfigBy(this.m_addOn, transport.transport_id);
                    if (this.fakeInfo == null)
                    {
                        this.fakeInfo = new ClientTransportInfo();
                    }
                    this.fakeInfo.transport_id = transport.transport_id;
                    this.fakeInfo.gain_time = transport.gain_time;
                    this.fakeInfo.status = transport.status;
                    this.fakeInfo.exp = this.m_addOn;
                    // The temporary record takes the level of the config that matches the
                    // accumulated exp, so updateFosterInfo shows the intermediate level and bar.
                    this.fakeInfo.level = newConfig.getLevel();
                    this.updateFosterInfo(this.fakeInfo);
                    // 1 or 2 as set by the upgrade buttons; after reset it is -1, and then no
                    // critical effect is played.
                    int riseType = (int) this.m_PBExp.m_content.getParam();
                    bool isCritical = false;
                    if (riseType == 1)
                    {
                        isCritical = newConfig.isNormalBestGet(gainExp);
                    }
                    else if (riseType == 2)
                    {
                        isCritical = newConfig.isAdvanceBestGet(gainExp);
                    }
                    if (isCritical)
                    {
                        // Each effect is stopped and hidden before it plays, so that quick steps
                        // restart it instead of overlapping it.
                        this.m_effectBaoji.stop(false);
                        this.m_effectBaoji.hide();
                        this.m_effectBaoji.play(string.Empty, null, false, 0f);
                    }
                    if (oldConfig.getLevel() != newConfig.getLevel())
                    {
                        this.m_effectLv1.stop(false);
                        this.m_effectLv1.hide();
                        this.m_effectLv2.stop(false);
                        this.m_effectLv2.hide();
                        this.m_effectLv1.play(string.Empty, null, false, 0f);
                        this.m_effectLv2.play(string.Empty, null, false, 0f);
                    }
                    // Each gain gets its own clone of the hidden source label in the float
                    // container, which shows the number.
                    GameObject floatObject = UIWrapperHelper.instance.clone(this.m_sourceTxt.gameObject, this.m_containFloat.gameObject);
                    floatObject.SetActive(true);
                    EffectUILablWrapper floatLabel = floatObject.GetComponent<EffectUILablWrapper>();
                    floatLabel.showEffectTxt(gainExp.ToString());
                    this.m_curIndex++;
                    // The timer is started only once per run; later steps come from its
                    // onTimeCount callback.
                    if (!this.m_timer.isStart())
                    {
                        this.m_timer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Puts the panel back into its empty state. The rise-type and label params become -1, the
        /// gain queue is cleared and the timer is stopped, so no pending callback can drive
        /// playCurExp.
        /// </summary>
        public void reset()
        {
            this.resetList();
            this.m_nameTxt.reset();
            this.m_bFirstSet = true;
            this.resetRight();
            this.m_PBExp.setParam(-1);
            this.m_PBExp.m_label.setParam(-1);
            this.m_PBExp.m_content.setParam(-1);
            this.m_isPlay = false;
            this.m_isClick = false;
            this.m_sourceTxt.gameObject.SetActive(false);
            if (this.m_addExpList != null)
            {
                this.m_addExpList.Clear();
            }
            this.stopTimer();
            this.setPaoShanState();
        }

        private void resetList()
        {
        }

        /// <summary>
        /// Hides the three status containers and clears the selected transport id; setBoatDetails
        /// calls it and then shows the container for the boat's status.
        /// </summary>
        private void resetRight()
        {
            this.m_levelCon.hide();
            this.m_copyCon.hide();
            this.m_notGetCon.hide();
            this.m_selectBoatid = 0;
        }

        /// <summary>
        /// The notice dot is shown when the mail list for the given category has entries; the
        /// button is shown only when the player's system check passes.
        /// </summary>
        public void setPaoShanState()
        {
            List<ClientMailInfo> mailListBy = AppCC.instance.mailController.getMailListBy(0x1c);
            if (mailListBy.Count > 0)
            {
                this.m_btnPaoShang.m_noticeSP.show();
            }
            else
            {
                this.m_btnPaoShang.m_noticeSP.hide();
            }
            if (AppCC.instance.myPlayerController.isSysOpen((int) com.bridano.v2.enm.kSysID.enmSystemID_PaoShang))
            {
                this.m_btnPaoShang.show();
            }
            else
            {
                this.m_btnPaoShang.hide();
            }
        }

        public void setSceneScript(CarrierScene scene)
        {
            this.m_scene = scene;
        }

        /// <summary>
        /// The null check lets reset run before onInitWrapper has created the timer.
        /// </summary>
        public void stopTimer()
        {
            if (this.m_timer != null)
            {
                this.m_timer.Stop();
            }
        }

        /// <summary>
        /// Writes the role's wood amount into m_attr34Txt and its gold amount into m_goldTxt,
        /// formatted by GameFunction.
        /// </summary>
        public void updateMyValue()
        {
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            string woodText = GameFunction.formatNumberText(roleData.getWood());
            this.m_attr34Txt.m_label.text = woodText;
            string goldText = GameFunction.formatNumberText(roleData.getGold());
            this.m_goldTxt.m_label.text = goldText;
        }

        /// <summary>
        /// Reads each button's talent id from its param, set in onInitWrapper, and shows the
        /// player's level for that talent with a language string.
        /// </summary>
        public void updateTalantInfo()
        {
            foreach (UIImageButtonWrapper wrapper in this.m_talantList)
            {
                int talantID = (int) wrapper.getParam();
                wrapper.setParam(talantID);
                int boatTalantLevel = AppCC.instance.itemController.getBoatTalantLevel(talantID);
                wrapper.m_userLabel.text = LanguageConfig.instance.getCommonString(0x369, new object[] { boatTalantLevel });
            }
        }

        /// <summary>
        /// Shows the summed transport attributes for each id in m_totleAttrList; an id missing from
        /// the dictionary is shown as 0.
        /// </summary>
        public void updateTotleAttr()
        {
            Dictionary<int, int> transportAddAttrDic = AppCC.instance.itemController.getTransportAddAttrDic();
            foreach (TextFieldWrapper wrapper in this.m_totleAttrList)
            {
                int key = (int) wrapper.getParam();
                int attrValue = 0;
                if (transportAddAttrDic.ContainsKey(key))
                {
                    attrValue = transportAddAttrDic[key];
                }
                string pkAttriName = ConfigDataManagerCenter.getPkAttriName(key);
                wrapper.m_content.text = LanguageConfig.instance.getCommonString(0x76d, new object[] { pkAttriName, attrValue });
            }
        }

        /// <summary>
        /// Ignored while an upgrade is waiting for or running its animation, so a refresh cannot
        /// rebuild the list mid-animation. Otherwise it refreshes values, rebuilds the list and
        /// selects an item.
        /// </summary>
        public void updateAvatarTap(int curBoatType)
        {
            if (!this.m_isClick)
            {
                this.m_isPlay = false;
                this.m_isClick = false;
                this.updateMyValue();
                RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
                this.m_curBoatType = curBoatType;
                this.updateTalantInfo();
                this.updateTotleAttr();
                this.initAvatarList();
                this.createitem();
                BoatBuyItemWrapper wearKeyItem = null;
                BoatBuyItemWrapper equippedItem = null;
                BoatBuyItemWrapper firstItem = null;
                int count = this.m_mySelectList.Count;
                // Selection order is: the item whose id equals m_curWearKey, else the last
                // equipped status-2 item seen, else the first visible item. The loop stops at the
                // wear-key match, so with ids [5, 7, 9], key 7 and 9 equipped, 7 is chosen and 9
                // is never checked.
                for (int i = 0; i < count; i++)
                {
                    BoatBuyItemWrapper item = this.m_mySelectList[i];
                    if (item.visible)
                    {
                        if (firstItem == null)
                        {
                            firstItem = item;
                            // The pool index is kept on the label's param so that lookAt can
                            // scroll to the chosen item after the loop.
                            firstItem.m_labelTxt.setParam(i);
                        }
                        int itemID = item.m_itemID;
                        if (item.m_status == (kTransportStatus) 2)
                        {
                            string avatarID = item.m_uid;
                            if (roleData.isAvatarEquip(avatarID))
                            {
                                equippedItem = item;
                                equippedItem.m_labelTxt.setParam(i);
                            }
                        }
                        if (itemID.Equals(this.m_curWearKey))
                        {
                            wearKeyItem = item;
                            wearKeyItem.m_labelTxt.setParam(i);
                            break;
                        }
                    }
                }
                if (wearKeyItem != null)
                {
                    wearKeyItem.notifyClick(true);
                    int gridIndex = (int) wearKeyItem.m_labelTxt.getParam();
                    this.m_MyGrid.lookAt(gridIndex);
                }
                else if (equippedItem != null)
                {
                    equippedItem.notifyClick(true);
                    int gridIndex = (int) equippedItem.m_labelTxt.getParam();
                    this.m_MyGrid.lookAt(gridIndex);
                }
                else if (firstItem != null)
                {
                    firstItem.notifyClick(true);
                    int gridIndex = (int) firstItem.m_labelTxt.getParam();
                    this.m_MyGrid.lookAt(gridIndex);
                }
            }
        }

        /// <summary>
        /// Shows the progress within the current level and either the max-level state or the
        /// upgrade costs. The exp range is inclusive: range 100..199 with exp 150 gives 50 of 100,
        /// which fills half the bar.
        /// </summary>
        private void updateFosterInfo(ClientTransportInfo transinfo)
        {
            BoatActiveConfigData boatActiveConfigByLevel = ConfigDataManagerCenter.getBoatActiveConfigByLevel(transinfo.level, transinfo.transport_id);
            bool isFullLevel = boatActiveConfigByLevel.isFull();
            int exp = transinfo.exp;
            int curExp = exp - boatActiveConfigByLevel.getExpRange().m_key;
            int totleExp = (boatActiveConfigByLevel.getExpRange().m_value - boatActiveConfigByLevel.getExpRange().m_key) + 1;
            this.updatePBState(curExp, totleExp);
            Dictionary<int, int> boatAddAttrDic = getBoatAddAttrDic(transinfo, transinfo.level);
            // The next level's attributes feed the "+N" increase shown per row when the level is
            // not full.
            Dictionary<int, int> nextAttrDic = getBoatAddAttrDic(transinfo, transinfo.level + 1);
            if (isFullLevel)
            {
                this.m_fullTxt.show();
                this.m_btnLow.hide();
                this.m_btnHigh.hide();
                this.m_PBExp.m_label.hide();
                this.m_PBExp.m_content.hide();
                this.m_PBExp.m_content2.hide();
                int attrIndex = 0;
                foreach (int attrID in boatAddAttrDic.Keys)
                {
                    if (attrIndex >= this.m_attrList.Count)
                    {
                        break;
                    }
                    int attrValue = boatAddAttrDic[attrID];
                    TextFieldWrapper wrapper = this.m_attrList[attrIndex];
                    wrapper.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", attrID);
                    // At max level there is no next level, so each row shows +0.
                    wrapper.m_label.text = StringUtils.combine("+", 0);
                    wrapper.show();
                    attrIndex++;
                }
            }
            else
            {
                this.m_fullTxt.hide();
                this.m_btnLow.show();
                this.m_btnHigh.show();
                // The first entry of each consume list sets the cost shown on the button and the
                // count checked against the player's stock.
                KeyValueVO comsumeListFirstVO = ConsumeUtility.getComsumeListFirstVO(boatActiveConfigByLevel.getConsume().m_key, boatActiveConfigByLevel.getConsume().m_value);
                KeyValueVO advConsumeVO = ConsumeUtility.getComsumeListFirstVO(boatActiveConfigByLevel.getAdvConsume().m_key, boatActiveConfigByLevel.getAdvConsume().m_value);
                int enhanceCount = boatActiveConfigByLevel.getEnhanceCount();
                this.m_LowCountTxt.text = LanguageConfig.instance.getCommonString(0x798, new object[] { enhanceCount });
                this.m_LowCountTxt.setParam(enhanceCount);
                this.m_btnLow.m_userLabel.text = LanguageConfig.instance.getCommonString(0x7c1, new object[] { comsumeListFirstVO.m_value });
                int myCountBy = ConsumeUtility.getMyCountBy(comsumeListFirstVO.m_key, string.Empty);
                // The 0/1 written to the label's param is what onUIButtonWrapperClick reads to
                // decide between sending the upgrade and opening the acquire or VIP path.
                if (myCountBy < comsumeListFirstVO.m_value)
                {
                    this.m_btnLow.m_userLabel.startErrorFlash();
                    this.m_btnLow.m_userLabel.setParam(0);
                }
                else
                {
                    this.m_btnLow.m_userLabel.setOrignalColor();
                    this.m_btnLow.m_userLabel.setParam(1);
                }
                this.m_btnHigh.m_userLabel.text = advConsumeVO.m_value.ToString();
                int advCount = ConsumeUtility.getMyCountBy(advConsumeVO.m_key, string.Empty);
                if (advCount < advConsumeVO.m_value)
                {
                    this.m_btnHigh.m_userLabel.startErrorFlash();
                    this.m_btnHigh.m_userLabel.setParam(0);
                }
                else
                {
                    this.m_btnHigh.m_userLabel.setOrignalColor();
                    this.m_btnHigh.m_userLabel.setParam(1);
                }
                int attrIndex = 0;
                foreach (int attrID in boatAddAttrDic.Keys)
                {
                    if (attrIndex >= this.m_attrList.Count)
                    {
                        break;
                    }
                    int curValue = boatAddAttrDic[attrID];
                    int nextValue = nextAttrDic[attrID];
                    // Each row shows the increase to the next level: a current value of 10 and a
                    // next value of 15 give "+5".
                    int addValue = nextValue - curValue;
                    TextFieldWrapper attrTxt = this.m_attrList[attrIndex];
                    attrTxt.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", attrID);
                    attrTxt.m_label.text = StringUtils.combine("+", addValue.ToString());
                    attrTxt.show();
                    attrIndex++;
                }
            }
        }

        protected void FinishTween()
        {
            this.playCurExp();
        }

        /// <summary>
        /// Timer callback; it leads to playCurExp through FinishTween, which moves the animation
        /// one step.
        /// </summary>
        protected void onTimeCount()
        {
            this.FinishTween();
        }

        /// <summary>
        /// Fills the detail side for the clicked item and remembers its id as m_curWearKey. If the
        /// player has no transport record for the model, a default with level 1 and exp 0 is built,
        /// so the attribute preview still works.
        /// </summary>
        private void setBoatDetails(BoatBuyItemWrapper avatarWrapper)
        {
            this.m_curWearKey = avatarWrapper.m_itemID;
            BoatModelConfigData param = (BoatModelConfigData) avatarWrapper.getParam();
            ClientTransportInfo transport = AppCC.instance.itemController.getTransport(param.getId());
            if (transport == null)
            {
                transport = new ClientTransportInfo();
                transport.transport_id = param.getId();
                transport.status = avatarWrapper.m_status;
                transport.exp = 0;
                transport.level = 1;
            }
            string norAttriColor = UIUtility.getNorAttriColor();
            Dictionary<int, int> boatAddAttrDic = getBoatAddAttrDic(transport, transport.level);
            int attrIndex = 0;
            foreach (int attrID in boatAddAttrDic.Keys)
            {
                if (attrIndex >= this.m_attrList.Count)
                {
                    break;
                }
                int attrValue = boatAddAttrDic[attrID];
                TextFieldWrapper wrapper = this.m_attrList[attrIndex];
                wrapper.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", attrID);
                wrapper.m_label.text = StringUtils.combine("+", attrValue.ToString());
                wrapper.show();
                attrIndex++;
            }
            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(param.getItemID());
            this.m_nameTxt.m_label.text = itemConfig.getName();
            this.m_nameTxt.m_content.text = LanguageConfig.instance.getCommonString(0x369, new object[] { transport.level });
            this.m_nameTxt.m_content2.text = param.getMaxLevel().ToString();
            string resPath = "Icon/boat/BoatType";
            this.m_boatHook.setHookData(resPath, itemConfig.getId().ToString(), 1);
            // resetRight clears m_selectBoatid, so it must run before the new id is assigned
            // below.
            this.resetRight();
            this.m_selectBoatid = transport.transport_id;
            BoatActiveConfigData activeConfig = CDMC.instance.getData(ConfigDataType.Boat_Active, param.getBoatActiveID()) as BoatActiveConfigData;
            // Status 0 shows the not-obtained container with an unlock tip naming the boat and
            // level from the active config, or a fixed text when that config is missing.
            if (transport.status == 0)
            {
                this.m_btnEquip.show();
                this.m_btnEquip.m_imageLabel.setParam(0);
                this.m_notGetCon.show();
                string openTips = "none can get";
                if (activeConfig != null)
                {
                    BoatModelConfigData boatConfig = CDMC.instance.getData(ConfigDataType.Boat, activeConfig.getBoatID()) as BoatModelConfigData;
                    openTips = LanguageConfig.instance.getCommonString(0x796, new object[] { boatConfig.getName(), activeConfig.getLevel() });
                }
                this.m_openTxt.text = openTips;
            }
            else if (transport.status == (kTransportStatus) 1)
            {
                this.m_btnEquip.show();
                this.m_btnEquip.m_imageLabel.setParam(0);
                this.m_copyCon.show();
                int copyID = param.getCopyID();
                this.m_btnFight.setParam(copyID);
            }
            else
            {
                // Any other status shows the level container; the equip button is hidden when the
                // item's equipped marker is visible, and it carries the item's uid.
                this.m_btnEquip.m_imageLabel.setParam(1);
                this.m_levelCon.show();
                if (avatarWrapper.m_equipSP.visible)
                {
                    this.m_btnEquip.hide();
                }
                else
                {
                    this.m_btnEquip.show();
                }
                this.m_btnEquip.setParam(avatarWrapper.m_uid);
                this.updateFosterInfo(transport);
            }
            // Only type 2 shows a model in the scene; m_scene must already be set through
            // setSceneScript.
            if (param.getType() == 2)
            {
                this.m_scene.showModel(param.getModel());
            }
            else
            {
                this.m_scene.hideModel();
            }
        }

        /// <summary>
        /// Shows the marker only on the clicked visible item and sets m_curCount to its 1-based
        /// pool index, giving a label such as "3/12". If no visible item matches, m_curCount keeps
        /// its previous value.
        /// </summary>
        private void setCheck(BoatBuyItemWrapper wrapper)
        {
            int count = this.m_mySelectList.Count;
            for (int i = 0; i < count; i++)
            {
                BoatBuyItemWrapper item = this.m_mySelectList[i];
                if (item.visible)
                {
                    if (item.Equals(wrapper))
                    {
                        item.m_userWrapper.show();
                        this.m_curCount = i + 1;
                    }
                    else
                    {
                        item.m_userWrapper.hide();
                    }
                }
            }
            this.m_countTxt.m_label.text = StringUtils.combine(this.m_curCount.ToString(), new object[] { "/", this.m_totleCount });
        }

        private void updatePBState(int curExp, int totleExp)
        {
            // A total of zero or less leaves the bar empty instead of dividing by zero.
            float progress = (totleExp > 0) ? (((float) curExp) / ((float) totleExp)) : 0f;
            this.m_PBExp.m_SP.fillAmount = progress;
            this.m_PBExp.m_label.text = curExp.ToString();
            this.m_PBExp.m_content.text = totleExp.ToString();
            this.m_PBExp.m_label.show();
            this.m_PBExp.m_content.show();
            this.m_PBExp.m_content2.show();
        }
    }
}
