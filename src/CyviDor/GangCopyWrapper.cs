/*
 * Shows the gang copy list. GangCopyWrapper creates one GangCopyItemWrapper per listed config,
 * stores the config as the item's param, and subscribes to each item's fight and cost buttons;
 * updateDetails later pushes each config into setDetails. setDetails decides per item whether the
 * fight button, the cost button or a no-count text shows. It also leaves data on the buttons that
 * the click handler reads back: the config on the fight button, the copy id on the cost image
 * label, and the purchase tier and an affordability flag on the cost button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CyviDor
{
	public class GangCopyItemWrapper : UIParamWrapper
    {
        public TextFieldWrapper m_titleTxt;
        public List<ButtonHookWrapper> m_awardList;
        public UIImageButtonWrapper m_btnFight;
        public UIImageButtonWrapper m_btnCost;
        public UILabelWrapper m_noCountTxt;
        public GangCopyItemWrapper() : base()
		{
		}

		override protected void onDispose(bool destroy)
		{
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy);
            m_titleTxt = null;
            UIWrapperHelper.instance.dispose(m_btnCost, false, destroy);
			m_btnCost = null;
			UIWrapperHelper.instance.dispose(m_btnFight, false, destroy);
			m_btnFight = null;
			UIWrapperHelper.instance.dispose(m_noCountTxt, false, destroy);
			m_noCountTxt = null;
            UIWrapperHelper.instance.dispose(m_awardList, false, destroy);
            m_awardList = null;
		}

		override protected void onInitWrapper()
		{
            base.onInitWrapper();
		}
        /// <summary>
        /// Resets every award hook, so slots that setDetails does not refill are left empty.
        /// </summary>
        public void reset()
        {
            
            foreach (var item in m_awardList)
            {
                item.reset();
            }
        }

        /// <summary>
        /// The fight button's param holds the config last given to setDetails; without it there is
        /// nothing to refresh.
        /// </summary>
        public void updateData()
        {
            if (m_btnFight.getParam() == null)
            {
                return;
            }
            GangCopyConfigData gangCopyConfig = (GangCopyConfigData)m_btnFight.getParam();
            setDetails(gangCopyConfig);
        }

        public void setDetails(GangCopyConfigData config)
		{
			// Award hooks are reset before the null check, so a null config clears the rewards and
			// leaves the other widgets as they were.
			reset();
			if (config == null)
			{
				return;
			}
            m_btnFight.setParam(config);
            m_btnCost.m_imageLabel.setParam(config.getId());
            m_titleTxt.m_label.text = config.getName();
            m_titleTxt.m_content.text = config.getDesc();
            m_titleTxt.m_content2.text = config.getTimeDesc();
            CopyConfigData copyConfig = CDMC.instance.getData((int)ConfigDataType.COPY, 
                config.getFirstCopyId()) as CopyConfigData;
            int copyType =copyConfig.getCopyType();
            // A missing day-limit entry counts as none done, and a missing buy-limit entry counts
            // as none bought.
            LimitInfo dayRremainee = AppCC.instance.myPlayerController.getDayLimitInfo(config.getDayLimitType());
			int dayDone =0;
            if (dayRremainee !=null)
            {
				dayDone = dayRremainee.doneCount;
			}
			int doneBuy = 0;
            LimitInfo buyLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(config.getDayBuyLimitType());
            if (buyLimitInfo != null)
            {
				doneBuy= buyLimitInfo.doneCount;
			}
			// Bought runs extend the base allowance. Example: base 3, 1 bought and 4 done give
			// totleCount 4 and leftCount 0, so the cost button path applies.
			int totleCount = doneBuy+config.getTotleCount();
            // The cost button starts hidden and enabled on every call, which undoes the disable
            // from an earlier purchase click.
            m_btnCost.hide();
            m_btnCost.isEnabled = true;
            int leftCount = totleCount - dayDone;
            // The consume config is looked up for the next purchase, doneBuy + 1, within this
            // copy's type.
            WantedComsumeConfigData wanted = ConfigDataManagerCenter.getConfig(doneBuy + 1, copyType);
            if (leftCount <= 0)
            {
                m_btnCost.setParam(wanted);
                KeyValueVO vo = ConsumeUtility.getComsumeListFirstVO(wanted.getConsumeKV());
                m_btnCost.m_userLabel.text = vo.m_value.ToString();
				int myOwn = ConsumeUtility.getMyCountBy(vo.m_key,string.Empty);
                // The cost label's param records whether the player owns enough of the first
                // consume entry: 1 if so, 0 if not. The click handler reads this flag back.
                if (myOwn < vo.m_value)
                {
                    m_btnCost.m_userLabel.startErrorFlash();
                    m_btnCost.m_userLabel.setParam(0);
                }
                else
                {
                    m_btnCost.m_userLabel.setOrignalColor();
                    m_btnCost.m_userLabel.setParam(1);
                }
            }
           
            //展示奖励物品
			List <KeyValueVO> list = ConsumeUtility.getDropList(config.getShowDrop(),-1,-1);
            // Drops beyond the number of award slots are not shown.
            for (int i = 0; i < list.Count; i++)
			{
				KeyValueVO item = list[i];
                if (i >= m_awardList.Count)
                {
                    break;
                }

                ButtonHookWrapper lazyObject = m_awardList[i];

				UIUtility.hookLazyObject(item.m_key, item.m_value, lazyObject);

			}

            m_noCountTxt.hide();
            int dayOfWeek = UtilityFunction.getDayOfWeek();
            bool isOpen = config.isOpen(dayOfWeek);
            // On a closed day, both buttons are hidden and string 2268 shows. On an open day with
            // a run remaining, the fight button shows. Otherwise the cost button shows while
            // purchases remain below getBuyCount, and string 2269 shows after that.
            if (isOpen)
            {
                if (leftCount <= 0)
                {
                    m_btnFight.hide();

                    if (doneBuy < config.getBuyCount())
                    {
                        m_btnCost.show();
                    }
                    else
                    {
                        m_noCountTxt.show();
                        m_noCountTxt.text = LanguageConfig.instance.getCommonString(2269);
                    }
                }
                else
                {
                    m_btnFight.show();
                }
            }
            else
            {
                m_btnFight.hide();
                m_btnCost.hide();
                m_noCountTxt.show();
                m_noCountTxt.text = LanguageConfig.instance.getCommonString(2268);
            }
		}

    }
	public class GangCopyWrapper : UIParamWrapper, IPromptEventListener, IUIButtonWrapperEventListener
    {
        public UIScrollItemGridWrapper m_MyGrid;

        public UIScrollViewWrapper m_ScrollWrapper;

        public UIImageButtonWrapper m_btnClose;

        protected List<GangCopyItemWrapper> m_mySelectList;

        private KeyValueVO vo;
        private int m_copyType;
        /// <summary>
        /// Set from the cost button before buying and read by buyAndEntryCopy.
        /// </summary>
        private int m_curCopyID;
        public GangCopyWrapper()
            : base()
		{
        }

        override protected void onDispose(bool destroy)
		{
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy);
            m_mySelectList = null;

			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
			m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;

            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
            m_ScrollWrapper = null;
        }

        override protected void onInitWrapper()
		{
            base.onInitWrapper();
          
            m_mySelectList = new List<GangCopyItemWrapper>();
            createList();
        }

        /// <summary>
        /// Builds a new grid item for every config that isShowInList, without reusing earlier
        /// items. Details are filled later by updateDetails.
        /// </summary>
        void createList()
        {
            Dictionary<int, BaseConfigData> datas = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.GANG_COPY);

            if (datas == null)
            {
                return;
            }
            foreach (GangCopyConfigData config in datas.Values)
            {
                if (!config.isShowInList())
                {
                    continue;
                }
			
                GangCopyItemWrapper tItemContainer = null;
			
				GameObject itemObject=null;

                itemObject = m_MyGrid.createItem();
                tItemContainer = itemObject.GetComponent<GangCopyItemWrapper>();

                tItemContainer.m_btnFight.addListener(this);

                tItemContainer.m_btnFight.buttonKey = "fight";

                tItemContainer.m_btnCost.addListener(this);
                tItemContainer.m_btnCost.buttonKey = "cost";

                // The label's original colour is recorded here so setOrignalColor can restore it
                // after an error flash.
                tItemContainer.m_btnCost.m_userLabel.initOrigianColor();
                tItemContainer.setParam(config);
                m_mySelectList.Add(tItemContainer);

            }
            m_MyGrid.resetPosition();
        }

        public void reset()
        {

            m_ScrollWrapper.scrollToTop(true);
        }

        /// <summary>
        /// Each item's param, set in createList, is the config it redraws from, so this must run
        /// after onInitWrapper.
        /// </summary>
        public void updateDetails()
        {
            foreach (var item in m_mySelectList)
            {
                GangCopyConfigData gangCopyConfig = (GangCopyConfigData)item.getParam();
                item.setDetails(gangCopyConfig);
            }
        }

        #region IPromptEventListener

        //回调发生时调用此方法
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {   
              
                string id = param as string;
            }
        }

        /// <summary>
        /// Sends the copy id recorded by the last affordable cost click.
        /// </summary>
        public void buyAndEntryCopy()
        {
            ApplicationFacade.getInstance().SendNotification("TRY_ENTER_GANG_COPY", m_curCopyID);
        }
        #endregion IPromptEventListenerom

        /// <summary>
        /// A fight click sends the config's path id and hides the button. A cost click with flag 0
        /// asks for a VIP upgrade. Otherwise the copy id is kept for buyAndEntryCopy, the button is
        /// disabled, and a purchase is requested with the tier's consume type.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("fight"))
            {
                GangCopyConfigData config = (GangCopyConfigData)wrapper.getParam();  
                int myPathID = config.getPathID();
                ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", myPathID);
                wrapper.hide();
            }
            else if (wrapper.buttonKey.Equals("cost"))
            {
                UIImageButtonWrapper tBtn = (UIImageButtonWrapper)wrapper;
                int state = (int)tBtn.m_userLabel.getParam();
                if (state == 0)
                {
                    string msg = LanguageConfig.instance.getCommonString(1853);
					ApplicationFacade.getInstance().SendNotification("ASK_UP_VIP",
					                                                 msg);
                    return;
				}
                m_curCopyID = (int)tBtn.m_imageLabel.getParam();
                wrapper.isEnabled = false;
                WantedComsumeConfigData want = (WantedComsumeConfigData)wrapper.getParam();
                m_copyType = want.getConsumeType();
                ApplicationFacade.getInstance().SendNotification("BUY_COPY_COUNT_DO", m_copyType);
            }
        }

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{

		}

    }
}
