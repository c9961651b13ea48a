/*
 * Start panel for a boat run. onInitWrapper binds the talent buttons and labels, whose GameObject
 * names are parsed as talent ids and stored as params. setBoatDetails fills in talent levels, run
 * time, the highest active transport's name and 3D model, attribute bonuses 33 and 34, gang gold
 * and the remaining daily count. Clicks start the cargo run, open the gang window, show talent
 * tips or close the window. The model id is kept so destroyShipAvatar can release the render
 * texture.
 */
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
    class ShipStartWrapper : UIWrapper, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnStart;
        public TextFieldWrapper m_countTxt;
        public List<UIImageButtonWrapper> m_btnList;
        public List<TextFieldWrapper> m_talantList;
        public ButtonHookWrapper m_shipIconHook;
        public TextFieldWrapper m_needTimeTxt;
        public TextFieldWrapper m_gangGoldTxt;
        public TextFieldWrapper m_attr33Txt;
        public TextFieldWrapper m_attr34Txt;
        public UIImageButtonWrapper m_gangNoTxt;
        public UISpriteWrapper m_finishSP;
        public UIRenderHookWrapper m_shipAvatar;
        /// <summary>
        /// 0 means no model has been set.
        /// </summary>
        int m_shipModelID;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_gangNoTxt, false, destroy, true);
            this.m_gangNoTxt = null;
            UIWrapperHelper.instance.dispose(this.m_finishSP, false, destroy, true);
            this.m_finishSP = null;
            UIWrapperHelper.instance.dispose(this.m_shipIconHook, false, destroy, true);
            this.m_shipIconHook = null;
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(this.m_btnList, false, destroy, true);
            this.m_btnList = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_talantList, false, destroy, true);
            this.m_talantList = null;
            UIWrapperHelper.instance.dispose(this.m_btnStart, false, destroy, true);
            this.m_btnStart = null;
            UIWrapperHelper.instance.dispose(this.m_attr33Txt, false, destroy, true);
            this.m_attr33Txt = null;
            UIWrapperHelper.instance.dispose(this.m_attr34Txt, false, destroy, true);
            this.m_attr34Txt = null;
            UIWrapperHelper.instance.dispose(this.m_shipAvatar, false, destroy, true);
            this.m_shipAvatar = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            foreach (UIImageButtonWrapper btn in this.m_btnList)
            {
                // The name must be a numeric talent id; int.Parse throws otherwise. The id is read
                // back as the param in onUIButtonWrapperClick.
                int talantId = int.Parse(btn.name);
                btn.setParam(talantId);
                btn.addListener(this);
                btn.buttonKey = "talant";
            }
            foreach (TextFieldWrapper txt in this.m_talantList)
            {
                int talantId = int.Parse(txt.name);
                txt.setParam(talantId);
                // The icon sprite name is "spe" followed by the talent id.
                txt.m_SP.spriteName = StringUtils.combine("spe", talantId);
                txt.m_label.text = ConfigDataManagerCenter.getTalantName(talantId);
            }
            this.m_gangNoTxt.addListener(this);
            this.m_btnStart.addListener(this);
            this.m_btnClose.addListener(this);
        }

        public void reset()
        {

        }

        public void destroyShipAvatar()
        {
            // Releases only once a model has been set by setBoatDetails.
            if (m_shipModelID != 0)
            {
                ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseRenderTextureByUID(this.m_shipModelID, this.m_shipAvatar, false);
            }
        }

        public void setBoatDetails()
        {
            foreach (TextFieldWrapper talant in this.m_talantList)
            {
                // Param stored by onInitWrapper.
                int talantId = (int)talant.getParam();
                int talantLevel = AppCC.instance.itemController.getBoatTalantLevel(talantId);
                BoatTalantConfigData boatTalantConfigData = ConfigDataManagerCenter.getBoatTalantConfigByLevel(talantLevel, talantId);
                talant.m_content.text = boatTalantConfigData.getDesc();
                // Common string 873 formatted with the talent level.
                talant.m_content2.text = LanguageConfig.instance.getCommonString(873, new object[] { talantLevel });
            }

            ConstConfigData constConfigData = ConfigDataManagerCenter.getConstConfig(95);
            // The first int of const config 95 is shown as the run duration countdown text.
            int countIndex = constConfigData.getFirstIntValue();
            string runTimeText = GameFunction.getCountDownStr(countIndex, true);
            this.m_needTimeTxt.m_label.text = runTimeText;

            // Chooses the highest transport_id among active transports. For ids 1 (active), 3
            // (inactive) and 2 (active), it picks 2. With none active, it stays 0.
            int curLvl = 0;
            Dictionary<int, ClientTransportInfo> transportDic = AppCC.instance.itemController.getTransportDic();
            foreach (ClientTransportInfo tmpTransport in transportDic.Values)
            {
                if (tmpTransport.status == kTransportStatus.kTransportStatus_Active)
                {
                    if (tmpTransport.transport_id > curLvl)
                    {
                        curLvl = tmpTransport.transport_id;
                    }
                }
            }
            ClientTransportInfo transportInfo = AppCC.instance.itemController.getTransport(curLvl);
            if (transportInfo == null)
            {
                // When no transport is found, the rest of the panel keeps its previous contents,
                // including the start button state and count.
                return;
            }
            // Boat data comes from config table 133, keyed by transport id.
            BoatModelConfigData boatData = ConfigDataManagerCenter.getInstance().getData(133, transportInfo.transport_id) as BoatModelConfigData;
            ItemConfigData itemConfigData = ConfigDataManagerCenter.getItemConfig(boatData.getItemID());
            this.m_shipIconHook.m_labelTxt.text = itemConfigData.getName();
            this.m_shipModelID = boatData.getModel();
            ApplicationControllerCenter.getInstance().textureRenderApplicationController().trySetRenderTextureByModelID(this.m_shipModelID, this.m_shipAvatar, 0);

            // Only entries 33 and 34 of the boat's drop dictionary are shown; a missing key
            // displays +0.
            Dictionary<int, int> shipAttrDic = ConsumeUtility.getDropIDsDic(boatData.getDropID());
            int attr33Txt = 0;
            int attr34Txt = 0;
            foreach (int key in shipAttrDic.Keys)
            {
                int value = shipAttrDic[key];
                if (key == 33)
                {
                    attr33Txt = value;
                }
                else if (key == 34)
                {
                    attr34Txt = value;
                }
            }
            this.m_attr33Txt.m_label.text = StringUtils.combine("+", attr33Txt);
            this.m_attr34Txt.m_label.text = StringUtils.combine("+", attr34Txt);
            
            this.m_gangGoldTxt.m_label.text = StringUtils.combine("+", boatData.getGangGold());
            int gangId = AppCC.instance.myPlayerController.getRoleData().getGangID();
            // Without a gang (id 0 or less), the gold bonus is hidden and the button that opens
            // the gang window is shown instead.
            if (gangId <= 0)
            {
                this.m_gangGoldTxt.hide();
                this.m_gangNoTxt.show();
            }
            else
            {
                this.m_gangGoldTxt.show();
                this.m_gangNoTxt.hide();
            }
            LimitInfo limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(68);
            // Remaining runs today = total minus done for day limit 68. At 0 or below, the start
            // button gives way to the finished sprite.
            int count = limitInfo.totleCount - limitInfo.doneCount;
            this.m_countTxt.m_label.text = count.ToString();
            if (count <= 0)
            {
                this.m_btnStart.hide();
                this.m_finishSP.show();
            }
            else
            {
                this.m_btnStart.show();
                this.m_finishSP.hide();
            }
            this.m_btnStart.isEnabled = true;
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_btnStart))
            {
                // Starts the cargo run by notification, then closes the whole ship window.
                ApplicationFacade.getInstance().SendNotification("START_CARGO_DO");
                GameFunction.hideMediator("SHIP_SELECT_MEDIATOR");

            }
            else if (wrapper.Equals(this.m_gangNoTxt))
            {
                GameFunction.showMediator("GANG_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("talant"))
            {
                int talantId = (int)wrapper.getParam();
                ApplicationFacade.getInstance().SendNotification("OPEN_BOAT_TALANT_TIPS", talantId);
            }
            else if (wrapper.Equals(this.m_btnClose))
            {
                GameFunction.hideMediator("SHIP_SELECT_MEDIATOR");
            }
        }

        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {

        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
            
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
            
        }
    }
}
