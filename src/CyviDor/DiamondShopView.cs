/*
 * Drives a tabbed shop window. reset picks which shop tabs to show using a config table, the
 * player's system unlocks and the player's VIP level. setCheck records the chosen shop type, and
 * setShopList fills a pooled grid of item wrappers from the item controller's list for that type.
 * Type 3 (in setCheck) and the coupon shop type hand display, listing, timing and refresh to the
 * separate Day7ShopWrapper instead of the grid. setLimit works out the refresh button's state and
 * cost, and onUIButtonWrapperClick turns tab, buy, refresh and link clicks into facade
 * notifications or prompts. The current shop type, set by setCheck and mirrored into
 * m_buyVO.m_key, is read by almost every other method.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.shop;
using com.bridano.v2.character;
using com.bridano.v2.gmactivity;

namespace CyviDor
{
    /// <summary>
    /// Receives its own button clicks and prompt answers; the hook listener callback does nothing.
    /// </summary>
    class DiamondShopView : UIWindowWrapper, IPromptEventListener,IUIButtonWrapperEventListener,IButtonHookWrapperEventListenr
    {
        public Day7ShopWrapper m_day7ShopWrapper;
        public UILabelWrapper m_titleTxt;
        public UIWrapper m_diamondShopCon;
        /// <summary>
        /// Items per grid row. createitem activates a new grid row at every fourth item, so items 0
        /// to 3 share row 0 and items 4 to 7 share row 1.
        /// </summary>
        public static int PER_LINE_COUNT = 4;

		public UIImageButtonWrapper m_btnClose;

        public UIWrapper m_leftContainer;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Pool of item wrappers taken from the 5 grid rows built in onInitWrapperCreate.
        /// createitem fills them in order, and resetList hides them all.
        /// </summary>
        protected List<DiamondShopItemWrapper> m_mySelectList;

        public UIWrapper m_bottomCon;
        public TextFieldWrapper m_goldTxt;
        public TextFieldWrapper m_myScoreTxt;
        public TextFieldWrapper m_timeCountTxt;
        public TextFieldWrapper m_countDownTxt;
        public UIImageButtonWrapper m_btnGold;
        public UIImageButtonWrapper m_btnRefresh;

        public UIWrapper m_vipCon;
        public TextFieldWrapper m_vipNeedTxt;
        public UIImageButtonWrapper m_btnPay;

        public UIWrapper m_gangCon;
        public TextFieldWrapper m_gangNeedTxt;
        public UIImageButtonWrapper m_btnGang;

        public UIWrapper m_bandCon;
        public TextFieldWrapper m_BandNeedTxt;


        /// <summary>
        /// Shop currently shown. It is assigned only in setCheck.
        /// </summary>
        private kShopType m_curShopType;
        public DiamondShopMediator m_mediator;

		[HideInInspector]
		private KeyValueVO m_buyVO;

        public List<UIImageButtonWrapper> m_toggleList;
        /// <summary>
        /// Candidate shop types in tab order. reset walks this list to assign tabs, and isShopType
        /// tests membership in it.
        /// </summary>
        public List<int> m_totleShopTypeList;
        /// <summary>
        /// Shop config keyed by shop type, loaded from config table 75. Each entry is cast to
        /// MagicShopConfigData where it is read.
        /// </summary>
        public Dictionary<int, BaseConfigData> m_shopDic;
        /// <summary>
        /// VIP config rows keyed by VIP level. They are loaded on the first setLimit call and kept
        /// afterwards.
        /// </summary>
        private Dictionary<int, BaseConfigData> m_vipDic;
        /// <summary>
        /// Refreshes left today. setLimit computes it, the refresh cost prompt shows it, and reset
        /// zeroes it.
        /// </summary>
        private int m_leftRefreshCount;

        /// <summary>
        /// Disposes each child wrapper and list through UIWrapperHelper, passing destroy through,
        /// then nulls each field.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_toggleList,false,destroy,true);
            m_toggleList = null;

            UIWrapperHelper.instance.dispose(m_day7ShopWrapper, false, destroy, true);
            m_day7ShopWrapper = null;

            UIWrapperHelper.instance.dispose(m_diamondShopCon,false,destroy,true);
            m_diamondShopCon = null;

            UIWrapperHelper.instance.dispose(m_mySelectList,false,destroy,true);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_leftContainer, false, destroy, true);
            m_leftContainer = null;

            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;

            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;

            UIWrapperHelper.instance.dispose(m_myScoreTxt, false, destroy, true);
            m_myScoreTxt = null;

            UIWrapperHelper.instance.dispose(m_timeCountTxt, false, destroy, true);
            m_timeCountTxt = null;

            UIWrapperHelper.instance.dispose(m_btnRefresh, false, destroy, true);
            m_btnRefresh = null;

            UIWrapperHelper.instance.dispose(m_btnGold, false, destroy, true);
            m_btnGold = null;

            UIWrapperHelper.instance.dispose(m_countDownTxt, false, destroy, true);
            m_countDownTxt = null;

            UIWrapperHelper.instance.dispose(m_timeCountTxt, false, destroy, true);
            m_timeCountTxt = null;

            UIWrapperHelper.instance.dispose(m_myScoreTxt, false, destroy, true);
            m_myScoreTxt = null;

            UIWrapperHelper.instance.dispose(m_goldTxt, false, destroy, true);
            m_goldTxt = null;

            UIWrapperHelper.instance.dispose(m_bottomCon, false, destroy, true);
            m_bottomCon = null;

            UIWrapperHelper.instance.dispose(m_BandNeedTxt, false, destroy, true);
            m_BandNeedTxt = null;

            UIWrapperHelper.instance.dispose(m_bandCon, false, destroy, true);
            m_bandCon = null;

            UIWrapperHelper.instance.dispose(m_btnGang, false, destroy, true);
            m_btnGang = null;

            UIWrapperHelper.instance.dispose(m_gangNeedTxt, false, destroy, true);
            m_gangNeedTxt = null;

            UIWrapperHelper.instance.dispose(m_gangCon, false, destroy, true);
            m_gangCon = null;

            UIWrapperHelper.instance.dispose(m_vipCon, false, destroy, true);
            m_vipCon = null;

            UIWrapperHelper.instance.dispose(m_vipNeedTxt, false, destroy, true);
            m_vipNeedTxt = null;

            UIWrapperHelper.instance.dispose(m_btnPay, false, destroy, true);
            m_btnPay = null;
        }



        /// <summary>
        /// Builds the item pool once. It creates 5 grid rows and takes every item wrapper from each
        /// row's DiamondShopContainerTemplete. Each buy button is wired to this view with the key
        /// "buy", which the click dispatcher matches. The pool size caps how many entries
        /// createitem can show.
        /// </summary>
        protected override void onInitWrapperCreate()
        {
            if (m_mySelectList == null)
                m_mySelectList = new List<DiamondShopItemWrapper>();

            for (int j = 0; j < 5; j++)
            {
                DiamondShopContainerTemplete m_dimailContainer = null;
                GameObject dimailObjContainer = null;
                dimailObjContainer = m_MyGrid.createItem();
                m_dimailContainer = dimailObjContainer.GetComponent<DiamondShopContainerTemplete>();

                foreach (DiamondShopItemWrapper mail in m_dimailContainer.m_bagList)
                {
                    m_mySelectList.Add(mail);
                    mail.m_btnBuy.addListener(this);
                    mail.m_btnBuy.buttonKey = "buy";
                    mail.m_normalTxt.m_label.initOrigianColor();
                    // Stores the drag hook's current y position as the hook's param.
                    mail.m_dragHookWrapper.setParam(mail.m_dragHookWrapper.y);
                }
            }
            // Table 75 supplies the per-type settings that reset, setLimit, setMyPoint and
            // onTimeCount read.
            m_shopDic = CDMC.instance.getDataArray(75);
        }
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        { 
        }

        /// <summary>
        /// Shows the notice sprite on the visible tab whose param equals showtype and hides it on
        /// the others. Tabs that reset never gave a type have no param and are skipped. It then
        /// swaps between the day-7 panel (type 3) and the grid container, and stores the type as
        /// current and as the buy key. m_buyVO must already exist, so onInitWrapper has to run
        /// first.
        /// </summary>
        private void setCheck(int showtype)
        {
            foreach (UIImageButtonWrapper buttonWrapper in m_toggleList)
            {
                if (!buttonWrapper.visible)
                    continue;

                if (buttonWrapper.getParam() == null)
                    continue;
                int shopType = (int)buttonWrapper.getParam();
                if (shopType == showtype)
                {
                    buttonWrapper.m_noticeSP.show();
                }
                else
                {
                    buttonWrapper.m_noticeSP.hide();
                }
            }
            if (showtype == 3)
            {
                m_day7ShopWrapper.show();
                m_diamondShopCon.hide();
            }
            else
            {
                m_day7ShopWrapper.hide();
                m_diamondShopCon.show();
            }
            m_curShopType = (kShopType)showtype;
            m_buyVO.m_key = (int)m_curShopType;
        }

        /// <summary>
        /// Acts only on OK from the refresh cost prompt, whose param "refresh" is set in
        /// onUIButtonWrapperClick. It then asks for a refresh of the current shop.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string key = (string)param;
                if (key.Contains("refresh"))
                {
                    ApplicationFacade.getInstance().SendNotification("REFRESH_MG_SHOP_DO", m_curShopType);
                }
            }
        }

        /// <summary>
        /// Dispatches by button key first, then by reference. "toggle" tabs switch shop and "buy"
        /// item buttons purchase. The gold, pay, gang and refresh buttons are matched by identity;
        /// the refresh button's key is "ok" or "no", so it never hits the key branches.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if ( wrapper.buttonKey.Equals("toggle"))
            {
                // The order matters here. setCheck sets m_curShopType, setLimit reads it, and
                // setShopList draws only when its argument equals it.
                int shopType = (int)wrapper.getParam();
                setCheck(shopType);
                setLimit();
                setShopList(shopType);
            }
            else if ( wrapper.buttonKey.Equals("buy"))
            {
                UIImageButtonWrapper btn = (UIImageButtonWrapper)wrapper;
                // The buy button carries a value type on its image label param and a count on its
                // sprite param.
                int buyType = (int)btn.m_imageLabel.getParam();
                int count = (int)btn.sprite.getParam();
                // With a count of 0 the purchase is not sent. Type 8 sends ASK_OPEN_VIP; any other
                // type shows a guide box that names the attribute through common string 679.
                if (count == 0)
                {
                    if (buyType == 8)
                    {
                        ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
                    }
                    else { 
                        string typeName = ConfigDataManagerCenter.getNumAttriName(buyType);
                        string content = LanguageConfig.instance.getCommonString(679, new object[] {
                            typeName
                        });
                        AppCC.instance.promptController.showPromptGuideBox(content, true, PromptDefine.AudioStyle.Common);
                    }
                    return;
                }
                // Hides the clicked buy button before the request goes out.
                wrapper.hide();
                // The button's own param is the item id. It becomes m_buyVO.m_value, paired with
                // the shop type already in m_buyVO.m_key.
                int buyID = (int)btn.getParam();
                m_buyVO.m_value = buyID;
                ApplicationFacade.getInstance().SendNotification("BUY_MG_SHOP_DO", m_buyVO);
            }
            else if ( wrapper.Equals(this.m_btnGold)||wrapper.Equals(this.m_btnPay))
            {
                // Both the gold and the pay button send the same OPEN_VIP notification.
                ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
            }
            else if ( wrapper.Equals(this.m_btnGang))
            {
                GameFunction.showMediator("GANG_MEDIATOR");
            }
            else if ( wrapper.Equals(this.m_btnRefresh))
            {
                // setLimit sets key "no" when no refreshes are left. The image label then holds
                // the first VIP level found with a larger allowance, or 0. A positive level is put
                // into common string 2620 and sent as ASK_UP_VIP; 0 shows a plain guide box
                // instead.
                if (wrapper.buttonKey.Equals("no"))
                {
                    int vipLevel = (int)m_btnRefresh.m_imageLabel.getParam();
                    if (vipLevel > 0)
                    {
                        string content = LanguageConfig.instance.getCommonString(2620, new object[] {
                            vipLevel
                        });
                        ApplicationFacade.getInstance().SendNotification("ASK_UP_VIP", content);
                    }
                    else {
                        string content = LanguageConfig.instance.getCommonString(2621);
                        AppCC.instance.promptController.showPromptGuideBox(content, true, PromptDefine.AudioStyle.Common);
                    }
                    return;
                }

                // setLimit sets the user label param to 1 when the player can pay the refresh and
                // 0 when not. When the player cannot pay, it sends OPEN_ATTR_GET for gold and
                // opens no prompt.
                int type = (int)m_btnRefresh.m_userLabel.getParam();
                if (type == 0)
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", (int)com.bridano.v2.enm.kValueType.enmValueType_Gold);
                    return;
                }
                // The button param is the first cost entry stored by setLimit. The cost prompt
                // shows it with the left refresh count and answers onPromptResponse with the key
                // "refresh".
                KeyValueVO vo = (KeyValueVO)m_btnRefresh.getParam();

                string title = LanguageConfig.instance.getCommonString(2531);
                string lable = LanguageConfig.instance.getCommonString(299, new object[]
                {
                    m_leftRefreshCount
                });

                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostTwoLineBox(title, lable, vo, "refresh", this);
            }
        }



        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Creates the shared buy request and registers this view on the fixed buttons and on every
        /// tab. Each tab gets the key "toggle", which the click dispatcher matches.
        /// </summary>
        override protected void onInitWrapper()
        {
            base.onInitWrapper();
            if (m_mySelectList == null)
                m_mySelectList = new List<DiamondShopItemWrapper>();
            m_buyVO = new KeyValueVO(0, 0);
            m_btnGold.addListener(this);
            m_btnRefresh.addListener(this);
            foreach(UIImageButtonWrapper buttonWrapper in m_toggleList)
            {
                buttonWrapper.addListener(this);
                buttonWrapper.buttonKey = "toggle";
            }
            m_btnPay.addListener(this);
            m_btnGang.addListener(this);
        }

        /// <summary>
        /// Decides whether the refresh button shows and what it costs. The button is hidden when
        /// the current type has no config, has a day limit of 0, has neither a countdown nor
        /// refresh hours, or has no consume entry for the next refresh. Otherwise left = VIP
        /// allowance − doneCount. For example, an allowance of 5 with 3 done leaves 2 and the key
        /// "ok"; with 5 done it leaves 0 and the key "no".
        /// </summary>
        public void setLimit()
        {
            if(m_vipDic == null)
            {
                m_vipDic = CDMC.instance.getDataArray((int)ConfigDataType.VIP);
            }
            if (!m_shopDic.ContainsKey((int)m_curShopType))
                return;

            MagicShopConfigData magicShopData = (MagicShopConfigData)m_shopDic[(int)m_curShopType];

            if (magicShopData.getDayLimit() == 0)
            {
                m_btnRefresh.hide();
                return;
            }
            if (magicShopData.getRefreshCountDown() == 0 && magicShopData.getHourList().Count == 0)
            {
                m_btnRefresh.hide();
                return;
            }

            // The day limit value is used as the id of the player's daily-limit record for this
            // shop's refreshes.
            int dayType = magicShopData.getDayLimit();
            LimitInfo limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(dayType);

            // Looks up the price of refresh number doneCount + 1 for this shop. A null result
            // hides the button.
            KeyValueVO mg_shop_refresh = ConfigDataManagerCenter.getMgRefreshConsume(limitInfo.doneCount + 1,(int)m_curShopType);
            if (mg_shop_refresh == null)
            {
                m_btnRefresh.hide();
                return;
            }
            int myvipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
            VipConfigData vipData = CDMC.instance.getData((int)ConfigDataType.VIP, myvipLevel) as VipConfigData;
            int allCount = vipData.getShopRefreshCountBy((int)m_curShopType);
            int addVipLevel = 0;
            // Finds the first VIP level, in m_vipDic's iteration order, whose refresh allowance
            // for this shop beats the player's. If none does, it stays 0.
            foreach (int vipkey in m_vipDic.Keys)
            {
                VipConfigData everyVipData = (VipConfigData)m_vipDic[vipkey];
                if (everyVipData.getShopRefreshCountBy((int)m_curShopType) > allCount)
                {
                    addVipLevel = vipkey;
                    break;
                }
            }
            int leftCount = allCount - limitInfo.doneCount;
            m_leftRefreshCount = leftCount;
            if(leftCount > 0)
            {
                m_btnRefresh.buttonKey = "ok";
            }
            else
            {
                m_btnRefresh.buttonKey = "no";
            }

            
            m_btnRefresh.m_imageLabel.setParam(addVipLevel);

            // Only the first cost entry is shown and checked. Its amount goes on the label and is
            // compared with what the player holds. That comparison sets the 0/1 flag the click
            // handler reads, flashing the label when it is 0.
            KeyValueVO firstcost = ConsumeUtility.getComsumeListFirstVO(mg_shop_refresh.m_key,mg_shop_refresh.m_value);
            m_btnRefresh.m_userLabel.text = firstcost.m_value.ToString();
            int hasNum = ConsumeUtility.getMyCountBy(firstcost.m_key);
            if (hasNum < firstcost.m_value)
            {
                m_btnRefresh.m_userLabel.startErrorFlash();
                m_btnRefresh.m_userLabel.setParam(0);
            }
            else
            {
                m_btnRefresh.m_userLabel.setParam(1);
                m_btnRefresh.m_userLabel.setOrignalColor();
            }
            m_btnRefresh.show();
            m_btnRefresh.setParam(firstcost);
        }


        /// <summary>
        /// True when shopType is one of the candidate tab types.
        /// </summary>
        public bool isShopType(int shopType)
        {
            if (m_totleShopTypeList.Contains(shopType))
                return true;
            return false;
        }

        /// <summary>
        /// Updates the day-7 panel's points first, even when the current type has no config. It
        /// then shows the player's amount of the current shop's currency with its icon, and
        /// refreshes the gold amount. The currency field is hidden when that currency is gold,
        /// since m_goldTxt shows gold on every call.
        /// </summary>
        public void setMyPoint()
        {
            m_day7ShopWrapper.setMyPoint();
            if (!m_shopDic.ContainsKey((int)m_curShopType))
                return;
            
            MagicShopConfigData magicShopData = (MagicShopConfigData)m_shopDic[(int)m_curShopType];
            int attrType = magicShopData.getAttrType();
            int myCount = ConsumeUtility.getMyCountBy(attrType);
            string myPointstr = GameFunction.formatNumberText(myCount);
            m_myScoreTxt.m_label.text = myPointstr;
            // The icon sprite name is "attr" combined with the attribute type.
            m_myScoreTxt.m_SP.spriteName = StringUtils.combine("attr", attrType);
            m_myScoreTxt.m_SP.snap();
            if(attrType == (int)com.bridano.v2.enm.kValueType.enmValueType_Gold)
            {
                m_myScoreTxt.hide();
            }
            else
            {
                m_myScoreTxt.show();
            }
            int hasGold = ConsumeUtility.getMyCountBy((int)com.bridano.v2.enm.kValueType.enmValueType_Gold);
            string gold = GameFunction.formatNumberText(hasGold);
            m_goldTxt.m_label.text = gold;
            
        }

        /// <summary>
        /// Updates the refresh timing text. Shops with refresh hours show an hour string through
        /// common string 260; other shops show a countdown of the seconds left; shops with neither
        /// hide both texts. The coupon shop hands the work to the day-7 panel. Visibility is
        /// switched only when it changes.
        /// </summary>
        public void onTimeCount()
        {
            if (!m_shopDic.ContainsKey((int)m_curShopType))
                return;
            if (m_curShopType == kShopType.Coupon_Shop_For_MG)
            {
                m_day7ShopWrapper.onTimeCount();
                return;
            }
            MagicShopConfigData magicShopData = (MagicShopConfigData)m_shopDic[(int)m_curShopType];
            if (magicShopData.getRefreshCountDown() == 0 && magicShopData.getHourList().Count == 0)
            {
                if (m_timeCountTxt.visible)
                {
                    m_timeCountTxt.hide();
                }
                if (m_countDownTxt.visible)
                {
                    m_countDownTxt.hide();
                }
                return;
            }
            if (magicShopData.getHourList().Count > 0)
            {
                // Index into the config's hour list, as reported by the item controller for this
                // shop.
                int refreshIndex = ApplicationControllerCenter.instance.itemController.getMgShopIndexRefreshTime((int)m_curShopType);
                

                m_timeCountTxt.m_content.text = LanguageConfig.instance.getCommonString(260, new object[] {
                    magicShopData.getHourStr(refreshIndex)
                });
                if (!m_timeCountTxt.visible)
                    m_timeCountTxt.show();

                if (m_countDownTxt.visible)
                    m_countDownTxt.hide();
            }
            else
            {
                int leftSec = ApplicationControllerCenter.instance.itemController.getMgShopRefreshLeftTime((int)m_curShopType);
                string countDown = GameFunction.getCountDownStr(leftSec);
                m_countDownTxt.m_content.text = countDown;
                if (m_timeCountTxt.visible)
                    m_timeCountTxt.hide();

                if (!m_countDownTxt.visible)
                    m_countDownTxt.show();
            }
            
        }

        /// <summary>
        /// Fills pooled wrappers in list order and activates a grid row at every PER_LINE_COUNT-th
        /// item. With 9 items, rows 0, 1 and 2 are activated at items 0, 4 and 8. Entries beyond
        /// the pool size are dropped, and resetList is expected to have cleared the rows first.
        /// </summary>
        private void createitem(List<AttrKeyValue> list)
        {
            int i = 0;
            int k = 0;
            foreach (AttrKeyValue val in list)
            {
                if (i >= m_mySelectList.Count)
                    break;
                DiamondShopItemWrapper itemwrapper = m_mySelectList[i];
                itemwrapper.setDetails(val);
                itemwrapper.show();

                if (i % PER_LINE_COUNT == 0)
                {
                    m_MyGrid.activeItemAt(k);
                    k++;
                }
                i++;
            }
            m_ScrollWrapper.scrollToTop(true);
                
        }

        /// <summary>
        /// Rebuilds the tab bar. It hides every tab, then gives tabs, in m_totleShopTypeList order,
        /// to types that have config, an open system and a show-VIP level the player meets. The
        /// coupon shop also needs its GM activity to exist. Assignment stops when tabs run out.
        /// </summary>
        public void reset(int showType)
        {
            // This runs before a new type is chosen, so the items are tagged with the previous
            // shop type. setShopList calls resetList again later.
            resetList();
            m_leftRefreshCount = 0;
            int firstShowType = -1;
            int index = 0;

            foreach (UIImageButtonWrapper buttonWrapper in m_toggleList)
            {
                buttonWrapper.hide();
            }
            Boolean isShowKind = false;
            int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
            foreach(int shopType in m_totleShopTypeList)
            {
                if (!m_shopDic.ContainsKey(shopType))
                    continue;
                MagicShopConfigData magicShopData = (MagicShopConfigData)m_shopDic[shopType];
                Boolean open = AppCC.instance.myPlayerController.isSysOpen(magicShopData.getShowSys());
                if (!open)
                    continue;
                if (index >= m_toggleList.Count)
                    break;

                int needVip = magicShopData.getShowVIp();
                if (vipLevel < needVip)
                {
                    continue;
                }

                // The requested showType wins if it passed the config, system and VIP checks;
                // otherwise the first assigned type is used. If nothing qualified, setCheck gets
                // -1.
                if (shopType == showType)
                {
                    isShowKind = true;
                }
                if (shopType == (int)kShopType.Coupon_Shop_For_MG)
                {
                    ActivityInfo gmInfo = AppCC.instance.mailController.getGMActivity(m_day7ShopWrapper.m_actID);
                    if (gmInfo == null)
                        continue;
                }


                UIImageButtonWrapper buttonWrapper = m_toggleList[index];
                if (firstShowType == -1)
                    firstShowType = shopType;

                buttonWrapper.setParam(shopType);
                buttonWrapper.m_imageLabel.text = magicShopData.getName();
                buttonWrapper.show();
                index++;
            }
            if (isShowKind)
                firstShowType = showType;

            // Only selects the tab and resets the panels; the grid itself is filled by
            // setShopList.
            setCheck(firstShowType);
            m_day7ShopWrapper.reset();
            m_vipCon.hide();
            m_gangCon.hide();
            m_bandCon.hide();

        }

        /// <summary>
        /// Deactivates all grid rows, scrolls to the top, and hides every pooled item after tagging
        /// it with the current shop type.
        /// </summary>
        private void resetList()
        {
            m_MyGrid.deactiveItems();
            m_ScrollWrapper.scrollToTop(true);

            foreach (DiamondShopItemWrapper it in m_mySelectList)
            {
                it.setShopType((int)m_curShopType);
                it.hide();
            }
        }

        /// <summary>
        /// Redraws visible items in place. Each item's param is its key, looked up again in the
        /// current shop through the item controller. Items with no param, or with no match, keep
        /// their old details.
        /// </summary>
        public void refreshList()
        {
            if (m_curShopType == kShopType.Coupon_Shop_For_MG)
            {
                m_day7ShopWrapper.refreshList();
                return;
            }

            foreach (DiamondShopItemWrapper it in m_mySelectList)
            {
                if (!it.visible)
                    continue;

                if (it.getParam() == null)
                    continue;
                int key = (int)it.getParam();
                AttrKeyValue val = ApplicationControllerCenter.instance.itemController.getMgShopItem((int)m_curShopType,key);
                if (val == null)
                    continue;
                it.setDetails(val);
            }
        }

        /// <summary>
        /// Chooses between the bottom bar and the blocking notices for the current shop. Below the
        /// shop's required VIP level, the VIP notice replaces the bottom bar. The checks run in
        /// order, so later ones can override earlier ones.
        /// </summary>
        public void setVipState()
        {
            if (m_curShopType == kShopType.Coupon_Shop_For_MG)
                return;
            // This reads the MAGIC_SHOP config directly, not m_shopDic.
            MagicShopConfigData data = CDMC.instance.getData((int)ConfigDataType.MAGIC_SHOP, (int)m_curShopType) as MagicShopConfigData;
            int needVip = data.getNeedVip();
            int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
            if (vipLevel < needVip)
            {
                m_bottomCon.hide();
                m_vipCon.show();
                m_vipNeedTxt.m_label.text = LanguageConfig.instance.getCommonString(2304, new object[] { needVip });
            }
            else
            {
                m_bottomCon.show();
                m_vipCon.hide();
            }

            // A gang id of 0 or less means no gang. The gang notice then replaces both the bottom
            // bar and the VIP notice.
            if (m_curShopType == kShopType.kShoptType_GangBussiness)
            {
                int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
                if (gangID <= 0)
                {
                    m_bottomCon.hide();
                    m_gangCon.show();
                    m_vipCon.hide();
                }
                else
                {
                    m_gangCon.hide();
                }

            }
            else
            {
                m_gangCon.hide();
            }
            // For the band shop, the bottom bar and VIP notice are hidden unless either of the two
            // band systems is open.
            if (m_curShopType == kShopType.kShoptType_Band)
            {
                Boolean open = false;
                Boolean karelia_Shop_open = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_Band);
                Boolean androids_Shop_open = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_BandScore);
                if (karelia_Shop_open || androids_Shop_open)
                {
                    open = true;
                }

                int bandid = AppCC.instance.myPlayerController.getRoleData().getBandID();

               

                if (!open)
                {
                    m_bottomCon.hide();
                    m_bandCon.hide();
                    m_vipCon.hide();
                }
                else {
                    m_bandCon.hide();
                }

            }
            else
            {
                m_bandCon.hide();
            }
        }

        /// <summary>
        /// Draws only when shopType is already the current type, so a call for any other type does
        /// nothing. It updates the points first. For the coupon shop it then passes the list to the
        /// day-7 panel. Otherwise it sets the title, clears and fills the grid, and updates the
        /// timing and VIP state.
        /// </summary>
        public void setShopList(int shopType)
        {
            if (shopType != (int)m_curShopType)
                return;
            setMyPoint();
            List<AttrKeyValue> datalist = ApplicationControllerCenter.instance.itemController.getMgShopList((int)m_curShopType);
            if (m_curShopType == kShopType.Coupon_Shop_For_MG)
            {
                m_day7ShopWrapper.setShopList(datalist);
                return;
            }
            MagicShopConfigData data = CDMC.instance.getData((int)ConfigDataType.MAGIC_SHOP, shopType) as MagicShopConfigData;
            m_titleTxt.text = data.getName();
            resetList();
            createitem(datalist);
            onTimeCount();
            setVipState();
        }
    }

   
}
