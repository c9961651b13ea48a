/*
 * Mediator for the full-screen boat window. It loads the "SceneCarrier" scene as a package asset,
 * picks up its CarrierScene once loaded, and wires that scene into BoatView. Preparing the window
 * switches the terrain to UI mode, moves the player into the UI scene and starts the view's
 * default boat move-in. Hiding reverses those steps and destroys the displayed model, and
 * destroying releases the scene object and the guide handler. Notifications refresh the buy panel,
 * play equip or acquisition animations, or collect attribute changes for a power prompt; each is
 * ignored while the window is not visible.
 */
using System.Collections.Generic;
using UnityEngine;
using CyviDor;


namespace CyviDor
{
public class BoatMediator : BaseFullScreenApplicationViewMediator, IPromptEventListener, IUIButtonWrapperEventListener
{
    BoatView m_view;
    CarrierScene m_scene;
    /// <summary>
    /// Holds the non-power attribute changes from the last ROLE_ATTR_CHANGE, which playPowerNum
    /// displays. m_addPower holds that notification's power delta and is zeroed after each prompt.
    /// </summary>
    List<KeyValueVO> m_attrvoList;
    int m_addPower;

    public BoatMediator()
        : base(WindowMediatorNameDefine.BOAT_MEDIATOR, "BoatPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, false, 0f, false, true, false)
    {

    }

    protected override void doInitUIs(GameObject view)
    {

        m_view = view.GetComponent<BoatView>();

        // m_scene is assigned only in onAssetLoaded, so this wiring happens only if the scene
        // asset has already loaded. Otherwise the view and the buy panel receive null on the next
        // line.
        if (m_view.m_asyncLoadSprite != null && m_scene != null)
        {
            m_scene.setAsyncLoadDummy(m_view.m_asyncLoadSprite.gameObject);
        }

        m_attrvoList = new List<KeyValueVO>();
        m_addPower = 0;

        // Registers the lookup the guide system uses to find a buy item by its index string.
        // doDestroyWindowInner unregisters it.
        m_view.setSceneScript(m_scene);ApplicationControllerCenter.instance.guideApplicationcontroller().registerGuideTargetHandler(GuideTargetHandlers.BOAT_BUY_ITEM_BY_INDEX, onGetBoatBuyItemByIndex);
    }

    protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
    {
        // This is a literal name rather than an ApplicationNotificationCenter constant.
        // handleNotificationInner matches it with the same string.
        listInnerNotifies.Add("BOAT_EQUIP_CHANGE");
        listInnerNotifies.Add(ApplicationNotificationCenter.AVATAR_REQ_END);
        listInnerNotifies.Add((CyviDor.ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE));
        listInnerNotifies.Add((ApplicationNotificationCenter.TRANSPORT_NOTI).ToString());
        listInnerNotifies.Add((ApplicationNotificationCenter.TRANSPORT_ADD_NOTI).ToString());
        listInnerNotifies.Add(ApplicationNotificationCenter.ROLE_ATTR_CHANGE);
    }

    protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
    {
        if (notification.Name.Equals((CyviDor.ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE)))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.m_buyWrapper.updateAvatarTap(m_view.m_buyWrapper.m_curBoatType);
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.ROLE_ATTR_CHANGE))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_attrvoList.Clear();
            // The body is cast to List<KeyValueVO>, so any other body type makes this line throw.
            List<KeyValueVO> attrList = (List<KeyValueVO>)notification.Body;

            // Splits the list. The POWER_KEY entry sets the power delta, and a later one
            // overwrites an earlier one; all other entries go to the prompt list. For example,
            // [power 120, attack 5] gives m_addPower 120 and one listed entry.
            foreach (KeyValueVO vo in attrList)
            {
                if (vo.m_key == UserInfoProxy.POWER_KEY)
                {
                    m_addPower = vo.m_value;
                }
                else
                {
                    m_attrvoList.Add(vo);
                }
            }

