/*
 * Shows and drives one draw option of the pet draw window: the single and ten-draw buttons, their
 * item costs, the free-draw countdown and, for config id 2, a luck bar and remaining-count text.
 * onInitWrapper loads the WeaponDrawConfigData for m_configID and stores the item id of each cost
 * in a label param. updateCD and updateOneBtnState then use other params as flags, so those params
 * carry state from method to method. A click sends WEAPON_DRAW_DO with a KeyValueVO holding the
 * config id and the draw kind (1 single, 2 ten), or ASK_OPEN_VIP when the cost is not met.
 */
using UnityEngine;
using com.bridano.v2.item;
using com.bridano.v2.character;

namespace CyviDor
{
    public class NPetGambleWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public UIProgressBarWrapper m_attrPB;

        public UIImageButtonWrapper m_btnOne;//普通召唤
        public UIImageButtonWrapper m_btnTen;//十连抽

        public UIImageButtonWrapper m_btnLook;//查看

        public TextFieldWrapper m_subNeedTxt;//道具数量
        public TextFieldWrapper m_mainNeedTxt;//金元宝数量

        public UILabelWrapper m_cdLabelTxt;//CD计时
        public TextFieldWrapper m_infoTxt;

        private WeaponDrawConfigData m_config;
        /// <summary>
        /// Day-limit id used by updateCD: 49 for config 1, 50 otherwise.
        /// </summary>
        private int m_limitType;
        public int  m_configID;

        /// <summary>
        /// Key is the config id; the value is overwritten with 1 or 2 on each click and sent as the
        /// body of WEAPON_DRAW_DO.
        /// </summary>
        private KeyValueVO m_vo;

