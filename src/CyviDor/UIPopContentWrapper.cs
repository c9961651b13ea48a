/*
 * Supports a character context menu and two small reusable widgets. PopbtnInfo describes one menu
 * entry, and PopUpSubyTypeDefine.createData builds one with a localized label chosen by its
 * sub-type. PopUpView places a list of entries on a fixed pool of buttons and fills the header
 * with the target character's head, level, name and gang. The header comes from cached role, gang
 * or band data, or from a role request answered later through setCharInfo. On a click, PopUpView
 * passes the entry to every IPopupEventListener and then hides itself. TextFieldWrapper groups
 * optional labels and sprites with a reset; TipsClickWrapper opens an item or static tips pop-up
 * when clicked.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{

    /// <summary>
    /// One entry of the context menu, which PopUpView stores as a button's param and hands back to
    /// listeners on click; obj must print as an integer character id, because setPopList parses
    /// obj.ToString().
    /// </summary>
    public class PopbtnInfo
    {

        /// <summary>
        /// 首个类型
        /// </summary>
        public int m_type;

        /// <summary>
        /// 次个类型
        /// </summary>
        public int m_subtype;

        /// <summary>
        /// 按钮的文本显示
        /// </summary>
        public string m_btnContent;

        /// <summary>
        /// 按钮是否有效
        /// </summary>
        public bool m_isEnable;

        /// <summary>
        /// 数据
        /// </summary>
        public object obj;

        public int m_zoneid;
    }

    /// <summary>
    /// Menu kinds passed as curType to PopUpView.setPopList; each one picks where the header data
    /// comes from.
    /// </summary>
    public class PopUpTypeDefine
    {
        public const int TYPE_NICENAME = 1 ;
        public const int TYPE_GANG_MEMEBER = 2;
        public const int TYPE_BAND_MEMEBER = 3;
    }

    /// <summary>
    /// Menu entry actions; 1 to 9 get localized labels, while 100 to 102 get fixed English labels.
    /// </summary>
    public class PopUpSubyTypeDefine
    {
        public const int SUB_TYPE_LOOKINFO = 1;
        public const int SUB_TYPE_BLACK_LIST = 2;

        public const int SUB_TYPE_ADDFRIEND = 3;
        public const int SUB_TYPE_SEND_FLOWER = 4;
        public const int SUB_TYPE_PRIVATE_CHAT = 5;
        public const int SUB_TYPE_KICK = 6;
        public const int SUB_TYPE_INVITE_PK = 7;
        public const int SUB_TYPE_KICK_BAND = 8;
        public const int SUB_TYPE_TRANS_CAP = 9;

        public const int SUB_TYPE_BLOCK_CHAT = 100;
        public const int SUB_TYPE_LIMIT_ACOUNT = 101;
        public const int SUB_TYPE_RECOVER_ACOUNT = 102;

        /// <summary>
        /// Entries start enabled; set m_isEnable to false afterwards to show that entry's button
        /// disabled.
        /// </summary>
        public static PopbtnInfo createData(int type, int subtype, object obj)
        {
            PopbtnInfo info = new PopbtnInfo();
            info.m_type = type;
            info.m_subtype = subtype;
            info.m_btnContent = getSubTypeName(subtype);
            info.obj = obj;
            info.m_isEnable = true;
            return info;
        }

        /// <summary>
        /// An unknown sub-type yields an empty label rather than an error.
        /// </summary>
        public static string getSubTypeName(int subtype)
        {
            switch (subtype)
            {
                case SUB_TYPE_LOOKINFO:
                    return LanguageConfig.instance.getCommonString(208);
                case SUB_TYPE_BLACK_LIST:
                    return LanguageConfig.instance.getCommonString(209);
                case SUB_TYPE_ADDFRIEND:
                    return LanguageConfig.instance.getCommonString(210);
                case SUB_TYPE_SEND_FLOWER:
                    return LanguageConfig.instance.getCommonString(211);
                case SUB_TYPE_PRIVATE_CHAT:
                    return LanguageConfig.instance.getCommonString(212);
                case SUB_TYPE_KICK:
                    return LanguageConfig.instance.getCommonString(793);
                case SUB_TYPE_KICK_BAND:
                    return LanguageConfig.instance.getCommonString(2177);
                case SUB_TYPE_INVITE_PK:
                    return LanguageConfig.instance.getCommonString(792);
                case SUB_TYPE_TRANS_CAP:
                    return LanguageConfig.instance.getCommonString(2356);
                case SUB_TYPE_BLOCK_CHAT:
                    // These three labels are literal and are not looked up in the language config.
                    return "BlockChat";
                case SUB_TYPE_LIMIT_ACOUNT:
                    return "BlockID";
                case SUB_TYPE_RECOVER_ACOUNT:
                    return "Recover";

            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Context-menu view; initData must run once before use so that its buttons report clicks here.
    /// </summary>
    class PopUpView : UIPureEventWrapper<IPopupEventListener>, IUIButtonWrapperEventListener
    {
        public List<UIImageButtonWrapper> m_btnList;
        public UILabelWrapper m_nameTxt;
        public UILabelWrapper m_levelTxt;
        public UILabelWrapper m_gangTxt;
        public UISpriteWrapper m_headSP;
        public UISpriteWrapper m_bgSP;
        public UIImageButtonWrapper m_btnSpe;
        

        /// <summary>
        /// Character the menu is for, taken from the first placed entry; 0 when the list placed
        /// none.
        /// </summary>
        private int m_curCharid = 0;
        /// <summary>
        /// Zone of the role last shown by setCharInfo.
        /// </summary>
        private int m_zoneId;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnSpe, false, destroy);
            m_btnSpe = null;
            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy);
            m_nameTxt = null;

            UIWrapperHelper.instance.dispose(m_levelTxt, false, destroy);
            m_levelTxt = null;

            UIWrapperHelper.instance.dispose(m_headSP, false, destroy);
            m_headSP = null;

            UIWrapperHelper.instance.dispose(m_bgSP, false, destroy);
            m_bgSP = null;
            UIWrapperHelper.instance.dispose(m_btnList, false, destroy);
            m_btnList = null;
        }

        /// <summary>
        /// Registers this view on every pooled button and on the special button; without it, clicks
        /// are not routed to onUIButtonWrapperClick.
        /// </summary>
        public void initData()
        {
            foreach (UIImageButtonWrapper btnwrapper in m_btnList)
            {
                btnwrapper.addListener(this);
            }
            m_btnSpe.addListener(this);
        }

        protected void processButtonClick(IPopupEventListener listener, PopbtnInfo info)
        {
            // Null listeners in the list are skipped.
            if (listener != null)
            {
                listener.onClickPopUpMenu(info);
            }
        }

        protected void resetList()
        {
            // Every pooled button is hidden and re-enabled, so a shorter or different list leaves
            // no entries from the previous one.
            foreach (UIImageButtonWrapper btnwrapper in m_btnList)
            {
                btnwrapper.isEnabled = true;
                btnwrapper.hide();
            }
            m_curCharid = 0;

            m_headSP.spriteName = string.Empty;
            m_levelTxt.text = string.Empty;
            m_nameTxt.text = string.Empty;
            m_gangTxt.text = string.Empty;
        }

        protected void adjustBgHeight()
        {

        }

        public void addPopUpEventListener(IPopupEventListener listener)
        {
            base.addListener(listener);
        }

        public void removePopUpEventListener(IPopupEventListener listener)
        {
            base.removeListener(listener);
        }

        /// <summary>
        /// Gang members show no gang text; the name passes through getServerMergeName with the role
        /// id.
        /// </summary>
        public void setGangMember(com.bridano.v2.gang.ClientGangMemberInfo member)
        {
            this.m_headSP.spriteName = RoleData.getCareerHeadStr(member.role_model);
            this.m_levelTxt.text = LanguageConfig.instance.getCommonString(873, member.role_level);
            this.m_nameTxt.text = GameFunction.getServerMergeName(member.role_name, member.role_id);
            this.m_gangTxt.text = string.Empty;
        }

        /// <summary>
        /// Band members fill the header the same way as gang members, from the band entry.
        /// </summary>
        public void setBandMember(com.bridano.v2.gang.ClientGangMemberInfo member)
        {
            this.m_headSP.spriteName = RoleData.getCareerHeadStr(member.role_model);
            this.m_levelTxt.text = LanguageConfig.instance.getCommonString(873, member.role_level);
            this.m_nameTxt.text = GameFunction.getServerMergeName(member.role_name, member.role_id);
            this.m_gangTxt.text = string.Empty;
        }

        public void setCharInfo(RoleData roledata)
        {
            if (roledata == null)
            {
                return;
            }

            // Role data for any character other than the one the menu was opened for is ignored,
            // keeping the header in step with the list.
            if (roledata.getUID() != m_curCharid)
            {
                return;
            }
            int modelID = roledata.getConfigID();
            m_headSP.spriteName = RoleData.getCareerHeadStr(modelID);
            int level = roledata.getLevel();
            this.m_levelTxt.text = LanguageConfig.instance.getCommonString(873, level);
            m_nameTxt.text = GameFunction.getServerMergeName(roledata.getName(), roledata.getUID());

            m_gangTxt.text = roledata.getGangNameWithJob();
            m_zoneId = roledata.getZoneId();

        }

        /// <summary>
        /// 设置转职按钮
        /// </summary>
        /// <param name="info"></param>
        private void setSpeBtn(PopbtnInfo info)
        {
            #region 暂时做贸易角色转职
            // The entry is stored whatever its sub-type, but only TRANS_CAP relabels the button,
            // with string 2412; other sub-types keep the previous label.
            m_btnSpe.setParam(info);
            if (info.m_subtype == PopUpSubyTypeDefine.SUB_TYPE_TRANS_CAP)
            {
                m_btnSpe.m_imageLabel.text = LanguageConfig.instance.getCommonString(2412);
            }

            #endregion


        }
        /// <summary>
        /// Plays the tips sound and clears the view, then places the entries, and finally fills the
        /// header from the type's data source.
        /// </summary>
        public void setPopList(List<PopbtnInfo> list, int curType)
        {
            ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiTips);
            resetList();
            int listIndex = 0;
            string curcharIDstr = string.Empty;

            // Hidden until a gang-member list contains a TRANS_CAP entry.
            m_btnSpe.hide();
            foreach (PopbtnInfo info in list)
            {
                //转职按钮单独拿出来
                if (curType == PopUpTypeDefine.TYPE_GANG_MEMEBER && info.m_subtype == PopUpSubyTypeDefine.SUB_TYPE_TRANS_CAP)
                {
                    m_btnSpe.show();
                    setSpeBtn(info);
                    continue;
                }
                // Entries past the pool size are dropped: with 5 buttons and 7 ordinary entries,
                // the last 2 never show. The loop stops here, so a TRANS_CAP entry after that
                // point is dropped too.
                if (listIndex >= m_btnList.Count)
                {
                    break;
                }
                // Only the first placed entry sets the character id; the obj values of later
                // entries are not read.
                if (curcharIDstr.Equals(string.Empty))
                {
                    curcharIDstr = info.obj.ToString();
                }
                UIImageButtonWrapper btnWrapper = m_btnList[listIndex];

                // A disabled entry is still shown, with its label and its entry as param, but its
                // button is disabled.
                btnWrapper.isEnabled = info.m_isEnable;
                btnWrapper.m_imageLabel.text = info.m_btnContent;
                btnWrapper.setParam(info);
                btnWrapper.show();
                listIndex++;
            }

            int charid = 0;
            // With no placed entries, charid stays 0 and the header lookups below run for id 0.
            if (!curcharIDstr.Equals(string.Empty))
            {
                charid = int.Parse(curcharIDstr);
                m_curCharid = charid;
            }
            if (curType == PopUpTypeDefine.TYPE_NICENAME)
            {
                // Nickname menus use cached role data when present. Otherwise they request the
                // public info with the local player's zone and leave the header blank until
                // setCharInfo receives the matching role.
                var data = AppCC.instance.roleDataController.getFirstRole(charid);
                if (data != null)
                {
                    setCharInfo(data);
                }
                else
                {
                    GetCharVO vo = new GetCharVO();
                    vo.charId = charid;
                    vo.zoneId = AppCC.instance.myPlayerController.getMyZoneId();
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GET_CHAR_PUBLIC_INFO_DO, vo);
                }
            }
            else if (curType == PopUpTypeDefine.TYPE_GANG_MEMEBER)
            {
                var member = AppCC.instance.gangController.getGangMember(m_curCharid);
                // A member missing from the gang controller leaves the cleared header as it is.
                if (member == null)
                {
                    return;
                }
                setGangMember(member);
            }
            else if (curType == PopUpTypeDefine.TYPE_BAND_MEMEBER)
            {
                var member = AppCC.instance.gangController.getBandMember(m_curCharid);
                if (member == null)
                {
                    return;
                }
                setBandMember(member);

            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Both branches pass the clicked button's entry to every listener; the menu then hides
            // itself whatever the listeners did.
            if (wrapper.Equals(m_btnSpe))
            {
                PopbtnInfo popInfo = wrapper.getParam() as PopbtnInfo;
                iterateListener<PopbtnInfo>(processButtonClick, popInfo);
            }
            else
            {
                PopbtnInfo info = wrapper.getParam() as PopbtnInfo;
                iterateListener<PopbtnInfo>(processButtonClick, info);
            }
            UIRootWrapper.instance.hideUI( this.gameObject);
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
    }


    /// <summary>
    /// 图文混排wrapper
    /// </summary>
    public class TextFieldWrapper : UIParamWrapper{


        public UILabelWrapper m_label;
        public UILabelWrapper m_content;
        public UILabelWrapper m_content2;
        public UISpriteWrapper m_bgSP;
		public UISpriteWrapper m_SP;
        public UIMovieClipWrapper m_MovieClip;

        public TextFieldWrapper(){}

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        /// <summary>
        /// Clears only the labels that are wired up and hides the movie clip; sprites keep their
        /// current image.
        /// </summary>
        public void reset()
        {

            if (m_label != null)
            {
                m_label.text = string.Empty;
            }

            if (m_content != null)
            {
                m_content.text = string.Empty;
            }

            if (m_content2 != null)
            {
                m_content2.text = string.Empty;
            }

            if (null != m_MovieClip)
                m_MovieClip.hide();
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_SP, false, destroy);
            m_SP = null;
            UIWrapperHelper.instance.dispose(m_label, false, destroy);
            m_label = null;
            UIWrapperHelper.instance.dispose(m_content, false, destroy);
            m_content = null;
            UIWrapperHelper.instance.dispose(m_content2, false, destroy);
            m_content2 = null;
            UIWrapperHelper.instance.dispose(m_bgSP, false, destroy);
            m_bgSP = null;
            UIWrapperHelper.instance.dispose(m_MovieClip, false, destroy);
            m_MovieClip = null;

        }
    }

    /// <summary>
    /// 会弹出tips的点击wrapper
    /// </summary>
    public class TipsClickWrapper : UIEventWrapper<IButtonHookWrapperEventListenr>
    {
        public UISpriteWrapper m_SP;
        /// <summary>
        /// 标题显示的文字字段
        /// </summary>
        [HideInInspector]
        public string m_key;

        /// <summary>
        /// 是否是道具类型的tips
        /// </summary>
        public bool m_needShowItemTips;
        /// <summary>
        /// 道具ID
        /// </summary>
        public int m_itemID;

        /// <summary>
        /// 是否是数值类型的tips
        /// </summary>
        public bool m_needShowNumTips;
        /// <summary>
        /// 数值类型的字段
        /// </summary>
        public int m_numKey;

        /// <summary>
        /// 是否是静态类型的tips
        /// </summary>
        public bool m_needShowStaticTips;
        /// <summary>
        /// 静态类型的字符串配置ID
        /// </summary>
        public int langID;
        /// <summary>
        /// 直接赋值的静态tips
        /// </summary>
        public string saticTipsContent;
        /// <summary>
        /// 是否可用
        /// </summary>
        public bool m_isEnable = true;

        public TipsClickWrapper() { }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_SP, false, destroy);
            m_SP = null;
        }

        protected override void onInitWrapperCreate()
        {
            base.onInitWrapperCreate();
            // Assigns onClick rather than adding to it, replacing any handler already set on this
            // object's listener.
            UIEventListener listener = UIEventListener.Get(this.gameObject);
            listener.onClick = onClick;
        }

        private void onClick(GameObject go)
        {
            if (!this.m_isEnable)
            {
                return;
            }

            // Checks run in order and the first match wins: item tips, then numeric tips, then
            // static text. With no flag set, or an id out of range, a click does nothing.
            if (m_needShowItemTips && ItemConfigData.isItemRange(m_itemID))
            {
                AppCC.instance.popUpController.showPopInfo(PopInfoDefine.TYPE_ITEM, m_itemID);
            }
            else if (m_needShowNumTips && ItemConfigData.isNumRange(m_numKey))
            {
                // Numeric keys also open the item pop-up type, with the key in place of an item
                // id.
                AppCC.instance.popUpController.showPopInfo(PopInfoDefine.TYPE_ITEM, m_numKey);
            }
            else if (m_needShowStaticTips)
            {
                // Only when the field is empty, the looked-up string is stored into
                // saticTipsContent, so later clicks reuse it even if langID changes.
                if (saticTipsContent.Equals(string.Empty))
                {
                    saticTipsContent = LanguageConfig.instance.getCommonString(langID);
                }
                AppCC.instance.popUpController.showPopInfo(PopInfoDefine.TYPE_STATIC, saticTipsContent);
            }
        }

        /// <summary>
        /// Same flag as m_isEnable; false makes clicks ignored.
        /// </summary>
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

    }

}
