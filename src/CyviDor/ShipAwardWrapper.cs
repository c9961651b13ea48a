/*
 * Shows the rewards of one mail as a grid of slots. setBoatDetails first calls reset. It then
 * marks the first param1 slots of m_HeadList as grayed boxes (ROB) and puts each item entry from
 * the mail's key-value list into the following slots as unopened (NOT_OPEN). It also scales the
 * key 33, key 34 and param2 amounts up by a configured per-box percentage and shows each total
 * beside its deducted part. The open button turns NOT_OPEN slots into OPEN and plays the matching
 * effects. The get button sends the mail id as a read request and hides the select window.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
///////////////shared
using com.bridano.v2.def;
using com.bridano.v2.item;
using com.bridano.v2.mail;
using com.bridano.v2.character;

namespace CyviDor
{
	/// <summary>
	/// 开船奖励界面包装器
	/// </summary>
    class ShipAwardWrapper : UIWrapper, IUIButtonWrapperEventListener,IButtonHookWrapperEventListenr
    {
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnOpen;
        /// <summary>
        /// The open and get buttons carry the mail id set in setBoatDetails, and the click handler
        /// reads it back as an int.
        /// </summary>
        public UIImageButtonWrapper m_btnGet;

        /// <summary>
        /// 物品列表
        /// </summary>
        public List<ButtonHookWrapper> m_HeadList;

        /// <summary>
        /// 物品特效列表
        /// </summary>
        public List<UIEffectHookWrapper> m_effectList;

        public TextFieldWrapper m_coinTxt;
        public TextFieldWrapper m_gangGoldTxt;
        public TextFieldWrapper m_attr33Txt;
        public TextFieldWrapper m_attr34Txt;
        public UILabelWrapper m_gangNoTxt;

        /// <summary>
        /// 各种状态
        /// </summary>
        public static int NONE = 0;            //不是箱子
        /// <summary>
        /// These values are stored in each slot's m_SP param. setOpenState changes only NOT_OPEN
        /// slots to OPEN, so ROB slots stay grayed after opening, and NONE marks a slot with
        /// nothing in it.
        /// </summary>
        public static int ROB = 1;             //箱子
        public static int NOT_OPEN = 2;        //没有打开的箱子
        public static int OPEN = 3;            //打开了的箱子

        /// <summary>
        /// Releases each child wrapper through the helper after the base cleanup, then clears the
        /// field so it is not reached again.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_btnOpen, false, destroy);
            m_btnOpen = null;
            UIWrapperHelper.instance.dispose(m_btnGet, false, destroy);
            m_btnGet = null;
            UIWrapperHelper.instance.dispose(m_btnGet, false, destroy);
            m_btnGet = null;
            UIWrapperHelper.instance.dispose(m_coinTxt, false, destroy);
            m_coinTxt = null;
            UIWrapperHelper.instance.dispose(m_gangNoTxt, false, destroy);
            m_gangNoTxt = null;
            UIWrapperHelper.instance.dispose(m_HeadList, false, destroy);
            m_HeadList = null;
            UIWrapperHelper.instance.dispose(m_effectList, false, destroy);
            m_effectList = null;
            UIWrapperHelper.instance.dispose(m_btnOpen, false, destroy);
            m_btnOpen = null;
            UIWrapperHelper.instance.dispose(m_attr33Txt, false, destroy);
            m_attr33Txt = null;
            UIWrapperHelper.instance.dispose(m_attr34Txt, false, destroy);
            m_attr34Txt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Only the three buttons get this listener here; the slot hook wrappers are not
            // registered in this method.
            m_btnOpen.addListener(this);
            m_btnGet.addListener(this);
            m_btnClose.addListener(this);
        }

        /// <summary>
        /// Puts every slot back to NONE, with its drag hook visible and its sprite color restored.
        /// It also stops and hides every effect and hides both action buttons, so a new mail does
        /// not inherit the previous mail's boxes.
        /// </summary>
        public void reset()
        {
            foreach (ButtonHookWrapper tempWrapper in m_HeadList)
            {
                tempWrapper.reset();
                tempWrapper.m_dragHookWrapper.show();
                tempWrapper.m_SP.hide();
                tempWrapper.m_SP.setParam(NONE);
                tempWrapper.m_userWrapper.hide();

                UIUtility.recoverColorUISprite(tempWrapper.m_SP);
            }
            foreach (UIEffectHookWrapper effectTempWrapper in m_effectList)
            {
                effectTempWrapper.stop(false);
                effectTempWrapper.hide();
            }
            m_btnOpen.hide();
            m_btnGet.hide();
        }

        public void setBoatDetails(ClientMailInfo mailInfo)
        {
            reset();

            m_btnGet.setParam(mailInfo.mailid);
            m_btnOpen.setParam(mailInfo.mailid);

            int gangGold = mailInfo.param2;     //帮贡奖励
            int boxCount = mailInfo.param1;          //总共几个箱子

            int shengYu = ConfigDataManagerCenter.getConstConfig(ConstConfigData.SHIP_ROB_PERCENT).getFirstIntValue();
            float dropP = shengYu / 100f;               //随机公式中的小数
            // If dropP * boxCount reaches 1, newP becomes 0 or negative, and the divisions below
            // produce infinity or negative values before the int cast.
            float newP = 1 - dropP * boxCount;               //新的整体的掉落道具的概率

            //创建箱子
            for (int i = 0; i < boxCount; i++)
            {
                // Indexing expects boxCount to be no larger than m_HeadList.Count. The first
                // boxCount slots are reserved for boxes, which is why item slots start at index
                // boxCount.
                ButtonHookWrapper tempWrapper = m_HeadList[i];
                tempWrapper.m_SP.show();
                tempWrapper.m_SP.setParam(ROB);
                tempWrapper.m_userWrapper.show();
                // Boxes take no touch input; only opened item slots get collision back in
                // setOpenState.
                tempWrapper.isCollideEnabled=false;

                UIUtility.grayColorUISprite(tempWrapper.m_SP);
            }

            int coin_num = 0;       //铜钱
            int gang_num = 0;       //银币
            int exp = 0;            //经验

            int begin_pos = boxCount;
            // The three reward keys are read before the item-range check, so keys 33, 34 and 9 set
            // their amounts even when they get no slot.
            foreach (ProtoKeyValue item in mailInfo.vkv)
            {
                if (item.key == 33)//铜钱
                {
                    coin_num = item.value;
                }
                else if (item.key == 34)//额外银币
                {
                    gang_num = item.value;
                }
                else if (item.key ==9)
                {
                    exp = item.value;
                }

                if (!ItemConfigData.isItemRange(item.key))
                {
                    continue;
                }
                // Entries beyond the last slot are dropped from the grid, and zero-value entries
                // are skipped before they use up a slot.
                if(begin_pos>=m_HeadList.Count)
                {
                    continue ;
                }
                if (item.value == 0)
                {
                    continue;
                }

                ButtonHookWrapper tempWrapper = m_HeadList[begin_pos];
                //显示图片
                UIUtility.hookLazyObjectWithWords(item.key, string.Empty, tempWrapper);

                tempWrapper.m_dragHookWrapper.hide();
                tempWrapper.m_userWrapper.hide();
                tempWrapper.m_SP.show();
                tempWrapper.m_SP.setParam(NOT_OPEN);
                tempWrapper.isCollideEnabled=false ;

                begin_pos++;
            }


            // m_coinTxt shows the key 9 amount, while the key 33 amount goes to m_attr33Txt below.
            m_coinTxt.m_label.text = exp.ToString ();
            

            // Example: a config value of 10 gives dropP 0.1. With boxCount 3, newP is 0.7, so
            // coin_num 700 becomes coin_Max 1000 and fuJia_coin 300, shown as "+1000" and "-300".
            // With no boxes, newP is 1 and each total equals the raw amount.
            int coin_Max = (int)(coin_num / newP);
            int gang_Max = (int)(gang_num / newP);
            int gangGold_Max = (int)(gangGold / newP);

            int fuJia_coin = coin_Max - coin_num;
            int fuJia_gang = gang_Max - gang_num;
            int fuJia_gangGold = gangGold_Max - gangGold;

            m_attr33Txt.m_label.text = StringUtils.combine("+", coin_Max);
            m_attr34Txt.m_label.text = StringUtils.combine("+", gang_Max);
            m_gangGoldTxt.m_label.text = StringUtils.combine("+", gangGold_Max);

			// With no boxes nothing was deducted, so the minus texts are cleared instead of
			// showing "-0".
			if (boxCount > 0)
			{
				m_attr33Txt.m_content.text = StringUtils.combine ("-", fuJia_coin);
				m_attr34Txt.m_content.text = StringUtils.combine ("-", fuJia_gang);
				m_gangGoldTxt.m_content.text = StringUtils.combine ("-", fuJia_gangGold);
			}
			else
			{
				m_attr33Txt.m_content.text = string.Empty;
				m_attr34Txt.m_content.text = string.Empty;
				m_gangGoldTxt.m_content.text = string.Empty;
			}

            //如果没有帮会
            int gangId = AppCC.instance.myPlayerController.getRoleData().getGangID();
            // A gang id of zero or less counts as having no gang, and the no-gang label replaces
            // the gang amount.
            if (gangId <= 0)
            {
                m_gangGoldTxt.hide();
                m_gangNoTxt.show();
            }
            else
            {
                m_gangGoldTxt.show();
                m_gangNoTxt.hide();
            }
            // The get button stays hidden until setOpenState runs, so the player has to open the
            // boxes before claiming.
            m_btnOpen.show();
        }

        /// <summary>
        /// 开箱子
        /// </summary>
        private void setOpenState()
        {
            for (int i = 0; i < m_HeadList.Count; i++)
            {
                ButtonHookWrapper buttonWrapper = m_HeadList[i];
                // Relies on m_effectList having an entry at every slot index of m_HeadList.
                UIEffectHookWrapper effectWrapper = m_effectList[i];

                // The cast requires every slot's param to be an int; reset writes NONE into each
                // slot, which meets that.
                int state = (int)buttonWrapper.m_SP.getParam();
                if (state != NOT_OPEN )
                {
                    continue;
                }

                effectWrapper.play(string.Empty, null, false, 0);
                buttonWrapper.m_SP.hide();
                buttonWrapper.m_dragHookWrapper.show();
                buttonWrapper.m_SP.setParam(OPEN);
                buttonWrapper.isCollideEnabled = true;
            }
            m_btnGet.show();
            m_btnOpen.hide();
        }

        #region IUIButtonWrapperEventListener Members
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnOpen))
            {
                setOpenState();
            }
            else if(wrapper.Equals(m_btnGet))
            {
                int mailID = (int)wrapper.getParam();
                // Sends the read request and closes the window straight away, without waiting for
                // any reply.
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.READ_MAIL_DO, mailID);

                GameFunction.hideMediator(WindowMediatorNameDefine.SHIP_SELECT_MEDIATOR);

            }
            else if (wrapper.Equals(m_btnClose))
            {
                GameFunction.hideMediator(WindowMediatorNameDefine.SHIP_SELECT_MEDIATOR);
            }
        }
        #endregion

        #region IButtonHookWrapperEventListenr Members
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
           
        }
        #endregion

        #region IUIButtonWrapperEventListener Members
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
     
        }
        #endregion

    }
}
