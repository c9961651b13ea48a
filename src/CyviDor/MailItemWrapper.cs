/*
 * Shows one mail entry in a list. setDetails stores the ClientMailInfo as the button param, then
 * writes the icon frame, title, sender, send date and expiry text.
 */
namespace CyviDor {
    using com.bridano.v2.mail;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class MailItemWrapper : ButtonHookWrapper
    {
        public TextFieldWrapper m_timeTxt;
        public UILabelWrapper m_fromTxt;

        public MailItemWrapper()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_timeTxt, false, destroy, true);
            this.m_timeTxt = null;
            UIWrapperHelper.instance.dispose(this.m_fromTxt, false, destroy, true);
            this.m_fromTxt = null;
        }

        public void setDetails(ClientMailInfo mailInfo)
        {
            base.setParam(mailInfo);
            // Uses frame 1 when the mail's vkv list has entries and frame 0 when it is empty.
            if (mailInfo.vkv.Count > 0)
            {
                this.m_movieMC.gotoAndStop(1);
            }
            else
            {
                this.m_movieMC.gotoAndStop(0);
            }
            this.m_Txt.text = mailInfo.title;
            // The sender name goes through getServerMergeName with the sender ID and -1.
            this.m_fromTxt.text = GameFunction.getServerMergeName(mailInfo.sendername, mailInfo.senderid, -1);
            // The send time is formatted by getDataWithYMD with three localized strings.
            string dataWithYMD = UtilityFunction.getDataWithYMD(mailInfo.sendtime, LanguageConfig.instance.getCommonString(0x72c), LanguageConfig.instance.getCommonString(0x72d), LanguageConfig.instance.getCommonString(0x72e));
            this.m_timeTxt.m_label.text = dataWithYMD;
            // An expire time of zero or less uses a fixed text. Otherwise the day text from
            // getTargetDayFromNow is inserted into another localized string.
            if (mailInfo.expiretime <= 0)
            {
                this.m_timeTxt.m_content.text = LanguageConfig.instance.getCommonString(0x110);
            }
            else
            {
                int expiretime = mailInfo.expiretime;
                string targetDayFromNow = GameFunction.getTargetDayFromNow(expiretime);
                this.m_timeTxt.m_content.text = LanguageConfig.instance.getCommonString(0x305, new object[] { targetDayFromNow });
            }
        }
    }
}
