/*
 * Routes item, weapon, pet, decoration, digging, transport and related requests to the ItemProxy
 * by matching the notification name against a chain of string literals. Each branch converts the
 * body to the type its proxy call expects and forwards it. That type is an int, a string, a string
 * list, a KeyValueVO, a ClientItem or a request message. The command keeps no state and looks the
 * proxy up again on every Execute, so the proxy must already be registered. A name that matches no
 * branch does nothing.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using com.bridano.v2.item;

namespace CyviDor
{
	public class ItemCommand : SimpleCommand
	{
		public ItemCommand ()
		{
		}
		
		override public void Execute (INotification notification)
		{
			// The explicit cast requires that whatever is registered under "ITEM_PROXY" is an
			// ItemProxy; any other proxy type there makes every item notification throw
			// InvalidCastException before dispatch.
			ItemProxy itemProxy = (ItemProxy)Facade.RetrieveProxy ("ITEM_PROXY");
			// The literal is the receiver of Equals, so a notification with a null Name simply
			// fails every comparison instead of throwing; matching is exact and case-sensitive.
			if ("GET_ITEM_INFO_DO".Equals (notification.Name)) {
				itemProxy.getItemList ();
			} else if ("USE_ITEM_DO".Equals (notification.Name)) {
				com.bridano.v2.item.ClientItem useItem = notification.Body as com.bridano.v2.item.ClientItem;				
				// USE_ITEM_DO and USE_ALL_ITEM_DO take the same ClientItem body and differ only in
				// this third argument: 0 here and 1 in the next branch.
				itemProxy.useItem (useItem.item_id,useItem.base_id,0);
			} else if ("USE_ALL_ITEM_DO".Equals (notification.Name)) {
				com.bridano.v2.item.ClientItem useItem = notification.Body as com.bridano.v2.item.ClientItem;				
				itemProxy.useItem (useItem.item_id,useItem.base_id,1);
			} else if ("USE_ITEM_BY_PICK_INDEX_DO".Equals (notification.Name)) {
				MessageUseItem useItem = notification.Body as MessageUseItem;				
				itemProxy.useItemByPickIndex (useItem);
			} else if ("BUY_ITEM_DO".Equals (notification.Name)) {
                itemProxy.buyItem((string)notification.Body);
			} else if ("ITEM_COMPOSE_DO".Equals (notification.Name)) {
				// Unboxing with (int) needs the body to be a boxed int exactly; a boxed long or
				// short with the same value throws InvalidCastException.
				int baseId = (int)notification.Body;
				itemProxy.composeItem (baseId);		
			}else if ("STONE_COMPOSE_DO".Equals (notification.Name)) {
				MessageItemMergeReq req = (MessageItemMergeReq) notification.Body;
				itemProxy.composeStone (req);		
			}
			//武器相关
			else if ("GET_WEAPON_DO".Equals (notification.Name)) {
				itemProxy.getWeaponList ();				
			} else if ("ENHANCE_WEAPON_DO".Equals (notification.Name)) {
				int ewpId = (int)notification.Body;
				itemProxy.enhanceWeapon(ewpId);
			}else if ("EAT_WEAPON_DO".Equals (notification.Name)) {
				MessageWeaponEatReq req = (MessageWeaponEatReq) notification.Body;
				itemProxy.eatWeapon(req);
			} else if ("SET_WEAPON_DO".Equals (notification.Name)) {
				string wpId = (string)notification.Body;
				itemProxy.setWeapon(wpId);
			} else if ("WEAPON_DRAW_DO".Equals (notification.Name)) {
				KeyValueVO kv = (KeyValueVO) notification.Body;
				// Weapon draw reads m_key and m_value from the KeyValueVO, while EQUIP_PET_DO
				// below reads m_key and m_param, so senders must fill the fields that match the
				// notification.
				itemProxy.weaponDraw(kv.m_key, kv.m_value);
			} else if ("GET_WEAPON_DRAW_DO".Equals (notification.Name)) {
				itemProxy.getWeaponDrawInfo();
			} else if ("NPET_HISTORY_DO".Equals (notification.Name)) {
				itemProxy.getPetHistory();
			}
			//灵兽相关
			else if ("ENHANCE_PET_DO".Equals (notification.Name)) {
				MessagePetEnhanceReq req = (MessagePetEnhanceReq) notification.Body;
				itemProxy.petEnhance(req);
			} else if ("RANK_UP_PET_DO".Equals (notification.Name)) {
				string id = (string)notification.Body;
				itemProxy.petRankUp(id);
			} else if ("STAR_UP_PET_DO".Equals (notification.Name)) {
				string id = (string)notification.Body;
				itemProxy.petStarUp(id);
			} else if ("EAT_PET_DO".Equals (notification.Name)) {
				// The cast needs a List<string> instance; another collection of strings, such as
				// an array, fails here.
				System.Collections.Generic.List<string> req = (System.Collections.Generic.List<string>) notification.Body;
				itemProxy.petEat(req);
			} else if ("EQUIP_PET_DO".Equals (notification.Name)) {
				KeyValueVO kv = (KeyValueVO) notification.Body;
				itemProxy.equipPet(kv.m_key,kv.m_param);
			}else if ("SET_PET_DIAMOND_DO".Equals (notification.Name)) {
				MessagePetSetStoneReq kv = (MessagePetSetStoneReq) notification.Body;
				itemProxy.setPetStone(kv);
			}else if ("FOLLOW_PET_DO".Equals (notification.Name)) {
				string kv = (string) notification.Body;
				itemProxy.petFollow(kv);
			}else if ("OTHER_EQUIP_PET_DO".Equals (notification.Name)) {
				int kv = (int) notification.Body;
				itemProxy.getCharEquipPet(kv);
			}else if ("START_DIG_DO".Equals (notification.Name)) {
				string req = (string) notification.Body;
				itemProxy.startDig(req);
			}else if ("END_DIG_DO".Equals (notification.Name)) {
				string req = (string) notification.Body;
				itemProxy.endDig(req);
			}else if ("DIG_DO".Equals (notification.Name)) {
				MessageDigItemTreasureRequest req = (MessageDigItemTreasureRequest) notification.Body;
				itemProxy.digExtraCard(req);
			}else if ("DECO_EQUIP_DO".Equals (notification.Name)) {
				string req = (string) notification.Body;
				itemProxy.equipDeco(req);
			}else if ("DECO_UNEQUIP_DO".Equals (notification.Name)) {
				string req = (string) notification.Body;
				itemProxy.unEquipDeco(req);
			}else if ("SELL_ITEM_DO".Equals (notification.Name)) {
				// SELL_ITEM_DO takes a list of ids for sellItem, while SELL_SINGLE_ITEM_DO takes
				// one string for sellItemSingle.
				itemProxy.sellItem((System.Collections.Generic.List<string>)notification.Body);
			}else if ("SELL_SINGLE_ITEM_DO".Equals (notification.Name)) {
				itemProxy.sellItemSingle((string)notification.Body);
			}else if ("DECO_WASH_DO".Equals (notification.Name)) {
				itemProxy.washDeco((MessageWashDecorationReq)notification.Body);
			}else if ("DECO_TRANSFER_DO".Equals (notification.Name)) {
				itemProxy.transDeco((MessageTransferDecorationReq)notification.Body);
			}else if ("DECO_RECOVER_DO".Equals (notification.Name)) {
				itemProxy.recoverDeco((MessageRecoverDecorationReq)notification.Body);
			}else if ("START_LINGQI_DO".Equals (notification.Name)) { 
				itemProxy.startLQ((int)notification.Body);
			}else if ("GET_TRANSPORT_DO".Equals (notification.Name)) { 
				itemProxy.getTransport();
			}else if ("FOSTER_TRANSPORT_DO".Equals (notification.Name)) { 
				itemProxy.fosterTransport((MessageRiseTransportReq)notification.Body);
			}else if ("REFINE_WEAPON_DO".Equals (notification.Name)) { 
				itemProxy.refineWeapon((MessageWeaponRefineReq)notification.Body);
			}else if ("GET_LINGQI_DO".Equals (notification.Name)) { 
				itemProxy.getLQ();
			}else if ("EQUIP_LS_DO".Equals (notification.Name)) { 
				itemProxy.equipLingShou((MessageEquipLingShouReq)notification.Body);
			}else if ("RANK_LS_DO".Equals (notification.Name)) { 
				itemProxy.rankLingShou((int)notification.Body);
			}else if ("LV_AVATAR_DO".Equals (notification.Name)) { 
				string id = (string) notification.Body;
				itemProxy.levelAvatar(id);
			}else if ("ENHANCE_LS_DO".Equals (notification.Name)) { 
				itemProxy.enhanceLingShou((int)notification.Body);
			}else if ("FOLLOW_LS_DO".Equals (notification.Name)) { 
				itemProxy.followLingSHou((int)notification.Body);
			}else if ("ACTIVE_LS_DO".Equals (notification.Name)) { 
				itemProxy.acitiveLingShou((MessageActiveLingShouReq)notification.Body);
			}else if ("GET_LING_SHOU_DO".Equals (notification.Name)) { 
				itemProxy.getLingShou();
			}else if ("OPEN_SLOT_DO".Equals (notification.Name)) { 
				itemProxy.openStoneSlot((MessageOpenStoneSlotReq)notification.Body);
			}
		}
	}
}
