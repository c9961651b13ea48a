/*
 * Shows a new-system announcement in one of three styles chosen by the value object's type: small
 * text with an icon, big text, or a magic card. setDetails first hides all three style parts, then
 * fills one and plays its tweener queue. Types other than 1, 2 and 3 leave everything hidden and
 * play nothing. The magic style looks up a magic config by system id and fills the image and
 * notice texts from it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using com.bridano.v2.character;

namespace CyviDor
{
    public class NewSysView : UIWrapper
    {
        public UISprite m_background;

        public TextFieldWrapper m_bigTxt;

        public TextFieldWrapper m_smallTxt;

        public UIWrapper m_magicGetWrapper;

        public TextFieldWrapper m_noticeTxt;

        public TextFieldWrapper m_imageTxt;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_background, false, destroy, true);
            this.m_background = null;
            UIWrapperHelper.instance.dispose(this.m_bigTxt, false, destroy, true);
            this.m_bigTxt = null;
            UIWrapperHelper.instance.dispose(this.m_smallTxt, false, destroy, true);
            this.m_smallTxt = null;
            UIWrapperHelper.instance.dispose(this.m_magicGetWrapper, false, destroy, true);
            this.m_magicGetWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_noticeTxt, false, destroy, true);
            this.m_noticeTxt = null;
            UIWrapperHelper.instance.dispose(this.m_imageTxt, false, destroy, true);
            this.m_imageTxt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        public void reset()
        {
            // Hides all three style parts so only the one chosen by type ends up visible.
            this.m_smallTxt.hide();
            this.m_bigTxt.hide();
            this.m_magicGetWrapper.hide();
        }

        public void setDetails(NewSysOpenVO vo)
        {
            this.reset();
            if (vo.type == 1)
            {
                m_smallTxt.m_label.text = vo.content;
                m_smallTxt.m_bgSP.spriteName = vo.iconSpriteName;
                UITweenerWrapperManager.instance.playTweenerQueue("NewSysPF", 2, null, false, null);
            }
            else if (vo.type == 2)
            {
                // Turns literal backslash-n sequences in the content into real line breaks.
                this.m_bigTxt.m_label.text = vo.content.Replace("\\n", "\n"); 
                UITweenerWrapperManager.instance.playTweenerQueue("NewSysPF", 3, null, false, null);
            }
            else if (vo.type == 3)
            {
                this.setMagic(vo.systemID);
                UITweenerWrapperManager.instance.playTweenerQueue("NewSysPF", 4, null, false, null);
            }
        }

        private void setMagic(int sysid)
        {
            MagicConfigData data = null;

            System.Collections.Generic.Dictionary<int, BaseConfigData> arr = ConfigDataManagerCenter.getInstance().getDataArray(115);
            // Scans every entry in config table 115. If several entries share the system id, the
            // last one found is used.
            foreach (MagicConfigData m in arr.Values)
            {
                if (m.getSystemID() == sysid)
                {
                    data = m;
                }
            }
            // With no match, the image and notice texts keep whatever they held before. The error
            // is logged only when debug info is on.
            if (data == null)
            {
                if (DebugInfo.DEBUG)
                {
                    Debug.LogError(string.Format("tianlan提醒你：未对应魔法ID的系统ID: {0}", sysid));
                }
                return;
            }
            int ico = data.getIcon();
            // The sprite name is "bigmagic_" combined with the magic's icon number.
            this.m_imageTxt.m_bgSP.spriteName = StringUtils.combine("bigmagic_", ico);
            this.m_imageTxt.m_label.text = data.getName();
            this.m_imageTxt.m_content.text = data.getDesc();
            // The notice text is common string 384 formatted with the magic's name.
            this.m_noticeTxt.m_label.text = LanguageConfig.instance.getCommonString(384, data.getName());
        }
    }
}