            playPowerNum();
        }
        else if (notification.Name.Equals(ApplicationNotificationCenter.AVATAR_REQ_END))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.playEquipAnimation();
        }
        else if (notification.Name.Equals("BOAT_EQUIP_CHANGE"))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.m_buyWrapper.updateAvatarTap(m_view.m_buyWrapper.m_curBoatType);
        }
        else if (notification.Name.Equals((ApplicationNotificationCenter.TRANSPORT_NOTI).ToString()))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            m_view.m_buyWrapper.updateAvatarTap(m_view.m_buyWrapper.m_curBoatType);
        }
        else if (notification.Name.Equals((ApplicationNotificationCenter.TRANSPORT_ADD_NOTI).ToString()))
        {
            if (!isWindowVisibled())
            {
                return;
            }
            List<int> arr = (List<int>)notification.Body;
            m_view.m_buyWrapper.playAnimation(arr);
        }
    }

    void playPowerNum()
    {
        // With no power change nothing is shown, and m_attrvoList keeps its entries until the next
        // ROLE_ATTR_CHANGE clears it.
        if (m_addPower == 0)
        {
            return;
        }

        // Broadcasts the power delta before showing the floating attribute prompt. Resetting
        // m_addPower to 0 afterwards keeps a repeated call from showing the prompt twice.
        SendNotification(ApplicationNotificationCenter.ADD_PK_POWER, m_addPower);

        AppCC.instance.promptController.showAttrArtPromptFloatUpBox(m_attrvoList, PromptDefine.AudioStyle.Item);
        m_addPower = 0;
    }

    public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
    {

        if (buttonStyle == PromptDefine.ButtonStyle.Ok)
        {
            string str = (string)param;
            if (str.Equals("buy"))
            {

            }
        }

    }

    protected override void doPrepareWindow()
    {
        if (m_scene != null)
        {

            m_scene.gameObject.SetActive(true);
            // Enters terrain UI mode for the scene's region and moves the local player into the UI
            // scene. doPrepareHideWindow reverses both steps in the opposite order.
            ApplicationControllerCenter.instance.terrainApplicationController().switchUIMode(true, m_scene.m_sceneRegion, m_scene);
            ApplicationControllerCenter.instance.myPlayerApplicationController().moveToUIScene(Vector3.zero, new Vector3(1, 0, 0), false, true);
            // Places the player at the scene's spawn trigger before the view starts the boat
            // move-in trigger.
            TriggerManager.instance.applyUIBornTrigger(m_scene.m_bornTrigger);

            // defaultMoveIn runs before the view's reset below. That means reset's hiding of both
            // panels and disabling of the category buttons comes last.
            m_view.defaultMoveIn();
        }
        //reset
        m_view.reset();

        //dataInit
        initData();
    }

    protected override void doShowWindowInner()
    {

    }

    protected override bool onInitPreFirstLoadInner()
    {
        // Queues the carrier scene in this window's load package. onAssetLoaded picks up its
        // CarrierScene when it arrives, and onUnInitLoadAssetsInner destroys it by the same name.
        ApplicationControllerCenter.instance.loadApplicationController().addPackageLoadAsset(m_loadId, LoadApplicationController.LoadAssetType.Scene, "SceneCarrier", "SceneCarrier", null, false, false);
        return true;
    }

    protected override void onUnInitLoadAssetsInner()
    {
        ApplicationControllerCenter.instance.loadApplicationController().destroyAsset(LoadApplicationController.LoadAssetType.Scene, "SceneCarrier");
    }

    /// <summary>
    /// Reverses the player move and terrain UI mode set in doPrepareWindow; like that method it
    /// skips them while m_scene is null.
    /// </summary>
    protected override void doPrepareHideWindow()
    {
        base.doPrepareHideWindow();
        if (m_scene != null)
        {
            ApplicationControllerCenter.instance.myPlayerApplicationController().moveBackFromUIScene(false, true);
            ApplicationControllerCenter.instance.terrainApplicationController().switchUIMode(false, m_scene.m_sceneRegion, m_scene);
        }
    }

    protected override void doHideWindowInner()
    {
        if (m_scene != null)
        {
            // destroyModel also clears the scene's active flag, so a model load still in flight
            // does not build or show a model after the window is hidden.
            m_scene.gameObject.SetActive(false);

            m_scene.destroyModel();
        }


        // Stops the buy panel's timer even when there is no scene.
        m_view.m_buyWrapper.stopTimer();

    }

    protected override void doDestroyWindowInner()
    {
        base.doDestroyWindowInner();

        if (m_scene != null)
        {
            // Drops the scene's link to the view's loading sprite before the scene object is
            // destroyed.
            m_scene.setAsyncLoadDummy(null);
            m_scene.destroyModel();

            // After this m_scene is null, so a later open depends on onAssetLoaded finding a
            // CarrierScene again.
            UIWrapperHelper.instance.destroy(m_scene, true, true);
            m_scene = null;
        }
        IGuideApplicationController controller = ApplicationControllerCenter.getInstance().guideApplicationcontroller();
        controller.unregisterGuideTargetHandler(GuideTargetHandlers.BOAT_BUY_ITEM_BY_INDEX);

        m_view = null;
    }

    protected void initData()
    {
    }

    protected override void addEvent()
    {
        m_view.m_btnClose.addListener(this);
    }

    protected override void removeEvent()
    {
        m_view.m_btnClose.removeListener(this);
    }

    public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
    {
        // Only the close button is registered with this mediator; the category buttons report to
        // BoatView directly.
        if (wrapper.Equals(m_view.m_btnClose))
        {
            hideWindow(false);
        }
       
    }


    public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
    {

    }

    public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
    {

    }

    protected override void onAssetLoaded(ILoadAsset asset)
    {
        base.onAssetLoaded(asset);

        // Only scene assets matter here; other loaded assets give null and are ignored.
        LoadAssetLevelItem sceneAsset = asset as LoadAssetLevelItem;

        if (sceneAsset != null)
        {
            // Keeps the first CarrierScene found. FindObjectOfType returns an active instance, or
            // null if none is loaded yet.
            if (m_scene == null)
            {
                m_scene = GameObject.FindObjectOfType(typeof(CarrierScene)) as CarrierScene;
            }
        }
    }



    /// <summary>
    /// Guide lookup. The target name must parse as an int index into the buy grid. The item's
    /// GuideTarget is reused or added, then set up as a button that keeps tracking its position.
    /// Null is returned for a bad name or a missing item.
    /// </summary>
    protected GuideTarget onGetBoatBuyItemByIndex(string targetName)
    {
        int index = 0;
        if (int.TryParse(targetName, out index))
        {
            GameObject go = m_view.getBuyItemByIndex(index);
            if (go != null)
            {
                GuideTarget guideTarget = go.GetComponent<GuideTarget>();
                if (guideTarget == null)
                {
                    guideTarget = go.AddComponent<GuideTarget>();
                }
                guideTarget.targetType = GuideTarget.TargetType.Button;
                guideTarget.updatePositionAlways = true;
                return guideTarget;
            }
        }
        return null;
    }




}
}
