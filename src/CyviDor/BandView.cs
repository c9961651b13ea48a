/*
 * Drives a band window. onInitWrapper subscribes the view to the invite button of every member
 * slot, to each top button, and to the create and start buttons. onUIButtonWrapperClick routes
 * clicks by button key or by identity. An invite click raises an application notification that
 * opens the simple friend list in band mode. reset returns the window to its blank state, destory
 * frees avatar render textures tied to member role data, and onDispose tears down each wrapped
 * child.
 */
using UnityEngine;
using System.Collections.Generic;
using CyviDor;
using com.bridano.v2.copy;

namespace CyviDor
{
    class BandView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        public const int MODIFY_INTRO = 1;
        public const int MEMBER_TIPS = 2;

        public UIImageButtonWrapper m_btnClose;

        public List<BandMemberWrapper> m_memberList;

        public UIWrapper m_btnStartContain;

        public UIImageButtonWrapper m_btnStart;
        public UIImageButtonWrapper m_btnCreate;

        public UIWrapper m_btnTopCon;

        public List<UIImageButtonWrapper> m_btnList;

        public TextFieldWrapper m_nameTxt;

        public BandView() 
            : base()
		{
		}

		override protected void onDispose(bool destroy)
		{
            // The base class is disposed first. Each child wrapper is then disposed and its field
            // nulled, so the view holds no references afterwards.
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_btnList, false, destroy);
            m_btnList = null;

            UIWrapperHelper.instance.dispose(m_memberList, false, destroy);
            m_memberList = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_btnTopCon, false, destroy);
            m_btnTopCon = null;

            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy);
            m_nameTxt = null;

            UIWrapperHelper.instance.dispose(m_btnCreate, false, destroy);
            m_btnCreate = null;

            UIWrapperHelper.instance.dispose(m_btnStart, false, destroy);
            m_btnStart = null;
		}

		override protected void onInitWrapper()
		{
            base.onInitWrapper();

            // m_memberList and m_btnList are iterated without null checks, so both must already be
            // filled when this runs. The invite key set here is what the click handler matches on.
            foreach (var memberWrapper in m_memberList)
            {
                memberWrapper.m_btnInvite.buttonKey = "invite";
                memberWrapper.m_btnInvite.addListener(this);
            }

            foreach (var btnWrapper in m_btnList)
            {
                btnWrapper.addListener(this);
            }

            m_btnCreate.addListener(this);

            m_btnStart.addListener(this);
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
            // Key checks come before the identity checks against m_btnStart and m_btnCreate, so a
            // button carrying one of these keys is handled by its key branch.
            if (wrapper.buttonKey.Equals("invite"))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_SIMPLE_FRIEND",
                    FriendSimpleMediator.BAND);
            }
            else if (wrapper.buttonKey.Equals("modify"))
            {
            }
            else if (wrapper.buttonKey.Equals("exit"))
            {
            }
            else if (wrapper.Equals(m_btnStart))
            {
            }
            else if (wrapper.Equals(m_btnCreate))
            {
            }
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{

		}

        public void reset()
        {
            m_btnCreate.hide();
            m_btnStart.hide();

            //隐藏头上的小window
            foreach (var btnWrapper in m_btnList)
            {
                btnWrapper.hide();
            }

            foreach (var memberWrapper in m_memberList)
            {
                memberWrapper.reset();
            }

            m_nameTxt.m_label.text = string.Empty;
        }

        public void destory()
        {
            foreach (var memberItem in m_memberList)
            {
                // Only avatars whose param is a RoleData hold a render texture to release. Empty
                // slots are skipped.
                RoleData roleData = memberItem.m_avatar.getParam() as RoleData;

                if (roleData != null)
                {
                    AppCC.instance.textureRenderApplicationController().tryReleaseRenderTextureByRoleData(roleData, memberItem.m_avatar, false);
                }
            }
        }

        public void updateMyBand()
        {
        }

        public void refreshBandMemeber()
        {
        }
    }
}
