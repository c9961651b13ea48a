/*
 * Shows the player's items in a scrolled grid of lines, lets the player switch between bag types,
 * select an item to see its details and travel paths, and use it. onInitWrapperCreate works out
 * how many grid lines each bag type gets. setShowLineCount creates or activates lines to match,
 * and createSingleLine appends every new cell to m_mySelectList, which refreshList fills in order
 * with the sorted items from the item controller. Selection lives in m_mySelectedWrapper and
 * m_curUniqueID: setCheck raises the chosen cell's icon with a tween, setDetails fills the detail
 * panel and path buttons, and refreshList restores the earlier selection or falls back to the
 * first cell. Item use runs through tryUseItem, which may open a confirm prompt whose answer comes
 * back through onPromptResponse. Most actions leave the window as notifications sent through
 * ApplicationFacade.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using com.bridano.v2.buff;
using com.bridano.v2.item;


namespace CyviDor
{
   /// <summary>
   /// The listener interfaces let this window receive tween queue completions, prompt answers,
   /// button clicks and cell clicks, which are dispatched by button key, by reference or by the
   /// string param passed with the request.
   /// </summary>
   public class BagView :
   UIWindowWrapper
   , IUITweenerWrapperQueuePlayerEventListener
   , IPromptEventListener
   , IUIButtonWrapperEventListener
   , IButtonHookWrapperEventListenr
   {
      public UIImageButtonWrapper m_btnClose = null;
      public UILabelWrapper m_titleTxt = null;
      public UILabelWrapper m_volumeTxt = null;
      /// <summary>
      /// Package type whose items are listed. It is 0 until reset sets it to kPackageType_MainPack,
      /// and it is used as the key into m_bagShowLineDic.
      /// </summary>
      private int m_curBagType = 0;
      /// <summary>
      /// The bag type already on screen, so a toggle click on that same type is ignored in
      /// onUIButtonWrapperClick.
      /// </summary>
      private int m_lastBagType = 0;
      /// <summary>
      /// One grid item per line; each line's BagContainerTemplete supplies the cells for that line.
      /// </summary>
      public UIScrollItemGridWrapper m_MyGrid = null;
      public UIScrollViewWrapper m_ScrollWrapper = null;
      /// <summary>
      /// Every cell of every created line, in creation order. It only grows, because
      /// setShowLineCount deactivates surplus lines without removing their cells, and refreshList
      /// fills it from index 0.
      /// </summary>
      protected List<ButtonHookWrapper> m_mySelectList = null;
      /// <summary>
      /// Cell whose icon is currently raised. setCheck replaces it and clear lowers it and drops
      /// it.
      /// </summary>
      protected ButtonHookWrapper m_mySelectedWrapper = null;
      public UIWrapper m_DetailsContainer = null;
      public ButtonHookWrapper m_nameTxt = null;
      public TextFieldWrapper m_contentTxt = null;
      public TextFieldWrapper m_purposeTxt = null;
      public UIImageButtonWrapper m_btnUse = null;
      public TextFieldWrapper m_myItemTxt = null;
      
      //checkpet
      public TextFieldWrapper m_attriExpAddTxt = null;
      public TextFieldWrapper m_addBaoShiTxt = null;
      public List<UISpriteWrapper> m_growSPList = null;
      public List<UISpriteWrapper> m_baoSPList= null;
      
      //checkbuff
      public TextFieldWrapper m_buffTxt = null;
      public TextFieldWrapper m_buffTimeTxt = null;
      public TextFieldWrapper m_dropAwardTxt = null;
      public List<ButtonHookWrapper> m_awardList = null;
      public UISpriteWrapper m_nonedropXianSp = null;
      
      /// <summary>
      /// Holds only the last TweenPosition added by setCheck; each setCheck call adds new
      /// components to the icon objects.
      /// </summary>
      private TweenPosition m_selectedTween = null;
      
      [HideInInspector]
      public UIAtlas m_atlas = null;
      [HideInInspector]
      public static int TYPE_BAG = 1;
      
      public static int TYPE_BOTTLE = 2;
      
      /// <summary>
      /// Cells per grid line, used to turn package capacity into line counts and, in setVolume,
      /// back into a capacity: 50 slots give 10 lines and 10 lines give 50.
      /// </summary>
      public static int PER_LINE_COUNT = 5;
   
      private int m_curShowType = TYPE_BAG;
      
      /// <summary>
      /// item_id of the selected item. refreshList re-selects the cell holding this id; empty means
      /// nothing to restore, so the first cell is chosen.
      /// </summary>
      private string m_curUniqueID = string.Empty;
      
      /// <summary>
      /// OFFECT is how far the selected icon rises above its base y; OFFECT_DURATION is the length
      /// of that tween.
      /// </summary>
      public static float OFFECT = 5f;
      public static float OFFECT_DURATION = 0.1f;
      public UIWrapper m_leftTopContainer;
      public TextFieldWrapper m_goldTxt;
      public TextFieldWrapper m_coinTxt;
      public UIImageButtonWrapper m_btnGold;
      public UIImageButtonWrapper m_btnCoin;
      public UIWrapper m_pathContainer = null;
      public List<UIImageButtonWrapper> m_pathList = null;
      private ButtonHookWrapper m_curWrapper = null;
   

      /// <summary>
      /// Bag type to number of grid lines, filled once in onInitWrapperCreate. setShowLineCount and
      /// setVolume look up m_curBagType here, so a type without an entry throws
      /// KeyNotFoundException.
      /// </summary>
      protected Dictionary<int,int> m_bagShowLineDic = null;
      protected int m_toggleDefaultLocalDepth = 5;
      protected override void onDispose(bool destroy)
      {
         // The base class is disposed first; then each held wrapper goes through UIWrapperHelper
         // with the caller's destroy flag and its field is set to null.
         base.onDispose(destroy);
         UIWrapperHelper.instance.dispose(m_btnClose,false,destroy);
         m_btnClose = null;
         UIWrapperHelper.instance.dispose(m_titleTxt,false,destroy);
         m_titleTxt = null;
         UIWrapperHelper.instance.dispose(m_volumeTxt,false,destroy);
         m_volumeTxt = null;
         UIWrapperHelper.instance.dispose(m_MyGrid,false,destroy);
         m_MyGrid  = null;
         UIWrapperHelper.instance.dispose(m_ScrollWrapper,false,destroy);
         m_ScrollWrapper  = null;
         UIWrapperHelper.instance.dispose(m_mySelectList,false,destroy);
         m_mySelectList = null;
         UIWrapperHelper.instance.dispose(m_DetailsContainer,false,destroy);
         m_DetailsContainer = null;
         UIWrapperHelper.instance.dispose(m_nameTxt,false,destroy);
         m_nameTxt = null;
         UIWrapperHelper.instance.dispose(m_contentTxt,false,destroy);
         m_contentTxt = null;
         UIWrapperHelper.instance.dispose(m_btnUse,false,destroy);
         m_btnUse = null;
         UIWrapperHelper.instance.dispose(m_myItemTxt,false,destroy);
         m_myItemTxt = null;
         UIWrapperHelper.instance.dispose(m_leftTopContainer,false,destroy);
         m_leftTopContainer = null;
         UIWrapperHelper.instance.dispose(m_goldTxt,false,destroy);
         m_goldTxt = null;
         UIWrapperHelper.instance.dispose(m_coinTxt,false,destroy);
         m_coinTxt = null;
         UIWrapperHelper.instance.dispose(m_curWrapper,false,destroy);
         m_curWrapper = null;

         m_atlas = null;
      }

      /// <summary>
      /// Runs once to build the lists and the per-type line table, before any toggle click or
      /// refresh can read them.
      /// </summary>
      protected override void onInitWrapperCreate()
      {
         base.onInitWrapperCreate();
         // Starts the scroll view at the top so the first lines are visible before anything is
         // listed.
         m_ScrollWrapper.scrollToTop(true);
         m_mySelectList = new List<ButtonHookWrapper>();
         m_btnUse.addListener(this);
         m_bagShowLineDic = new Dictionary<int, int>();
         m_singleOpenCopyBagID = new List<PathConfigData>();
         
         int maxLine = 0;
         int _count = PER_LINE_COUNT;
         Dictionary<int,BaseConfigData> _dict = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.PACKAGE);
         // Without package config the table stays empty and every later lookup by bag type fails.
         if(_dict == null)
         {
            return;
         }
         // For MY_ITEM the configured show count is taken off the package's initial count before
         // it is turned into lines.
         ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(ConstConfigData.MY_ITEM_SHOW_COUNT);
         int myCurMaxShow = constData.getFirstIntValue();
         foreach(int k in _dict.Keys)
         {
            PackageConfigData _configData = (PackageConfigData)_dict[k];
            int _curCount = _configData.getinitCount();
            // Bottle, enhance and system-reward bags get a fixed capacity of 100 slots, which at 5
            // per line gives 20 lines.
            if(k == (int)Enum_Bag.BOTTLE)
            {
               _curCount = 100; //default
            }
            else if( k == (int)Enum_Bag.ENHANCE)
            {
               _curCount = 100; //default
            }
            else if(k == (int)Enum_Bag.SYSTEM_REWARD)
            {
               _curCount = 100; //default
            }
            else if(k == (int)Enum_Bag.MY_ITEM)
            {
               // Example: an initial count of 60 with a show count of 10 leaves 50 slots, so 10
               // lines.
               _curCount = _configData.getinitCount() - myCurMaxShow;
            }
            // Integer division drops a partial line: 52 slots still give 10 lines of 5.
            int _maxLine = _curCount / _count;
            if(_maxLine > maxLine)
            {
               maxLine = _maxLine;
            }
            // Every bag type gets its line count, because setShowLineCount and setVolume index the
            // dictionary by the current bag type.
            m_bagShowLineDic[k] = _maxLine;
         }
      }

      /// <summary>
      /// Sets up button listeners. The path buttons get the key "path" so onUIButtonWrapperClick
      /// can route them by key, since they share one handler.
      /// </summary>
      protected override void onInitWrapper()
      {
         base.onInitWrapper();
         m_toggleDefaultLocalDepth = 0;

         m_btnGold.addListener(this);
         m_btnCoin.addListener(this);

         foreach (UIImageButtonWrapper wrapper in m_pathList)
         {
            wrapper.buttonKey = "path";
            wrapper.addListener(this);
         }
      }

      /// <summary>
      /// The "bottleFlyOut" param comes back through onUITweenerWrapperQueueComplete when the queue
      /// ends, which then shows prompt text 726.
      /// </summary>
      public void throwBottleEnd() {
         UITweenerWrapperManager.instance.playTweenerQueue("bagPF", (int)Enum_TweenPF.BAG_OPEN_BOTTLE, null, false, this, "bottleFlyOut");
      }

      public void setBottleLimit()
      {
         LimitInfo info = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BottleCount);
         int _count = info.totleCount - info.doneCount;
         bool vipEnough = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_VipBonus);
      }

      /// <summary>
      /// Writes the role's coin and gold, formatted by GameFunction.formatNumberText, into the
      /// top-left labels.
      /// </summary>
      public void updateDetails()
      {
         RoleData myRoleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
         string coinStr = GameFunction.formatNumberText(myRoleData.getCoin());
         m_coinTxt.m_label.text = coinStr;
         string goldStr = GameFunction.formatNumberText(myRoleData.getGold());
         m_goldTxt.m_label.text = goldStr;
      }

      /// <summary>
      /// Lowers the previously raised cell back to its base y and raises the new one by OFFECT. The
      /// base y is the value createSingleLine stored as the icon's param. Example: with a base y of
      /// -20 the new icon tweens from -20 to -15. Passing the same cell again skips the lowering
      /// and replays the rise from base. Passing null only lowers the old cell and leaves no
      /// selection.
      /// </summary>
      private void setCheck(ButtonHookWrapper wrapper)
      {
         if(m_mySelectedWrapper != null && !m_mySelectedWrapper.Equals(wrapper))
         {
            m_selectedTween = m_mySelectedWrapper.m_dragHookWrapper.gameObject.AddComponent<TweenPosition>();
            Vector3 pos = m_mySelectedWrapper.m_dragHookWrapper.transform.localPosition;
            float offecty = (float)m_mySelectedWrapper.m_dragHookWrapper.getParam();
            m_mySelectedWrapper.m_selectFilter.hide();
            m_selectedTween.from = pos;
            pos.y = offecty;
            m_selectedTween.to = pos;
            // ignoreTimeScale lets the tween run even when the game's time scale is slowed or
            // zero.
            m_selectedTween.ignoreTimeScale = true;
            m_selectedTween.duration = OFFECT_DURATION;
         }
         m_mySelectedWrapper = wrapper;
         if(m_mySelectedWrapper != null)
         {
            m_selectedTween = m_mySelectedWrapper.m_dragHookWrapper.gameObject.AddComponent<TweenPosition>();
            Vector3 pos = m_mySelectedWrapper.m_dragHookWrapper.transform.localPosition;
            float offecty = (float)m_mySelectedWrapper.m_dragHookWrapper.getParam();
            m_mySelectedWrapper.m_selectFilter.show();
            // The rise always starts from the stored base y, not the current position, so a cell
            // that is already raised does not climb higher.
            pos.y = offecty;
            m_selectedTween.from = pos;
            pos.y = offecty + OFFECT;
            m_selectedTween.to = pos;
            m_selectedTween.ignoreTimeScale = true;
            m_selectedTween.duration = OFFECT_DURATION;
         }
      }

      /// <summary>
      /// Chooses how to use the item from its config function type; every path ends either in a
      /// notification or in a prompt.
      /// </summary>
      public void tryUseItem(ClientItem iteminfo)
      {
         ItemConfigData _itemConfig = ConfigDataManagerCenter.getItemConfig(iteminfo.base_id);
         if(_itemConfig.getFuncType() == ItemConfigData.FUN_TYPE_BUFF)
         {
            // The first function value of a buff item is the id of the buff it applies.
            int effectID = _itemConfig.getFunValueList()[0];
            int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
            VipConfigData vipInfo = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.VIP, vipLevel) as VipConfigData;
            // The VIP level's cap on normal buffs. Example: a cap of 3 with 3 normal buffs active
            // blocks use and shows text 630.
            int shenmoMax = vipInfo.getMaxBuffNormalCount();
            BuffConfigData curItemBuff = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BUFF, effectID) as BuffConfigData;
            Dictionary<int, ClientBuffInfo> existBuff = AppCC.instance.myPlayerController.getBuffList();
            bool existStauFun = false;
            int normalCount = 0;
            foreach(ClientBuffInfo buff in existBuff.Values)
            {
               BuffConfigData data = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BUFF, buff.buffid) as BuffConfigData;
               if(data.getBuffType() == BuffConfigData.NORMAL)
               {
                  normalCount++;
               }
               // A buff already active with the same function type and the same add-param key
               // counts as a clash. The player is asked to confirm, and the prompt key "useItem"
               // plus item_id lets onPromptResponse find the item again.
               if(data.getFunType() == curItemBuff.getFunType())
               {
                  KeyValueVO param1 =  data.getAddParamVO();
                  KeyValueVO param2 = curItemBuff.getAddParamVO();
                  if(param1.m_key == param2.m_key)
                  {
                     string extraTip = LanguageConfig.instance.getCommonString(611, new object[]{curItemBuff.getDesc(), data.getDesc()});
                     ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(extraTip,string.Empty,"useItem" + iteminfo.item_id,(PromptDefine.ButtonStyle)PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,this);
                     existStauFun = true;
                  }
               }
            }

            // After a clash the use waits for the prompt, and the buff cap is not checked.
            if(existStauFun) {
               return;
            }
            if(normalCount < shenmoMax)
            {
               ApplicationFacade.instance.SendNotification("USE_ITEM_DO",iteminfo);
            }
            else if(normalCount >= shenmoMax)
            {
               AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(630), true, PromptDefine.AudioStyle.Common);
            }
         }
         else if(_itemConfig.getFuncType() == ItemConfigData.FUN_TYPE_DIG)
         {
            ApplicationFacade.instance.SendNotification("OPEN_DIG",iteminfo.item_id);
         }
         //緑色寶箱
         else if(_itemConfig.getFuncType() == ItemConfigData.FUN_TYPE_PICK_INDEX)
         {
            ApplicationFacade.instance.SendNotification("OPEN_ITEM_PICK",iteminfo.item_id);
         }
         else
         {
            // Other function types are used at once, and the use button is hidden until setDetails
            // shows it again.
            ApplicationFacade.instance.SendNotification("USE_ITEM_DO",iteminfo);
            m_btnUse.hide();
         }
      }

      /// <summary>
      /// Only Ok acts. The param is the key built in tryUseItem; the "useItem" prefix is cut off to
      /// get the item_id back, and the item is fetched again from the item controller before
      /// USE_ITEM_DO is sent.
      /// </summary>
      public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, System.Object param)
      {
         if(buttonStyle == PromptDefine.ButtonStyle.Ok)
         {
            var _info = (string)param;
            if(_info.Contains("useItem"))
            {
               string uniqueID = _info.Substring("useItem".Length);
               ClientItem iteminfo = AppCC.instance.itemController.getItem(uniqueID);
               ApplicationFacade.getInstance().SendNotification("USE_ITEM_DO",iteminfo);
            }
         }
      }

      /// <summary>
      /// Handles tween queues that ended with a string param. "bottleFlyOut" does not contain
      /// "bottleOut", so the two checks cannot both match.
      /// </summary>
      public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, System.Object param)
      {
         if(param == null)
         {
            return;
         }
         var _info = (string)param;
         if(_info.Contains("bottleOut"))
         {
            refreshList();
         }
         else if(_info.Contains("bottleFlyOut"))
         {
            AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(726), true, PromptDefine.AudioStyle.Item);
         }
      }

      /// <summary>
      /// Routes clicks: the use button and the gold and coin buttons by reference, path and toggle
      /// buttons by a substring of their key. The use button's param is the ClientItem set in
      /// setDetails, and a path button's param is the path id set in setPathState.
      /// </summary>
      public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
      {
         if(wrapper.Equals(m_btnUse))
         {
            ClientItem iteminfo = (ClientItem)wrapper.getParam();
            tryUseItem(iteminfo);
         }
         else if (wrapper.buttonKey.Contains("path"))
         {
            int pathId = (int)wrapper.getParam();
            ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH", PathVO.createVO(pathId, null));
         }
         else if(wrapper.buttonKey.Contains("toggle"))
         {
            // A toggle's param is the bag type it shows. The order matters: the title first, then
            // lines are created so there are cells to fill, then the stored id is cleared so
            // refreshList selects the first cell of the new bag.
            m_curBagType = (int)wrapper.getParam();
            if(m_lastBagType != m_curBagType)
            {
               m_lastBagType = m_curBagType;
               setToggleCheck();
               setShowLineCount();
               m_curUniqueID = string.Empty;
               refreshList();
            }
         }
         else if (wrapper.Equals(m_btnGold))
         {
            ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
         }
         else if (wrapper.Equals(m_btnCoin))
         {
            ApplicationFacade.getInstance().SendNotification("OPEN_GET_COIN");
         }
      }

      private void setShowLineCount()
      {
         m_ScrollWrapper.scrollToTop(false);
         int _showCount = m_bagShowLineDic[m_curBagType];
         int curCount = m_MyGrid.getItemCount();
         int maxLen = Mathf.Max(_showCount, curCount);
         for(int i = 0; i < maxLen; i++)
         {
            if(i < _showCount)
            {
               if(i < curCount)
               {
                  m_MyGrid.activeItemAt(i);
               }
               else
               {
                  createSingleLine();
               }
            }
            else
            {
               if(i < curCount)
               {
                  m_MyGrid.deactiveItemAt(i);
               }
            }
         }
      }

      /// <summary>
      /// Adds one line and registers its cells: each gets this window as listener and the key
      /// "bagitem", starts empty and hidden, and stores its icon's starting y as the base y for
      /// setCheck, clear and refreshList.
      /// </summary>
      protected void createSingleLine()
      {
         GameObject lineObject = m_MyGrid.createItem();
         BagContainerTemplete _grid = lineObject.GetComponent<BagContainerTemplete>();
         ButtonHookWrapper _cacheWrapper = null;
         for(int i = 0, max = _grid.m_bagList.Count; i < max; i++)
         {
            _cacheWrapper = _grid.m_bagList[i];
            m_mySelectList.Add(_cacheWrapper);
            _cacheWrapper.addListener(this);
            _cacheWrapper.buttonKey = "bagitem";
            _cacheWrapper.m_selectFilter.hide();
            _cacheWrapper.reset();
            _cacheWrapper.m_userWrapper.hide();
            _cacheWrapper.m_dragHookWrapper.setParam(_cacheWrapper.m_dragHookWrapper.y);
         }
      }

      public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
      {
      }

      public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
      {
      }

      /// <summary>
      /// An empty key marks a cell that resetItemWrapper cleared, so clicks on empty cells do
      /// nothing.
      /// </summary>
      public void onClickHookWrapper(ButtonHookWrapper wrapper)
      {
         if(wrapper.getkey().Equals(string.Empty))
         {
            return;
         }
         ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiItemSelect);
         // In bag mode a click selects the cell, fills the details, and slides the detail panel in
         // if it is hidden.
         if(m_curShowType == TYPE_BAG)
         {
            setCheck(wrapper);
            setDetails((ClientItem)wrapper.getParam());
            if(!m_DetailsContainer.visible)
            {
               UITweenerWrapperManager.instance.playTweenerQueue("bagPF",(int)Enum_TweenPF.BAG_SHOW_RIGHT);
            }
         }
         else
         {
            // In the other mode the item must be sendable, and the count stored as the label's
            // param must be positive before the counts are refreshed.
            ClientItem info = (ClientItem)wrapper.getParam();
            ItemConfigData _config = ConfigDataManagerCenter.getItemConfig(info.base_id);
            if(!_config.canSend())
            {
               AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(735), true, PromptDefine.AudioStyle.Common);
               return;
            }

            int useCount = 0;
            if(wrapper.m_labelTxt.getParam() != null)
            {
               useCount = (int)wrapper.m_labelTxt.getParam();
            }
            if(useCount <= 0)
               return;
            refreshBottleBagLeftCount();
         }
      }

      /// <summary>
      /// Fills cells in order from the list and skips pet-food items without using up a cell; it
      /// stops once every cell is filled.
      /// </summary>
      private void createitem(List<ClientItem> list)
      {
         int toIndex = 0;
         int len = list.Count;
         for(var i = 0; i < len; i++)
         {
            ClientItem item = list[i];
            if(toIndex >= m_mySelectList.Count){
               break;
            }
            ItemConfigData configData = ConfigDataManagerCenter.getItemConfig(item.base_id);
            if(configData.getFuncType() == ItemConfigData.FUN_TYPE_PET_FOOD)
            {
               continue;
            }
            ButtonHookWrapper _wrapper = null;
            _wrapper = m_mySelectList[toIndex];
            setHookData(item, _wrapper);
            _wrapper.m_selectFilter.hide();
            _wrapper.show();
            toIndex++;
         }
      }

      /// <summary>
      /// Binds the item to the cell. In bag mode the icon is hooked unless the item is pet food,
      /// the count label is set, and the use marker follows canUse. Alpha and sprite colour are
      /// then reset, since a recycled cell may still carry an earlier look.
      /// </summary>
      private void setHookData(ClientItem iteminfo,ButtonHookWrapper wrapper)
      {
         wrapper.m_dragHookWrapper.show();
         wrapper.setParam(iteminfo);
         if(m_curShowType == TYPE_BAG)
         {
            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(iteminfo.base_id);
            if(itemConfig.getFuncType() != ItemConfigData.FUN_TYPE_PET_FOOD)
            {//不是宝宝装备
               UIUtility.hookLazyObject(iteminfo.base_id,iteminfo.count,wrapper, false);
            }
            else
            {
               wrapper.m_dragHookWrapper.clearHookData();
            }

            wrapper.m_labelTxt.text = iteminfo.count.ToString();
            if(itemConfig.canUse())
            {
               wrapper.m_userWrapper.show();
            }
            else
            {
               wrapper.m_userWrapper.hide();
            }
            wrapper.m_dragHookWrapper.localAlpha = 1f;
            if((bool)wrapper.m_dragHookWrapper.sprite)
            {
               UIUtility.recoverColorUISprite(wrapper.m_dragHookWrapper.sprite);
            }
         }
         else
         {
            setFakeItemCount(wrapper,iteminfo);
         }
      }

      private void setFakeItemCount(ButtonHookWrapper wrapper,ClientItem iteminfo)
      {
         
      }

      /// <summary>
      /// Only outside bag mode, this reapplies the count on every cell that holds an item.
      /// </summary>
      public void refreshBottleBagLeftCount()
      {
         if(m_curShowType == TYPE_BAG)
         {
            return;
         }
         foreach(ButtonHookWrapper each in m_mySelectList)
         {
            if(each.getkey().Equals(string.Empty))
            {
               continue;
            }
            ClientItem item = (ClientItem)each.getParam();
            setFakeItemCount(each,item);
         }
      }
      
      //修改显示小路线
      private void setPathState(int itemID)
      {
         if(m_realPathList == null)
         {
            m_realPathList = new List<int>();
         }
         else
         {
            m_realPathList.Clear();
         }
         m_pathContainer.hide();
         foreach(UIImageButtonWrapper wrapper in m_pathList)
         {
            wrapper.hide();
         }
         ItemConfigData _data = ConfigDataManagerCenter.getItemConfig(itemID);
         if(_data == null)
         {
            return;
         }
         // The single-copy-bag candidates are gathered fresh for each item.
         m_singleOpenCopyBagID.Clear();

         List<int>pathList = _data.getPathList();
         foreach(int each in pathList)
         {
            PathConfigData pathData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.PATH, each) as PathConfigData;
            if(pathData == null)
            {
               continue;
            }
            bool _enough = AppCC.instance.myPlayerController.isSysOpen(pathData.getSysID());
            if(!_enough)
            {
               continue;
            }
            if(pathData.getType() != PathConfigData.TYPE_COPY_BAG)
            {//副本 迷宫 剧本
               m_realPathList.Add(each);
               continue;
            }
            //判断是否是单人宝藏副本
            CopyBagConfigData copyData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_COPY_BAG_SPOT, pathData.getParam1()) as CopyBagConfigData;
            if(copyData == null)
            {
               continue;
            }
            if(copyData.getBagType() != CopyBagConfigData.BAG_TYPE_NORMAL)
            {//组队 竞速 帮宝 保留
               m_realPathList.Add(each);
            }
            else
            {
               // Single copy bags count only once they have left the NOT_START state.
               int state = AppCC.instance.copyController.getCopyBagState(pathData.getParam1());
               if(state != CopyConfigData.NOT_START && copyData != null)
               {
                  m_singleOpenCopyBagID.Add(pathData);
               }
            }
         }

         if(m_singleOpenCopyBagID.Count > 0)
         {//排序单人开放副本
            m_singleOpenCopyBagID.Sort(comparePath);
            for(var i = 0; i < m_singleOpenCopyBagID.Count; i++)
            {
               // Example: with one other path already listed, only the single copy bag with the
               // highest param1 is added.
               if(m_realPathList.Count == 2)
               {
                  break;
               }
               PathConfigData pathData = m_singleOpenCopyBagID[i];
               m_realPathList.Add(pathData.getId());
            }
         }

         // index moves forward only for buttons that were actually shown, so a skipped path leaves
         // no gap; ids beyond the number of buttons are dropped.
         int index = 0;
         foreach(int pathid in m_realPathList)
         {
            PathConfigData pathData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.PATH, pathid) as PathConfigData;
            if(index >= m_pathList.Count)
            {
               break;
            }
            UIImageButtonWrapper wrapper = m_pathList[index];
            if(pathData == null)
            {
               continue;
            }
            bool _enough = AppCC.instance.myPlayerController.isSysOpen(pathData.getSysID());
            if(!_enough)
            {
               continue;
            }
            wrapper.show();
            wrapper.setParam(pathData.getId());
            wrapper.m_imageLabel.text = pathData.getName();
            
            index++;
         }

         if(m_realPathList.Count > 0)
         {
            m_pathContainer.show();
         }
      }

      /// <summary>
      /// Swapping the arguments makes the sort descending: param1 values 3, 7, 5 sort as 7, 5, 3.
      /// </summary>
      private int comparePath(PathConfigData x, PathConfigData y)
      {
         return UtilityFunction.compareInt(y.getParam1(), x.getParam1()); //倒序
      }


      /// <summary>
      /// Stores the item_id as the selection, rebuilds the path buttons, and fills the name,
      /// description and purpose. Every type-specific part is hidden and reset before the branch
      /// for the item's function type shows its own part.
      /// </summary>
      protected void setDetails(ClientItem mailInfo)
      {
         m_curUniqueID = mailInfo.item_id;
         setPathState(mailInfo.base_id);
         ItemConfigData itemData = ConfigDataManagerCenter.getItemConfig(mailInfo.base_id);
         UIUtility.hookLazyObjectWithWords(mailInfo.base_id, string.Empty, m_nameTxt);
         string _name = itemData.getName();
         m_nameTxt.m_labelTxt.text = _name;
         m_contentTxt.m_content.text = ConfigDataUtility.getColorText(itemData.getDesc(), "[ffea95]");

         if(itemData.getPurpose().Equals(string.Empty))
         {
            m_purposeTxt.hide();
         }
         else
         {
            m_purposeTxt.show();
            m_purposeTxt.m_content.text = ConfigDataUtility.getColorText(itemData.getPurpose(), "[ffea95]");
         }

         m_addBaoShiTxt.hide();
         m_attriExpAddTxt.hide();
         m_buffTxt.hide();
         m_buffTimeTxt.hide();
         m_dropAwardTxt.hide();
         m_nonedropXianSp.show();
         foreach(ButtonHookWrapper wrapper in m_awardList)
         {
            wrapper.reset();
         }
         //开宝箱掉落预览
         
         if(itemData.getFuncType() == ItemConfigData.FUN_TYPE_DROPID && itemData.getFunValueList()[0] > 0)
         {
            m_nonedropXianSp.hide();
            m_purposeTxt.hide();
            
            
            int dropEffectID = itemData.getFunValueList()[0];
            DropBagConfigData selectivedropBag = ConsumeUtility.getCareerLevelDropBagConfig(dropEffectID, -1, -1)[0];
            List<KeyValueVO> dropList = selectivedropBag == null ? new List<KeyValueVO>() : ConsumeUtility.getDropList(selectivedropBag.getId(),-1,-1);
            m_dropAwardTxt.show();
            if(selectivedropBag == null || selectivedropBag.getDropType() == DropBagConfigData.TYPE_ALL)
            {
               m_dropAwardTxt.m_label.text = LanguageConfig.instance.getCommonString(875);
            }
            else
            {
               m_dropAwardTxt.m_label.text = LanguageConfig.instance.getCommonString(876);
            }
                  
            int awardIndex = 0;
            foreach(KeyValueVO k in dropList)
            {
               // Awards beyond the number of award cells are not shown.
               if(awardIndex >= m_awardList.Count)
               {
                  break;
               }
               ButtonHookWrapper w = m_awardList[awardIndex];
               UIUtility.hookLazyObject(k.m_key, k.m_value, w);
               awardIndex++;
            }

         }
         //buff预览
         else if(itemData.getFuncType() == ItemConfigData.FUN_TYPE_BUFF)
         {
            m_buffTxt.show();
            m_buffTimeTxt.show();
            int buffID = itemData.getFunValueList()[0];
            BuffConfigData buffConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BUFF, buffID) as BuffConfigData;
            KeyValueVO param =  buffConfig.getAddParamVO();
            m_buffTxt.m_content.text = buffConfig.getDesc();
            // The buff icon is a sprite in m_atlas named by the buff's icon id, and its duration
            // comes from the buff's CD, formatted as an hour countdown.
            m_buffTxt.m_SP.atlas = m_atlas;
            m_buffTxt.m_SP.spriteName = buffConfig.getIconID().ToString();
            string countDown = GameFunction.getCountDownStrHour(buffConfig.getCD());
            m_buffTimeTxt.m_content.text = countDown;
         }
         //宝宝装备预览
         else if(itemData.getFuncType() == ItemConfigData.FUN_TYPE_PET_FOOD)
         {
            m_addBaoShiTxt.show();
            m_attriExpAddTxt.show();
            // The first N indicator sprites are shown: a value of 2 with 5 sprites shows the first
            // two and hides three.
            int baoshiCount = itemData.getPetAddBaoShiDu();
            for(int i=0;i<m_baoSPList.Count;i++)
            {
               UISpriteWrapper wrapper = m_baoSPList[i];
               int index = i+1;
               if(baoshiCount >= index)
               {
                  wrapper.show();
               }
               else
               {
                  wrapper.hide();
               }
            }

            int growCount = itemData.getPetAddExpIconNum();
            for(int i=0; i < m_growSPList.Count; i++)
            {
               UISpriteWrapper wrapper = m_growSPList[i];
               int index = i+1;
               if(growCount >= index)
               {
                  wrapper.show();
               }
               else
               {
                  wrapper.hide();
               }
            }
            int attriType = itemData.getPetAddAttriType();
            string attriName = ConfigDataManagerCenter.getPkAttriName(attriType);
            m_attriExpAddTxt.m_label.text = LanguageConfig.instance.getCommonString(280,new object[]{attriName});
         }

         bool _show = itemData.canUse();
         if(_show)
         {
            m_btnUse.show();
         }
         else
         {
            m_btnUse.hide();
         }
         // The param is set even when the button is hidden, so a later click always gets this
         // item.
         m_btnUse.setParam(mailInfo);
         int myCount = ConsumeUtility.getMyCountBy(mailInfo.base_id);
         m_myItemTxt.m_content.text = myCount.ToString();
         m_myItemTxt.show();
      }

      /// <summary>
      /// Returns the window to the main pack with no selection and the detail panel hidden, without
      /// refreshing the list. It must run after onInitWrapperCreate, because setVolume reads
      /// m_bagShowLineDic. Setting m_lastBagType makes a later main-pack toggle click a no-op.
      /// </summary>
      public void reset()
      {
         m_curShowType = TYPE_BAG;
         m_curUniqueID = string.Empty;
         m_nameTxt.reset();
         m_contentTxt.m_content.text = string.Empty;
         m_btnUse.hide();
         m_curBagType = (int)kPackageType.kPackageType_MainPack;
         setToggleCheck();
         setVolume(0);
         m_myItemTxt.hide();
         m_lastBagType = m_curBagType;
         m_DetailsContainer.hide();
      }

      /// <summary>
      /// Sets the window title from the current bag type; any type not listed shows "none".
      /// </summary>
      private void setToggleCheck()
      {
         if(m_curBagType == (int)kPackageType.kPackageType_MainPack)
         {
            m_titleTxt.text = LanguageConfig.instance.getCommonString(275);
         }
         else if(m_curBagType == (int)Enum_Bag.BOTTLE)
         {
            m_titleTxt.text = LanguageConfig.instance.getCommonString(276);
         }
         else if(m_curBagType == (int)Enum_Bag.ENHANCE)
         {
            m_titleTxt.text = LanguageConfig.instance.getCommonString(277);
         }
         else if(m_curBagType == (int)Enum_Bag.SYSTEM_REWARD)
         {
            m_titleTxt.text = LanguageConfig.instance.getCommonString(278);
         }
         else if (m_curBagType == (int)Enum_Bag.MY_ITEM)
         {
            m_titleTxt.text = LanguageConfig.instance.getCommonString(279);
         }
         else if(m_curBagType == (int)Enum_Bag.MATERIAL)
         {
            m_titleTxt.text = LanguageConfig.instance.getCommonString(1464);
         }
         else
         {
            m_titleTxt.text = "none";
         }
      }

      private void resetList()
      {
         m_ScrollWrapper.scrollToTop(false);
      }

      /// <summary>
      /// Ascending base_id. List.Sort is not stable, so items sharing a base_id may come out in any
      /// order.
      /// </summary>
      private int compare(ClientItem itemx, ClientItem itemy)
      {
         return UtilityFunction.compareInt(itemx.base_id, itemy.base_id);
      }

      /// <summary>
      /// Extra item ids shown in the main pack, read from const config on first use and then
      /// reused.
      /// </summary>
      private List<int>m_mainExtraIDs = null;
      /// <summary>
      /// Single-player copy-bag paths collected by setPathState before they are sorted and capped.
      /// </summary>
      private List<PathConfigData> m_singleOpenCopyBagID = null;
      /// <summary>
      /// Path ids bound to the path buttons, rebuilt on each setPathState call.
      /// </summary>
      private List<int>m_realPathList = null;
      /// <summary>
      /// Gathers the current bag's items, sorts them, and fills the cells from the first one,
      /// clearing any left over. It keeps the stored selection if that item is still there, and
      /// otherwise selects the first cell. Pass true to resize the grid first.
      /// </summary>
      public void refreshList(bool updateShowCount = false)
      {
         resetList();
         if(updateShowCount)
            setShowLineCount();
         int count = 0;
         List<ClientItem> items = null;
         // Material and my-item bags are built from const id lists instead of a package list;
         // every other type starts from its package list, which the main pack and bottle branches
         // extend.
         if(m_curBagType != (int)Enum_Bag.MATERIAL && m_curBagType != (int)Enum_Bag.MY_ITEM)
         {
            items = AppCC.instance.itemController.getPackageItemList((kPackageType)m_curBagType);
         }
         
         if(m_curBagType == (int)kPackageType.kPackageType_MainPack)
         {
            if(m_mainExtraIDs == null)
            {
               m_mainExtraIDs = new List<int>();
               ConstConfigData _data = ConfigDataManagerCenter.getConstConfig(ConstConfigData.BAG_CLASS_ITEM_IDS);
               if(_data != null)
               {
                  m_mainExtraIDs.AddRange(_data.getValueList());
               }
            }

            foreach(int e in m_mainExtraIDs){
               ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(e);
               if(itemConfig == null){
                  continue;
               }
               // Extra ids configured in the life pack are left out of the main pack.
               if(itemConfig.getPackType() == (int)Enum_Bag.LIFE)
               {
                  continue;
               }
               List<ClientItem> packageList = AppCC.instance.itemController.getItemListBy((kPackageType)itemConfig.getPackType(), e);
               foreach(ClientItem ee in packageList){
                  items.Add(ee);
               }
            }
            
         }
         else if(m_curBagType == (int)Enum_Bag.BOTTLE)
         {
            // The bottle view shows the bottle package followed by the bottle-reward package.
            List<ClientItem> eitem = AppCC.instance.itemController.getPackageItemList((kPackageType)Enum_Bag.BOTTLE_REWARD);
            List<ClientItem> allBag = new List<ClientItem>();
            allBag.InsertRange(0,items);
            allBag.InsertRange(allBag.Count,eitem);
            count = allBag.Count;
            items = allBag;
         }
         else if(m_curBagType == (int)Enum_Bag.MATERIAL)
         {
            items = new List<ClientItem>();
            List<int> sendlist = ConfigDataManagerCenter.getConstConfig(ConstConfigData.MATERIAL_BAG_SHOWITEM_IDS).getValueList();
            foreach(int allSendItemId in sendlist)
            {
               ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(allSendItemId);
               if(itemConfig == null){
                  continue;
               }
               List<ClientItem> packageList = AppCC.instance.itemController.getItemListBy((kPackageType)itemConfig.getPackType(), allSendItemId);
               foreach(ClientItem ee in packageList){
                  items.Add(ee);
               }
            }
         }
         else if(m_curBagType == (int)Enum_Bag.MY_ITEM)
         {
            items = new List<ClientItem>();
            List<int> sendlist = ConfigDataManagerCenter.getConstConfig(ConstConfigData.MY_BAG_SHOWITEM_IDS).getValueList();
            foreach(int allSendItemId in sendlist)
            {
               ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(allSendItemId);
               if(itemConfig == null){
                  continue;
               }
               List<ClientItem> packageList = AppCC.instance.itemController.getItemListBy((kPackageType)itemConfig.getPackType(), allSendItemId);
               foreach(ClientItem ee in packageList){
                  items.Add(ee);
               }
            }
         }
         items.Sort(compare);
         count = items.Count;
         setVolume(count);

         ButtonHookWrapper checkItem = null;
         ButtonHookWrapper cacheWrapper = null;
         int max = m_mySelectList.Count;
         int cacheIndex = 0;
         ClientItem cacheItem = null;
         for(int i = 0; i < max; i++)
         {
            cacheWrapper = m_mySelectList[i];
            if(cacheIndex < items.Count)
            {
               if(createItemWrapper(m_mySelectList[i], items[cacheIndex]))
               {
                  cacheIndex++;
               }
               else
               {//过滤
                  cacheIndex++;
                  i--;
                  continue;
               }
               // Every filled cell's icon drops back to its base y, so only the re-selected cell
               // ends up raised.
               float _offecty = (float)cacheWrapper.m_dragHookWrapper.getParam();
               cacheWrapper.m_dragHookWrapper.y = _offecty;
               cacheItem = (ClientItem)cacheWrapper.getParam();
               // A matching item_id re-selects that cell and reloads its details with fresh data.
               if(!string.IsNullOrEmpty(m_curUniqueID) && cacheItem.item_id.Equals(m_curUniqueID))
               {
                  checkItem = cacheWrapper;
                  setCheck(cacheWrapper);
                  setDetails(cacheItem);
               }
            }
            else
            {
               // Cells past the item count are emptied, which also clears the key that click
               // handlers check.
               resetItemWrapper(m_mySelectList[i]);
            }
         }
         if(m_curShowType == TYPE_BAG)
         {
            if(checkItem != null)
            {
               if(!m_DetailsContainer.visible)
               {
                  UITweenerWrapperManager.instance.playTweenerQueue("bagPF",(int)Enum_TweenPF.BAG_SHOW_RIGHT);
               }
               return;
            }

            // This assumes at least one line exists, because m_mySelectList[0] throws on an empty
            // list.
            ButtonHookWrapper firstWrapper = m_mySelectList[0];
            string firstKey = firstWrapper.getkey();
            if(checkItem == null && !firstKey.Equals(string.Empty))
            {
               setCheck(firstWrapper);
               setDetails((ClientItem)firstWrapper.getParam());
               if(!m_DetailsContainer.visible)
               {
                  UITweenerWrapperManager.instance.playTweenerQueue("bagPF",(int)Enum_TweenPF.BAG_SHOW_RIGHT);
               }
            }
            else
            {
               // With an empty bag the detail panel slides out if it is showing.
               if(m_DetailsContainer.visible)
               {
                  UITweenerWrapperManager.instance.playTweenerQueue("bagPF",(int)Enum_TweenPF.BAG_SHOW_NONE);
               }
            }
         }
         else
         {
            // Outside bag mode the selection is dropped without a tween.
            clear();
         }
      }


      /// <summary>
      /// Binds an item to a cell and makes it visible; the result tells refreshList whether the
      /// item took up the cell.
      /// </summary>
      protected bool createItemWrapper(ButtonHookWrapper wrapper,ClientItem iteminfo)
      {
         ItemConfigData _config = ConfigDataManagerCenter.getItemConfig(iteminfo.base_id);
         setHookData(iteminfo,wrapper);
         wrapper.setParam(iteminfo);
         wrapper.m_selectFilter.hide();
         wrapper.show();
         return true;
      }

      /// <summary>
      /// Empties a cell. The empty key is what click handling and refreshList use to tell empty
      /// cells apart, and the null param makes getBagItemByItemID skip it.
      /// </summary>
      protected void resetItemWrapper(ButtonHookWrapper wrapper)
      {
         wrapper.m_labelTxt.text = string.Empty;
         wrapper.m_dragHookWrapper.hide();
         wrapper.m_selectFilter.hide();
         wrapper.SetKey(string.Empty);
         wrapper.setParam(null);
         wrapper.m_userWrapper.hide();
      }

      /// <summary>
      /// Computes "count/total" with total = lines × PER_LINE_COUNT, so 12 items in 10 lines give
      /// "12/50"; the label is then cleared anyway. It still reads m_bagShowLineDic, so the current
      /// type needs an entry.
      /// </summary>
      private void setVolume(int curCount)
      {
         int total = m_bagShowLineDic[m_curBagType] * PER_LINE_COUNT;
         m_volumeTxt.text = curCount + "/" + total;
         if(m_curBagType == (int)Enum_Bag.MATERIAL || m_curBagType == (int)Enum_Bag.MY_ITEM)
         {
            m_volumeTxt.text = string.Empty;
         }
         m_volumeTxt.text = string.Empty; //Q版界面去掉上限显示
      }

      /// <summary>
      /// Snaps the selected icon straight back to its base y without a tween and forgets the
      /// selection; m_curUniqueID is left unchanged.
      /// </summary>
      public void clear()
      {
         if(m_mySelectedWrapper != null)
         {
            Vector3 pos = m_mySelectedWrapper.m_dragHookWrapper.transform.localPosition;
            float offecty = (float)m_mySelectedWrapper.m_dragHookWrapper.getParam();
            m_mySelectedWrapper.m_selectFilter.hide();
            pos.y = offecty;
            m_mySelectedWrapper.m_dragHookWrapper.transform.localPosition = pos;
            m_mySelectedWrapper = null;
         }
      }
      
      /// <summary>
      /// Returns the GameObject of the first cell, in list order, whose item has the given base_id
      /// (a config id, not the unique item_id), or null if no cell holds one.
      /// </summary>
      public GameObject getBagItemByItemID(int itemID)
      {
         if( m_mySelectList != null && m_mySelectList.Count>0)
         {
            ClientItem item = null;
            for(int i = 0, max = m_mySelectList.Count; i<max; i++)
            {
               item = m_mySelectList[i].getParam() as ClientItem;
               if(item == null)
               {
                  continue;
               }
               if (item.base_id == itemID)
               {
                  return m_mySelectList[i].gameObject;
               }
            }
         }
         return null;
      }
   }
}
