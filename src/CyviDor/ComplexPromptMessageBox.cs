/*
 * A prompt box that hands its content to one of six decorators, chosen by the runtime type of the
 * PromptInfo. setDataInner first hides every content widget, then binds the chosen decorator to
 * this box so it can reach the public widgets and the origin values captured in onInitWrapper. The
 * decorator fills the content, and the box then shows either the blocking mask or the clickable
 * mask and arrow. A click on the mask either lets the decorator consume it or closes the box.
 * clear resets every assigned decorator as well as the base state.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class ComplexPromptMessageBox : PromptMessageBoxBase
    {
        public UISpriteWrapper modeBK;
        public UISpriteWrapper arrow;
        public UISpriteWrapper clickableMask;
        
        public UISpriteWrapper background;
        public UIWrapper container;
        public UIWrapper offsetContainer;
        public UIButtonWrapper okButton;
        public UIButtonWrapper cancelButton;
        public UISpriteWrapper okButtonIcon;
        public UILabelWrapper okButtonIconLabel;
        public UIWrapper itemContainer;
        public UILabelWrapper contentLabel;
        public UISpriteWrapper contentIcon;
        public UILabelWrapper contentSubLabel;
        public UILabelWrapper middleLabel;
        public UISpriteWrapper middleBackground;
        /// <summary>
        /// displayType returns this field, so the display type comes from the instance rather than
        /// from the class.
        /// </summary>
        public PromptDefine.DisplayType complexDisplayType = PromptDefine.DisplayType.ComplexAuto;
        public List<UIHookWrapper> itemIcons = new List<UIHookWrapper>();
        public List<UILabelWrapper> itemLabels = new List<UILabelWrapper>();

        public AssistPromptBoxDecorator assistBoxDecorator;
        public ConfirmPromptBoxDecorator confirmBoxDecorator;
        public CostPromptBoxDecorator costBoxDecorator;
        public GuidePromptBoxDecorator guideBoxDecorator;
        public ItemPromptBoxDecorator itemBoxDecorator;
        public SimplePromptBoxDecorator simpleBoxDecorator;
        
        /// <summary>
        /// The decorator chosen by the latest setDataInner; onMaskClick asks it whether a click is
        /// consumed. It is null when the matching decorator field is unassigned.
        /// </summary>
        private PromptBoxDecoratorBase m_decorator;
        
        /// <summary>
        /// These origin values are captured once in onInitWrapper and returned unchanged by the
        /// getters below. Each stays zero if its widget was null at init, and nothing here updates
        /// them later.
        /// </summary>
        private int m_backgroundOriginWidth;
        private int m_backgroundOriginHeight;
        private int m_contentLabelOriginHeight;
        private float m_contentLabelOriginX;
        private float m_contentLabelOriginY;
        
        private float m_buttonOriginY;
        private int m_buttonLabelOriginSpacingX;
        
        public override PromptDefine.DisplayType displayType
        {
            get{return complexDisplayType;}
        }
        
        /// <summary>
        /// Refreshes the layouts of the backdrop and the mask, skipping any that is not assigned.
        /// </summary>
        public void onScreenResize()
        {
            if(modeBK != null)
            {
                modeBK.updateLayouts();
            }
            if(clickableMask != null)
            {
                clickableMask.updateLayouts();
            }
        }
        
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(arrow, false, destroy, true);
            arrow = null;
            UIWrapperHelper.instance.dispose(clickableMask, false, destroy, true);
            clickableMask = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            if (clickableMask != null)
            {
                // Mask clicks arrive through NGUI's UIEventListener on the mask's game object.
                // Assigning onClick replaces any earlier handler.
                UIEventListener listener = UIEventListener.Get(clickableMask.gameObject);
                listener.onClick = onMaskClick;
            }
            if(background != null)
            {
                m_backgroundOriginWidth = background.width;
                m_backgroundOriginHeight = background.height;
            }
            if(contentLabel != null)
            {
                m_contentLabelOriginX = contentLabel.x;
                m_contentLabelOriginY = contentLabel.y;
                m_contentLabelOriginHeight = contentLabel.width;
            }
            if(okButton != null)
            {
                m_buttonOriginY = okButton.y;
                // okButton.label is read without a null check, so an assigned okButton must have a
                // label by this point.
                m_buttonLabelOriginSpacingX = okButton.label.spacingX;
            }
        }
        
        /// <summary>
        /// Hides every content widget so a decorator starts from a blank box and shows only what
        /// its info needs. Each named widget is null-checked, but the entries of the two item lists
        /// must be non-null.
        /// </summary>
        protected void hideContents()
        {
            if(arrow != null)
            {
                arrow.hide();
            }
            if(background != null)
            {
                background.hide();
            }
            if(okButton != null)
            {   
                okButton.hide();
            }
            if(cancelButton != null)
            {
                cancelButton.hide();
            }
            if(contentLabel != null)
            {
                contentLabel.hide();
            }
            if(contentIcon != null)
            {
                contentIcon.hide();
            }
            if(contentSubLabel != null)
            {
                contentSubLabel.hide();
            }
            if(middleLabel != null)
            {
                middleLabel.hide();
            }
            if(middleBackground != null)
            {
                middleBackground.hide();
            }
            int index = 0;
            int count = 0;
            count = itemIcons.Count;
            for(index = 0; index < count; index ++)
            {
                itemIcons[index].hide();
            }
            count = itemLabels.Count;
            for(index = 0; index < count; index ++)
            {
                itemLabels[index].hide();
            }
        }
        
        public int getBackgroundOriginWidth()
        {
            return m_backgroundOriginWidth;
        }
        
        public int getBackgroundOriginHeight()
        {
            return m_backgroundOriginHeight;
        }
        
        public int getContentLabelOriginHeight()
        {
            return m_contentLabelOriginHeight;
        }
        
        public float getContentLabelOriginX()
        {
            return m_contentLabelOriginX;
        }
        
        public float getContentLabelOriginY()
        {
            return m_contentLabelOriginY;
        }
        
        public float getButtonOriginY()
        {
            return m_buttonOriginY;
        }
        
        public int getButtonLabelOriginSpacingX()
        {
            return m_buttonLabelOriginSpacingX;
        }

        protected override void setDataInner(PromptInfo info)
        {
            base.setDataInner(info);
            // Hiding happens before the decorator is chosen, so widgets shown for the previous
            // prompt do not carry over to this one.
            hideContents();
            
            m_decorator = getDecorator(info);
            // With no decorator, everything stays hidden, including the arrow, and the mask keeps
            // its previous visibility.
            if(m_decorator != null)
            {
                m_decorator.bindComplexBox(this);
                m_decorator.updateContent(info);
                // A blocking prompt shows the mask but hides the arrow. showBlockUIs leaves the
                // mask's alpha at whatever the last clickable prompt set.
                if(info.isBlock)
                {
                    hideClickableUIs();
                    showBlockUIs();
                }
                else
                {
                    showClickableUIs(info.autoDisappear);
                }
            }
        }
        
        /// <summary>
        /// Checks run top to bottom and the first match wins, so if one info class derives from
        /// another, the more specific check must stay above it. Item infos with Assist details and
        /// icon messages both get the assist decorator. Plain messages get the simple decorator for
        /// Simple details and the guide decorator otherwise. Any other type falls back to simple.
        /// </summary>
        protected PromptBoxDecoratorBase getDecorator(PromptInfo info)
        {
            if(info is PromptItemInfo)
            {
                if(info.details == PromptDefine.DisplayDetails.Assist)
                {
                    return assistBoxDecorator;
                }
                return itemBoxDecorator;
            }
            if(info is PromptCostConfirmMessageInfo)
            {
                return costBoxDecorator;
            }
            if(info is PromptConfirmMessageInfo)
            {
                return confirmBoxDecorator;
            }
            if(info is PromptIconMessageInfo)
            {
                return assistBoxDecorator;
            }
            if(info is PromptMessageInfo)
            {
                if((info as PromptMessageInfo).details == PromptDefine.DisplayDetails.Simple)
                {
                    return simpleBoxDecorator;
                }
                return guideBoxDecorator;
            }
            return simpleBoxDecorator;
        }
        
        protected void showClickableUIs(bool isAutoDisappear)
        {
            if(clickableMask != null)
            {
                // A prompt that disappears by itself keeps its mask shown at 0.01 alpha, almost
                // invisible; any other prompt dims the screen at 0.3.
                if(isAutoDisappear)
                {
                    clickableMask.localAlpha = 0.01f;
                }
                else
                {
                    clickableMask.localAlpha = 0.3f;
                }
                clickableMask.show();
            }
            if(arrow != null)
            {
                arrow.show();
            }
        }
        
        protected void hideClickableUIs()
        {
            if(clickableMask != null)
            {
                clickableMask.hide();
            }
            if(arrow != null)
            {
                arrow.hide();
            }
        }
        
        protected void showBlockUIs()
        {
            if(clickableMask != null)
            {
                clickableMask.show();
            }
        }
        
        protected void hideBlockUIs()
        {
            if(clickableMask != null)
            {
                clickableMask.hide();
            }
        }

        protected virtual void onMaskClick(GameObject go)
        {
            // Clicks that arrive during a show or hide tween are dropped.
            if(isTweening())
            {
                return;
            }
            // A decorator that returns true has handled the click, and the box stays open.
            if(m_decorator != null && m_decorator.updateContentOnClick())
            {
                return;
            }
            // A close tells the listeners once, through onTweenHideComplete.
            tryClose();
        }
        
        /// <summary>
        /// Closes the box the same way a mask click does, but skips the tween check and the
        /// decorator check.
        /// </summary>
        public void notifyClick()
        {
            tryClose();
        }
        
        public override void clear()
        {
            base.clear();
            
            // Each assigned decorator is cleared, whether or not it was the one used last.
            if(assistBoxDecorator != null)
            {
                assistBoxDecorator.clear();
            }
            if(confirmBoxDecorator != null)
            {
                confirmBoxDecorator.clear();
            }
            if(costBoxDecorator != null)
            {
                costBoxDecorator.clear();
            }
            if(guideBoxDecorator != null)
            {
                guideBoxDecorator.clear();
            }
            if(itemBoxDecorator != null)
            {
                itemBoxDecorator.clear();
            }
            if(simpleBoxDecorator != null)
            {
                simpleBoxDecorator.clear();
            }
        }
    }
}
