/*
 * Keeps the client's magic-shop data in step with the server. getShop serves some shop types from
 * the item controller's cache and otherwise requests the shop from the server. The
 * MessageShopInfoNoti reply is stored in the item controller and announced with MG_SHOP_NOTI and
 * red-dot checks. A confirmed purchase raises the local count for that item before the refresh
 * notifications. backOnline clears all cached shop data and raises GET_MG_SHOP_DO for types 11 and
 * 6.
 */
using System.Collections.Generic;
using com.bridano.v2.shop;
using com.bridano.v2.item;
using com.bridano.v2.enm;
using com.bridano.v2.character;

namespace CyviDor
{
    public class ShopProxy : BaseKeepConnectionProxy
    {
        public ShopProxy()
            : base(ProxyNameDefine.SHOP_PROXY)
        {
        }

        /// <summary>
        /// 返回本Proxy想要确认的协议号 
        /// <returns>协议号列表</returns>
        protected override List<int> interestNeedConformRequestIDs()
        {
            List<int> protocalIDs = new List<int>();
            protocalIDs.Add(MessageBuyShopItem.msgIdentifity);
            return protocalIDs;
        }

        /// <summary>
        /// 处理接收到的需要确认请求协议
        /// <param name="request">接收到的请求协议</param>
        protected override void processReceiveNeedConformRequest(IDomainMessageProtocolRequest request)
        {
            int protocolID = request.getMessageID();
            switch (protocolID)
            {
                case MessageBuyShopItem.msgIdentifity:
                    MessageBuyShopItem shopItemMsg = request.getRequestBody() as MessageBuyShopItem;

                    // The cached entry for this shop type and item is updated before any
                    // notification, so listeners already see the new count.
                    AttrKeyValue itemAttr = ApplicationControllerCenter.instance.itemController.getMgShopItem(shopItemMsg.shoptype,shopItemMsg.itemid);
                    if (itemAttr != null)
                    {
                        int val = itemAttr.value;
                        // The count grows by buycount and is floored at 0. For example, 2 plus 1
                        // gives 3, and 2 plus -5 gives 0.
                        itemAttr.value += shopItemMsg.buycount;
                        if (itemAttr.value < 0)
                        {
                            itemAttr.value = 0;
                        }
                    }

                    //红点判断
                    SendNotification(ApplicationNotificationCenter.MG_SHOP_ITEM_REFREASH_NOTI, shopItemMsg.shoptype);

                    SendNotification("BUY_MG_SHOP_END", shopItemMsg);

                    AppCC.instance.itemController.judgeHasBuyItem(shopItemMsg.shoptype);

                    SendNotification(ApplicationNotificationCenter.MG_SHOP_BUY_JUDGE_NOTI);

                    break;
                

                default:
                    //未知的带返回的请求
                    break;
            }
        }

        protected override List<int> interestErrorCodes()
        {
            List<int> errorCodes = new List<int>();

            return errorCodes;
        }

        protected override List<int> interestProtocolResponseIDs()
        {
            List<int> protocalIDs = new List<int>();
            //服务端返回商店列表
            protocalIDs.Add(MessageShopInfoNoti.msgIdentifity);
            return protocalIDs;
        }

        protected override void processReceiveProtocolResponse(IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
        {
            int protocolID = response.getMessageID();
            switch (protocolID)
            {
                case MessageShopInfoNoti.msgIdentifity:
                    MessageShopInfoNoti getshopRsp = response.getResponseBody() as MessageShopInfoNoti;
                    bool shouldResetTimer = false;

                    // The cache is read before addMgShopList stores the new list, so
                    // shouldResetTimer records whether entries already existed. Moving this check
                    // after the add would make it read the newly stored data instead.
                    List<AttrKeyValue> dataList = AppCC.instance.itemController.getMgShopList(getshopRsp.shoptype);
                    if (dataList.Count > 0)
                    {
                        shouldResetTimer = true;
                    }

                    ApplicationControllerCenter.instance.itemController.addMgShopList(getshopRsp);
                    SendNotification(ApplicationNotificationCenter.MG_SHOP_NOTI, getshopRsp.shoptype);
                    //红点判断
                    AppCC.instance.itemController.judgeHasBuyItem(getshopRsp.shoptype);

                    // Only for shop type 6 whose cache was empty beforehand is the diamond shop
                    // mediator told setOpenOnce(false).
                    if (!shouldResetTimer && getshopRsp.shoptype == 6)
                    {
                        DiamondShopMediator diamondMediator = ApplicationFacade.getInstance().RetrieveMediator("DIAMOND_SHOP_MEDIATOR") as DiamondShopMediator;
                        diamondMediator.setOpenOnce(false);
                    }

                    //玩家背包\心宝装备
                    SendNotification(ApplicationNotificationCenter.MG_SHOP_BUY_JUDGE_NOTI);

                    break;
                default:
                    break;
            }
        }

        #region UI反响

        public void backOnline()
        {
            AppCC.instance.itemController.clearAllShopData();
            SendNotification("GET_MG_SHOP_DO", 11);
            SendNotification("GET_MG_SHOP_DO", 6);
        }

        #endregion
     
        public void getShop(int type)
        {
            // Types 4 and 2 reuse a non-empty cached list and only re-announce it. Every other
            // type, or an empty cache, goes on to a server request.
            if (type == 4 || type == 2)
            {
                List<AttrKeyValue> shopList = ApplicationControllerCenter.instance.itemController.getMgShopList(type);
                if (shopList.Count > 0)
                {
                    SendNotification(ApplicationNotificationCenter.MG_SHOP_NOTI, type);
                    return;
                }
            }
            
            // No request is sent when no config exists for the type under key 75.
            MagicShopConfigData shopData= CDMC.instance.getData(75,type) as MagicShopConfigData;
            if (shopData == null)
            {
                return;
            }

            MessageShopGetShopInfos msg = new MessageShopGetShopInfos();
            msg.shoptype = type;
            sendMessage(msg.id, msg);
        }

        public void refreshShop(int type)
        {
            MessageRefreshShop msg = new MessageRefreshShop();
            msg.shoptype = type;
            sendMessage(msg.id, msg);
        }

        public void buyItem(int shoptype,int uniqueid,int count = 1)
        {
            MessageBuyShopItem msg = new MessageBuyShopItem();
            msg.shoptype = shoptype;
            msg.itemid = uniqueid;
            msg.buycount = 1;
            sendMessage(msg.id, msg);
        }

        public void sellItem(int shoptype,string uniqueid,int count,int npcid)
        {
            // Selling passes the item's string unique id, the count and the NPC id through
            // unchanged.
            MessageSellShopItem msg = new MessageSellShopItem();
            msg.shoptype = shoptype;
            msg.uniqueid = uniqueid;
            msg.sellcount = count;
            msg.shop_npcid = npcid;
            sendMessage(msg.id, msg);
        }
    }
}
