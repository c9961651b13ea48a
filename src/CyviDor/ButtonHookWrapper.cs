/*
 * Wraps a clickable item slot made of a drag-hook child, a background sprite, labels and other
 * optional child widgets. onInitWrapperCreate routes clicks on both its own game object and the
 * drag hook's game object to onClick, and starts with drag-and-drop off so the collider stays
 * active for scrolling. onClick first notifies listeners, then, when m_key is set, treats the key
 * as an item ID to play a click sound, optionally show an item popup and optionally post a chat
 * message built from "#make", the ID and a count. setHookData and reset fill or clear both m_key
 * and the drag hook's data together. width and height report the background sprite's size when it
 * is present.
 */
using System;
using StringUtils = StringUtils;

namespace CyviDor
{
    public class ButtonHookWrapper : UIEventWrapper<IButtonHookWrapperEventListenr>
    {
        public UIDragHookWrapper m_dragHookWrapper;
        public UISpriteWrapper m_bgSP;
        public UILabelWrapper m_labelTxt;
        public UILabelWrapper m_Txt;
        public UILabelWrapper m_Txt2;
        public UIWrapper m_selectFilter;
        public UIWrapper m_userWrapper;
        public UIMovieClipWrapper m_movieMC;
        public UISpriteWrapper m_SP;
        public UISpriteWrapper m_SP2;

        [UnityEngine.HideInInspector]
        public string m_key;
        public bool m_needClickGetItem;
		public bool m_needShowItemTips;
        public bool m_disableClickAudio;
        /// <summary>
        /// Read by onClick and by every notification; while false, clicks do nothing and no
        /// listener is told. Also exposed through enableWrapper.
        /// </summary>
        public bool m_isEnable = true;
        public bool m_playClickAudioWithoutKey;
        /// <summary>
        /// Independent of m_key; only stored and returned through buttonKey.
        /// </summary>
        private string m_buttonKey = string.Empty;

        /// <summary>
        /// Sound played on click when a key is set; left empty, no sound plays on that path.
        /// </summary>
        public string audio_string_ex = String.Empty;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            // Each child wrapper is released and its reference dropped, so any later use of it
            // must first check for null.
            UIWrapperHelper.instance.dispose(m_dragHookWrapper, false, destroy);
            m_dragHookWrapper = null;

            UIWrapperHelper.instance.dispose(m_bgSP, false, destroy);
            m_bgSP = null;
            UIWrapperHelper.instance.dispose(m_SP2, false, destroy);
            m_SP2 = null;
            UIWrapperHelper.instance.dispose(m_SP, false, destroy);
            m_SP = null;
            UIWrapperHelper.instance.dispose(m_labelTxt, false, destroy);
            m_labelTxt = null;
            UIWrapperHelper.instance.dispose(m_Txt, false, destroy);
            m_Txt = null;
            UIWrapperHelper.instance.dispose(m_Txt2, false, destroy);
            m_Txt2 = null;
            UIWrapperHelper.instance.dispose(m_selectFilter, false, destroy);
            m_selectFilter = null;
            UIWrapperHelper.instance.dispose(m_userWrapper, false, destroy);
            m_userWrapper = null;
            UIWrapperHelper.instance.dispose(m_movieMC, false, destroy);
            m_movieMC = null;
        }

        protected override void onInitWrapperCreate()
        {
            base.onInitWrapperCreate();

            if (null != gameObject)
            {
                // Assigning onClick replaces any handler already set on this UIEventListener
                // rather than adding one.
                UIEventListener listener = UIEventListener.Get(gameObject);
                listener.onClick = onClick;
            }

            if (null != m_dragHookWrapper && null != m_dragHookWrapper.gameObject)
            {
                UIEventListener listener = UIEventListener.Get(m_dragHookWrapper.gameObject);
                listener.onClick = onClick;
            }

            // Runs through the property setter, so drag-and-drop starts off and the collider is
            // turned on.
            enableDragDrop = false;
        }

        public void setHookData(string path, string key, int pet_rank = 1)
        {
            m_key = key;
            // m_dragHookWrapper must be assigned before this is called; the key is stored on both
            // this wrapper and the hook.
            m_dragHookWrapper.setHookData(path, key, pet_rank);
        }

        public bool enableDragDrop
        {
            set
            {
                // Drag and scroll are exclusive: turning drag on disables this wrapper's collider,
                // and turning it off enables it.
                if (null != m_dragHookWrapper)
                {
                    m_dragHookWrapper.enableDragDrop = value;
                    m_dragHookWrapper.isEnabled = value;
                }
                isEnabledScroll = !value;
            }

            get
            {
                // Reads from the drag hook, so m_dragHookWrapper must be assigned here, although
                // the setter tolerates null.
                return m_dragHookWrapper.enableDragDrop;
            }
        }

