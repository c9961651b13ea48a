/*
 * Client-side store and query contract for the player's items: package items, weapons with their
 * buffs and draws, equipment and diamond slots, pets, shop lists, LingShou and transport data, and
 * decoration attributes. Add and update methods take the info objects that the group comments pair
 * with server data. Getters return lists or dictionaries keyed by ids, unique id strings or enum
 * types. Many queries are bool checks about what can be done with an item.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.item;
using com.bridano.v2.character;

namespace CyviDor
{
    public interface IItemApplicationController : IApplicationController
    {
        //== 对应服务器 PackageInfo
        bool addItem(ClientItem info,ref bool isNewCount);
        /// <summary>
        /// addItem, above, returns a bool and also writes isNewCount through ref, so the caller
        /// passes an assigned bool and reads both results. Removal takes the ClientItem itself.
        /// </summary>
        void removeItem(ClientItem info);
        ClientItem getItem(string  uniqueid);
        /// <summary>
        /// Looks an item up by package type and slot position, whereas getItem uses a unique id
        /// string.
        /// </summary>
        ClientItem getItemBy(kPackageType type, int position);
        List<ClientItem> getPackageItemList(kPackageType type);
        /// <summary>
        /// Filters one package type by item_base_id; getTotalItemCount counts by base id alone.
        /// </summary>
        List<ClientItem> getItemListBy(kPackageType type, int item_base_id);
        List<ClientItem> getItemListByFuncType(int itemFuncType);
        int getTotalItemCount(int item_base_id);
        void updatePackInfo(PackageBaseInfo info);
        PackageVolomeVO getPackBagVolome(kPackageType type);

        //== 对应服务器 PetInfo
        List<ClientItem> getAvatarListBy(int avatarType);

        //== 对应 RoleWeaponInfo
        bool canStoneBeEat(int itemID, int attrIndex);
        bool canWeaponBeEat(ClientWeapon info, int attrIndex);
        /// <summary>
        /// Both dictionaries are ref parameters, so the implementation may fill them or replace the
        /// caller's instances for the current and next level.
        /// </summary>
        void getWeaponAttr(string uid, ref Dictionary<int, int> curLvAttrDic, ref Dictionary<int, int> nextLvAttrDic);
        /// <summary>
        /// Same ref pattern as getWeaponAttr, but with KeyValueVO lists in place of int-to-int
        /// dictionaries.
        /// </summary>
        void getWeaponSingleAttrList(string uid, ref List<KeyValueVO> curLvAttrDic, ref List<KeyValueVO> nextLvAttrDic);
        List<KeyValueVO> getWeaponCurSingleAttrList(string uid);
        List<KeyValueVO> getWeaponAttrList(ClientWeapon weapon);
        int getWeaponScore(string uid);
        void addWeapon(ClientWeapon info);
        ClientWeapon getCurEquipWeapon();
        ClientWeapon getWeaponInfo(string uniqueID);
        /// <summary>
        /// Returns a string-keyed dictionary; getWeaponInfo and deleteWeapon also take a string
        /// unique id.
        /// </summary>
        Dictionary<string, ClientWeapon> getWeaponList();
        void deleteWeapon(string uniqueid);
        List<ClientWeapon> getCanEatWeaponList();
        List<ClientWeapon> getWeaponListBy(kWeaponStatus status);
        List<ClientWeapon> getALLWeaponList();
        /// <summary>
        /// unFoster defaults to false.
        /// </summary>
        int getWeaponCount(int weaponID, bool unFoster = false);
        int getLevelOrRankUpWeaponCount(int weaponID);

        //== 对应服务器 BuffAttribute
        bool addWeaponBuffInfo(ClientWeaponBuff info);
        ClientWeaponBuff getWeaponBuffInfo(int buffID);
        Dictionary<int, ClientWeaponBuff> getWeaponBuffList();

        //== 对使用多次鉴定
        void addWeaponDraw(ClientWeaponDrawInfo info);
        ClientWeaponDrawInfo getWeaponDraw(kWeaponDrawType drawType);

        //== 对n宠物孵化
        bool isWeaponListFull();
        int getWeaponListRestCount();
        Dictionary<int, int> getNPetAddOn(string uid);
        /// <summary>
        /// Same int-to-int result shape as getNPetAddOn, but takes the ClientItem instead of a
        /// unique id string.
        /// </summary>
        Dictionary<int, int> getNPetAddOnBy(ClientItem petInfo);

        //== 对 宠物排序
        List<ClientItem> getPetSortList(int type);
        bool hasUnEquipPetByAttrType(int type);

        bool hasExpPet();

        int getPetsMinBigRank();

        //== 装备
        void addEquip(ClientEquip info);
        ClientEquip getEquip(kEquipType equipid);
        /// <summary>
        /// Returns a diamond id for one position of one equipment type; canDiamondUpgrad compares a
        /// position diamond id with an equip diamond id.
        /// </summary>
        int getEquipDiamondID(kEquipType equipid, int pos);
        bool canDiamondUpgrad(int posDiamondID, int equipDiamondID);

        bool canDiamondOneKey(List<ClientItem> diamondList);

        int getDiamondEquipPosBy(int itembaseid, kEquipType equipid);
        bool hasCanEmbedDiamond(int diamondType, kEquipType equipid);

        //== 宠物buff
        Dictionary<int, int> getCurPetAddAttri();


        //== 对应界面信息
        int equipCanDoState(int equipType);
        /// <summary>
        /// The four canDo checks take the same int equipType as equipCanDoState above, which
        /// returns an int state instead of a bool.
        /// </summary>
        bool canDoEnhance(int equipType);
        bool canDoRankUp(int equipType);
        bool canDoDiamond(int equipType);
        bool canDoStarUp(int equipType);
        KeyValueVO getNextPetModelVO();

        //== 对应商店商品信息
        void addMgShopList(com.bridano.v2.shop.MessageShopInfoNoti newHistList);
        /// <summary>
        /// Shop entries are AttrKeyValue items grouped by int shop type. addMgShopList takes a
        /// MessageShopInfoNoti, and clearAllShopData takes no arguments.
        /// </summary>
        List<AttrKeyValue> getMgShopList(int shopType);
        AttrKeyValue getMgShopItem(int shopType, int configid);
        int getMgShopRefreshLeftTime(int shopType);
        int getMgShopIndexRefreshTime(int shopType);
        void clearAllShopData();
        void judgeHasBuyItem(int shopType);
        bool isShopItemBuy(int shopType);

        int getNpcSellPrize(int itemid, int npcid);

        //== 对应灵兽信息
        void addLingShou(ClientLingShouInfo info);
        ClientLingShouInfo getLingShou(int id);
        /// <summary>
        /// Both getters return int-keyed dictionaries. getLingShouAttrDic works on one
        /// ClientLingShouInfo, while getTotleLingShouAttrDic takes none.
        /// </summary>
        Dictionary<int, ClientLingShouInfo> getLingShouDic();
        Dictionary<int, int> getLingShouAttrDic(ClientLingShouInfo info);
        Dictionary<int, int> getTotleLingShouAttrDic();

        int getCurUnAcitveLingShou();

        //== 对应飞行坐骑信息
        void addTransport(ClientTransportInfo info);
        ClientTransportInfo getTransport(int id);
        Dictionary<int, ClientTransportInfo> getTransportDic();
        Dictionary<int, int> getTransportAddAttrDic();
        Dictionary<int, int> getStoneTotleAddDic();

        int getBoatTalantLevel(int talantID);
        /// <summary>
        /// Unlike getBoatTalantLevel, this also takes a transport id.
        /// </summary>
        int getSingleBoatTalantLevel(int transportid, int talantID);
        bool betterTransfer(int slot, string transUID);
        /// <summary>
        /// betterTransfer, canTransfer and canWash share the slot and transUID parameters.
        /// </summary>
        bool canTransfer(int slot, string transUID);
        bool canWash(int slot, string transUID);

        //== 对应时装
        bool isBetterDecorate(ClientItem item);
        bool canItemBeWash(ClientItem item);

        Dictionary<int, int> getTotleEquipDecorateAttrDic(List<ClientItem> equipList);
        List<ClientItem> getEquipDecorateList(ClientItem fakeItem);

    }
}
