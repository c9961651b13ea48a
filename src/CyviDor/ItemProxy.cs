/*
 * Links the client's item, weapon, pet, decoration, dig, lingshou, lingqi and transport features
 * to the server, and turns server traffic into notifications for the rest of the client. Public
 * request methods build a message and pass it to sendMessage. The three interest lists pair with
 * three process methods. Response IDs go to on* handlers, which update itemController or RoleData
 * and then notify. Confirmed request IDs go to processReceiveNeedConformRequest, which acts on the
 * request body the client sent. Error codes go to processErrorCode. Shared state is two fetch
 * flags and the eaten-weapon list, which eatWeapon fills before it sends.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.bridano.v2.item;

namespace CyviDor
{
    /// <summary>
    /// do操作类。
    /// </summary>
    public class ItemProxy : BaseKeepConnectionProxy
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        public ItemProxy():base("ITEM_PROXY")
        {
            // Created here so getBeEatList returns an empty list, not null, if it is read before
            // the first eatWeapon call.
            m_eatWeaponConfigIDList = new List<int>();
        }

        /// <summary>
        /// 重置模型
        /// </summary>
        public override void doResetModel()
        {
			// Clears both fetch flags so a later getItemList sends a real request instead of
			// replaying the cached notification.
			m_isItemFetch = false;
            m_isdrawFetch = false;
        }


        #region frameWork
        /// <summary>
        /// 上线
        /// </summary>
        public void backOnline()
        {
            // The draw flag is cleared even when the system check below fails, so draw info counts
            // as unfetched after every reconnect.
            m_isdrawFetch = false;
            if (ApplicationControllerCenter
                .instance.myPlayerController.isSysOpen(39))
            {
                // The draw info is requested through a notification, not through
                // getWeaponDrawInfo, and only when isSysOpen reports the checked system open.
                SendNotification("GET_WEAPON_DRAW_DO");
            }
        }

        /// <summary>
        /// 错误码
        /// </summary>
        /// <returns></returns>
        protected override List<int> interestErrorCodes()
        {
            // Each code added here needs a branch in processErrorCode. A listed code with no
            // branch falls through the else-if chain and does nothing.
            List<int> errors = new List<int>();
            errors.Add(-1795161972);
            errors.Add(-1795162003);
            errors.Add(-1795161966);   
            errors.Add(-1795161947);
            //VIP等级不够
            errors.Add(-1862270936);
            //炼器师等级不足
            errors.Add(-1862270828);
            return errors;
        }

        protected override void processErrorCode(int errorCode, IDomainMessageProtocolRequest request)
        {
            // The first three codes all map to the same weapon-buff error notification, so
            // listeners cannot tell them apart.
            if (errorCode == -1795161972
                || errorCode == -1795162003
                || errorCode == -1795161966)
            {
                SendNotification("SET_WEAPON_BUFF_ERROR");
            }
            else if(errorCode == -1795161947)
            {
                SendNotification("NPET_BAG_FULL");
            }
            else if (errorCode == -1862270936)
            {
                SendNotification("ASK_OPEN_VIP");
            }
            else if (errorCode == -1862270828)
            {
                SendNotification("ASK_OPEN_MAGIC_GET");
            }
        }
		
		protected override List<int> interestProtocolResponseIDs()
        {
            // Each ID here needs a matching branch in processReceiveProtocolResponse. An ID listed
            // without a branch is received but silently ignored.
            List<int> itemResps = new List<int>();
            itemResps.Add(5378);
            itemResps.Add(5387);
			itemResps.Add(5393);
			itemResps.Add(5379);

            itemResps.Add(5457);
            itemResps.Add(5458);
            itemResps.Add(5473);
            itemResps.Add(5486);

            itemResps.Add(5489);
            itemResps.Add(5441);
            itemResps.Add(5445);
            itemResps.Add(5492);
            itemResps.Add(5505);
            itemResps.Add(5508);
            itemResps.Add(5514);
            itemResps.Add(5520);
            return itemResps;
        }

        protected override void processReceiveProtocolResponse(IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
        {
            // Bodies are cast with as. A body of the wrong type reaches its handler as null, and
            // most handlers dereference msg at once.
            int messageID = response.getMessageID();
            if(messageID == 5378)
            {
                onItemList(response.getResponseBody() as MessageSendItems);
            }
            else if(messageID == 5387)
            {
                onPackageInfo(response.getResponseBody() as MessagePackageBase);
            }
            else if(messageID == 5393)
            {
                onItemChangeShow(response.getResponseBody() as MessageAwardDropNoti);
            }
            else if (messageID == 5379)
            {
                onDeleteItem(response.getResponseBody() as MessageDeleteItem);
            }
            else if (messageID == 5457)
            {
                onWeaponList(response.getResponseBody() as MessageWeaponInfoNoti);
            }
            else if (messageID == 5458)
            {
                onWeaponDel(response.getResponseBody() as MessageWeaponDelNoti);
            }
            else if (messageID == 5473)
            {
                onWeaponDrawInfo(response.getResponseBody() as MessageWeaponDrawInfoNoti);
            }
            else if (messageID == 5486)
            {
                onHistory(response.getResponseBody() as MessageWeaponDrawResultInfoNoti);
            }
            else if (messageID == 5489)
            {
                onOtherEquipNpet(response.getResponseBody() as MessagePlayerEquipNPetNoti);
            }
            else if (messageID == 5441)
            {
                onDigInfo(response.getResponseBody() as MessageDigItemTreasureNoti);
            }
            else if (messageID == 5445)
            {
                onDigDetails(response.getResponseBody() as MessageDigItemDetailNoti);
            }
            else if (messageID == 5492)
            {
                onWashDetails(response.getResponseBody() as MessageWashDecorationResultNoti);
            }
            else if (messageID == 5505)
            {
                onLingQi(response.getResponseBody() as MessageGetLingQiInfoNoti);
            }
            else if (messageID == 5508)
            {
                onLingShou(response.getResponseBody() as MessageGetLingShouInfoNoti);
            }
            else if (messageID == 5514)
            {
                onTransport(response.getResponseBody() as MessageGetTransportInfoNoti);
            }
            else if (messageID == 5520)
            {
                onTransportAddon(response.getResponseBody() as MessageGetTransportInfoAddExpNoti);
            }
        }

        private void onTransportAddon(MessageGetTransportInfoAddExpNoti msg)
        {
            // Forwards the raw info list without storing anything in itemController, unlike
            // onTransport.
            SendNotification("TRANSPORT_ADD_NOTI", msg.infos);
        }
        private void onTransport(MessageGetTransportInfoNoti msg)
        {
            // Every transport is stored before the single notification, so listeners read complete
            // data when TRANSPORT_NOTI arrives.
            foreach (ClientTransportInfo i in msg.infos)
            {
                ApplicationControllerCenter.instance.itemController.addTransport(i);
            }
            SendNotification("TRANSPORT_NOTI");
        }
        private void onLingShou(MessageGetLingShouInfoNoti msg)
        {
            // Each lingshou entry is handed to itemController.addLingShou before LING_SHOU_NOTI.
            // An empty infos list still sends the notification.
            foreach (var v in msg.infos)
            {
                ApplicationControllerCenter.instance.itemController.addLingShou(v);
            }
            SendNotification("LING_SHOU_NOTI");
        }
        private void onLingQi(MessageGetLingQiInfoNoti msg)
        {
            RoleData data = ApplicationControllerCenter.instance.myPlayerController.getRoleData();
            // The slot is stored on the role data and also sent with the notification, so
            // listeners can use either one.
            data.setlingQiSlot(msg.slot);

            SendNotification("LINGQI_NOTI", msg.slot);
        }
        private void onWashDetails(MessageWashDecorationResultNoti msg)
        {
            SendNotification("DECO_WASH_NOTI", msg);
        }
        private void onDigDetails(MessageDigItemDetailNoti msg)
        {
            //获得收集的奖励
            SendNotification("DIG_TOTLE_AWARD_NOTI", msg);
        }
        private void onDigInfo(MessageDigItemTreasureNoti msg)
        {
            //获得按指定方向的取得某些物品
            SendNotification("DIG_NOTI", msg.dropinfos);
        }
        private void onOtherEquipNpet(MessagePlayerEquipNPetNoti msg)
        {
            SendNotification("OTHER_EQUIP_PET_NOTI", msg);
        }
        private void onHistory(MessageWeaponDrawResultInfoNoti msg)
        {
            SendNotification("NPET_HISTORY_NOTI", msg.infos);
        }
        /// <summary>
        /// Stores every draw entry, then notes whether any entry has cdlong equal to 0.
        /// </summary>
        private void onWeaponDrawInfo(MessageWeaponDrawInfoNoti msg)
        {
            bool isFree = false;
            foreach (ClientWeaponDrawInfo info in msg.infos)
            {
                ApplicationControllerCenter.getInstance().itemController.addWeaponDraw(info);
                // isFree becomes true at the first entry with cdlong 0 and stays true. For cdlong
                // values 30, 0, 12, it is set on the second entry.
                if (info.cdlong == 0 && !isFree)
                {
                    isFree = true;
                }
            }
            SendNotification("WEAPON_DRAW_INFO_NOTI");

            if (isFree)
            {
                // When a free draw exists, a PopupDataVo is filled with two common language
                // strings.
                PopupDataVo popInfo = new PopupDataVo();
                popInfo.sTitle = LanguageConfig.instance.getCommonString(1763);
                popInfo.sContent = LanguageConfig.instance.getCommonString(1764);
            }
        }
        /// <summary>
        /// Merges pushed weapons into itemController and keeps RoleData's equipped weapon in step.
        /// If nothing is equipped afterwards, it asks the server to equip the first weapon the
        /// role's level allows.
        /// </summary>
        private void onWeaponList(MessageWeaponInfoNoti msg)
        {
            RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            bool hasAWeapon = false;
            bool isStatus = false;
            bool isAdvancedUp = false;
            ///自己身上装备的武器
            ClientWeapon oldWeapon = ApplicationControllerCenter.getInstance().itemController.getCurEquipWeapon();
            string oldUID = string.Empty;
            // With no equipped weapon, oldUID stays empty, so no pushed weapon with a real id can
            // match it in the loop.
            if (oldWeapon != null)
            {
                oldUID = oldWeapon.uniqueid;
            }

            foreach (ClientWeapon v in msg.weapons)
            {
                // The equipped weapon is in this push. isStatus is set, and isAdvancedUp is set
                // when its advanced value differs from the copy held before.
                if (v.uniqueid.Equals(oldUID))
                {
                    isStatus = true;
                    if (v.advanced != oldWeapon.advanced)
                    {
                        isAdvancedUp = true;
                    }
                }
                else if (v.status == 1 && (!v.uniqueid.Equals(oldUID)))
                {
                    isStatus = true;
                }
                ApplicationControllerCenter.getInstance().itemController.addWeapon(v);
                //设置广播用的武器
                if (v.status == 1)
                {
                    data.weaponid = v.weaponid;
                }
                hasAWeapon = true;
            }
            //当服务器没有发送武器状态时，根据玩家等级自动设置武器
            RoleData currentRoleData = AppCC.instance.myPlayerController.getRoleData();
            // Read again after the loop, so any equip change carried in this message is already
            // applied.
            ClientWeapon currentWeapon = AppCC.instance.itemController.getCurEquipWeapon();
            if (currentWeapon != null)
            {
                if (currentRoleData != null)
                {
                    ClientWeapon cWeapon = currentRoleData.getWeaponInfo();
                    // The role's weapon info is refreshed when the weapon id changed, or when the
                    // same weapon's advanced value changed (isAdvancedUp).
                    if (cWeapon.weaponid != currentWeapon.weaponid || isAdvancedUp)//change
                    {
                        //装备的武器不是当前武器，设置武器
                        currentRoleData.setRoleWeaponInfo(currentWeapon);
                    }
                }
            }
            else
            {
                // This branch runs when no weapon is equipped even after the push.
                int roleLevel = currentRoleData.getLevel();
                if (msg.weapons.Count > 0)
                {
                    // Takes weapons in message order and stops at the first one whose template
                    // level is at or below the role level. For role level 20 and template levels
                    // 30, 15, 10, the second weapon is chosen.
                    foreach (ClientWeapon v in msg.weapons)
                    {
                        // The weapon's config supplies a template id. The template record looked
                        // up with it supplies the minimum level.
                        WeaponConfigData configData = ConfigDataManagerCenter.getInstance().getData(
                               48, v.weaponid) as WeaponConfigData;
                        WeaponTempleteConfigData templet = CDMC.instance.getData(
                            246, configData.getTemplete())
                             as WeaponTempleteConfigData;
                        if (roleLevel >= templet.getLevel())
                        {
                            currentWeapon = v;
                            // Only sends an equip request. The equipped state changes later, when
                            // the server pushes the updated weapon list.
                            setWeapon(currentWeapon.uniqueid);
                            break;
                        }
                    }
                }
            }
            // WEAPON_NOTI is sent only when the message held at least one weapon. isStatus tells
            // listeners whether the equipped weapon was involved.
            if (hasAWeapon)
            {
                SendNotification("WEAPON_NOTI", isStatus);
            }
        }

        private void onWeaponDel(MessageWeaponDelNoti msg)
        {
            // Each unique id is passed to deleteWeapon, and one WEAPON_DELETE_NOTI follows the
            // whole batch.
            foreach (string v in msg.uniqueid)
            {
                ApplicationControllerCenter.getInstance().itemController.deleteWeapon(v);
            }
            SendNotification("WEAPON_DELETE_NOTI");
        }

        private void onDeleteItem(MessageDeleteItem msg)
        {
            foreach (string uniqueid in msg.item_ids)
            {
                ClientItem cItem = ApplicationControllerCenter.getInstance().itemController.getItem(uniqueid);
                // Ids with no local item are skipped. ITEM_INFO_NOTI is still sent even when
                // nothing was removed.
                if (cItem != null)
                {
                    ApplicationControllerCenter.getInstance().itemController.removeItem(cItem);
                }
            }
            SendNotification("ITEM_INFO_NOTI");
        }

        private void onItemChangeShow(MessageAwardDropNoti msg)
        {
            SendNotification("ITEM_CHANGE_SHOW_NOTI", msg);
        }

        private void onPackageInfo(MessagePackageBase msg)
        {
            // Each package record is merged through updatePackInfo before the single
            // PACKAGE_INFO_NOTI.
            foreach (PackageBaseInfo info in msg.packs)
            {
                ApplicationControllerCenter.getInstance().itemController.updatePackInfo(info);
            }
            SendNotification("PACKAGE_INFO_NOTI");
        }

       
        /// <summary>
        /// Applies an item push one entry at a time. An entry that carries an explicit count of
        /// zero or less is removed, and every other entry is added or merged.
        /// </summary>
        private void onItemList(MessageSendItems msg)
        {
            foreach (ClientItem item in msg.items)
            {
                // A removal requires countSpecified. An entry whose count field was not sent goes
                // to addItem even if count reads 0.
                if (item.countSpecified == true && item.count <= 0)
                {
                    ApplicationControllerCenter.getInstance().itemController.removeItem(item);
                }
                else
                {
                    // Reset for each item, so a flag set for an earlier item never leaks into the
                    // next one.
                    bool isSub = false;
                    // addItem returns whether the item is new and reports through isSub a change
                    // to an existing stack. Both are read below.
                    bool isNew = ApplicationControllerCenter.getInstance().itemController.addItem(item, ref isSub);
                    if (isNew)
                    {
                        SendNotification("NEW_ITEM_GET", item);
                    }

                    if (isNew || isSub)
                    {
                        // The index of base_id within wipeDollItems is sent, not the id itself. If
                        // base_id sits at position 2, listeners receive 2. Items not in the list
                        // send nothing.
                        int idex = ItemConfigData.wipeDollItems.IndexOf(item.base_id);
                        if (idex != -1)
                        {
                            SendNotification("DOLL_ICON_COUNT_CHANGE_NOTI", idex);
                        }
                    }
                }
            }

            // Sent once after the whole batch, including for an empty item list.
            SendNotification("ITEM_INFO_NOTI");
        }

        /// <summary>
        /// 需要确认的请求
        /// </summary>
        /// <param name="request"></param>
        protected override void processReceiveNeedConformRequest(IDomainMessageProtocolRequest request)
        {
            // These IDs are requests the server has confirmed. Each branch reads the body the
            // client originally sent, because the confirmation carries no new data. Each ID
            // handled here needs an entry in interestNeedConformRequestIDs.
            int messageID = request.getMessageID();

            if(messageID == 5459)
            {
                MessageItemMergeReq msg = request.getRequestBody() as MessageItemMergeReq;
                ItemConfigData stonedata = ConfigDataManagerCenter.getItemConfig(msg.itemid);
                // A merged item id with no config record ends handling quietly, and no
                // ITEM_COMPOSE_END is sent.
                if (stonedata == null)
                {
                    return;
                }

                SendNotification("ITEM_COMPOSE_END", stonedata);
            }
            else if (messageID == 5462)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController()
                    .playUISound(GameCommonRes.instance.audioId_uiEquip);
            }
            else if (messageID == 5456)
            {
                SendNotification("GET_WEAPON_END");
            }
            else if (messageID == 5461)
            {
                MessageWeaponEatReq msg = request.getRequestBody() as MessageWeaponEatReq;
                SendNotification("EAT_WEAPON_END", msg);
            }
            else if (messageID == 5460)
            {
                MessageWeaponEnhanceReq msg = request.getRequestBody() as MessageWeaponEnhanceReq;
                SendNotification("ENHANCE_WEAPON_END", msg);
            }
            else if (messageID == 5465)
            {
                MessageWeaponDrawReq msg = request.getRequestBody() as MessageWeaponDrawReq;
                SendNotification("WEAPON_DRAW_END", msg);
            }
            else if (messageID == 5472)
            {
                // Marks weapon draw info as fetched. The flag is cleared again by doResetModel and
                // backOnline.
                m_isdrawFetch = true;
            }
            else if (messageID == 5478)
            {
                SendNotification("ENHANCE_PET_END");
            }

            else if (messageID == 5479)
            {
                SendNotification("RANK_UP_PET_END");
            }
            else if (messageID == 5480)
            {
                SendNotification("STAR_UP_PET_END");
            }
            //被吞噬
            else if (messageID == 5481)
            {
                SendNotification("EAT_PET_END");
            }
            else if (messageID == 5484)
            {
                MessagePetSetStoneReq msg = request.getRequestBody() as MessagePetSetStoneReq;
                SendNotification("SET_PET_DIAMOND_END", msg);
            }
            else if (messageID == 5494)
            {
                MessageTransferDecorationReq msg = request.getRequestBody() as MessageTransferDecorationReq;
                SendNotification("DECO_TRANSFER_END", msg.transfer_unique_id);
            }
            else if (messageID == 5493)
            {
                SendNotification("DECO_RECOVER_END");
            }
            else if (messageID == 5490)
            {
                //装备维度装饰
                RoleData pd = AppCC.instance.myPlayerController.getRoleData();
                MessageEquipDecorationReq msg = request.getRequestBody() as MessageEquipDecorationReq;
                int equip = -1;
                // is_equip 1, as sent by equipDeco, equips the decoration. Any other value, such
                // as the 2 from unEquipDeco, unequips it and plays the cancel sound.
                if (msg.is_equip == 1)
                {
                    pd.setEquipDecorate(msg.unique_id, true);
                    ApplicationControllerCenter.instance.audioApplicationController()
                    .playUISound(GameCommonRes.instance.audioId_uiEquip);
                }
                else
                {
                    pd.setEquipDecorate(msg.unique_id, false);
                    ApplicationControllerCenter.instance.audioApplicationController()
                    .playUISound(GameCommonRes.instance.audioId_uiBtnCancel);
                }
                SendNotification("DECO_EQUIP_CHANGE_NOTI", msg);
            }
            else if (messageID == 5482)
            {
                MessagePetEquipReq mp = request.getRequestBody() as MessagePetEquipReq;
                // An empty item_id means the slot is being cleared, which selects the cancel sound
                // instead of the equip sound.
                if (!mp.item_id.Equals(string.Empty))
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController()
                        .playUISound(GameCommonRes.instance.audioId_uiEquip);
                }
                else
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController()
                        .playUISound(GameCommonRes.instance.audioId_uiBtnCancel);
                }
                RoleData data = ApplicationControllerCenter.getInstance().myPlayerController.getRoleData();
                //得到之前一样碎片的槽位，和之前那个格子的碎片
                string temp = data.getEquipPetUID(mp.slot);
                int oldSlot = data.getEquipPetSlot(mp.item_id);

                // Both conditions hold, so the two pets swap slots. With A in slot 0 and B in slot
                // 2, equipping A to slot 2 leaves A in slot 2 and B in slot 0.
                if (oldSlot >= 0 && (!temp.Equals(string.Empty)))
                {
                    data.setEquipPet(mp.slot, mp.item_id);
                    data.setEquipPet(oldSlot, temp);
                }
                else
                {
                    // Without a swap, only the target slot is written. Any other slot is left
                    // unchanged.
                    data.setEquipPet(mp.slot, mp.item_id);
                }
                SendNotification("EQUIP_PET_CHANCE_NOTI", mp.slot);
            }
            else if (messageID == 5509)
            {
                MessageActiveLingShouReq msg = request.getRequestBody() as MessageActiveLingShouReq;
                SendNotification("ACTIVE_LS_END", msg.active_type);

            }
            else if (messageID == 5510)
            {
                MessageEnhanceLingShouReq msg = request.getRequestBody() as MessageEnhanceLingShouReq;
                SendNotification("ENHANCE_LS_END");
            }
            else if (messageID == 5511)
            {
                MessageRankLingShouReq msg = request.getRequestBody() as MessageRankLingShouReq;
                SendNotification("RANK_LS_END");
            }
            else if (messageID == 5516)
            {
                SendNotification("REFINE_WEAPON_END");
            }
            else if (messageID == 5512)
            {
                MessageEquipLingShouReq msg = request.getRequestBody() as MessageEquipLingShouReq;
                SendNotification("EQUIP_LS_END", msg.slot_index);
            }
            else if (messageID == 5521)
            {
                MessageLevelUpAvatarReq msg = request.getRequestBody() as MessageLevelUpAvatarReq;
                SendNotification("LV_AVATAR_END", msg.item_id);
            }
            else if (messageID == 5483)
            {
                MessagePetFollowReq msg = request.getRequestBody() as MessagePetFollowReq;
                RoleData d = AppCC.instance.myPlayerController.getRoleData();
                // A locally known pet produces the prompt that names the new follower. Otherwise
                // the currently followed pet is looked up and named in a different prompt.
                ClientItem oldData = AppCC.instance.itemController.getItem(msg.item_id);

                if (oldData != null)
                {
                    string itemName = ConfigDataManagerCenter.getItemHtmlName(oldData.base_id);
                    AppCC.instance.promptController.showPromptGuideBox(
                        LanguageConfig.instance.getCommonString(2270, itemName), true,
                        PromptDefine.AudioStyle.Common);
                }
                else
                {
                    // This must run before setFollowPet below, which overwrites the uid being read
                    // here.
                    string olduid = d.getMyFollowPetUID();
                    ClientItem odldata = AppCC.instance.itemController.getItem(olduid);
                    if (odldata != null)
                    {
                        string itemName = ConfigDataManagerCenter.getItemHtmlName(odldata.base_id);
                        AppCC.instance.promptController.showPromptGuideBox(
                            LanguageConfig.instance.getCommonString(2271, itemName), true,
                            PromptDefine.AudioStyle.Common);
                    }
                }
                // The follow pet is set whether or not a prompt was shown.
                d.setFollowPet(msg.item_id);
                SendNotification("FOLLOW_PET_CHANCE_NOTI", msg.item_id);
                
            }
            else if (messageID == 5517)
            {
                MessageLSFollowReq msg = request.getRequestBody() as MessageLSFollowReq;
                RoleData rd = AppCC.instance.myPlayerController.getRoleData();
                // The lingshou follow id is written to the role data before listeners receive
                // FOLLOW_LS_CHANGE.
                rd.setFollowLingShouID(msg.item_id);
                SendNotification("FOLLOW_LS_CHANGE", msg.item_id);
            }
            else if (messageID == 5391)
            {
                MessageUseItem msg = request.getRequestBody() as MessageUseItem;
                ItemConfigData useItemCfg = ConfigDataManagerCenter.getItemConfig(msg.itemID);
                // Clears the item's config id from the ui controller's can-use tracking before the
                // function-type check, so every used item is cleared.
                AppCC.instance.uiController.clearCanUseItem(useItemCfg.getId());
                // For function type 9, the first function value is looked up as a BuffConfigData,
                // and the buff's name is shown in a prompt.
                if (useItemCfg.getFuncType() == 9)
                {
                    BuffConfigData buffData = ConfigDataManagerCenter.instance.getData(
                      117, useItemCfg.getFunValueList()[0]) as BuffConfigData;
                    string info = LanguageConfig.instance.getCommonString(631, buffData.getName());
                    AppCC.instance.promptController.showPromptGuideBox(info, true, PromptDefine.AudioStyle.Item);
                }
            }
            else if (messageID == 5442)
            {
                SendNotification("END_DIG_END");
            }
        }

        protected override List<int> interestNeedConformRequestIDs()
        {
            // Each ID here needs a branch in processReceiveNeedConformRequest. Some, such as 5472
            // and 5462, change state or play a sound instead of notifying.
            List<int> responses = new List<int>();
            responses.Add(5459);
            responses.Add(5462);
            responses.Add(5456);
            responses.Add(5461);
            responses.Add(5460);
            responses.Add(5391);
            responses.Add(5465);
            responses.Add(5472);
            responses.Add(5482);
            responses.Add(5483);
            responses.Add(5517);
            responses.Add(5484);
            responses.Add(5478);
            responses.Add(5479);
            responses.Add(5480);
            responses.Add(5481);
            responses.Add(5490);
            responses.Add(5493);
            responses.Add(5494);
            responses.Add(5509);
            responses.Add(5510);
            responses.Add(5511);
            responses.Add(5516);
            responses.Add(5512);
            responses.Add(5521);
            responses.Add(5442);
            return responses;
        }

        #endregion

        #region Request Method

        /// <summary>
        /// 一次挖掘的几率额外的石头
        /// </summary>
        /// <param name="message"></param>
        public void digExtraCard(MessageDigItemTreasureRequest message)
        {
            // The message arrives fully built from the caller, and its own id selects the
            // protocol.
            sendMessage(message.id, message);
        }

        /// <summary>
        /// 开始挖掘
        /// </summary>
        /// <param name="stoneUniqueID"></param>
        public void startDig(string stoneUniqueID)
        {
            // The stone's unique id is the only field set before sending.
            MessageGetDigItemDetailRequest msg = new MessageGetDigItemDetailRequest();
            msg.uniqueid = stoneUniqueID;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 挖掘结束
        /// </summary>
        /// <param name="stoneUniqueID"></param>
        public void endDig(string stoneUniqueID)
        {
            MessageDigItemOverRequest msg = new MessageDigItemOverRequest();
            msg.uniqueid = stoneUniqueID;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 合成石头
        /// </summary>
        /// <param name="message"></param>
        public void composeStone(MessageItemMergeReq message )
        {
            sendMessage(message.id, message);
        }

        public void composeItem(int itemid)
        {
            MessageItemMergeReq msg = new MessageItemMergeReq();
            msg.itemid = itemid;
            // The merge count is fixed at 1. Use composeStone for other counts.
            msg.count = 1;
            sendMessage(msg.id, msg);
        }

        public void buyItem(string itemid)
        {
            MessageBuyItem message = new MessageBuyItem();
            message.item_id = itemid;
            sendMessage(message.id, message);
        }

        /// <summary>
        /// baseid and useall are copied straight into the message. The confirmation for this
        /// message is handled in processReceiveNeedConformRequest.
        /// </summary>
        public void useItem(string uniqueid, int baseid, int useall)
        {
            MessageUseItem message = new MessageUseItem();
            message.uniqueid = uniqueid;
            message.itemID = baseid;
            message.useall = useall;
            sendMessage(message.id, message);
        }

        public void useItemByPickIndex(MessageUseItem message)
        {
            sendMessage(message.id, message);
        }

        public void getItemList()
        {
            // Once items are marked fetched, no request is sent. ITEM_INFO_NOTI is replayed so
            // callers get the same signal as after a real fetch.
            if (m_isItemFetch == true)
            {
                SendNotification("ITEM_INFO_NOTI");
                return;
            }
            MessageGetItem msg = new MessageGetItem();
            sendMessage(msg.id, msg);
        }

        public void getWeaponList()
        {
            MessageGetWeaponInfo msg = new MessageGetWeaponInfo();
            sendMessage(msg.id, msg);
        }

        #endregion

        #region NPET武开部分

        /// <summary>
        /// 强化
        /// </summary>
        /// <param name="useitem"></param>
        public void enhanceWeapon(int useitem)
        {
            MessageWeaponEnhanceReq msg = new MessageWeaponEnhanceReq();

            // Requires an equipped weapon, because getCurEquipWeapon's result is dereferenced
            // without a check.
            msg.uniqueid = ApplicationControllerCenter.instance.itemController.getCurEquipWeapon().uniqueid;
            msg.use_item = useitem;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 强化1也吃装备，不可逆转操作，
        /// 发送消息之前保存被吃的武器id {请求完成前获取}
        /// </summary>
        /// <param name="message"></param>
        public void eatWeapon(MessageWeaponEatReq message)
        {
            // Records the config weaponid of each eaten weapon before sending, while the weapons
            // can still be looked up. Each id in eatids must resolve in itemController, or cw is
            // null.
            m_eatWeaponConfigIDList.Clear();
            foreach (string v in message.eatids)
            {
                ClientWeapon cw = AppCC.instance.itemController.getWeaponInfo(v);
                m_eatWeaponConfigIDList.Add(cw.weaponid);
            }
            sendMessage(message.id, message);
        }

        private List<int> m_eatWeaponConfigIDList;
        /// <summary>
        /// 获得被吃武器List
        /// </summary>
        /// <returns></returns>
        public List<int> getBeEatList()
        {
            return m_eatWeaponConfigIDList;
        }
        /// <summary>
        /// 获得被吃列表
        /// </summary>
        /// <returns></returns>
        public static List<int> get2ServerBeEatList()
        {
            // Looks up the proxy by the same name passed to the base constructor. The result is
            // cast with as, so it is null if no ItemProxy is registered under that name.
            ItemProxy proxy = ApplicationFacade.instance.RetrieveProxy(
                "ITEM_PROXY") as ItemProxy;
            return proxy.getBeEatList();
        }
        /// <summary>
        /// 设置武器状态为装备
        /// </summary>
        /// <param name="uniqueid"></param>
        public void setWeapon(string uniqueid)
        {
            // Only requests the equip. Local weapon state is updated when the server pushes the
            // weapon list back.
            MessageWeaponSubReq msg = new MessageWeaponSubReq();
            msg.uniqueid = uniqueid;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 获取武器抽奖信息
        /// </summary>
        public void getWeaponDrawInfo()
        {
            MessageGetWeaponDrawReq msg = new MessageGetWeaponDrawReq();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 武器抽奖
        /// </summary>
        public void weaponDraw(int type, int times)
        {
            MessageWeaponDrawReq msg = new MessageWeaponDrawReq();
            // type and times are passed through unchecked. The confirmation hands this same
            // request body to WEAPON_DRAW_END listeners.
            msg.type = type;
            msg.times = times;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 获得历史抽奖记录
        /// </summary>
        public void getPetHistory()
        {
            MessageWeaponDrawResultRecentReq msg = new MessageWeaponDrawResultRecentReq();
            sendMessage(msg.id, msg);
        }

        public void petEnhance(MessagePetEnhanceReq message)
        {
            sendMessage(message.id, message);
        }
        /// <summary>
        /// 升级NPET
        /// </summary>
        /// <param name="uniqueid"></param>
        public void petRankUp(string uniqueid)
        {
            MessagePetRankUpReq msg = new MessagePetRankUpReq();
            // A single uid is assigned to the item_ids field, unlike petEat, which adds each id to
            // a list.
            msg.item_ids = uniqueid;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// NPET升星
        /// </summary>
        /// <param name="uniqueid"></param>
        public void petStarUp(string uniqueid)
        {
            MessagePetStarUpReq msg = new MessagePetStarUpReq();
            msg.item_ids = uniqueid;
            sendMessage(msg.id, msg);
        }

        public void levelAvatar(string uniqueid)
        {
            MessageLevelUpAvatarReq msg = new MessageLevelUpAvatarReq();
            msg.item_id = uniqueid;
            sendMessage(msg.id, msg);
        }


        /// <summary>
        /// 被吃，宠物版
        /// </summary>
        /// <param name="vIDs"></param>
        public void petEat(List<string> vIDs)
        {
            MessagePetBeEatReq message = new MessagePetBeEatReq();
            // The ids are copied into the message's own list, so later changes to the caller's
            // list do not affect what is sent.
            foreach(string v in vIDs)
            {
                message.item_ids.Add(v);
            }
            sendMessage(message.id, message);
        }

        /// <summary>
        /// NPET给角色搭行装备
        /// </summary>
        /// <param name="slot"></param>
        /// <param name="uniqueid"></param>
        public void equipPet(int slot, string uniqueid)
        {
            MessagePetEquipReq msg = new MessagePetEquipReq();
            // Passing an empty uniqueid clears the slot. The confirmation branch then plays the
            // cancel sound.
            msg.item_id = uniqueid;
            msg.slot = slot;
            sendMessage(msg.id, msg);
        }

        public void setPetStone(MessagePetSetStoneReq message)
        {
            sendMessage(message.id, message);
        }

        public void petFollow(string uniqueid)
        {
            MessagePetFollowReq message = new MessagePetFollowReq();
            message.item_id = uniqueid;
            sendMessage(message.id, message);
        }

        #endregion

        #region  出售物品
        public void sellItem(List<string> uniqueids)
        {
            MessageSellItem msg = new MessageSellItem();
            // Sends all ids in one message. sellItemSingle sends the same message type with a
            // single id.
            msg.item_ids.AddRange(uniqueids);
            sendMessage(msg.id, msg);
        }
        public void sellItemSingle(string uniqueids)
        {
            MessageSellItem msg = new MessageSellItem();
            msg.item_ids.Add(uniqueids);
            sendMessage(msg.id, msg);
        }
        #endregion

        #region 查看其他或者自己装备的宝石们
        /// <summary>
        /// 获得指定角色装备的神兵石们
        /// </summary>
        /// <param name="charid"></param>
        public void getCharEquipPet(int charid)
        {
            MessagePlayerEquipNPetReq msg = new MessagePlayerEquipNPetReq();
            msg.char_id = charid;
            // The zone id always comes from the local player's role data, even when charid names
            // another character.
            msg.zone_id = AppCC.instance.myPlayerController.getRoleData().getZoneId();
            sendMessage(msg.id, msg);
        }
        #endregion

        #region 装饰
        public void equipDeco(string uniqueid)
        {
            MessageEquipDecorationReq msg = new MessageEquipDecorationReq();
            msg.unique_id = uniqueid;
            // 1 marks an equip. unEquipDeco sends 2, and the confirmation branch treats any value
            // other than 1 as an unequip.
            msg.is_equip = 1;
            sendMessage(msg.id, msg);
        }
        public void unEquipDeco(string uniqueid)
        {
            MessageEquipDecorationReq msg = new MessageEquipDecorationReq();
            msg.unique_id = uniqueid;
            msg.is_equip = 2;
            sendMessage(msg.id, msg);
        }

        public void washDeco(MessageWashDecorationReq message)
        {
            sendMessage(message.id, message);
        }

        public void transDeco(MessageTransferDecorationReq message)
        {
            sendMessage(message.id, message);
        }

        public void recoverDeco(MessageRecoverDecorationReq message)
        {
            sendMessage(message.id, message);
        }
        #endregion

        #region 灵兽

        public void getLingShou()
        {
            MessageGetLingShouInfoReq msg = new MessageGetLingShouInfoReq();
            sendMessage(msg.id, msg);
        }

        public void acitiveLingShou(MessageActiveLingShouReq message)
        {
            sendMessage(message.id, message);
        }

        public void openStoneSlot(MessageOpenStoneSlotReq message)
        {
            sendMessage(message.id, message);
        }

        public void enhanceLingShou(int id)
        {
            MessageEnhanceLingShouReq msg = new MessageEnhanceLingShouReq();
            // Only the lingshou id is sent. ENHANCE_LS_END follows when the server confirms the
            // request.
            msg.lingshou_id = id;
            sendMessage(msg.id, msg);
        }

        public void followLingSHou(int id)
        {
            MessageLSFollowReq msg = new MessageLSFollowReq();
            msg.item_id = id;
            sendMessage(msg.id, msg);
        }

        public void rankLingShou(int id)
        {
            MessageRankLingShouReq msg = new MessageRankLingShouReq();
            msg.lingshou_id = id;
            sendMessage(msg.id, msg);
        }

        public void equipLingShou(MessageEquipLingShouReq message)
        {
            sendMessage(message.id, message);
        }

        #endregion

        #region 灵气

        public void getLQ()
        {
            MessageGetLingQiInfoReq msg = new MessageGetLingQiInfoReq();
            sendMessage(msg.id, msg);
        }

        public void startLQ(int count)
        {
            MessageDoLingQiReq msg = new MessageDoLingQiReq();
            // count is set only when positive. Zero or a negative value leaves the message's
            // default count.
            if (count > 0)
            {
                msg.count = count;
            }
            sendMessage(msg.id, msg);
        }

        #endregion

        #region 座骑

        public void getTransport()
        {
            MessageGetTransportInfoReq msg = new MessageGetTransportInfoReq();
            sendMessage(msg.id, msg);
        }

        public void fosterTransport(MessageRiseTransportReq message)
        {
            sendMessage(message.id, message);
        }

        #endregion

        #region 精炼

        public void refineWeapon(MessageWeaponRefineReq message)
        {
            sendMessage(message.id, message);
        }

        #endregion

        #region Memebers

        /// <summary>
        /// 物品模块是否拉去过物品信息
        /// </summary>
        protected bool m_isItemFetch;
        /// <summary>
        /// Set when the draw info request is confirmed. Cleared by doResetModel and backOnline.
        /// </summary>
        protected bool m_isdrawFetch;
        private List<KeyValueVO> m_successBuffIDList;

        private int m_testIndex = 0;
        #endregion
    }
}
