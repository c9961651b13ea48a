/*
 * A toggle button that flips its selected state on click and draws its main sprite from stored
 * atlas names. The name is chosen by selection and button state, with a gray tint when disabled.
 * Optional selectedImage, unSelectedImage and selectedWrapper are shown or hidden to match the
 * selection. When a group is set, selection requests go to the group's selectChildWrapperManually;
 * otherwise setSelect applies them. setSelect stores the flag, reruns onStateChange to redraw, and
 * notifies listeners only when asked.
 */
using System;
using UnityEngine;

[AddComponentMenu("TrueUI/UI/UIToggleImageButtonWrapper")]
public class UIToggleImageButtonWrapper : UIAbstractButtonWrapper<IUIToggleButtonWrapperEventListener>
{

    /// <summary>
    /// 默认激活选中图标
    /// </summary>
    public UISpriteWrapper selectedImage = null;

    /// <summary>
    /// 默认激活为反选中图标
    /// </summary>
    public UISpriteWrapper unSelectedImage = null;

    /// <summary>
    /// 选中后显示的可遍历Wrapper
    /// </summary>
    public UIWrapper selectedWrapper = null;
    /// <summary>
    /// Only recoloured alongside the main sprite: gray when disabled, white otherwise; its sprite
    /// name is never changed.
    /// </summary>
    public UISpriteWrapper icon = null;

    /// <summary>
    /// Main sprite. onInit finds it or creates it, and its size drives the button size and the
    /// collider.
    /// </summary>
    [SerializeField, HideInInspector]
    protected UISpriteWrapper m_sprite;
    [SerializeField]
    private UIToggleButtonWrapperGroup m_group;

    /// <summary>
    /// When set, every successful setSprite resizes the sprite to its native pixel size with
    /// MakePixelPerfect.
    /// </summary>
    [HideInInspector]
    public bool needPixelSnap = false;


    /// <summary>
    /// Not serialized, so every loaded button starts unselected.
    /// </summary>
    private bool m_isSelected = false;

    //存储用的Sprite状态
    [SerializeField, HideInInspector]
    private string m_normalSprite = string.Empty;
    [SerializeField, HideInInspector]
    private string m_pressedSprite = string.Empty;
    [SerializeField, HideInInspector]
    private string m_disabledSprite = string.Empty;

    /// <summary>
    /// The selected set used while m_isSelected is true; onValidateWrapper fills any empty name
    /// with the sprite's current name.
    /// </summary>
    [SerializeField, HideInInspector]
    private string m_selectedNormalSprite = string.Empty;
    [SerializeField, HideInInspector]
    private string m_selectedPressedSprite = string.Empty;
    [SerializeField, HideInInspector]
    private string m_selectedDisabledSprite = string.Empty;

    /// <summary>
    /// Only RGB is applied by setSprite; the sprite keeps its own alpha. The gray colour halves
    /// each channel.
    /// </summary>
    private Color m_spriteNormalColor = Color.white;
    private Color m_spriteGrayColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    /// <summary>
    /// GetComponentInChildren also checks this object. When no sprite is found, a simple
    /// top-left-pivot sprite named Image is created and becomes mainTarget; a found sprite does not
    /// change mainTarget here.
    /// </summary>
    protected override void onInit()
    {
        base.onInit();

        if (this.m_sprite == null)
        {
            this.m_sprite = this.GetComponentInChildren<UISpriteWrapper>();
        }
        if (this.m_sprite == null)
        {
            this.m_sprite = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Simple, null, string.Empty, true, UIWidget.Pivot.TopLeft);
            this.m_sprite.name = "Image";

            mainTarget = this.m_sprite.gameObject;
        }

