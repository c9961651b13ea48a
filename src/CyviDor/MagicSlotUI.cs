/*
 * Makes a button slot for one magic entry that keeps enabled and selected flags. initUI reads the
 * magic's config from table 115 and stores its system id. It enables the slot with the magic's
 * name only when the player controller reports that system open. Any other outcome, such as no id,
 * no config or a closed system, locks the slot. setOpenState enables it later without the system
 * check. Every enable-state change clears the selection, so setSelected has to follow any state
 * change.
 */
namespace CyviDor
{
    public class MagicSlotUI: UIImageButtonWrapper
    {
        public UISpriteWrapper selectedImage;
        public UISpriteWrapper arrowImage;
        public UISpriteWrapper normalImage;
        public UILabelWrapper magicName;
        public UISpriteWrapper lockIcon;
        /// <summary>
        /// Stays 0 until initUI finds a config for magicID; read through getSysID.
        /// </summary>
        private int sysID = 0;

        protected bool m_isSelected = false;
        protected bool m_enabledState = true;

        /// <summary>
        /// Must be above zero before initUI or setOpenState. Otherwise initUI locks the slot and
        /// setOpenState does nothing.
        /// </summary>
        public int magicID = 0;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);


            UIWrapperHelper.instance.dispose(selectedImage, false, destroy, true);
            selectedImage = null;
            UIWrapperHelper.instance.dispose(arrowImage, false, destroy, true);
            arrowImage = null;
            UIWrapperHelper.instance.dispose(normalImage, false, destroy, true);
            normalImage = null;
            UIWrapperHelper.instance.dispose(magicName, false, destroy, true);
            magicName = null;
            UIWrapperHelper.instance.dispose(lockIcon, false, destroy, true);
            lockIcon = null;
        }


        public void initUI()
        {
            //check system open
            if (magicID > 0)
            {
                MagicConfigData magicConfigData = ConfigDataManagerCenter.getInstance().getData( 115, magicID ) as MagicConfigData;
                if (magicConfigData != null)
                {
                    sysID = magicConfigData.getSystemID();
                    if ( ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen( magicConfigData.getSystemID() ) )
                    {
                        magicName.setText( magicConfigData.getName() );
                        setEnableState( true );
                        return;
                    }
                }
            }

            setEnableState(false);
        }

        public void setOpenState()
        {
            if (magicID > 0)
            {
                // Unlike initUI, this skips the system-open check and leaves sysID unchanged. A
                // missing config leaves the slot's state as it was.
                MagicConfigData magicConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.MAGIC, magicID) as MagicConfigData;
                if (magicConfigData != null)
                {
                    magicName.setText(magicConfigData.getName());
                    setEnableState(true);
                }
            }
        }

        public int getSysID()
        {
            return sysID;
        }

        /// <summary>
        /// The lock icon and the name label are shown one at a time, and both branches reset
        /// m_isSelected.
        /// </summary>
        protected void setEnableState(bool v)
        {
            m_enabledState = v;
            if (!v)
            {
                lockIcon.show();
                magicName.hide();
                m_isSelected = false;
            }
            else
            {
                lockIcon.hide();
                magicName.show();
                m_isSelected = false;
            }
        }

        public bool isEnabledState()
        {
            return m_enabledState;
        }

		public bool isSelected()
		{
			return m_isSelected;
		}

        public void setSelected()
        {
            m_isSelected = true;
        }

        public void setUnselected()
        {
            m_isSelected = false;

        }

    }
}