        public bool isEnabledScroll
        {
            set
            {
                // Scroll availability is the collider state itself; there is no separate flag.
                isCollideEnabled = value;
            }

            get
            {
                return isCollideEnabled;
            }
        }

        public string getkey()
        {
            return m_key;
        }

		public void SetKey(string key)
		{
			m_key = key;
		}

        public virtual void reset()
        {
            m_key = string.Empty;
            if (null != m_labelTxt) 
            {
                m_labelTxt.text = string.Empty;
            }
            // Clears the hook's data as well, keeping it in step with the emptied m_key.
            m_dragHookWrapper.clearHookData();
        }

        private void onClick(UnityEngine.GameObject go)
        {
            if (false == m_isEnable)
            {
                return;
            }
            
            // Listeners are told before any key handling, so they run even when the key is empty
            // or has no item config.
            iterateListener(notifyHookClick);

            if(!m_key.Equals(string.Empty))
            {
                if (!m_disableClickAudio && !audio_string_ex.Equals(string.Empty))
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(audio_string_ex, false);
                }
                // Any non-empty key must be numeric here; int.Parse throws for other text.
                int itemID = int.Parse(m_key);
				if (m_needShowItemTips) 
				{
					AppCC.instance.popUpController.showPopInfo(PopInfoDefine.TYPE_ITEM,itemID);
				}
                // The chat message needs three conditions at once: the ID is in the item range,
                // this slot allows it, and the global click-to-get switch is on.
                if (ItemConfigData.isItemRange(itemID) && m_needClickGetItem && GameCommonInfo.bClickGetItem)
                {
                    com.bridano.v2.chat.MessageChat newMsg = new com.bridano.v2.chat.MessageChat();
                    newMsg.player_id = GameCommonInfo.MY_UID;
                    newMsg.name = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getName();
                    newMsg.channel = 1;

                    ItemConfigData data = ConfigDataManagerCenter.getItemConfig(itemID);
                    if (null == data)
                    {
                        // Without an item config no message is sent, although sound and popup
                        // above have already been handled.
                        return;
                    }

                    // The count appended after the ID depends on the item: 5 for the weapon range,
                    // 1 for function type 11, otherwise 99.
                    if (ConfigDataManagerCenter.isWeaponItemRange(itemID))
                    {
                        newMsg.msg = global::StringUtils.combine("#make ", new object[] { itemID.ToString(), " 5" });
                    }
                    else
                    {
                        if (data.getFuncType() == 11)
                        {
                            newMsg.msg = global::StringUtils.combine("#make ", new object[] { itemID.ToString(), " 1" });
                        }
                        else
                        {
                            newMsg.msg = global::StringUtils.combine("#make ", new object[] { itemID.ToString(), " 99" });
                        }
                    }

                    ApplicationFacade.getInstance().SendNotification("CHAT_DO", newMsg);
                }
            }
            else
            {
                // With no key, a generic selection sound plays only when both flags permit it.
                if (m_playClickAudioWithoutKey)
                {
                    if (!m_disableClickAudio)
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiItemSelect, false);
                    }
                }
            }
           
        }

        private void onClickHook(UnityEngine.GameObject go)
        {
            if (false == m_isEnable)
            {
                return;
            }
            iterateListener(notifyHookImageClick);
        }

        /// <summary>
        /// Gives code a way to raise the same listener notification as a click, without the key,
        /// popup or chat handling of onClick.
        /// </summary>
        public void notifyClick(bool playAudio = true)
        {
            if (false == m_isEnable)
            {
                return;
            }

            if (playAudio)
            {
                if (!m_disableClickAudio && !m_key.Equals(string.Empty))
                {
                }
            }

            iterateListener(notifyHookClick);
        }

        private void notifyHookClick(IButtonHookWrapperEventListenr listener)
        {
            // m_isEnable is re-read for each listener call rather than once per click.
            if (false == m_isEnable)
            {
                return;
            }
            listener.onClickHookWrapper(this);
        }


        private void notifyHookImageClick(IButtonHookWrapperEventListenr listener)
        {
            if (false == m_isEnable)
            {
                return;
            }
        }

        public string buttonKey
        {
            get { return m_buttonKey; }
            set { m_buttonKey = value; }
        }

        public bool enableWrapper
        {
            get
            {
                return m_isEnable;
            }

            set
            {
                m_isEnable = value;
            }
        }

        public override int width
        {
            get
            {
                // Layout follows the visible background when one exists; the setter still writes
                // the base size.
                if (null != m_bgSP)
                {
                    return m_bgSP.width;
                }
                else
                    return base.width;
            }

            set
            {
                base.width = value;
            }
        }

        public override int height
        {
            get
            {
                if (null != m_bgSP)
                {
                    return m_bgSP.height;
                }
                else
                    return base.height;
            }

            set
            {
                base.height = value;
            }
        }
    }
}
