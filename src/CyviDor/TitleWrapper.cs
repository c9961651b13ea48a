/*
 * Drives a tabbed title panel. Toggles choose a title type; setList fills a pooled grid with an ID
 * 0 entry followed by each configured title of that type, and updateList re-renders visible
 * entries and reselects a title. setTitleDetails shows the chosen title's description and
 * attributes, decides whether the equip button appears and updates the avatar's header title.
 * Equip clicks are sent as EUIQP_TITLE_DO or UNEUIQP_TITLE_DO notifications, and m_curType and
 * m_curTitleID carry the selection between calls.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class TitleWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;

        /// <summary>
        /// Pool of list entries. It only grows and entries are reused by index; pooled entries
        /// beyond the current type's count stay deactivated.
        /// </summary>
        protected List<NewTitleItemWrapper> m_mySelectList;

        public TextFieldWrapper m_titleDescTxt;
        public UILabelWrapper m_titleTxt;
        public List<UIImageButtonWrapper> m_toggleList;
        /// <summary>
        /// All title configs, loaded once in onInitWrapper and filtered by type in setList.
        /// </summary>
        private Dictionary<int, BaseConfigData> m_dic;
        /// <summary>
        /// IDs bound to the list for the current type, always starting with 0.
        /// </summary>
        private List<int> m_curConfigList;
        private int m_curType;
        /// <summary>
        /// Selected title ID; 0 selects the special first entry.
        /// </summary>
        private int m_curTitleID;
        /// <summary>
        /// Set by setAvatar. setTitleDetails skips the header update while it is null, but
        /// showTitle and hideTitle do not check it.
        /// </summary>
        private UIRoleRenderHookWrapper m_avatar;

        public UIImageButtonWrapper m_btnEquiip;
        public UIImageButtonWrapper m_btnunEquiip;

        [HideInInspector]
        public NewAvatarView m_view;


        public TitleWrapper()
            : base()
        {
        }

        /// <summary>
        /// m_avatar is only cleared here, not disposed, as it is handed in through setAvatar.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;

            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
            m_ScrollWrapper = null;

            UIWrapperHelper.instance.dispose(m_titleDescTxt, false, destroy);
            m_titleDescTxt = null;

            UIWrapperHelper.instance.dispose<NewTitleItemWrapper>(m_mySelectList, false, destroy);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose(m_btnunEquiip, false, destroy);
            m_btnunEquiip = null;

            UIWrapperHelper.instance.dispose(m_btnEquiip, false, destroy);
            m_btnEquiip = null;

            m_avatar = null;

        }

        /// <summary>
        /// Returns to TYPE_1 with no selection and hides the buttons and the description. It does
        /// not fill the list, so setList must follow before any entries show.
        /// </summary>
        public void reset()
        {
            resetList();
            m_curTitleID = 0;
            m_curType = TitleConfigData.TYPE_1;
            m_titleDescTxt.hide();
            m_btnunEquiip.hide();
            m_btnEquiip.hide();
        }

        public void setAvatar(UIRoleRenderHookWrapper avatar)
        {
            m_avatar = avatar;
        }

        /// <summary>
        /// 显示马头顶上的称号
        /// </summary>
        public void showTitle()
        {
            m_avatar.showHeaderTitle(true);
        }

        /// <summary>
        /// 隐藏马头顶上的称号
        /// </summary>
        public void hideTitle()
        {
            m_avatar.showHeaderTitle(false);
        }

        /// <summary>
        /// Updates the selection mark on every pooled entry, hidden ones included, then fills the
        /// description panel, or empties and hides it for ID 0.
        /// </summary>
        private void setCurTitle(int title)
        {
            m_curTitleID = title;
            foreach(NewTitleItemWrapper titlewrapper in m_mySelectList)
            {
                int titleid = (int)titlewrapper.getParam();
                if(titleid == m_curTitleID) 
                {
                    titlewrapper.m_noticeSP.show();
                }
                else
                {
                    titlewrapper.m_noticeSP.hide();
                }
            }

            if(title == 0) 
            {
                m_titleDescTxt.m_content.text = string.Empty;
                m_titleDescTxt.m_label.text = string.Empty;
                m_titleDescTxt.hide();
            }
            else 
            {
                TitleConfigData titleConfig = CDMC.instance.getData(214, m_curTitleID) as TitleConfigData;
                m_titleDescTxt.m_label.text = titleConfig.getDesc();
                m_titleDescTxt.m_content.text = titleConfig.getSendDesc();
                m_titleDescTxt.show();
            }
        }

        /// <summary>
        /// Deactivates the grid items but keeps their wrappers in m_mySelectList for reuse by
        /// setList.
        /// </summary>
        private void resetList()
        {
            m_MyGrid.deactiveItems();
            m_ScrollWrapper.scrollToTop(true);
            m_titleDescTxt.hide();
        }

      

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_mySelectList = new List<NewTitleItemWrapper>();
            m_dic = CDMC.instance.getDataArray(214);
            foreach (UIImageButtonWrapper toggle in m_toggleList) 
            {
                // Toggle object names must be integers, each being the title type it selects, so a
                // toggle named 2 selects type 2. Any other name makes int.Parse throw.
                int key = int.Parse(toggle.name);
                toggle.setParam(key);
                toggle.addListener(this);
                // The shared key is how onUIButtonWrapperClick tells toggles apart from title
                // entries.
                toggle.buttonKey = "toggle";
            }
            m_curConfigList = new List<int>();

            m_btnEquiip.addListener(this);
            m_btnunEquiip.addListener(this);
        }

        /// <summary>
        /// Shows the mark only on the toggle whose parameter equals type.
        /// </summary>
        public void setCheck(int type)
        {
            foreach (UIImageButtonWrapper toggle in m_toggleList)
            {
                int key = (int)toggle.getParam();
                if (key == type)
                {
                    toggle.m_noticeSP.show();
                }
                else
                {
                    toggle.m_noticeSP.hide();
                }
            }
        }

        /// <summary>
        /// Selects the title and decides on the equip button. For ID 0, the button appears when a
        /// title of the current type is equipped; for any other ID, it appears when the title is
        /// owned but not equipped.
        /// </summary>
        public void setTitleDetails(int titleID)
        {
            setCurTitle(titleID);
            m_btnEquiip.hide();
            m_btnunEquiip.hide();
            Dictionary<int, int> titleAttr = AppCC.instance.uiController.getTitleAttrDic(titleID);
            m_view.setAttrDic(titleAttr);
            bool unlock = AppCC.instance.friendController.hasTitle(titleID);
            RoleData role = AppCC.instance.myPlayerController.getRoleData();
            int equip = role.getEquipTypeTitle(m_curType);
            
            // The equipped ID is stored on the button, so a click with ID 0 selected can unequip
            // it.
            m_btnEquiip.setParam(equip);
            if (titleID == 0 && equip > 0)
            {
                m_btnEquiip.show();
            }
            else if (unlock)
            {
                bool titleEquip = role.isTitleEquip(titleID);
                if (!titleEquip)
                {
                    m_btnEquiip.show();
                }
               
            }

            //更新头顶称号上的选择
            if (m_avatar != null)
            {
                // A config with resType 0 fills the first header slot, and any other resType fills
                // the second; an ID without a config clears the header.
                TitleConfigData config = ConfigDataManagerCenter.getInstance().getData(214, titleID) as TitleConfigData;
                if(config != null)
                {
                    if(config.getResType() == 0) 
                    {
                        m_avatar.setHeaderTitle(titleID, 0);
                    }
                    else
                    {
                        m_avatar.setHeaderTitle(0, titleID);
                    }
                }
                else
                {
                    m_avatar.clearHeaderTitle();
                }
            }
        }

        /// <summary>
        /// Re-renders the visible entries and reselects the current title, or falls back to the
        /// first visible non-zero ID. Example: with entries 0, 301, 302 and a current title of 999,
        /// the 0 entry leaves initTitle at 0, so 301 is selected. With a current title of 0, the 0
        /// entry is selected.
        /// </summary>
        public void updateList()
        {
            m_titleDescTxt.hide();
            bool havecurTitle = false;
            int initTitle = 0;
           foreach(NewTitleItemWrapper titlewrapper in m_mySelectList) 
           {
               // Skips pooled entries that setList left deactivated.
               if (!titlewrapper.visible) 
               {
                   continue;
               }
               int titleid = (int)titlewrapper.getParam();
               titlewrapper.setDetails(titleid, m_curType);
               if (titleid == m_curTitleID) 
               {
                   setTitleDetails(titleid);
                   havecurTitle = true;
               }

               if (initTitle == 0) 
               {
                   initTitle = titleid;
               }
           }
           if(!havecurTitle && initTitle > 0) 
           {
               setTitleDetails(initTitle);
           }
        }

        /// <summary>
        /// Only TYPE_1 and TYPE_2 set the heading; other types keep the previous text.
        /// </summary>
        public void setList(int type)
        {
           
            if (type == TitleConfigData.TYPE_1)
            {
                m_titleTxt.text = LanguageConfig.instance.getCommonString(1569);
            }
            else if (type == TitleConfigData.TYPE_2)
            {
                m_titleTxt.text = LanguageConfig.instance.getCommonString(1662);
            }
            setCheck(m_curType);
            resetList();

            m_curType = type;
            m_curConfigList.Clear();

            // ID 0 always comes first; the rest follow the dictionary's enumeration order.
            m_curConfigList.Add(0);
            // Every value must be a TitleConfigData, or the foreach cast throws
            // InvalidCastException.
            foreach (TitleConfigData data in m_dic.Values)
            {
                if (data.getTitleType() == type)
                {
                    m_curConfigList.Add(data.getId());
                }
            }
            int index = 0;
            int count = m_curConfigList.Count;
            for (int i = 0; i < count; ++i)
            {
                int titleID = m_curConfigList[i];
                NewTitleItemWrapper titleWarpper = null;
                GameObject item = null;
                // New grid items are created only when the pool is short. With 3 pooled and 5 IDs,
                // 2 are created; with 5 pooled and 3 IDs, the last 2 stay deactivated after
                // resetList.
                if (index >= m_mySelectList.Count)
                {
                    item = m_MyGrid.createItem();
                    titleWarpper = item.GetComponent<NewTitleItemWrapper>();
                    titleWarpper.addListener(this);
                    titleWarpper.buttonKey = StringUtils.combine("title");
                    m_mySelectList.Add(titleWarpper);
                }
                else
                {
                    titleWarpper = m_mySelectList[index];
                }

                // Clears any stale selection mark; setTitleDetails sets it again.
                titleWarpper.m_noticeSP.hide();
                titleWarpper.setDetails(titleID, m_curType);
                m_MyGrid.activeItemAt(index);
                index++;
            }
           
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if(wrapper.buttonKey.Equals("toggle")) 
            {
                // A toggle click switches the type, rebuilds the list and then reselects a title.
                m_curType = (int)wrapper.getParam();
                setList(m_curType);
                updateList();
            }
            else if (wrapper.buttonKey.Equals("title"))
            {
                int titleID = (int)wrapper.getParam();
                setTitleDetails(titleID);
            }
            else if(wrapper.Equals(m_btnEquiip)) 
            {
                // The button hides itself at once. With the ID 0 entry selected, the click
                // unequips the title stored by setTitleDetails; otherwise it equips the selected
                // title.
                wrapper.hide();
                if (m_curTitleID == 0) 
                {
                    int equip = (int)wrapper.getParam();
                    ApplicationFacade.getInstance().SendNotification("UNEUIQP_TITLE_DO", equip);
                }
                else 
                {
                    ApplicationFacade.getInstance().SendNotification("EUIQP_TITLE_DO", m_curTitleID);
                }
            }
            else if (wrapper.Equals(m_btnunEquiip)) 
            {
                wrapper.hide();
                ApplicationFacade.getInstance().SendNotification("UNEUIQP_TITLE_DO", m_curTitleID);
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