        // A non-zero response size enlarges the collider past the sprite. Example: a sprite 80 by
        // 40 with response size (120, 0) gets 40 extra width and 0 extra height, and its x is
        // shifted by the response offset x while y stays at the sprite's y. Fractional sizes are
        // truncated by the int cast.
        if (!this.m_responseSize.Equals(Vector2.zero))
        {
            this.setBoxColliderSize(this.m_sprite.pivot,
                                    this.m_sprite.width,
                                    this.m_sprite.height,
                                    this.m_responseSize.x > 0 ? this.m_sprite.x + this.m_responseOffset.x : this.m_sprite.x,
                                    this.m_responseSize.y > 0 ? this.m_sprite.y + this.m_responseOffset.y : this.m_sprite.y,
                                    this.m_responseSize.x > 0 ? (int)(this.m_responseSize.x - this.m_sprite.width) : 0,
                                    this.m_responseSize.y > 0 ? (int)(this.m_responseSize.y - this.m_sprite.height) : 0);
        }
    }

    /// <summary>
    /// Brings the three optional visuals in line with the current selection.
    /// </summary>
    protected override void onInitWrapper()
    {
        base.onInitWrapper();

        if (this.selectedImage != null)
        {
            if (this.m_isSelected)
            {
                this.selectedImage.show();
            }
            else
            {
                this.selectedImage.hide();
            }
        }
        if (this.unSelectedImage != null)
        {
            if (this.m_isSelected)
            {
                this.unSelectedImage.hide();
            }
            else
            {
                this.unSelectedImage.show();
            }
        }
        if (this.selectedWrapper != null)
        {
            if (this.m_isSelected)
            {
                this.selectedWrapper.show();
            }
            else
            {
                this.selectedWrapper.hide();
            }
        }
    }
    /// <summary>
    /// Passes immediate initialisation on to the optional visuals so they are ready together with
    /// the button.
    /// </summary>
    protected override void onInitWrapperImmediate()
    {
        base.onInitWrapperImmediate();

        if (this.selectedImage != null)
        {
            this.selectedImage.initWrapperImmediate();
        }
        if (this.unSelectedImage != null)
        {
            this.unSelectedImage.initWrapperImmediate();
        }
        if (this.selectedWrapper != null)
        {
            this.selectedWrapper.initWrapperImmediate();
        }
    }

    /// <summary>
    /// Assigning null stores null but keeps the previous mainTarget.
    /// </summary>
    public UISpriteWrapper sprite
    {
        get { return this.m_sprite; }
        set
        {
            if (this.m_sprite == value)
            {
                return;
            }
            this.m_sprite = value;

            if (this.m_sprite != null)
            {
                this.mainTarget = this.m_sprite.gameObject;
            }
        }
    }

    /// <summary>
    /// These pass straight through to m_sprite, so they need a sprite to exist.
    /// </summary>
    public UIBasicSprite.Type spriteType
    {
        get
        {
            return this.m_sprite.type;
        }
        set
        {
            this.m_sprite.type = value;
        }
    }

    public UIAtlas atlas
    {
        get
        {
            return this.m_sprite.atlas;
        }
        set
        {
            this.m_sprite.atlas = value;
        }
    }

    /// <summary>
    /// Redraws only when unselected and in the Normal state; other states use the new name at the
    /// next onStateChange.
    /// </summary>
    public string normalSprite
    {
        get { return this.m_normalSprite; }
        set
        {
            if (this.m_normalSprite == value)
            {
                return;
            }
            this.m_normalSprite = value;
            if (!this.m_isSelected)
            {
                if (this.state == UIButtonColor.State.Normal)
                {
                    this.setSprite(this.m_normalSprite, this.m_spriteNormalColor);
                }
            }
        }
    }
    public string pressedSprite
    {
        get { return this.m_pressedSprite; }
        set
        {
            if (this.m_pressedSprite == value)
            {
                return;
            }
            this.m_pressedSprite = value;

            if (!this.m_isSelected)
            {
                if (this.state == UIButtonColor.State.Pressed)
                {
                    this.setSprite(this.m_pressedSprite, this.m_spriteNormalColor);
                }
            }
        }
    }
    public string disabledSprite
    {
        get { return this.m_disabledSprite; }
        set
        {
            if (this.m_disabledSprite == value)
            {
                return;
            }
            this.m_disabledSprite = value;
        }
    }

    /// <summary>
    /// Redraws only when selected and in the Normal state.
    /// </summary>
    public string selectedNormalSprite
    {
        get { return m_selectedNormalSprite; }
        set
        {
            if (this.m_selectedNormalSprite == value)
            {
                return;
            }
            this.m_selectedNormalSprite = value;

            if (this.m_isSelected)
            {
                if (this.state == UIButtonColor.State.Normal)
                {
                    this.setSprite(this.m_selectedNormalSprite, this.m_spriteNormalColor);
                }
            }
        }
    }
    /// <summary>
    /// Redraws only when selected and in the Pressed state.
    /// </summary>
    public string selectedPressedSprite
    {
        get { return m_selectedPressedSprite; }
        set
        {
            if (this.m_selectedPressedSprite == value)
            {
                return;
            }
            this.m_selectedPressedSprite = value;

            if (this.m_isSelected)
            {
                if (this.state == UIButtonColor.State.Pressed)
                {
                    this.setSprite(this.m_selectedPressedSprite, this.m_spriteNormalColor);
                }
            }
        }
    }
    public string selectedDisabledSprite
    {
        get { return m_selectedDisabledSprite; }
        set
        {
            if (this.m_selectedDisabledSprite == value)
            {
                return;
            }
            this.m_selectedDisabledSprite = value;
        }
    }

    /// <summary>
    /// Goes through onSelectChange without notifying listeners, so a group still handles the
    /// request.
    /// </summary>
    public bool isSelected
    {
        get { return this.m_isSelected; }
        set
        {
            this.onSelectChange(value, false);
        }
    }

    /// <summary>
    /// Reported from the sprite; the setter ignores the value.
    /// </summary>
    public override UIWidget.Pivot pivot
    {
        get
        {
            return this.m_sprite.pivot;
        }
        set
        {
        }
    }

    /// <summary>
    /// Assigning the same group does nothing. A new group, or null, triggers a silent deselect,
    /// routed through the new group when there is one.
    /// </summary>
    public void setGroup(UIToggleButtonWrapperGroup group)
    {
        if (this.m_group == group)
        {
            return;
        }
        this.m_group = group;
        this.onSelectChange(false, false);
    }

    /// <summary>
    /// Size mirrors the sprite. The collider uses the same rules as onInit but is rebuilt every
    /// time; with a zero response size it matches the sprite exactly.
    /// </summary>
    protected override void calculateSizeInner()
    {
		this.m_width = this.m_sprite.width;
		this.m_height = this.m_sprite.height;
        this.setBoxColliderSize(this.m_sprite.pivot,
                                this.m_sprite.width,
                                this.m_sprite.height,
                                this.m_responseSize.x > 0 ? this.m_sprite.x + this.m_responseOffset.x : this.m_sprite.x,
                                this.m_responseSize.y > 0 ? this.m_sprite.y + this.m_responseOffset.y : this.m_sprite.y,
                                this.m_responseSize.x > 0 ? (int)(this.m_responseSize.x - this.m_sprite.width) : 0,
                                this.m_responseSize.y > 0 ? (int)(this.m_responseSize.y - this.m_sprite.height) : 0);
    }
    /// <summary>
    /// Resizes the sprite, then rebuilds the collider so it follows the new width.
    /// </summary>
    protected override void onWidthChange(int value)
    {
        this.m_sprite.width = value;
        this.setBoxColliderSize(this.m_sprite.pivot,
                                this.m_sprite.width,
                                this.m_sprite.height,
                                this.m_responseSize.x > 0 ? this.m_sprite.x + this.m_responseOffset.x : this.m_sprite.x,
                                this.m_responseSize.y > 0 ? this.m_sprite.y + this.m_responseOffset.y : this.m_sprite.y,
                                this.m_responseSize.x > 0 ? (int)(this.m_responseSize.x - this.m_sprite.width) : 0,
                                this.m_responseSize.y > 0 ? (int)(this.m_responseSize.y - this.m_sprite.height) : 0);
    }
    /// <summary>
    /// Resizes the sprite, then rebuilds the collider so it follows the new height.
    /// </summary>
    protected override void onHeightChange(int value)
    {
        this.m_sprite.height = value;
        this.setBoxColliderSize(this.m_sprite.pivot,
                                this.m_sprite.width,
                                this.m_sprite.height,
                                this.m_responseSize.x > 0 ? this.m_sprite.x + this.m_responseOffset.x : this.m_sprite.x,
                                this.m_responseSize.y > 0 ? this.m_sprite.y + this.m_responseOffset.y : this.m_sprite.y,
                                this.m_responseSize.x > 0 ? (int)(this.m_responseSize.x - this.m_sprite.width) : 0,
                                this.m_responseSize.y > 0 ? (int)(this.m_responseSize.y - this.m_sprite.height) : 0);
    }

    /// <summary>
    /// Flips the selection and notifies listeners, through the group when one is set.
    /// </summary>
    protected override void onButtonClick(bool playAudio)
    {
        base.onButtonClick(playAudio);
        this.onSelectChange(!this.m_isSelected, true);
    }
    /// <summary>
    /// Fills each empty sprite name with the current one through the property setters, which may
    /// redraw. In play mode it also resyncs the optional visuals.
    /// </summary>
    protected override void onValidateWrapper()
    {
        base.onValidateWrapper();
        if (this.m_sprite != null)
        {
            if (string.IsNullOrEmpty(this.normalSprite))
            {
                this.normalSprite = this.m_sprite.spriteName;
            }

            if (string.IsNullOrEmpty(this.pressedSprite))
            {
                this.pressedSprite = this.m_sprite.spriteName;
            }

            if (string.IsNullOrEmpty(this.disabledSprite))
            {
                this.disabledSprite = this.m_sprite.spriteName;
            }

            if (string.IsNullOrEmpty(this.selectedNormalSprite))
            {
                this.selectedNormalSprite = this.m_sprite.spriteName;
            }

            if (string.IsNullOrEmpty(this.selectedPressedSprite))
            {
                this.selectedPressedSprite = this.m_sprite.spriteName;
            }

            if (string.IsNullOrEmpty(this.selectedDisabledSprite))
            {
                this.selectedDisabledSprite = this.m_sprite.spriteName;
            }
        }

        if (Application.isPlaying)
        {
            if (this.selectedImage != null)
            {
                if (this.m_isSelected)
                {
                    this.selectedImage.show();
                }
                else
                {
                    this.selectedImage.hide();
                }
            }
            if (this.unSelectedImage != null)
            {
                if (this.m_isSelected)
                {
                    this.unSelectedImage.hide();
                }
                else
                {
                    this.unSelectedImage.show();
                }
            }
            if (this.selectedWrapper != null)
            {
                if (this.m_isSelected)
                {
                    this.selectedWrapper.show();
                }
                else
                {
                    this.selectedWrapper.hide();
                }
            }
        }
    }

    /// <summary>
    /// Selected: selected extras are shown in any mode. Pressed uses selectedPressedSprite;
    /// Disabled uses selectedNormalSprite in gray; anything else uses selectedNormalSprite.
    /// Unselected: extras are toggled only in play mode, and the normal names are chosen the same
    /// way. Example: unselected and disabled draws normalSprite tinted gray, and the icon turns
    /// gray too.
    /// </summary>
    protected override void onStateChange(UIButtonColor.State state)
    {
        base.onStateChange(state);

        if (this.m_isSelected)
        {
            if (this.selectedImage != null)
            {
                this.selectedImage.show();
            }
            if (this.unSelectedImage != null)
            {
                this.unSelectedImage.hide();
            }
            if (this.selectedWrapper != null)
            {
                this.selectedWrapper.show();
            }
            switch (state)
            {
                case UIButtonColor.State.Disabled:
                    this.setSprite(this.selectedNormalSprite, this.m_spriteGrayColor);
                    if (this.icon != null) this.icon.color = this.m_spriteGrayColor;
                    break;
                case UIButtonColor.State.Pressed:
                    this.setSprite(this.selectedPressedSprite, this.m_spriteNormalColor);
                    if (this.icon != null) this.icon.color = this.m_spriteNormalColor;
                    break;
                default:
                    this.setSprite(this.selectedNormalSprite, this.m_spriteNormalColor);
                    if (this.icon != null) this.icon.color = this.m_spriteNormalColor;
                    break;
            }
        }
        else
        {
            if (Application.isPlaying)
            {
                if (this.selectedImage != null)
                {
                    this.selectedImage.hide();
                }
                if (this.unSelectedImage != null)
                {
                    this.unSelectedImage.show();
                }
                if (this.selectedWrapper != null)
                {
                    this.selectedWrapper.hide();
                }
            }
            switch (state)
            {
                case UIButtonColor.State.Disabled:
                    this.setSprite(this.normalSprite, this.m_spriteGrayColor);
                    if (this.icon != null) this.icon.color = this.m_spriteGrayColor;
                    break;
                case UIButtonColor.State.Pressed:
                    this.setSprite(this.pressedSprite, this.m_spriteNormalColor);
                    if (this.icon != null) this.icon.color = this.m_spriteNormalColor;
                    break;
                default:
                    this.setSprite(this.normalSprite, this.m_spriteNormalColor);
                    if (this.icon != null) this.icon.color = this.m_spriteNormalColor;
                    break;
            }
        }
    }

    /// <summary>
    /// With a group, the request is handed over and this method does not change m_isSelected
    /// itself.
    /// </summary>
    protected virtual void onSelectChange(bool selected, bool noti)
    {
        //1.改变选中状态
        //2.改变显示
        //3.通知selected

        if (this.m_group != null)
        {
            this.m_group.selectChildWrapperManually(this, selected, noti);
        }
        else
        {
            this.setSelect(selected, noti);
        }
    }

    /// <summary>
    /// Bypasses the group and listeners.
    /// </summary>
    public void setSelectManually(bool selected)
    {
        this.setSelect(selected, false);
    }

    /// <summary>
    /// Toggles directly, bypassing the group and base.onButtonClick, then notifies listeners and
    /// plays the click audio if asked.
    /// </summary>
    public void notifyClickButton(bool playAudio = true)
    {
        this.setSelect(!this.isSelected, true);
        this.onNotifyClickButton();
        if (playAudio)
        {
            this.playClickAudio();
        }
    }
    protected virtual void onNotifyClickButton() { }
    public void notifySelectButton()
    {
        this.setSelect(true, true);
    }
    public void notifyUnSelectButton()
    {
        this.setSelect(false, true);
    }

    /// <summary>
    /// The flag must be stored before onStateChange, because that method reads it to pick sprites.
    /// Listeners are notified even if the value did not change.
    /// </summary>
    protected void setSelect(bool value, bool noti)
    {
        m_isSelected = value;
        this.onStateChange(this.state);
        if (noti)
        {
            this.iterateListener(this.processButtonSelect, value);
        }
    }

    /// <summary>
    /// Does nothing when there is no sprite or atlas, or when the atlas lacks the name, so an empty
    /// or unknown name keeps the current image.
    /// </summary>
    protected void setSprite(string sprite, Color col)
    {
        if (this.m_sprite == null)
        {
            return;
        }
        if (this.m_sprite.atlas == null || !(this.m_sprite.atlas.GetSprite(sprite) != null))
        {
            return;
        }
        this.m_sprite.spriteName = sprite;
        // Keeps the sprite's alpha: gray over a sprite at alpha 0.3 gives (0.5, 0.5, 0.5, 0.3).
        col.a = this.m_sprite.color.a;
        this.m_sprite.color = col;
        if (this.needPixelSnap)
        {
            this.m_sprite.MakePixelPerfect();
        }
    }

    protected void processButtonSelect(IUIToggleButtonWrapperEventListener listener, bool selected)
    {
        if (listener != null)
        {
            listener.onUIToggleButtonWrapperSelect(this, selected);
        }
    }

    /// <summary>
    /// The unselected normal sprite name is reported as the button resource.
    /// </summary>
    protected override string getButtonRes()
    {
        return this.normalSprite;
    }

    /// <summary>
    /// Disposes the owned sprite and optional visuals before the base dispose; the group is only
    /// dereferenced, not disposed.
    /// </summary>
    protected override void onDispose(bool destroy)
    {
        this.m_group = null;

        UIWrapperHelper.instance.dispose(this.m_sprite, false, destroy, true);
        this.m_sprite = null;

        UIWrapperHelper.instance.dispose(this.selectedWrapper, false, destroy, true);
        this.selectedWrapper = null;
        UIWrapperHelper.instance.dispose(this.selectedImage, false, destroy, true);
        this.selectedImage = null;
        UIWrapperHelper.instance.dispose(this.unSelectedImage, false, destroy, true);
        this.unSelectedImage = null;
        UIWrapperHelper.instance.dispose(this.icon, false, destroy, true);
        icon = null;
        base.onDispose(destroy);
    }
}
