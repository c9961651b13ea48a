/*
 * Shows one PK invite and sends the player's answer. setDetails looks up the invite by char id and
 * fills in the inviter's head sprite, power, name and level, then starts the refuse-button
 * countdown. Agree and refuse both send ANSWER_INVITE_PK_DO with a KeyValueVO whose key is the
 * char id, then close the window. The window also closes itself when no invite info is found or
 * when the countdown reaches zero.
 */
namespace CyviDor
{
    using com.bridano.v2.copy;
    using PureMVC.Interfaces;
    using System;
    using UnityEngine;

    public class AnswerPkView : UIWrapper, IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnRefuse;
        public UIImageButtonWrapper m_btnAgree;
        public TextFieldWrapper m_headInfoTxt;
        public TextFieldWrapper m_nameLB;
        public AnimationNumberWrapper m_powerHooK;
        [HideInInspector]
        public int m_charid;

        protected override void onDispose(bool destroy)
        {
            // Each child wrapper is disposed through UIWrapperHelper and then nulled, after the
            // base dispose.
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_btnAgree, false, destroy, true);
            this.m_btnAgree = null;
            UIWrapperHelper.instance.dispose(this.m_btnRefuse, false, destroy, true);
            this.m_btnRefuse = null;
            UIWrapperHelper.instance.dispose(this.m_headInfoTxt, false, destroy, true);
            this.m_headInfoTxt = null;
            UIWrapperHelper.instance.dispose(this.m_nameLB, false, destroy, true);
            this.m_nameLB = null;
            UIWrapperHelper.instance.dispose(this.m_powerHooK, false, destroy, true);
            this.m_powerHooK = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // The view listens to its own two buttons, so both clicks arrive in
            // onUIButtonWrapperClick below.
            this.m_btnRefuse.addListener(this);
            this.m_btnAgree.addListener(this);
        }

        public void reset()
        {
        }

        public void setDetails(int charid)
        {
            this.m_charid = charid;
            MessageInvitePKNoti pkInviteInfo = AppCC.instance.copyController.getPkInviteInfo(charid);
            // When the controller has no invite for this id, the window is hidden and none of the
            // fields are filled.
            if (pkInviteInfo == null)
            {
                GameFunction.hideMediator("PK_ANSWER_MEDIATOR");
            }
            else
            {
                this.m_headInfoTxt.m_SP.spriteName = RoleData.getCareerHalfHeadStr(pkInviteInfo.career);
                this.m_headInfoTxt.m_SP.snap();
                int power = pkInviteInfo.inviter_pkpower;
                this.m_powerHooK.setNum(power, power, 0f, 0f, null, null, false);
                // The displayed name comes from getServerMergeName, which is given both the
                // inviter's name and inviterid.
                this.m_nameLB.m_content.text = GameFunction.getServerMergeName(pkInviteInfo.inviter_name, pkInviteInfo.inviterid, -1);
                this.m_nameLB.m_label.text = LanguageConfig.instance.getCommonString(0x369, new object[] { pkInviteInfo.inviter_level });
                // This seeds the countdown from the stored invite. Later values come through the
                // mediator's INVITE_PK_CD_COUNTDOWN handling.
                this.setLeftSecs(pkInviteInfo.cdtime);
            }
        }

        /// <summary>
        /// The label is rewritten on every call. Only exactly 0 closes the window: with secs 0 the
        /// label updates and then the window hides, while any other value, negative ones included,
        /// leaves it open.
        /// </summary>
        public void setLeftSecs(int secs)
        {
            this.m_btnRefuse.m_imageLabel.text = LanguageConfig.instance.getCommonString(0x31e, new object[] { secs });
            if (secs == 0)
            {
                GameFunction.hideMediator("PK_ANSWER_MEDIATOR");
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_btnRefuse))
            {
                // The value encodes the choice, 0 for refuse and 1 for agree. The key identifies
                // the invite by the inviter's char id.
                KeyValueVO temp = new KeyValueVO(0, 0) {
                    m_key = this.m_charid,
                    m_value = 0
                };
                ApplicationFacade.getInstance().SendNotification("ANSWER_INVITE_PK_DO", temp);
                // The window is hidden right after sending, so each window sends at most one
                // answer.
                GameFunction.hideMediator("PK_ANSWER_MEDIATOR");
            }
            else if (wrapper.Equals(this.m_btnAgree))
            {
                KeyValueVO tempAgree = new KeyValueVO(0, 0) {
                    m_key = this.m_charid,
                    m_value = 1
                };
                ApplicationFacade.getInstance().SendNotification("ANSWER_INVITE_PK_DO", tempAgree);
                GameFunction.hideMediator("PK_ANSWER_MEDIATOR");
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
