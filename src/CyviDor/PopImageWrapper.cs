/*
 * Pages through pop-up images listed in config 224, one texture per grid page. Numbered buttons
 * select a page, a path button opens the path of the selected image, and a checkbox is stored as
 * client setting 9. onInitWrapper builds ten page items and wires all buttons to this listener.
 * reset loads the config and clears the view, and createitem must follow it because it walks the
 * loaded dictionary. Centring a grid child and clicking a numbered button both go through
 * setCheck, which highlights the matching button and points the path button at that image's path
 * ID. Textures arrive through a callback and are matched back to items by id suffix.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;
namespace CyviDor
{
    public class PopImageWrapper : UIWrapper, IUIButtonWrapperEventListener,IButtonHookWrapperEventListenr
    {
        public UIImageButtonWrapper m_btnClose;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Ten page items built in onInitWrapper; createitem stores a PopImageConfigData as each
        /// used item's param.
        /// </summary>
        protected List<ButtonHookWrapper> m_mySelectList;

        public LayoutWrapper m_layout;

        /// <summary>
        /// Numbered page buttons; each param is the button's position in this list, which setCheck
        /// compares with the grid index.
        /// </summary>
        public List<UIImageButtonWrapper> m_BtnList; 
        public UIImageButtonWrapper m_btnCheckNotice;

        public UIImageButtonWrapper m_btnPath;
        private int m_curDay;

        /// <summary>
        /// Config entries reloaded on every reset; createitem walks the values in dictionary order.
        /// </summary>
        private Dictionary<int,BaseConfigData> m_dic;
        /// <summary>
        /// A single message reused for every checkbox click; its vars are cleared before each send.
        /// </summary>
        private MessageUpdateClientData m_msg;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_btnCheckNotice, false, destroy);
            m_btnCheckNotice = null;
            UIWrapperHelper.instance.dispose(m_layout, false, destroy);
            m_layout = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_BtnList, false, destroy);
            m_BtnList = null;
            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose(m_btnPath, false, destroy);
            m_btnPath = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_mySelectList = new List<ButtonHookWrapper>();
            ButtonHookWrapper mc = null;
            GameObject go = null;
            // The pool size is fixed at ten, so at most ten images can be paged.
            for (int i = 0; i < 10; i++)
            {
                go = m_MyGrid.createItem();
                mc = go.GetComponent<ButtonHookWrapper>();
                mc.addListener(this);
                mc.buttonKey = "image";   
                m_mySelectList.Add(mc);
                
            }
            int index = 0;
            foreach (UIImageButtonWrapper pageBtn in m_BtnList)
            {
                pageBtn.buttonKey = "btn";
                pageBtn.addListener(this);
                pageBtn.setParam(index);
                index++;
            }
            // When the grid centres a child, setCheck gets its index, which keeps the buttons in
            // step with the grid.
            m_MyGrid.onCenterOnChild = onCenterEvent;
            m_btnCheckNotice.addListener(this);
            m_btnPath.addListener(this);
            m_msg = new MessageUpdateClientData();
        }
        /// <summary>
        /// 设置复选框
        /// </summary>
        public void setCheckState()
        {
            RoleData data = AppCC.instance.myPlayerController.getRoleData();
            int day = UtilityFunction.getDayOfWeek();
            // Setting 9 holds a day of week, and the tick shows only when it equals today's, so a
            // value saved on another day reads as unchecked. The stored value becomes the button
            // param for the click handler.
            int check = data.getClientSysSetValue(9);
            if (check == day)
            {
                m_btnCheckNotice.m_noticeSP.show();
            }
            else
            {
                m_btnCheckNotice.m_noticeSP.hide();
            }
            m_btnCheckNotice.setParam(check);
        }

        private void onCenterEvent(int index)
        {
            setCheck(index);
        }
        private void setCheck(int index)
        {
            // Only visible buttons are compared; hidden ones keep whatever tick they had.
            foreach (UIImageButtonWrapper mc in m_BtnList)
            {
                if (!mc.visible)
                {
                    continue;
                }
                int myIndex = (int)mc.getParam();
                if (index == myIndex)
                {
                    mc.m_noticeSP.show();
                }
                else
                {
                    mc.m_noticeSP.hide();
                }
            }
            // The path button is shown only if the item at index holds config data; otherwise it
            // keeps its previous state, and an index outside the pool matches no item.
            for(int i=0;i<m_mySelectList.Count;i++)
            {
                ButtonHookWrapper mc = m_mySelectList[i];
                if(i==index)
                {
                    PopImageConfigData data = (PopImageConfigData)mc.getParam();
                    if(data==null)
                    {
                        continue;
                    }
                    m_btnPath.show();
                    m_btnPath.setParam(data.getPathID());
                    break;
                }
            }
        }
        private void resetList()
        {
            m_MyGrid.deactiveItems();
            m_ScrollWrapper.scrollToTop(true);
            foreach (UIImageButtonWrapper mc in m_BtnList)
            {
                mc.hide();
            }
        }
        public void reset()
        {
            // Loaded here on every call, so createitem needs reset to have run at least once or
            // m_dic is null.
            m_dic= CDMC.instance.getDataArray(224);
            resetList();
            setCheckState();
            // The path is cleared to 0 and hidden until setCheck finds an item with data.
            m_btnPath.setParam(0);
            m_btnPath.hide();
        }
        /// <summary>
        /// 创建条目
        /// </summary>
        public void createitem()
        {
            resetList();
            int index = 0;
            // Stops at the smallest of the entry count, the item pool and the button list; for
            // example, 12 entries with 10 items and 8 buttons fill only 8 pages.
            foreach(PopImageConfigData data in m_dic.Values)
            {
                if(index>=m_mySelectList.Count)
                {
                    break;
                }
                if(index>=m_BtnList.Count)
                {
                    break;
                }
                 UIImageButtonWrapper btn= m_BtnList[index];
                 btn.show();
                ButtonHookWrapper mc = m_mySelectList[index];
                // The name pop_<id> is resolved to a full path when one is known; the callback
                // later finds the item by its id suffix.
                updater.GetInstance().LoadDynamicTexture(getPopImagePath(StringUtils.combine("pop_", data.getId())), onLoadTextureComplete);
                m_MyGrid.activeItemAt(index);
                mc.setParam(data);
                // Incremented before the label is set, so buttons read 1, 2, 3 while their params
                // stay 0-based.
                index++;
                btn.m_imageLabel.text = index.ToString();
            }
            // Highlights the first page and shows its path button before the buttons are laid out
            // again.
            setCheck(0);
            m_layout.relayoutByGapWidth(2, m_layout.m_pivot);
            m_ScrollWrapper.scrollToTop(true);
        }

        /// <summary>
        /// Returns the first full path in the list whose file name, as PathUtils.getFileName gives
        /// it, equals name (for example pop_3). With no match, or with an empty list, it returns
        /// name unchanged.
        /// </summary>
        protected string getPopImagePath(string name)
        {
            if (CommonWindowMediator.m_popImages.Count <= 0)
            {
                return name;
            }
            int count = CommonWindowMediator.m_popImages.Count;
            string idName=string.Empty;
            for (int i = 0; i < count; i++)
            {
                idName = PathUtils.getFileName(CommonWindowMediator.m_popImages[i]);
                if (idName.Equals(name))
                {
                    return CommonWindowMediator.m_popImages[i];
                }
            }
            return name;
        }

        protected void onLoadTextureComplete(Texture tex)
        {
            // Guards against a callback that comes after dispose has set the list to null.
            if (m_mySelectList == null)
            {
                return;
            }
            PopImageConfigData data = null;
            ButtonHookWrapper item = null;
            for (int j = m_mySelectList.Count, i = 0; i < j; i++)
            {
                item = m_mySelectList[i];
                data = item.getParam() as PopImageConfigData;
                if(data==null)
                {
                    continue;
                }
                // The underscore keeps id 3 from matching a texture named pop_13, which ends with
                // _13 and not _3; only the first matching item gets the texture.
                if (!tex.name.EndsWith(StringUtils.combine("_", data.getId().ToString())))
                {
                    continue;
                }
                (item.m_userWrapper as UITextureWrapper).setTexture(tex);
                break;
            }
        }
        #region implement 点击事件

        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("image"))
            {
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("btn"))
            {
                // The param is the button's 0-based position, and lookAt moves the grid to that
                // same page.
                int index = (int)wrapper.getParam();
                setCheck(index);
                m_MyGrid.lookAt(index);
            }
            else if (wrapper.Equals(m_btnPath))
            {
                // The value set by setCheck, or 0 after reset.
                int pathID = (int)m_btnPath.getParam();
                ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", pathID);
            }
            else if (wrapper.Equals(m_btnCheckNotice))
            {
                // A stored day equal to today's means the option is on, so sending 0 turns it off;
                // otherwise today's day of week is stored. The checkbox refreshes only on the next
                // setCheckState.
                int check =(int) wrapper.getParam();
                AttrKeyValue kv = new AttrKeyValue();
                m_msg.vars.Clear();
                kv.key= 9;
                int day=UtilityFunction.getDayOfWeek();
                if(check==day)
                {
                    kv.value=0;
                }
                else
                {
                    kv.value = day;
                }
                m_msg.vars.Add(kv);
                ApplicationFacade.getInstance().SendNotification("SET_CLIENT_KV_DO",m_msg);
            }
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