        protected override void onDispose(bool destroy)
        {
            // Each child wrapper is disposed and its field nulled.
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_infoTxt, false, destroy, true);
            m_infoTxt = null;
            UIWrapperHelper.instance.dispose(m_attrPB, false, destroy, true);
            m_attrPB = null;
            UIWrapperHelper.instance.dispose(m_mainNeedTxt, false, destroy, true);
            m_mainNeedTxt = null;
            UIWrapperHelper.instance.dispose(m_subNeedTxt, false, destroy, true);
            m_subNeedTxt = null;
            UIWrapperHelper.instance.dispose(m_cdLabelTxt, false, destroy, true);
            m_cdLabelTxt = null;
            UIWrapperHelper.instance.dispose(m_btnOne, false, destroy, true);
            m_btnOne = null;
            UIWrapperHelper.instance.dispose(m_btnTen, false, destroy, true);
            m_btnTen = null;
            UIWrapperHelper.instance.dispose(m_btnLook, false, destroy, true);
            m_btnLook = null;
        }
        
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_btnOne.addListener(this);
			
            if (m_btnTen != null)
            {
                m_btnTen.addListener(this);
            }
            m_btnLook.addListener(this);
			
            // Without a config the method stops here, leaving m_vo, the cost params and
            // m_limitType unset.
            m_config = CDMC.instance.getData(162, m_configID) as WeaponDrawConfigData;
            if (m_config == null)
            {
                return;
            }

            m_vo = new KeyValueVO(0, 0);
            m_vo.m_key = m_configID;

            // The item id of each cost goes into a label param, and 0 marks a missing cost, which
            // updateOneBtnState treats as no discounted item.
            KeyValueVO oneVO = ConsumeUtility.getComsumeListFirstVO(m_config.getOneConsume().m_key, m_config.getOneConsume().m_value);//一倍价格
            KeyValueVO oneSubVO = ConsumeUtility.getComsumeListSubsFirstVO(m_config.getOneConsume().m_key, m_config.getOneConsume().m_value);//折扣价格


            KeyValueVO tenVO = ConsumeUtility.getComsumeListFirstVO(m_config.getTenConsume().m_key, m_config.getTenConsume().m_value);

            if (m_btnTen != null)
            {
                m_btnTen.m_userLabel.text = tenVO.m_value.ToString();
                // The ten button's label param starts as an item id but is overwritten with a 1/0
                // affordability flag by updateTenBtnState.
                m_btnTen.m_userLabel.setParam(tenVO.m_key);
            }
            

            if (oneSubVO != null)
            {
                m_subNeedTxt.m_label.text = oneSubVO.m_value.ToString();
                m_subNeedTxt.m_label.setParam(oneSubVO.m_key);
            }
            else 
            {
                m_subNeedTxt.m_label.setParam(0);
            }
            if (oneVO != null)
            {
                m_mainNeedTxt.m_label.text = oneVO.m_value.ToString(); 
                m_mainNeedTxt.m_label.setParam(oneVO.m_key);
            } 
            else 
            {
                m_mainNeedTxt.m_label.setParam(0);
            }

            if (m_configID == 1)
            {
                m_limitType = 49;
            }
            else 
            {
                m_limitType = 50;
            }
        }

        

        /// <summary>
        /// Refreshes the single button only when a discounted item is configured.
        /// </summary>
        public void updateSubItemCount()
        {
            int subCount = (int)m_subNeedTxt.m_label.getParam();
            if (subCount == 0)
            {
                return;
            }

            updateOneBtnState();
        }

        /// <summary>
        /// Priority when choosing what the single button shows: a free draw first, then the
        /// discounted item cost, then the main cost. If none is met, the main cost flashes and the
        /// button stays enabled only for config 2. m_mainNeedTxt's own param is set to 1 and drops
        /// to 0 in that last case, which the click handler reads to send ASK_OPEN_VIP instead of
        /// drawing.
        /// </summary>
        private void updateOneBtnState()
        {
            int subIid = (int)m_subNeedTxt.m_label.getParam();
            int mainIid = (int)m_mainNeedTxt.m_label.getParam();

            int haveMainCount = ConsumeUtility.getMyCountBy(mainIid);//获取钱的数量
            
            KeyValueVO oneVO = ConsumeUtility.getComsumeListFirstVO(m_config.getOneConsume().m_key, m_config.getOneConsume().m_value);//一倍价格
            KeyValueVO oneSubVO = ConsumeUtility.getComsumeListSubsFirstVO(m_config.getOneConsume().m_key, m_config.getOneConsume().m_value);//折扣价格

            bool subOK = false;
            if (subIid > 0)
            {
                int haveSubCount = ConsumeUtility.getMyCountBy(subIid);//获取滴滴神珠数量
                int needSubCount = oneSubVO.m_value;//需要的滴滴神珠数量
                if (haveSubCount >= needSubCount)//够
                {
                    subOK = true;
                }
                else 
                {
                    subOK = false;
                }
            }

            bool mainOK = false;
            if (haveMainCount >= oneVO.m_value)
            {
                mainOK = true;
            }
            else 
            {
                mainOK = false;
            }

            // 1 only after updateCD has found a free draw left with no cooldown running.
            int isFreeNow = (int)m_cdLabelTxt.getParam();
            m_subNeedTxt.hide();
            m_mainNeedTxt.hide();

            m_mainNeedTxt.setParam(1);//只要钱足够就可以往下点


            m_btnOne.m_imageLabel.hide();

            if (isFreeNow == 1)
            {
                m_btnOne.m_imageLabel.show();
                m_btnOne.isEnabled = true;
            }
            else
            {
                if (subOK)
                {
                    m_subNeedTxt.show();
                    m_btnOne.isEnabled = true;
                }
                else if (mainOK)
                {
                    m_mainNeedTxt.show();
                    m_btnOne.isEnabled = true;
                    m_mainNeedTxt.m_label.setOrignalColor();
                }
                else
                {
                    m_mainNeedTxt.show();
                    if (m_configID == 2)
                    {
                        m_btnOne.isEnabled = true;
                    }
                    else
                    {
                        m_btnOne.isEnabled = false;
                    }
                    m_mainNeedTxt.m_label.startErrorFlash();
                    m_mainNeedTxt.setParam(0);
                }
            }
        }

        private void updateTenBtnState()
        {
            if (m_btnTen == null)
            {
                return;
            }
            // The button stays enabled either way; the label param (1 or 0) decides on click
            // whether to draw or send ASK_OPEN_VIP.
            bool isSatisfy = ConsumeUtility.isConsumeSatisfy(m_config.getTenConsume().m_key, m_config.getTenConsume().m_value);
            if (isSatisfy)
            {
                m_btnTen.isEnabled = true;
                m_btnTen.m_userLabel.setOrignalColor();
                m_btnTen.m_userLabel.setParam(1);
            }
            else
            {
                m_btnTen.isEnabled = true;
                m_btnTen.m_userLabel.startErrorFlash();
                m_btnTen.m_userLabel.setParam(0);
            }
        }

        public void setLeftcount()
        {
            int totalCount = m_config.getTotleDropCount();//总数

            ClientWeaponDrawInfo weaponDraw = ApplicationControllerCenter.getInstance().itemController.getWeaponDraw((com.bridano.v2.item.kWeaponDrawType)m_config.getId());
            // Example: a total drop count of 10 with draw index 3 leaves 10 - 3 - 1 = 6.
            int leftCount = totalCount - weaponDraw.index - 1;
            if (m_infoTxt == null)
            {
                return;
            }

            // Only config 2 has the luck bar and info text; the bar runs from 0 to the config's
            // max luck.
            if (m_config.getId() == 2)//进度条
            {
                int totalLuck = m_config.getMaxLuck();
                int nowLuck = weaponDraw.luck;
                m_attrPB.setValue(nowLuck, 0, totalLuck, false);
                m_attrPB.setLableText(string.Empty);
            }

            // At 0 or below, string 960 is shown alone; otherwise string 959 shows the remaining
            // count next to string 2358.
            if (leftCount <= 0)
            {
                if (m_config.getId() == 2)//恭喜你获得什么
                {
                    m_infoTxt.m_content2.text = LanguageConfig.instance.getCommonString(960);
                    m_infoTxt.m_label.text = string.Empty;
                    m_infoTxt.m_content.text = string.Empty;
                    m_infoTxt.m_SP.show();
                }
            }
            else
            {
                if (m_config.getId() == 2)//多少占卜次霍链必得
                {
                    m_infoTxt.m_content2.text = string.Empty;
                    m_infoTxt.m_label.text = LanguageConfig.instance.getCommonString(959, leftCount);
                    m_infoTxt.m_content.text = LanguageConfig.instance.getCommonString(2358);
                    m_infoTxt.m_SP.show();
                }
            }
        }

        /// <summary>
        /// Refreshes costs and buttons, then the remaining count; the free flag comes from the last
        /// updateCD.
        /// </summary>
        public void updateState()
        {
            updateSubItemCount();
            updateOneBtnState();
            updateTenBtnState();
            setLeftcount();
        }

        //初始化
        public void reset()
        {
            // The free flag starts at 0, so no free draw is shown until updateCD finds one.
            m_cdLabelTxt.setParam(0);
            if (m_infoTxt != null)
            {
                m_infoTxt.m_content2.text = string.Empty;
                m_infoTxt.m_label.text = string.Empty;
                m_infoTxt.m_content.text = string.Empty;
                m_infoTxt.m_SP.hide();
            }
            
            if (m_attrPB != null)
            {
                // A range of 0 to 1 empties the bar until setLeftcount sets the real luck.
                m_attrPB.setValue(0, 0, 1, false);
                m_attrPB.setLableText(string.Empty);
            }
        }

        public void updateCD()
        {
            LimitInfo limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(m_limitType);

            // Example: a free count of 1 with 0 used today leaves 1, so the countdown label shows;
            // with 1 used, it hides and free drawing is off.
            int leftCount = m_config.getFreeCount() - limitInfo.doneCount;
            if (leftCount <= 0)
            {
                m_cdLabelTxt.setParam(0);
                m_cdLabelTxt.hide();
                return;
            }

            m_cdLabelTxt.show();
            ClientCDInfo cdInfo = null;
            // Config 1 reads cooldown 1004, any other config reads 1005.
            if (m_config.getId() == 1)
            {
                cdInfo = AppCC.instance.myPlayerController.getCDInfo(1004);
            }
            else 
            {
                cdInfo = AppCC.instance.myPlayerController.getCDInfo(1005);
            }
            int leftTime = 0;
            if (cdInfo != null)
            {
                leftTime = cdInfo.lefttime;//s.//
            }
            if (leftTime > 0)
            {
                string stringTime = GameFunction.getCountDownStr(leftTime, true);
                m_cdLabelTxt.text = LanguageConfig.instance.getCommonString(878, stringTime);
                m_cdLabelTxt.setParam(0);
            }
            else
            {
                // No cooldown left (or none recorded) with free draws remaining marks a free draw
                // now.
                m_cdLabelTxt.text = string.Empty;
                m_cdLabelTxt.setParam(1);
            }
            // Button state is refreshed here because the free flag may have just changed.
            updateOneBtnState();
        }
        #region IUIButtonWrapperEventListener implementations

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnOne))
            {
                // The main cost is visible only when neither a free draw nor the discounted item
                // applies, and its param 0 means the money is short.
                if (m_mainNeedTxt.visible)
                {
                    int state = (int)m_mainNeedTxt.getParam();
                    if (state == 0)
                    {
                        ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
                        return;
                    }
                }
                // Both buttons are disabled before sending, so another click can't start a second
                // draw before the mediator locks refreshes on WEAPON_DRAW_DO.
                m_btnOne.isEnabled = false;
                if (m_btnTen != null)
                {
                    m_btnTen.isEnabled = false;
                }
                m_vo.m_value = 1;
                ApplicationFacade.getInstance().SendNotification("WEAPON_DRAW_DO", m_vo);
            }
            else if (wrapper.Equals(m_btnLook))
            {
                // Opens the drop list for this wrapper's config id.
                ApplicationFacade.getInstance().SendNotification("OPEN_DROP_PET",m_configID);
            }
            else if (wrapper.Equals(m_btnTen))
            {
                int state = (int)m_btnTen.m_userLabel.getParam();
                if (state == 0)
                {
                    ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
                    return;
                }
                m_btnOne.isEnabled = false;
                m_btnTen.isEnabled = false;
                m_vo.m_value = 2;
                ApplicationFacade.getInstance().SendNotification("WEAPON_DRAW_DO", m_vo);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
        #endregion
    }
}
