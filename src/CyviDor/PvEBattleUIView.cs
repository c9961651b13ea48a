/*
 * PvE battle screen with a bar of magic slots, a magic end button, an HP bottle button and a buff
 * container. initMagicSlots registers this view as the click listener on every slot and on both
 * buttons. onUIButtonWrapperClick routes a click by comparing the sender with the two buttons and
 * treats any other sender as a slot. Bar visibility is tracked in magicSlotIsShow. Showing or
 * hiding the bar resets every slot to unselected and sends a notification through
 * ApplicationFacade; only the silent hide at init hides the container directly.
 */
using UnityEngine;
using System.Collections.Generic; 
using CyviDor;

namespace CyviDor
{
/// <summary>
/// PvE战斗界面
/// </summary>
public class PvEBattleUIView : UIWrapper, IUIButtonWrapperEventListener
{
	public UIStatic.UIDelegate<MagicSlotUI> clickMagicCallback;
	public UIStatic.UIDelegate<int> cancelMagicCallback;
    public UIStatic.UIDelegate<int> useHPBottleCallback;

    public UIWrapper magicHint;
    public UILabelWrapper magicName;
    public List<MagicSlotUI> magicSlots = new List<MagicSlotUI>();
	public UIWrapper magicSlotContainer;
	public UIImageButtonWrapper magicEndButton;
    public UIImageButtonWrapper hpBottle;
    public UIEffectHookWrapper hpBottleDisappearEffect;
    public GameObject singleCopyDrop;
    public BuffUIContainer buffContainer;

    /// <summary>
    /// The show and hide methods act only when this flag differs from the requested state.
    /// </summary>
    private bool magicSlotIsShow = true;

	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);
        UIWrapperHelper.instance.dispose(magicSlots, false, destroy, true);
        magicSlots = null;
        UIWrapperHelper.instance.dispose(magicHint, false, destroy, true);
        magicHint = null;
        UIWrapperHelper.instance.dispose(magicName, false, destroy, true);
        magicName = null;
        UIWrapperHelper.instance.dispose(magicSlotContainer, false, destroy, true);
        magicSlotContainer = null;
        UIWrapperHelper.instance.dispose(magicEndButton, false, destroy, true);
        magicEndButton = null;
        UIWrapperHelper.instance.dispose(hpBottle, false, destroy, true);
        hpBottle = null;
        UIWrapperHelper.instance.dispose(hpBottleDisappearEffect, false, destroy, true);
        hpBottleDisappearEffect = null;
        UIWrapperHelper.instance.dispose(singleCopyDrop, false, destroy, true);
        singleCopyDrop = null;
        UIWrapperHelper.instance.dispose(buffContainer, false, destroy, true);
        buffContainer = null;

        clickMagicCallback = null;
        cancelMagicCallback = null;
        useHPBottleCallback = null;
	}

    public void initMagicSlots()
    {
		for (int i = 0, count = magicSlots.Count; i < count; i++)
		{
			magicSlots[i].initUI();
            magicSlots[i].addListener(this);
            magicSlots[i].setUnselected();
		}
        magicEndButton.addListener(this);
        hpBottle.addListener(this);

		magicHint.hide();
        // Forcing the flag to true makes the following call take the hide branch even if an
        // earlier round left the flag false.
        magicSlotIsShow = true;
        hideMagicSlotsContainer(false);
    }

    public void openMagicSlot(int sysID)
    {
        for(int i = 0,count = magicSlots.Count;i < count;i++)
        {
            // Only the first slot with a matching system id is opened. An unmatched id changes
            // nothing.
            if (magicSlots[i].getSysID() == sysID)
            {
                magicSlots[i].setOpenState();
                break;
            }
        }
    }

    #region IUIButtonWrapperEventListener 接口实现

	public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
	{
		if(wrapper == magicEndButton)
		{
			cancelMagicCallback(0);
		}else if(wrapper == hpBottle){
            useHPBottleCallback(0);
        }
		else
		{
			// A sender other than a MagicSlotUI reaches the callback as null through the as-cast.
			if(clickMagicCallback != null)
				clickMagicCallback(wrapper as MagicSlotUI);
		}			
	}

	public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
	{
		
	}

	public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
	{
		
	}


	#endregion

    public bool isShowMagicSlos()
	{
        return magicSlotIsShow;
    }
    /// <summary>
    /// Sets the flag only; the container and the slots are left as they are.
    /// </summary>
    public void setShowMagicSlots(bool v)
    {
        magicSlotIsShow = v;
    }


    public void expoMagicSlotsContainer()
    {
        // Toggles based on the tracked flag, so the hide side always sends the end notification.
        if(magicSlotIsShow)
        {
            hideMagicSlotsContainer();
        }
        else
        {
            showMagicSlotsContainer();
        }        
    }

    public void showMagicSlotsContainer()
    {
        if (!magicSlotIsShow)
        {
            magicSlotIsShow = true;
            for (int i = 0, count = magicSlots.Count; i < count; i++)
            {
                magicSlots[i].setUnselected();

            }

            // This branch never calls magicSlotContainer.show(); it only sends the notification.
            ApplicationFacade.instance.SendNotification("USE_MAGIC_INCOPY_START");
        }
    }

    public void hideMagicSlotsContainer(bool sendNotify = true)
    {
        if (magicSlotIsShow)
        {
            magicSlotIsShow = false;
            for (int i = 0, count = magicSlots.Count; i < count; i++)
            {
                magicSlots[i].setUnselected();

            }
            if (sendNotify)
            {
                ApplicationFacade.instance.SendNotification("USE_MAGIC_INCOPY_END");
            }
            else
            {
                magicSlotContainer.hide();
            }
        }
    }
}
}
