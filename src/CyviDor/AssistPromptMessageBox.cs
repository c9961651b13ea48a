/*
 * Fills an icon-and-text prompt from a PromptIconMessageInfo. It moves the container by the info's
 * offset and picks the icon from a custom atlas, from the shared icon set, or leaves it empty. It
 * then sizes the background around the text and, unless the prompt disappears by itself, places
 * the arrow under it. Disposal releases the three widgets after the base class has run.
 */
using System;
using UnityEngine;

namespace CyviDor
{
    [System.Obsolete("no use")]
    public class AssistPromptMessageBox : PromptClickableMessageBox
    {
        public int iconBaseX;
        public int contentBaseX;
        public int contentPaddingY;
        
        public UISpriteWrapper icon;
        public UISpriteWrapper background;
        public UILabelWrapper content;
        public Transform container;
        
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(icon, false, destroy, true);
            icon = null;
            UIWrapperHelper.instance.dispose(background, false, destroy, true);
            background = null;
            UIWrapperHelper.instance.dispose(content, false, destroy, true);
            content = null;
        }

        protected override void setDataInner(PromptInfo info)
        {
            base.setDataInner(info);
            PromptIconMessageInfo iconInfo = info as PromptIconMessageInfo;

            this.container.transform.localPosition = iconInfo.offset;
            // A custom icon loads its atlas by path through the load controller and takes the
            // sprite name. The icon and content positions keep their earlier values.
            if(iconInfo.iconType == GameCommonRes.IconType.Custom)
            {
                string atlasPath = iconInfo.atlas;
                UIAtlas atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, atlasPath, atlasPath, false, false, false);
                icon.atlas = atlas;
                icon.spriteName = iconInfo.sprite;
            }
            else if(GameCommonRes.instance.setIcon(iconInfo.iconType, icon))
            {
                // The icon sits iconBaseX in from the background's left edge. With background x 0,
                // width 400 and iconBaseX 30, the icon lands at -200 + 30 = -170.
                float iconNewX = background.x - background.width * 0.5f + iconBaseX;
                icon.x = iconNewX;
                content.x = contentBaseX;
            }
            else
            {
                icon.atlas = null;
                icon.spriteName = string.Empty;
                content.x = 0;
            }
            
            content.setText(iconInfo.content);
            // The text is set first so the height read here is current. A 50-high label with
            // padding 15 gives a background 80 high.
            background.height = content.height + contentPaddingY * 2;
            
            if(iconInfo.autoDisappear)
            {
                return;
            }
            // The arrow goes to the background's bottom edge. Prompts that disappear by themselves
            // return before this step.
            updateArrowPosition(background.y - background.height * 0.5f);
        }
    }
}
