/*
 * Runs a gem-setting window for four kinds of target, which share one bag grid and one tips
 * notification. onInitWrapper builds the pooled entries and registers this object as listener on
 * the tab buttons, slots, list entries and bag cells. After that, clicks arrive through
 * onClickHookWrapper and onUIButtonWrapperClick, which branch on m_curShowType and on the selected
 * companion uid, outfit uid or beast id. A tab switch refreshes its panel, sets m_curShowType and
 * then calls setDiamondList, so the bag shows only gems the target's slots can hold. A click on a
 * slot or a bag cell sends SET_PET_DIAMOND_DO through the static helpers, raises a cost prompt
 * that ends in OPEN_SLOT_DO, or sends SHOW_STONE_TIPS with the shared m_vo.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.bridano.v2.character;
using com.bridano.v2.item;

namespace CyviDor{

    /// <summary>
    /// Window for setting gems into slots on four kinds of target: companions (NPET), the equipped
    /// weapon (WEAPON), beasts (LINGSHOU) and outfits (AVATAR). m_curShowType holds which one is on
    /// screen, and most handlers branch on it. Slot lists hold wrappers whose param is the slot
    /// index parsed from the GameObject name.
    /// </summary>
    public class StoneView : UIWindowWrapper, IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        /// <summary>
        /// Gem bag cells per grid row. onInitWrapper builds maxSize / PER_LINE_COUNT rows with
        /// integer division, so a package size of 40 gives 6 rows and leaves the last 4 cells
        /// unbuilt.
        /// </summary>
        public static int PER_LINE_COUNT = 6;

        /// <summary>
        /// These four type codes go into MessagePetSetStoneReq.type, MessageOpenStoneSlotReq.type
        /// and KeyValueVO.m_key. They must stay the same as the values the receivers of those
        /// notifications expect.
        /// </summary>
        public const int WEAPON = 1;
        public const int NPET = 2;
        public const int LINGSHOU = 3;

        public const int AVATAR = 4;

        public string m_clickPetItemAudio;

        public UIImageButtonWrapper m_btnClose;

        /// <summary>
        /// Each wrapper's GameObject name is parsed as an attribute id in onInitWrapper and stored
        /// as its param. updateTotleAttr reads that param back, so renaming these objects changes
        /// which bonus each label shows.
        /// </summary>
        public List<TextFieldWrapper> m_totleAttrList;

        /// <summary>
        /// Tab buttons. onUIButtonWrapperClick, setCheck and judgeToggleCanDo match their buttonKey
        /// against the strings weapon, npet, lingshou and avatar. A button with any other key
        /// matches no tab branch, and judgeToggleCanDo hides its flag.
        /// </summary>
        public List<UIImageButtonWrapper> m_toggleList;

        public UIWrapper m_bagContain;
        public UIScrollItemGridWrapper m_myGrid;
        public UIScrollViewWrapper m_scrollWrapper;
        /// <summary>
        /// Flat list of bag cells, filled row by row by createStoneItem. setDiamondList writes gems
        /// into it from index 0 and getItemByIndex reads it by position, so list order is on-screen
        /// order.
        /// </summary>
        protected List<FuWenItemWrapper> m_mySelectList;
        /// <summary>
        /// One-key merge button. onUIButtonWrapperClick matches it by reference before any
        /// buttonKey test, so its buttonKey is not consulted.
        /// </summary>
        public UIImageButtonWrapper m_btnOne;

        public UIWrapper m_petContain;
        /// <summary>
        /// Companion entries. updatePetEquipState fills entry i from getEquipPetUID(i), and
        /// onInitWrapper sets its m_labelTxt param to i. A click reads the entry's own param as the
        /// companion uid.
        /// </summary>
        public List<NPetEquipItemWrapper> m_equipPetList;
        public UIWrapper m_equipDiamondCon;
        /// <summary>
        /// Companion slot wrappers. Clicks use the slot index parsed from each name, while
        /// setNPetDetails and onSetStone treat list position i as slot i, so the serialized order
        /// should follow the names.
        /// </summary>
        public List<NPetDiamondItemWrapper> m_diamondList;
        public UIRoleRenderHookWrapper m_avatar;

        public UIWrapper m_weaponContain;
        /// <summary>
        /// Weapon slot wrappers. They follow the same rules as the companion slots: the index comes
        /// from the name and the list position is the slot.
        /// </summary>
        public List<NPetDiamondItemWrapper> m_weaponList;
        /// <summary>
        /// Shows the equipped weapon's icon, its HTML name and a frame sprite named quality- plus
        /// the quality value. updateWeaponInfo sets all three.
        /// </summary>
        public ButtonHookWrapper m_targetHook;
        /// <summary>
        /// Only its transform is used here: setCareerRotation writes the weapon's Z angle into it.
        /// </summary>
        public UIDragHookWrapper m_targetImageHook;

        public UIWrapper m_lingShouContain;
        /// <summary>
        /// Grid for beast entries. onInitWrapper creates one item per beast config row, and
        /// updateShouList activates only the items it fills.
        /// </summary>
        public UIScrollItemGridWrapper m_ShouGrid;
        public UIScrollViewWrapper m_ShouScrollWrapper;
        /// <summary>
        /// Pooled beast entries. setShouDetails stores the LingShouConfigData as their param, and
        /// setLingShouCheck and the lingshou click branch cast it back.
        /// </summary>
        protected List<ButtonHookWrapper> m_ShouSelectList;
        public UIWrapper m_ShouDiamondCon;
        /// <summary>
        /// Beast slot wrappers. selectLingShou, the better-gem flags and onSetStone all treat
        /// position i as slot i.
        /// </summary>
        public List<NPetDiamondItemWrapper> m_shouEquipList;
        public UIWrapper m_lsAvatarCon;
        /// <summary>
        /// Beast model view. Its param holds the model id currently rendered, starting at 0 from
        /// reset. selectLingShou compares against it to skip a reload, and releaseLingShouAvatar
        /// releases the texture by it.
        /// </summary>
        public UIRenderHookWrapper m_petAvatar;

        public UIWrapper m_avatarContain;
        public UIScrollItemGridWrapper m_avatarGrid;
        public UIScrollViewWrapper m_avatarScrollWrapper;
        /// <summary>
        /// Pooled outfit entries. Each filled entry's param is the outfit item uid string, which
        /// setAvatarCheck and the avatar click branch read back.
        /// </summary>
        protected List<ButtonHookWrapper> m_avatarSelectList;
        public UIWrapper m_avatarDiamondCon;
        /// <summary>
        /// Outfit slot wrappers. selectAvatar, judgeAvatarHasEquipOrBetterStone and onSetStone all
        /// treat position i as slot i.
        /// </summary>
        public List<NPetDiamondItemWrapper> m_avatarEquipList;
        /// <summary>
        /// Player model view for the outfit tab. The avatar tab binds the player render texture to
        /// it, changeAvatarWithItemID swaps its model, and releaseAvatar gives the texture back.
        /// </summary>
        public UIRoleRenderHookWrapper m_avatarAvatar;
        /// <summary>
        /// Outfit rank button. It is hidden at init, and selectAvatar labels it with the selected
        /// outfit's pet_rank. A click sends LV_AVATAR_DO with m_curAvatarUID.
        /// </summary>
        public UIImageButtonWrapper m_btnUp;

        /// <summary>
        /// The empty string means no companion is selected. Code compares against string.Empty,
        /// never against null, so do not assign null here.
        /// </summary>
        protected string m_curPetUID = string.Empty;

        /// <summary>
        /// Uid of the selected outfit item, with string.Empty for none, as with m_curPetUID.
        /// resetAvatarEquip clears it, so the next updateAvatarList falls back to the first owned
        /// outfit.
        /// </summary>
        protected string m_curAvatarUID = string.Empty;

        /// <summary>
        /// NPC talk sprite. reset hooks it to the path built from id 6 and shows it.
        /// </summary>
        public UIHookWrapper talkNpcHookSp;

        /// <summary>
        /// Config id of the selected beast. 0 means none; updateShouList only auto-selects when
        /// this is greater than 0.
        /// </summary>
        [HideInInspector]
        public int m_selectID;

        /// <summary>
        /// Seconds written into CD record 9999 each time one-key merge is pressed.
        /// </summary>
        public int m_composeCD = 10;

        /// <summary>
        /// Beast config table, keyed by beast id. Its size sets how many beast entries are pooled,
        /// and updateShouList walks its Values in dictionary order.
        /// </summary>
        [HideInInspector]
        public Dictionary<int, BaseConfigData> m_Dic;

        /// <summary>
        /// Outfit configs of avatar type 1 for the player's career, in table order.
        /// updateAvatarList skips unowned outfits and packs the rest, so a position here need not
        /// match a grid position.
        /// </summary>
        [HideInInspector]
        public List<RoleClothConfigData> m_avatarConfigList;
        [HideInInspector]
        public UIAtlas m_atlas;

        /// <summary>
        /// One VO shared by every SHOW_STONE_TIPS notification and overwritten in place. Any
        /// receiver that keeps the reference sees it change on the next click.
        /// </summary>
        private KeyValueVO m_vo;
        /// <summary>
        /// Holds one of the four type codes, or 0 until reset sets NPET. Tab handlers assign it
        /// after refreshing their panel. setDiamondList, onSelectSlot, onSetStone and the bag click
        /// branch all branch on it.
        /// </summary>
        protected int m_curShowType;
        /// <summary>
        /// Request object reused for every slot-open notification. Only item_id, slot and type are
        /// set on each send.
        /// </summary>
        private MessageOpenStoneSlotReq m_msg;
        /// <summary>
        /// Merge request. It is created on the first one-key click and then reused, with its fields
        /// rewritten each time.
        /// </summary>
        private MessageItemMergeReq msg;

        /// <summary>
        /// Releases every serialized wrapper and nulls the field. Some wrappers are disposed twice,
        /// and the second dispose call gets null, because the first pass has already cleared the
        /// field.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            // Base disposal runs first. Each field below is then released and set to null, so
            // later reads of these fields see null rather than a released wrapper.
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_avatarContain, false, destroy, true);
            m_avatarContain = null;
            UIWrapperHelper.instance.dispose(m_avatarGrid, false, destroy, true);
            m_avatarGrid = null;
            UIWrapperHelper.instance.dispose(m_avatarScrollWrapper, false, destroy, true);
            m_avatarScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_avatarDiamondCon, false, destroy, true);
            m_avatarDiamondCon = null;
            UIWrapperHelper.instance.dispose(m_avatarAvatar, false, destroy, true);
            m_avatarAvatar = null;
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_avatarSelectList, false, destroy, true);
            m_avatarSelectList = null;
            UIWrapperHelper.instance.dispose<NPetDiamondItemWrapper>(m_avatarEquipList, false, destroy, true);
            m_avatarEquipList = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_totleAttrList, false, destroy, true);
            m_totleAttrList = null;
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(m_toggleList, false, destroy, true);
            m_toggleList = null;
            UIWrapperHelper.instance.dispose(m_btnOne, false, destroy, true);
            m_btnOne = null;
            UIWrapperHelper.instance.dispose<FuWenItemWrapper>(m_mySelectList, false, destroy, true);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose(m_scrollWrapper, false, destroy, true);
            m_scrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_myGrid, false, destroy, true);
            m_myGrid = null;
            UIWrapperHelper.instance.dispose(m_bagContain, false, destroy, true);
            m_bagContain = null;

            UIWrapperHelper.instance.dispose(m_petContain, false, destroy, true);
            m_petContain = null;
            UIWrapperHelper.instance.dispose(m_equipDiamondCon, false, destroy, true);
            m_equipDiamondCon = null;
            UIWrapperHelper.instance.dispose<NPetDiamondItemWrapper>(m_diamondList, false, destroy, true);
            m_diamondList = null;
            UIWrapperHelper.instance.dispose<NPetEquipItemWrapper>(m_equipPetList, false, destroy, true);
            m_equipPetList = null;
            UIWrapperHelper.instance.dispose(m_targetImageHook, false, destroy, true);
            m_targetImageHook = null;
            UIWrapperHelper.instance.dispose(m_targetHook, false, destroy, true);
            m_targetHook = null;
            UIWrapperHelper.instance.dispose<NPetDiamondItemWrapper>(m_weaponList, false, destroy, true);
            m_weaponList = null;
            UIWrapperHelper.instance.dispose(m_weaponContain, false, destroy, true);
            m_weaponContain = null;
            UIWrapperHelper.instance.dispose(m_lingShouContain, false, destroy, true);
            m_lingShouContain = null;
            UIWrapperHelper.instance.dispose(m_lsAvatarCon, false, destroy, true);
            m_lsAvatarCon = null;
            UIWrapperHelper.instance.dispose(m_petAvatar, false, destroy, true);
            m_petAvatar = null;

            UIWrapperHelper.instance.dispose<NPetDiamondItemWrapper>(m_shouEquipList, false, destroy, true);
            m_shouEquipList = null;

            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_ShouSelectList, false, destroy, true);
            m_ShouSelectList = null;
            UIWrapperHelper.instance.dispose(m_ShouGrid, false, destroy, true);
            m_ShouGrid = null;
            UIWrapperHelper.instance.dispose(talkNpcHookSp, false, destroy, true);
            talkNpcHookSp = null;
            UIWrapperHelper.instance.dispose(m_ShouGrid, false, destroy, true);
            m_ShouGrid = null;
            UIWrapperHelper.instance.dispose(m_ShouScrollWrapper, false, destroy, true);
            m_ShouScrollWrapper = null;


            UIWrapperHelper.instance.dispose(m_myGrid, false, destroy, true);
            m_myGrid = null;
            UIWrapperHelper.instance.dispose(m_scrollWrapper, false, destroy, true);
            m_scrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_avatar, false, destroy, true);
            m_avatar = null;
            UIWrapperHelper.instance.dispose<FuWenItemWrapper>(m_mySelectList, false, destroy, true);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(m_toggleList, false, destroy, true);
            m_toggleList = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_petContain, false, destroy, true);
            m_petContain = null;
        }

        /// <summary>
        /// Sending an empty item_id means "take the gem out of this slot". onSetStone skips its
        /// effect for exactly that case.
        /// </summary>
        public static void tryRemoveAvatarStone(int slot, string petuid)
        {
            MessagePetSetStoneReq msg = new MessagePetSetStoneReq();
            msg.pet_uid = petuid;
            msg.item_id = string.Empty;
            msg.slot = slot;
            msg.type = AVATAR;
            ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", msg);
        }

        /// <summary>
        /// The slot owner is the current weapon's uniqueid sent in pet_uid. This throws if no
        /// weapon is equipped.
        /// </summary>
        public static void tryRemoveWeaponStone(int slot)
        {
            MessagePetSetStoneReq msg = new MessagePetSetStoneReq();
            msg.pet_uid = AppCC.instance.itemController.getCurEquipWeapon().uniqueid;
            msg.item_id = string.Empty;
            msg.slot = slot;
            msg.type = WEAPON;
            ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", msg);
        }

        /// <summary>
        /// Beast removal. petuid is the beast id as a string, the same form tryEquipLingShouStone
        /// and the tips VO use for beasts, so both requests name the same owner.
        /// </summary>
        public static void tryRemoveLingShouStone(int slot, string petuid)
        {
            MessagePetSetStoneReq msg = new MessagePetSetStoneReq();
            msg.pet_uid = petuid;
            msg.item_id = string.Empty;
            msg.slot = slot;
            msg.type = LINGSHOU;
            ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", msg);
        }

        /// <summary>
        /// Companion removal. petuid is the companion item uid, the value this window keeps in
        /// m_curPetUID.
        /// </summary>
        public static void tryRemoveNPetStone(int slot, string petuid)
        {
            MessagePetSetStoneReq msg = new MessagePetSetStoneReq();
            msg.pet_uid = petuid;
            msg.item_id = string.Empty;
            msg.slot = slot;
            msg.type = NPET;
            ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", msg);
        }

        /// <summary>
        /// Returns the first unlocked-or-locked slot on the outfit whose gem has the same diamond
        /// type as curItemid, and writes that gem's id into slotItemID. Returns -1 if the outfit
        /// item is missing or no slot matches; in that case slotItemID is left unchanged. Slots
        /// past vStone.Count are read as id 0.
        /// </summary>
        public static int getAvatarSameStoneSlot(int curItemid, string petuid, ref int slotItemID)
        {
            ClientItem petitem = AppCC.instance.itemController.getItem(petuid);
            if (petitem == null)
            {
                return -1;
            }
            // curItemid must have an item config, because stoneitem is read without a null check
            // once a filled slot is found.
            ItemConfigData stoneitem = ConfigDataManagerCenter.getItemConfig(curItemid);
            // The outfit table is looked up by the item's base_id. The as cast gives null for a
            // base_id outside that table, and the loop header then throws.
            RoleClothConfigData config = CDMC.instance.getData(ConfigDataType.AVATAR, petitem.base_id) as RoleClothConfigData;
            int sameSlot = -1;
            // The slot count comes from config, not from vStone. A shorter vStone just means empty
            // trailing slots.
            for (int i = 0; i < config.getStoneTypeList().Count; i++)
            {
                int itemid = 0;
                if (i < petitem.vStone.Count)
                {
                    itemid = petitem.vStone[i];
                }
                ItemConfigData item = ConfigDataManagerCenter.getItemConfig(itemid);
                // A null config means an empty slot, where id 0 or -1 has no item config, so the
                // slot is skipped.
                if (item == null)
                {
                    continue;
                }
                // Example: the config lists 3 slots and vStone is [0, 305]. Slot 0 has no config
                // and is skipped; slot 1 matches, so the method returns 1 with slotItemID 305, and
                // slot 2 is never read.
                if (stoneitem.getDiamondType() == item.getDiamondType())
                {
                    sameSlot = i;
                    slotItemID = itemid;
                    break;
                }
            }
            return sameSlot;
        }

        /// <summary>
        /// Same search as the outfit version, but the slot count comes from the NPet config's stone
        /// count.
        /// </summary>
        public static int getNPetSameStoneSlot(int curItemid, string petuid, ref int slotItemID)
        {
            ClientItem petitem = AppCC.instance.itemController.getItem(petuid);
            if (petitem == null)
            {
                return -1;
            }
            ItemConfigData stoneitem = ConfigDataManagerCenter.getItemConfig(curItemid);
            NPetConfigData config = CDMC.instance.getData(ConfigDataType.NPET, petitem.base_id) as NPetConfigData;
            int sameSlot = -1;
            // The loop bound is the companion config's stone count. vStone entries beyond it are
            // not examined.
            for (int i = 0; i < config.getStoneCount(); i++)
            {
                int itemid = 0;
                if (i < petitem.vStone.Count)
                {
                    itemid = petitem.vStone[i];
                }
                ItemConfigData item = ConfigDataManagerCenter.getItemConfig(itemid);
                if (item == null)
                {
                    continue;
                }
                // The break keeps the lowest matching slot, so later slots of the same type are
                // not reported.
                if (stoneitem.getDiamondType() == item.getDiamondType())
                {
                    sameSlot = i;
                    slotItemID = itemid;
                    break;
                }
            }
            return sameSlot;
        }

        /// <summary>
        /// Weapon variant. The slot count comes from the weapon template, and missing trailing
        /// entries default to -1 rather than 0. In these lists -1 is the value the empty-slot
        /// getters treat as a locked slot.
        /// </summary>
        public static int getWeaponSameStoneSlot(int curItemid, ref int slotItemID)
        {
            ItemConfigData stoneitem = ConfigDataManagerCenter.getItemConfig(curItemid);
            // A weapon must be equipped, since curWeapon.weaponid is read without a check.
            ClientWeapon curWeapon = AppCC.instance.itemController.getCurEquipWeapon();
            WeaponConfigData config = CDMC.instance.getData(ConfigDataType.WEAPON, curWeapon.weaponid) as WeaponConfigData;
            // The slot count and slot types live in the weapon template, so weapons sharing a
            // template share a slot layout.
            WeaponTempleteConfigData tConfig = CDMC.instance.getData(ConfigDataType.WEAPON_TEMPLETE, config.getTemplete()) as WeaponTempleteConfigData;
            int stonecount = tConfig.getStoneConut();
            int sameSlot = -1;
            for (int i = 0; i < stonecount; i++)
            {
                int itemid = -1;
                if (i < curWeapon.vStone.Count)
                {
                    itemid = curWeapon.vStone[i];
                }
                ItemConfigData item = ConfigDataManagerCenter.getItemConfig(itemid);
                if (item == null)
                {
                    continue;
                }
                if (stoneitem.getDiamondType() == item.getDiamondType())
                {
                    sameSlot = i;
                    slotItemID = itemid;
                    break;
                }
            }
            return sameSlot;
        }

        /// <summary>
        /// Picks a target slot for a beast gem. Slots below the beast level required by the
        /// kNPetStone row for that index are skipped. In "upgrade" state the caller's selectSlot is
        /// used as-is; otherwise the first empty open slot of matching type is used. If none
        /// exists, prompt 2012 is shown. unEmptySlot is computed but has no effect here.
        /// </summary>
        public static void tryEquipLingShouStone(string stoneid, int petuid, string state, int selectSlot)
        {
            ClientLingShouInfo lingshou = AppCC.instance.itemController.getLingShou(petuid);
            if (lingshou == null)
            {
                return;
            }
            // stoneid is the gem's item uid, and the owned item supplies its base_id. A gem no
            // longer in the bag ends the call without a prompt.
            ClientItem clothItem = AppCC.instance.itemController.getItem(stoneid);
            if (clothItem == null)
            {
                return;
            }
            ItemConfigData stoneConfig = ConfigDataManagerCenter.getItemConfig(clothItem.base_id);
            // Beast config is keyed by the beast id, which is why petuid is an int here. It is
            // sent as a string in the request.
            LingShouConfigData config = CDMC.instance.getData(ConfigDataType.LINGSHOU, petuid) as LingShouConfigData;
            int emptySlot = -1;
            int unEmptySlot = -1;
            // The loop bound comes from the beast config, and stones entries beyond it are
            // ignored. Missing trailing entries read as 0, so they count as empty.
            for (int i = 0; i < config.getStoneCount(); ++i)
            {
                int curStoneId = 0;
                if (i < lingshou.stones.Count)
                {
                    curStoneId = lingshou.stones[i];
                }
                int stoneType = config.getStoneType(i);
                // Example: NPET_SLOT rows 0, 1 and 2 give open levels 1, 10 and 20. A level 12
                // beast can then use slots 0 and 1, and slot 2 is skipped before the empty test.
                NPetSlotConfigData sc = CDMC.instance.getData(ConfigDataType.NPET_SLOT, i) as NPetSlotConfigData;
                if (lingshou.level < sc.getShouSlotOpenLv())
                {
                    continue;
                }
                // Only the first empty slot whose configured type equals the gem's diamond type
                // qualifies. Later matches do not replace it.
                if (emptySlot == -1 && curStoneId == 0 && stoneType == stoneConfig.getDiamondType())
                {
                    emptySlot = i;
                }
                ItemConfigData baseStone = ConfigDataManagerCenter.getItemConfig(curStoneId);
                if (baseStone == null)
                {
                    continue;
                }
                if (stoneConfig.getDiamondType() == baseStone.getDiamondType())
                {
                    unEmptySlot = i;
                }
            }
            // state chooses between the caller's slot and the computed empty slot.
            // tryEquipEmptySlot passes "equip", so its clicks always use the empty-slot search.
            if (state.Equals("upgrade"))
            {
                MessagePetSetStoneReq msg = new MessagePetSetStoneReq();
                // The int beast id is sent as its decimal string in pet_uid.
                msg.pet_uid = petuid.ToString();
                msg.item_id = stoneid;
                msg.slot = selectSlot;
                msg.type = LINGSHOU;
                ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", msg);
            }
            else if (emptySlot >= 0)
            {
                MessagePetSetStoneReq msg = new MessagePetSetStoneReq();
                msg.pet_uid = petuid.ToString();
                msg.item_id = stoneid;
                msg.slot = emptySlot;
                msg.type = LINGSHOU;
                ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", msg);
            }
            else
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2012), true);
            }
        }

        /// <summary>
        /// Auto-fill for a clicked empty slot. From owned gems it picks the highest diamond level
        /// that matches that slot's configured type. Ties keep the first one in list order. A gem
        /// of level 0 or lower is never picked, because curlevel starts at 0. Nothing happens when
        /// no gem matches.
        /// </summary>
        public void tryEquipEmptySlot(int slot, int showType)
        {
            // The candidate pool is the list returned for the diamond function type, fetched
            // before the target is checked. An empty list ends the call.
            List<ClientItem> diamondList = AppCC.instance.itemController.getItemListByFuncType(ItemConfigData.FUN_TYPE_DIAMOND);
            if (diamondList.Count == 0)
            {
                return;
            }
            // showType picks the branch, not m_curShowType. onSelectSlot passes m_curShowType, so
            // the two agree on that path.
            if (showType == NPET)
            {
                ClientItem petItem = AppCC.instance.itemController.getItem(m_curPetUID);
                if (petItem == null)
                {
                    return;
                }
                NPetConfigData petconfig = CDMC.instance.getData(ConfigDataType.NPET, petItem.base_id) as NPetConfigData;
                List<int> typeList = petconfig.getStoneTypeList();
                // slot must be below the configured type list length, or this throws.
                int curType = typeList[slot];
                string curitemid = string.Empty;
                int curlevel = 0;
                foreach (ClientItem item in diamondList)
                {
                    // itemconfig is used without a null check, so each gem in the pool needs an
                    // item config.
                    ItemConfigData itemconfig = ConfigDataManagerCenter.getItemConfig(item.base_id);
                    if (itemconfig.getDiamondType() == curType)
                    {
                        // Example: owned gems of this type at levels 2, 3 and 3 leave curlevel at
                        // 3 and curitemid on the first level-3 gem. The second level-3 gem fails
                        // the strict greater-than test.
                        if (itemconfig.getDiamondLevel() > curlevel)
                        {
                            curlevel = itemconfig.getDiamondLevel();
                            curitemid = item.item_id;
                        }
                    }
                }
                if (!curitemid.Equals(string.Empty))
                {
                    // "equip" state, so the equip path searches for its own empty slot of this
                    // type. That may differ from the clicked slot.
                    tryEquipNPetStone(curitemid, m_curPetUID, "equip", slot);
                }
            }
            else if (showType == AVATAR)
            {
                // The outfit branch reads m_curAvatarUID, so it acts on the outfit currently
                // selected in the list.
                ClientItem petItem = AppCC.instance.itemController.getItem(m_curAvatarUID);
                if (petItem == null)
                {
                    return;
                }
                RoleClothConfigData petconfig = CDMC.instance.getData(ConfigDataType.AVATAR, petItem.base_id) as RoleClothConfigData;
                List<int> typeList = petconfig.getStoneTypeList();
                int curType = typeList[slot];
                string curitemid = string.Empty;
                int curlevel = 0;
                foreach (ClientItem item in diamondList)
                {
                    ItemConfigData itemconfig = ConfigDataManagerCenter.getItemConfig(item.base_id);
                    if (itemconfig.getDiamondType() == curType)
                    {
                        if (itemconfig.getDiamondLevel() > curlevel)
                        {
                            curlevel = itemconfig.getDiamondLevel();
                            curitemid = item.item_id;
                        }
                    }
                }
                if (!curitemid.Equals(string.Empty))
                {
                    tryEquipAvatarStone(curitemid, m_curAvatarUID, "equip", slot);
                }
            }
            else if (showType == LINGSHOU)
            {
                // Beasts are looked up by m_selectID. An id with no owned record ends the call.
                ClientLingShouInfo lingshou = AppCC.instance.itemController.getLingShou(m_selectID);
                if (lingshou == null)
                {
                    return;
                }
                LingShouConfigData petconfig = CDMC.instance.getData(ConfigDataType.LINGSHOU, m_selectID) as LingShouConfigData;
                List<int> typeList = petconfig.getStoneTypeList();
                int curType = typeList[slot];
                string curitemid = string.Empty;
                int curlevel = 0;
                foreach (ClientItem item in diamondList)
                {
                    ItemConfigData itemconfig = ConfigDataManagerCenter.getItemConfig(item.base_id);
                    if (itemconfig.getDiamondType() == curType)
                    {
                        if (itemconfig.getDiamondLevel() > curlevel)
                        {
                            curlevel = itemconfig.getDiamondLevel();
                            curitemid = item.item_id;
                        }
                    }
                }
                if (!curitemid.Equals(string.Empty))
                {
                    // m_selectID goes in as the int beast id, and the equip path turns it into a
                    // string for the request.
                    tryEquipLingShouStone(curitemid, m_selectID, "equip", slot);
                }
            }
            else if (showType == WEAPON)
            {
                // Unlike the static weapon helpers, this branch checks for a missing weapon before
                // reading its config.
                ClientWeapon curWeapon = AppCC.instance.itemController.getCurEquipWeapon();
                if (curWeapon == null)
                {
                    return;
                }
                WeaponConfigData config = CDMC.instance.getData(ConfigDataType.WEAPON, curWeapon.weaponid) as WeaponConfigData;
                WeaponTempleteConfigData tempconfig = CDMC.instance.getData(ConfigDataType.WEAPON_TEMPLETE, config.getTemplete()) as WeaponTempleteConfigData;
                List<int> typeList = tempconfig.getStoneTypeList();
                // slot indexes the template's type list, so it must be below that list's length.
                int curType = typeList[slot];
                string curitemid = string.Empty;
                int curlevel = 0;
                foreach (ClientItem item in diamondList)
                {
                    ItemConfigData itemconfig = ConfigDataManagerCenter.getItemConfig(item.base_id);
                    if (itemconfig.getDiamondType() == curType)
                    {
                        if (itemconfig.getDiamondLevel() > curlevel)
                        {
                            curlevel = itemconfig.getDiamondLevel();
                            curitemid = item.item_id;
                        }
                    }
                }
                if (!curitemid.Equals(string.Empty))
                {
                    // The weapon path takes no slot. tryEquipWeaponStone prefers a slot already
                    // holding the same type, then an empty one.
                    tryEquipWeaponStone(curitemid);
                }
            }
        }

        /// <summary>
        /// Outfit version of the slot choice. Slots whose open rank is above the item's pet_rank
        /// are skipped. "upgrade" uses selectSlot. Otherwise it uses the first empty open slot of
        /// matching type, or shows prompt 2012. A missing outfit item shows prompt 2226.
        /// </summary>
        public static void tryEquipAvatarStone(string stoneid, string petuid, string state, int selectSlot)
        {
            ClientItem petitem = AppCC.instance.itemController.getItem(petuid);
            if (petitem == null)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2226), true);
                return;
            }
            ClientItem clothItem1 = AppCC.instance.itemController.getItem(stoneid);
            if (clothItem1 == null)
            {
                return;
            }
            // The gem's diamond type comes from its base_id config. It is compared below with each
            // slot's configured type.
            ItemConfigData stoneConfig = ConfigDataManagerCenter.getItemConfig(clothItem1.base_id);
            RoleClothConfigData config = CDMC.instance.getData(ConfigDataType.AVATAR, petitem.base_id) as RoleClothConfigData;
            int emptySlot = -1;
            int unEmptySlot = -1;
            for (int i = 0; i < config.getStoneTypeList().Count; ++i)
            {
                int itemid = 0;
                if (i < petitem.vStone.Count)
                {
                    itemid = petitem.vStone[i];
                }
                // Example: open ranks 0, 2 and 5 with pet_rank 3 let slots 0 and 1 be chosen. Slot
                // 2 is skipped before both the empty test and the type check.
                int openlv = config.getStoneOpenLv(i);
                if (petitem.pet_rank < openlv)
                {
                    continue;
                }
                int stoneType = config.getStoneType(i);
                // An outfit slot counts as empty when its entry is 0 or missing, since missing
                // trailing entries default to 0.
                if (emptySlot == -1 && itemid == 0 && stoneType == stoneConfig.getDiamondType())
                {
                    emptySlot = i;
                }
                ItemConfigData baseStone = ConfigDataManagerCenter.getItemConfig(itemid);
                if (baseStone == null)
                {
                    continue;
                }
                if (stoneConfig.getDiamondType() == baseStone.getDiamondType())
                {
                    unEmptySlot = i;
                }
            }
            // An "upgrade" request is sent to selectSlot without checking the rank gate or the
            // slot type computed above.
            if (state.Equals("upgrade"))
            {
                MessagePetSetStoneReq msg = new MessagePetSetStoneReq();
                msg.pet_uid = petuid;
                msg.item_id = stoneid;
                msg.slot = selectSlot;
                msg.type = AVATAR;
                ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", msg);
            }
            else if (emptySlot >= 0)
            {
                MessagePetSetStoneReq msg = new MessagePetSetStoneReq();
                msg.pet_uid = petuid;
                msg.item_id = stoneid;
                msg.slot = emptySlot;
                msg.type = AVATAR;
                ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", msg);
            }
            else
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2012), true);
            }
        }

        /// <summary>
        /// Companion version. Unlike outfits and beasts, no level lock is checked here. Every
        /// configured slot can be chosen as empty.
        /// </summary>
        public static void tryEquipNPetStone(string stoneid, string petuid, string state, int selectSlot)
        {
            ClientItem petItem = AppCC.instance.itemController.getItem(petuid);
            if (petItem == null)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2226), true);
                return;
            }
            ClientItem clothItem = AppCC.instance.itemController.getItem(stoneid);
            if (clothItem == null)
            {
                return;
            }
            // stoneConfig is read without a null check, so the gem's base_id must have an item
            // config.
            ItemConfigData stoneConfig = ConfigDataManagerCenter.getItemConfig(clothItem.base_id);
            NPetConfigData config = CDMC.instance.getData(ConfigDataType.NPET, petItem.base_id) as NPetConfigData;
            int emptySlot = -1;
            int unEmptySlot = -1;
            for (int i = 0; i < config.getStoneCount(); ++i)
            {
                int curStoneId = 0;
                if (i < petItem.vStone.Count)
                {
                    curStoneId = petItem.vStone[i];
                }
                // Example: slot types [1, 2, 2], vStone [0, 0] and a type-2 gem. Slot 0 fails the
                // type test and slot 1 is empty and matches, so emptySlot is 1; slot 2 also reads
                // 0, but the first match is kept.
                int stoneType = config.getStoneType(i);
                if (emptySlot == -1 && curStoneId == 0 && stoneType == stoneConfig.getDiamondType())
                {
                    emptySlot = i;
                }
                ItemConfigData baseStone = ConfigDataManagerCenter.getItemConfig(curStoneId);
                if (baseStone == null)
                {
                    continue;
                }
                if (stoneConfig.getDiamondType() == baseStone.getDiamondType())
                {
                    unEmptySlot = i;
                }
            }
            if (state.Equals("upgrade"))
            {
                MessagePetSetStoneReq msg = new MessagePetSetStoneReq();
                msg.pet_uid = petuid;
                msg.item_id = stoneid;
                msg.slot = selectSlot;
                msg.type = NPET;
                ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", msg);
            }
            else if (emptySlot >= 0)
            {
                MessagePetSetStoneReq msg = new MessagePetSetStoneReq();
                msg.pet_uid = petuid;
                msg.item_id = stoneid;
                msg.slot = emptySlot;
                msg.type = NPET;
                ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", msg);
            }
            else
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2012), true);
            }
        }

        /// <summary>
        /// Weapon gems replace first: the last slot already holding the same diamond type wins,
        /// since unEmptySlot is overwritten on every match. Only when no slot holds that type is
        /// the first empty matching slot used.
        /// </summary>
        public static void tryEquipWeaponStone(string stoneid)
        {
            ClientItem clothItem = AppCC.instance.itemController.getItem(stoneid);
            if (clothItem == null)
            {
                return;
            }
            ItemConfigData stoneConfig = ConfigDataManagerCenter.getItemConfig(clothItem.base_id);
            // curWeapon is dereferenced below without a check, so a weapon must be equipped.
            ClientWeapon curWeapon = AppCC.instance.itemController.getCurEquipWeapon();
            WeaponConfigData config = CDMC.instance.getData(ConfigDataType.WEAPON, curWeapon.weaponid) as WeaponConfigData;
            WeaponTempleteConfigData tconfig = CDMC.instance.getData(ConfigDataType.WEAPON_TEMPLETE, config.getTemplete()) as WeaponTempleteConfigData;
            int stonecount = tconfig.getStoneConut();
            int emptySlot = -1;
            int unEmptySlot = -1;
            for (int i = 0; i < stonecount; ++i)
            {
                // Slots past vStone.Count default to -1, so they can never count as empty here,
                // because emptiness needs id 0.
                int itemid = -1;
                if (i < curWeapon.vStone.Count)
                {
                    itemid = curWeapon.vStone[i];
                }
                // Slot types come from the template at the same index i as the vStone entry.
                int stoneType = tconfig.getStoneType(i);
                if (emptySlot == -1 && itemid == 0 && stoneType == stoneConfig.getDiamondType())
                {
                    emptySlot = i;
                }
                ItemConfigData baseStone = ConfigDataManagerCenter.getItemConfig(itemid);
                if (baseStone == null)
                {
                    continue;
                }
                if (stoneConfig.getDiamondType() == baseStone.getDiamondType())
                {
                    unEmptySlot = i;
                }
            }
            // Example: vStone is [0, 401, 402], and gems 401 and 402 share the new gem's type.
            // unEmptySlot ends at 2, so the request targets slot 2 even though slot 0 is empty.
            if (unEmptySlot >= 0)
            {
                MessagePetSetStoneReq msg = new MessagePetSetStoneReq();
                msg.pet_uid = curWeapon.uniqueid;
                msg.item_id = stoneid;
                msg.slot = unEmptySlot;
                msg.type = WEAPON;
                ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", msg);
            }
            else if (emptySlot >= 0)
            {
                MessagePetSetStoneReq msg = new MessagePetSetStoneReq();
                msg.pet_uid = curWeapon.uniqueid;
                msg.item_id = stoneid;
                msg.slot = emptySlot;
                msg.type = WEAPON;
                ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", msg);
            }
            else
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2012), true);
            }
        }

        /// <summary>
        /// Wires listeners and builds pooled list items once. The early returns for a missing
        /// outfit or beast config table, or a missing package config, skip all the setup after
        /// them, including slot and companion listeners.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // m_msg and m_vo are created before any early return, so prompt responses and tips can
            // reuse them even when a config table is missing.
            m_msg = new MessageOpenStoneSlotReq();
            m_btnOne.addListener(this);
            m_btnUp.addListener(this);
            // The rank button starts hidden.
            m_btnUp.hide();
            m_vo = new KeyValueVO(0, 0);
            foreach (TextFieldWrapper wrapper in m_totleAttrList)
            {
                // Each attribute field is named with its attribute id. A name that is not a number
                // throws here.
                int curid = Int32.Parse(wrapper.name);
                wrapper.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", curid);
                wrapper.setParam(curid);
            }
            // The outfit lists are created before the table check. If the outfit table is missing,
            // code that iterates them finds empty lists instead of null.
            m_avatarSelectList = new List<ButtonHookWrapper>();
            m_avatarConfigList = new List<RoleClothConfigData>();
            Dictionary<int, BaseConfigData> data = CDMC.instance.getDataArray(ConfigDataType.AVATAR);
            if (data == null)
            {
                return;
            }
            int career = AppCC.instance.myPlayerController.getRoleData().getCareer();
            // Config rows are visited in dictionary order, which becomes the order of
            // m_avatarConfigList.
            foreach (RoleClothConfigData config in data.Values)
            {
                // Only outfits with avatar type 1 for the player's own career get a selectable
                // entry.
                if (config.getAvatarType() != 1)
                {
                    continue;
                }
                if (config.getCareer() != career)
                {
                    continue;
                }
                m_avatarConfigList.Add(config);
            }
            // One entry per eligible outfit is created and activated here. updateAvatarList later
            // refills these same objects rather than creating more.
            for (int i = 0; i < m_avatarConfigList.Count; i++)
            {
                GameObject item = m_avatarGrid.createItem();
                ButtonHookWrapper select = item.GetComponent<ButtonHookWrapper>();
                select.addListener(this);
                // The avatar key routes clicks to the branch of onClickHookWrapper that casts the
                // param to a uid string.
                select.buttonKey = "avatar";
                m_avatarSelectList.Add(select);
                m_avatarGrid.activeItemAt(i);
            }
            m_avatarGrid.resetPosition();

            m_ShouSelectList = new List<ButtonHookWrapper>();
            m_Dic = CDMC.instance.getDataArray(ConfigDataType.LINGSHOU);
            if (m_Dic == null)
            {
                return;
            }

            // One beast entry is created per config row, whether owned or not. updateShouList
            // shows only owned ones.
            for (int i = 0; i < m_Dic.Count; i++)
            {
                GameObject item = m_ShouGrid.createItem();
                ButtonHookWrapper select = item.GetComponent<ButtonHookWrapper>();
                select.addListener(this);
                // The lingshou key routes clicks to onClickHookWrapper's beast branch, which casts
                // the param to LingShouConfigData.
                select.buttonKey = "lingshou";
                m_ShouSelectList.Add(select);
                m_ShouGrid.activeItemAt(i);
            }
            m_ShouGrid.resetPosition();


            // Tab buttons get this object as their listener, and their buttonKey decides the
            // branch in onUIButtonWrapperClick.
            foreach (UIImageButtonWrapper wrapper in m_toggleList)
            {
                wrapper.addListener(this);
            }

            foreach (NPetDiamondItemWrapper train in m_diamondList)
            {
                // The slot index comes from the GameObject name and is later used as the slot
                // number in requests.
                int index = Int32.Parse(train.name);
                train.addListener(this);
                train.buttonKey = "slot";
                train.setParam(index);
            }

            // Beast, outfit and weapon slot wrappers get the same key and name-derived index as
            // companion slots. onSelectSlot tells them apart by m_curShowType, not by which list
            // they are in.
            foreach (NPetDiamondItemWrapper train in m_shouEquipList)
            {
                int index = Int32.Parse(train.name);
                train.addListener(this);
                train.buttonKey = "slot";
                train.setParam(index);
            }

            foreach (NPetDiamondItemWrapper train in m_avatarEquipList)
            {
                int index = Int32.Parse(train.name);
                train.addListener(this);
                train.buttonKey = "slot";
                train.setParam(index);
            }

            foreach (NPetDiamondItemWrapper train in m_weaponList)
            {
                int index = Int32.Parse(train.name);
                train.addListener(this);
                train.buttonKey = "slot";
                train.setParam(index);
            }
            m_mySelectList = new List<FuWenItemWrapper>();
            // The diamond package config sets the bag size. Without it, the grid gets no rows and
            // the companion entries get no listeners.
            PackageConfigData pkgConfig = CDMC.instance.getData(ConfigDataType.PACKAGE, (int)kPackageType.kPackageType_DiamondPack) as PackageConfigData;
            if (pkgConfig == null)
            {
                return;
            }
            int maxCount = pkgConfig.getMaxSize();
            // Example: a max size of 42 with PER_LINE_COUNT 6 gives 7 rows. A size of 45 also
            // gives 7, because integer division drops the remainder.
            int maxLine = maxCount / PER_LINE_COUNT;

            for (int i = 0; i < maxLine; ++i)
            {
                createStoneItem();
            }
            // Companion entries get the pet key and an index on their label. The entry param that
            // the click branch reads as a uid is not set here.
            for (int i = 0; i < m_equipPetList.Count; ++i)
            {
                NPetEquipItemWrapper train = m_equipPetList[i];
                train.m_labelTxt.setParam(i);
                train.addListener(this);
                train.buttonKey = "pet";
            }
        }

        /// <summary>
        /// Adds one grid row. Every cell in the row joins m_mySelectList, in order, so list index
        /// maps to visual position.
        /// </summary>
        protected void createStoneItem()
        {
            FuWenBagContainerTemplete container = null;
            GameObject itemclone = null;
            itemclone = m_myGrid.createItem();
            // createItem adds one row object to the grid, and that row's FuWenBagContainerTemplete
            // lists the row's cells.
            container = itemclone.GetComponent<FuWenBagContainerTemplete>();
            foreach (FuWenItemWrapper item in container.m_bagList)
            {
                // Each cell gets the fuwen key, which routes its clicks to the bag branch of
                // onUIButtonWrapperClick.
                item.addListener(this);
                item.buttonKey = "fuwen";
                m_mySelectList.Add(item);
            }
        }

        /// <summary>
        /// Shows the summed gem bonus per attribute. Attributes missing from the totals show 0.
        /// </summary>
        public void updateTotleAttr()
        {
            // The totals dictionary maps attribute id to the summed gem bonus.
            Dictionary<int, int> buffdic = AppCC.instance.itemController.getStoneTotleAddDic();
            foreach (TextFieldWrapper wrapper in m_totleAttrList)
            {
                // The param was set from the wrapper name in onInitWrapper, so the id matches the
                // icon sprite chosen there.
                int curid = (int)wrapper.getParam();
                int value = 0;
                if (buffdic.ContainsKey(curid))
                {
                    value = buffdic[curid];
                }
                string attrName = ConfigDataManagerCenter.getPkAttriName(curid);
                // Common string 1901 is formatted with the attribute name and the value. For
                // example, an attribute with no gem bonus shows a value of 0.
                wrapper.m_label.text = LanguageConfig.instance.getCommonString(1901, attrName, value);
            }
        }

        /// <summary>
        /// Handles a click on a gem slot. A locked slot either needs a level, and then stops, or
        /// can be bought open through a cost prompt whose key is routed in onPromptResponse. An
        /// empty open slot auto-fills. A filled slot opens tips with m_bool true and the slot index
        /// in m_value2.
        /// </summary>
        private void onSelectSlot(NPetDiamondItemWrapper wrapper)
        {
            // curslot is the index parsed from the wrapper name at init, not the wrapper's list
            // position.
            int curslot = (int)wrapper.getParam();
            if (m_curShowType == NPET)
            {
                if (wrapper.m_lockSP.visible)
                {
                    // The lock sprite's param carries the level or rank still needed. Its value is
                    // set outside this method.
                    int needlv = (int)wrapper.m_lockSP.getParam();
                    // A positive param is the level still needed. Only a zero param reaches the
                    // buy-open prompt.
                    if (needlv > 0)
                    {
                        return;
                    }
                    // The cost is looked up for the first locked slot, not for the clicked one.
                    // getCurPetEmptySlot returns -1 if none is locked, and that index is then used
                    // for the config lookup.
                    int slot = getCurPetEmptySlot();
                    // The cost row is read from NPET_SLOT at the first locked slot's index, and
                    // companions use its getNpetConsume column.
                    NPetSlotConfigData care = CDMC.instance.getData(ConfigDataType.NPET_SLOT, slot) as NPetSlotConfigData;
                    KeyValueVO costVO = ConsumeUtility.getComsumeListFirstVO(care.getNpetConsume());
                    // The tag slotNpet comes back as the param of onPromptResponse, which sends
                    // the open request when Ok is chosen.
                    AppCC.instance.promptController.showPromptCostBox(LanguageConfig.instance.getCommonString(2079), costVO, "slotNpet", this);
                    return;
                }
                else
                {
                    // An item id of 0 means an empty open slot. The auto-fill searches the bag and
                    // may choose a different empty slot of the same type.
                    if (wrapper.m_itemid == 0)
                    {
                        tryEquipEmptySlot(curslot, m_curShowType);
                        return;
                    }
                    // The VO gets the type, the slot's gem id, the owner and the slot index.
                    // m_param2 is not written on slot clicks, so it keeps the uid from the last
                    // bag click.
                    m_vo.m_key = NPET;
                    m_vo.m_value = wrapper.m_itemid;
                    m_vo.m_param = m_curPetUID;
                    m_vo.m_bool = true;
                    m_vo.m_value2 = (int)wrapper.getParam();
                }
            }
            else if (m_curShowType == AVATAR)
            {
                if (wrapper.m_lockSP.visible)
                {
                    int needlv = (int)wrapper.m_lockSP.getParam();
                    if (needlv > 0)
                    {
                        // Outfit slots cannot be bought open here. They only show the rank needed,
                        // and no slotAvatar prompt is raised.
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2698, needlv), false);
                    }
                    return;
                }
                else
                {
                    if (wrapper.m_itemid == 0)
                    {
                        tryEquipEmptySlot(curslot, m_curShowType);
                        return;
                    }
                    m_vo.m_key = AVATAR;
                    m_vo.m_value = wrapper.m_itemid;
                    m_vo.m_param = m_curAvatarUID;
                    m_vo.m_bool = true;
                    m_vo.m_value2 = (int)wrapper.getParam();
                }
            }
            else if (m_curShowType == LINGSHOU)
            {
                if (wrapper.m_lockSP.visible)
                {
                    int needlv = (int)wrapper.m_lockSP.getParam();
                    if (needlv > 0)
                    {
                        return;
                    }
                    int slot = getCurLingShouEmptySlot();
                    // Beasts use the same companion cost column, getNpetConsume, for the first
                    // locked beast slot.
                    NPetSlotConfigData care = CDMC.instance.getData(ConfigDataType.NPET_SLOT, slot) as NPetSlotConfigData;
                    KeyValueVO costVO = ConsumeUtility.getComsumeListFirstVO(care.getNpetConsume());
                    AppCC.instance.promptController.showPromptCostBox(LanguageConfig.instance.getCommonString(2079), costVO, "slotLingShou", this);
                    return;
                }
                else
                {
                    if (wrapper.m_itemid == 0)
                    {
                        tryEquipEmptySlot(curslot, m_curShowType);
                        return;
                    }
                    m_vo.m_key = LINGSHOU;
                    m_vo.m_value = wrapper.m_itemid;
                    // The beast owner is its id as a string, matching the beast set requests.
                    m_vo.m_param = m_selectID.ToString();
                    m_vo.m_bool = true;
                    m_vo.m_value2 = (int)wrapper.getParam();
                }
            }
            else if (m_curShowType == WEAPON)
            {
                if (wrapper.m_lockSP.visible)
                {
                    // A weapon slot has no level gate. Any visible lock offers purchase unless no
                    // slot reads -1.
                    int slot = getWeaponEmptySlot();
                    if (slot == -1)
                    {
                        return;
                    }
                    // The weapon cost comes from the getWeaponConsume column of the same NPET_SLOT
                    // row.
                    NPetSlotConfigData care = CDMC.instance.getData(ConfigDataType.NPET_SLOT, slot) as NPetSlotConfigData;
                    KeyValueVO costVO = ConsumeUtility.getComsumeListFirstVO(care.getWeaponConsume());
                    AppCC.instance.promptController.showPromptCostBox(LanguageConfig.instance.getCommonString(2079), costVO, "slotWeapon", this);
                    return;
                }
                else
                {
                    if (wrapper.m_itemid == 0)
                    {
                        tryEquipEmptySlot(curslot, m_curShowType);
                        return;
                    }
                    m_vo.m_key = WEAPON;
                    m_vo.m_value = wrapper.m_itemid;
                    // The weapon owner is the equipped weapon's uniqueid, read here without a null
                    // check.
                    m_vo.m_param = AppCC.instance.itemController.getCurEquipWeapon().uniqueid;
                    m_vo.m_bool = true;
                    m_vo.m_value2 = (int)wrapper.getParam();
                }
            }
            // When a tab branch has filled m_vo, m_bool true marks this as a slot click; bag
            // clicks send false.
            ApplicationFacade.getInstance().SendNotification("SHOW_STONE_TIPS", m_vo);
        }

        private void setTabBtnOpenSystemState()
        {
            bool isCommonOpen = false;
            int index = 0;
            foreach (UIImageButtonWrapper wrapper in m_toggleList)
            {
                wrapper.m_btnIconSP.setParam(index);
            }
        }

        /// <summary>
        /// Back to the default companion tab with all slot wrappers cleared. Selections are zeroed,
        /// so the next list update picks the first owned entry.
        /// </summary>
        public void reset()
        {
            // The npet tab mark is set and the companion panel is shown directly, without going
            // through the tab handler.
            setCheck("npet");
            m_curShowType = NPET;
            m_petContain.show();
            m_weaponContain.hide();
            m_lingShouContain.hide();
            m_avatarContain.hide();
            // All four slot groups are cleared, so no stale slot from another tab stays visible.
            resetNPetSlot();
            resetWeaponSlot();
            resetShouSlot();
            resetAvatarSlot();
            resetList();
            resetAvatarList();
            // m_curPetUID is not cleared here, so updatePetEquipState can keep the earlier
            // companion if it is still equipped.
            m_selectID = 0;
            m_curAvatarUID = string.Empty;
            // The model param is set to 0 so selectLingShou can cast it to int. The next
            // selectLingShou then loads the model of any beast whose config id is not 0.
            m_petAvatar.setParam(0);
            string spdata = ResourcePath.getUINpcTalkPath("6");
            talkNpcHookSp.setHookData(spdata, "6");
            talkNpcHookSp.show();
        }

        public void releaseAvatar()
        {
            // Releases the player render texture that the avatar tab bound to m_avatarAvatar.
            ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseMyRenderTexture(m_avatarAvatar, true);
        }

        /// <summary>
        /// Only a positive model id stored in the param has a render texture to release.
        /// </summary>
        public void releaseLingShouAvatar()
        {
            if (m_petAvatar.getParam() != null)
            {
                // The param is cast to int, so only int values, as written by reset and
                // selectLingShou, may be stored in it.
                int curid = (int)m_petAvatar.getParam();
                if (curid > 0)
                {
                    AppCC.instance.textureRenderApplicationController().tryReleaseRenderTextureByModelID(curid, m_petAvatar, true);
                }
            }
        }

        /// <summary>
        /// Fills outfit entries only for outfits the player owns, packed from index 0. The first
        /// owned outfit is the fallback selection when none is remembered. With needScroll false,
        /// the visible item count is left as it was.
        /// </summary>
        public void updateAvatarList(bool needScroll)
        {
            if (needScroll)
            {
                resetAvatarList();
            }
            int index = 0;
            string equipUid = string.Empty;
            foreach (RoleClothConfigData config in m_avatarConfigList)
            {
                // The pool size caps how many outfits can show, so owned outfits beyond it are not
                // listed.
                if (index >= m_avatarSelectList.Count)
                {
                    break;
                }
                // Owned copies of this outfit are looked up in the cloth package by config id. An
                // outfit with no copy gets no entry and does not advance index.
                List<ClientItem> items = AppCC.instance.itemController.getItemListBy(kPackageType.PACK_TYPE_CLOTH, config.getId());
                if (items.Count == 0)
                {
                    continue;
                }
                // Only the first owned copy of each outfit config is shown.
                ClientItem item = items[0];
                // equipUid keeps the first owned outfit found in config order.
                if (equipUid.Equals(string.Empty))
                {
                    equipUid = item.item_id;
                }
                ButtonHookWrapper select = m_avatarSelectList[index];
                setAvatarDetails(item, select);
                if (needScroll)
                {
                    m_avatarGrid.activeItemAt(index);
                }
                index++;
            }
            if (needScroll)
            {
                m_avatarScrollWrapper.scrollToTop(true);
            }

            // A remembered outfit takes priority over the fallback. selectAvatar stores the uid
            // even if that item is gone.
            if (!m_curAvatarUID.Equals(string.Empty))
            {
                selectAvatar(m_curAvatarUID);
            }
            else if (!equipUid.Equals(string.Empty))
            {
                selectAvatar(equipUid);
            }
            // This runs with m_curAvatarUID, which selectAvatar has just set if either branch ran.
            // If nothing is owned and nothing is remembered, the lookup finds no item and returns.
            judgeAvatarHasEquipOrBetterStone(m_curAvatarUID);
        }

        /// <summary>
        /// Same packing as the outfit list, for beasts whose status is kLingShouStatusHave. Note
        /// that resetList clears the beast grid.
        /// </summary>
        public void updateShouList(bool needScroll)
        {
            if (needScroll)
            {
                resetList();
            }
            int index = 0;
            int selectid = 0;
            // Beasts appear in m_Dic's dictionary order, and selectid keeps the first active one.
            foreach (LingShouConfigData config in m_Dic.Values)
            {
                if (index >= m_ShouSelectList.Count)
                {
                    break;
                }
                ClientLingShouInfo item = AppCC.instance.itemController.getLingShou(config.getId());
                // Only beasts with status kLingShouStatus_Active get an entry. Others do not
                // advance index.
                if (item == null || item.status != kLingShouStatus.kLingShouStatus_Active)
                {
                    continue;
                }
                if (selectid == 0)
                {
                    selectid = config.getId();
                }
                ButtonHookWrapper select = m_ShouSelectList[index];
                setShouDetails(config, select);
                if (needScroll)
                {
                    m_ShouGrid.activeItemAt(index);
                }
                index++;
            }
            if (needScroll)
            {
                m_ShouScrollWrapper.scrollToTop(true);
            }

            // A remembered beast id is reselected even if the beast is no longer active.
            // selectLingShou shows its slots if a record exists, and otherwise leaves them
            // cleared.
            if (m_selectID > 0)
            {
                selectLingShou(m_selectID);
            }
            else if (selectid > 0)
            {
                selectLingShou(selectid);
            }
            judgeLingShouHasEquipOrBetterStone(m_selectID);
        }

        /// <summary>
        /// Marks each beast slot with the "can equip or better gem" flag. The lookup uses
        /// m_selectID rather than the argument, so the two should match.
        /// </summary>
        public void judgeLingShouHasEquipOrBetterStone(int selectID)
        {
            ClientLingShouInfo lingshou = AppCC.instance.itemController.getLingShou(selectID);
            if (lingshou == null)
            {
                return;
            }
            LingShouConfigData lconfig = CDMC.instance.getData(ConfigDataType.LINGSHOU, m_selectID) as LingShouConfigData;
            // Flags are set for slots up to the smaller of the config stone count and the wrapper
            // count.
            for (int i = 0; i < lconfig.getStoneCount(); ++i)
            {
                if (i >= m_shouEquipList.Count)
                {
                    break;
                }
                NPetDiamondItemWrapper item = m_shouEquipList[i];
                // uiController computes each flag from the beast id and the slot index.
                bool isShow = AppCC.instance.uiController.canShouHasBetterStoneOrCanEquipStone(m_selectID, i);
                if (isShow)
                {
                    item.m_userWrapper.show();
                }
                else
                {
                    item.m_userWrapper.hide();
                }
            }
        }

        private void setAvatarDetails(ClientItem item, ButtonHookWrapper wrapper)
        {
            // The entry shows the outfit's base item. Its param is the item uid, which the click
            // branch and setAvatarCheck cast back to string.
            UIUtility.hookLazyObjectWithWords(item.base_id, string.Empty, wrapper);
            wrapper.setParam(item.item_id);
            // m_SP is the entry's notice mark for a better or equippable gem.
            bool isShow = AppCC.instance.uiController.canAvatarHasBetterStoneOrCanEquipStoneBy(item.item_id);
            if (isShow)
            {
                wrapper.m_SP.show();
            }
            else
            {
                wrapper.m_SP.hide();
            }
        }

        private void setShouDetails(LingShouConfigData config, ButtonHookWrapper wrapper)
        {
            ClientLingShouInfo item = AppCC.instance.itemController.getLingShou(config.getId());
            // The entry is hooked by beast id, and its param keeps the whole config object.
            UIUtility.hookLingShouData(config.getId(), wrapper);
            wrapper.setParam(config);
            bool isShow = AppCC.instance.uiController.canShouHasBetterStoneOrCanEquipStoneBy(config.getId());
            if (isShow)
            {
                wrapper.m_SP.show();
            }
            else
            {
                wrapper.m_SP.hide();
            }
        }

        private void resetAvatarList()
        {
            // Deactivating and resetting all entries clears the previous list before
            // updateAvatarList refills it.
            m_avatarGrid.deactiveItems();
            m_avatarScrollWrapper.scrollToTop(true);
            foreach (ButtonHookWrapper select in m_avatarSelectList)
            {
                select.reset();
            }
        }

        private void resetList()
        {
            // The beast grid is cleared the same way before updateShouList refills it.
            m_ShouGrid.deactiveItems();
            m_ShouScrollWrapper.scrollToTop(true);
            foreach (ButtonHookWrapper select in m_ShouSelectList)
            {
                select.reset();
            }
        }

        public void resetShouSlot()
        {
            // Each beast slot wrapper is hidden and reset, and its better-gem flag is hidden.
            // selectLingShou then shows the ones the config needs.
            foreach (NPetDiamondItemWrapper item in m_shouEquipList)
            {
                item.hide();
                item.reset();
                item.m_userWrapper.hide();
            }
        }

        public void resetAvatarSlot()
        {
            // Outfit slots are cleared the same way. selectAvatar shows the ones the outfit config
            // lists.
            foreach (NPetDiamondItemWrapper item in m_avatarEquipList)
            {
                item.hide();
                item.reset();
                item.m_userWrapper.hide();
            }
        }

        public void resetWeaponSlot()
        {
            // Weapon slots are cleared the same way. updateWeaponInfo shows up to the template's
            // stone count.
            foreach (NPetDiamondItemWrapper item in m_weaponList)
            {
                item.hide();
                item.reset();
                item.m_userWrapper.hide();
            }
        }

        public void resetNPetSlot()
        {
            // Companion slots are cleared the same way. setNPetDetails shows up to the companion's
            // stone count.
            foreach (NPetDiamondItemWrapper item in m_diamondList)
            {
                item.hide();
                item.reset();
                item.m_userWrapper.hide();
            }
        }

        /// <summary>
        /// Redraws the weapon panel. Slots past vStone.Count are passed as -1. Slots beyond the
        /// number of wrappers are not shown.
        /// </summary>
        public void updateWeaponInfo()
        {
            // A weapon must be equipped, because curWeapon and both configs are read without
            // checks.
            ClientWeapon curWeapon = AppCC.instance.itemController.getCurEquipWeapon();
            WeaponConfigData config = CDMC.instance.getData(ConfigDataType.WEAPON, curWeapon.weaponid) as WeaponConfigData;
            WeaponTempleteConfigData tconfig = CDMC.instance.getData(ConfigDataType.WEAPON_TEMPLETE, config.getTemplete()) as WeaponTempleteConfigData;
            // The icon is hooked from the weapon icon path, with the config id as its key.
            m_targetHook.setHookData("Icon/weapon/WeaponIconCareer", config.getId().ToString());
            m_targetHook.m_labelTxt.text = config.getHtmName();
            m_targetHook.m_bgSP.spriteName = StringUtils.combine("quality-", config.getQuality());

            // The rotation is set on each refresh, so switching weapons updates the angle.
            setCareerRotation(m_targetImageHook.transform, config);

            resetWeaponSlot();
            int stonecount = tconfig.getStoneConut();
            for (int i = 0; i < stonecount; ++i)
            {
                if (i >= m_weaponList.Count)
                {
                    break;
                }
                NPetDiamondItemWrapper item = m_weaponList[i];
                // Missing trailing entries are passed as -1, unlike outfit and companion slots,
                // which default to 0.
                int itemid = -1;
                if (i < curWeapon.vStone.Count)
                {
                    itemid = curWeapon.vStone[i];
                }
                // setWeapoonDetails receives the gem id, the slot index and the weapon for this
                // slot.
                item.setWeapoonDetails(itemid, i, curWeapon);
                item.show();
            }
            // Flags are refreshed after the slots are drawn, over the same slot range.
            judgeWeaponHasEquipOrBetterStone();
        }

        public void judgeToggleCanDo()
        {
            // Each tab's flag comes from a per-target check on uiController, matched by exact key
            // string. A key other than the four tab keys has its flag hidden.
            foreach (UIImageButtonWrapper item in m_toggleList)
            {
                bool isShow = false;
                if (item.buttonKey.Equals("weapon"))
                {
                    isShow = AppCC.instance.uiController.isWeaponBetterOrCanEquipStone();
                }
                else if (item.buttonKey.Equals("npet"))
                {
                    isShow = AppCC.instance.uiController.isEquipNPetBetterOrCanEquipStone();
                }
                else if (item.buttonKey.Equals("lingshou"))
                {
                    isShow = AppCC.instance.uiController.isLingShouBetterOrCanEquipStone();
                }
                else if (item.buttonKey.Equals("avatar"))
                {
                    isShow = AppCC.instance.uiController.isAvatarBetterOrCanEquipStone();
                }
                if (isShow)
                {
                    item.m_userWrapper.show();
                }
                else
                {
                    item.m_userWrapper.hide();
                }
            }
        }

        public void judgeWeaponHasEquipOrBetterStone()
        {
            ClientWeapon curWeapon = AppCC.instance.itemController.getCurEquipWeapon();
            WeaponConfigData config = CDMC.instance.getData(ConfigDataType.WEAPON, curWeapon.weaponid) as WeaponConfigData;
            WeaponTempleteConfigData tconfig = CDMC.instance.getData(ConfigDataType.WEAPON_TEMPLETE, config.getTemplete()) as WeaponTempleteConfigData;
            int stonecount = tconfig.getStoneConut();
            for (int i = 0; i < stonecount; ++i)
            {
                if (i >= m_weaponList.Count)
                {
                    break;
                }
                NPetDiamondItemWrapper item = m_weaponList[i];
                // The weapon flag needs only the slot index, because the target is always the
                // equipped weapon.
                bool isShow = AppCC.instance.uiController.canWeaponBetterStoneOrCanEquipStone(i);
                if (isShow)
                {
                    item.m_userWrapper.show();
                }
                else
                {
                    item.m_userWrapper.hide();
                }
            }
        }

        /// <summary>
        /// Uses the weapon's own UI rotation when its config asks for one, or the career default
        /// otherwise. Only the Z angle changes.
        /// </summary>
        protected void setCareerRotation(Transform trans, WeaponConfigData weaponConfig)
        {
            // zValue holds either the weapon's own angle or the career default, in the degrees
            // that localEulerAngles uses.
            float zValue = 0;
            if (weaponConfig.getNeedModifyUIRotation())
            {
                zValue = weaponConfig.getUIRotation();
            }
            else
            {
                zValue = ConfigDataManagerCenter.getCareerDefaultUIRotation(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyCareer());
            }
            // localEulerAngles is read, changed and written back because Vector3 is a struct. X
            // and Y keep their values.
            Vector3 temp = trans.localEulerAngles;
            temp.z = zValue;
            trans.localEulerAngles = temp;
        }

        /// <summary>
        /// Refreshes companion entries and reselects one. The current companion is kept if it is
        /// still equipped, or else the first entry holding an item is chosen. If neither exists,
        /// the detail panel is left as it was.
        /// </summary>
        public void updatePetEquipState()
        {
            RoleData data = AppCC.instance.myPlayerController.getRoleData();
            NPetEquipItemWrapper temp = null;
            NPetEquipItemWrapper temp1 = null;
            // Example: entries hold uids A, empty and B, with m_curPetUID B. temp is entry 2 and B
            // stays selected; if B was unequipped, temp stays null and entry 0 with A is chosen.
            for (int i = 0; i < m_equipPetList.Count; ++i)
            {
                string petUID = data.getEquipPetUID(i);
                NPetEquipItemWrapper item = m_equipPetList[i];
                // Every entry is refreshed and unmarked before one is marked again below.
                item.setStoneDetails(petUID, i);
                item.m_selectFilter.hide();
                ClientItem petItem = AppCC.instance.itemController.getItem(petUID);
                if (petItem != null)
                {
                    if (temp1 == null)
                    {
                        temp1 = item;
                    }
                }
                if (petUID.Equals(m_curPetUID))
                {
                    temp = item;
                }
            }
            // The non-empty check stops an empty entry from counting as the current companion when
            // m_curPetUID is empty.
            if (!m_curPetUID.Equals(string.Empty) && temp != null)
            {
                setPetCheck(temp);
                setNPetDetails(temp.m_uid);
            }
            else if (temp1 != null)
            {
                setPetCheck(temp1);
                setNPetDetails(temp1.m_uid);
            }
        }

        /// <summary>
        /// Shows the first outfit of avatar type 1 in the player's avatar list, and ignores any
        /// others.
        /// </summary>
        public void resetMyAvatar()
        {
            RoleData data = AppCC.instance.myPlayerApplicationController().getRoleData();
            List<int> avatarIDList = data.getAvatarList();
            foreach (int avatarID in avatarIDList)
            {
                // Ids with no outfit config are skipped, and the first type 1 outfit stops the
                // loop.
                RoleClothConfigData config = CDMC.instance.getData(ConfigDataType.AVATAR, avatarID) as RoleClothConfigData;
                if (config == null)
                {
                    continue;
                }
                if (config.getAvatarType() == 1)
                {
                    changeAvatarWithItemID(config.getId());
                    break;
                }
            }
        }

        private void changeAvatarWithItemID(int avatarID)
        {
            // The argument is looked up as an outfit config id; callers pass an item's base_id or
            // a config's id. Outfits of another avatar type leave the model unchanged.
            RoleClothConfigData avatarConfig = ConfigDataManagerCenter.getRoleClothConfig(avatarID);
            if (avatarConfig != null && avatarConfig.getAvatarType() == 1)
            {
                m_avatarAvatar.changeModel(avatarConfig.getAvatarID());
                m_avatarAvatar.playRoleBehavior(UIRoleRenderHookWrapper.BEHAVIOUR_STOP);
            }
        }

        /// <summary>
        /// The uid is stored before the item is checked, so a missing item still leaves it current,
        /// with empty slots.
        /// </summary>
        private void selectAvatar(string uid)
        {
            resetAvatarSlot();
            // The check mark is set before the uid is stored. setAvatarCheck matches by the uid
            // string it is given, so it marks the same entry either way.
            setAvatarCheck(uid);
            m_curAvatarUID = uid;
            ClientItem item = AppCC.instance.itemController.getItem(uid);
            if (item == null)
            {
                return;
            }
            RoleClothConfigData avatarConfig = CDMC.instance.getData(ConfigDataType.AVATAR, item.base_id) as RoleClothConfigData;
            // Common string 873 is formatted with the outfit's pet_rank for the rank button label.
            m_btnUp.m_userLabel.text = LanguageConfig.instance.getCommonString(873, item.pet_rank);
            if (!m_avatarDiamondCon.visible)
            {
                m_avatarDiamondCon.show();
            }
            changeAvatarWithItemID(item.base_id);
            // All slot wrappers are hidden first, so an outfit with fewer slots than the previous
            // one shows no leftovers.
            foreach (NPetDiamondItemWrapper petItem in m_avatarEquipList)
            {
                petItem.hide();
            }
            for (int i = 0; i < avatarConfig.getStoneTypeList().Count; ++i)
            {
                if (i >= m_avatarEquipList.Count)
                {
                    break;
                }
                NPetDiamondItemWrapper petItem = m_avatarEquipList[i];
                petItem.show();
                int itemid = 0;
                if (i < item.vStone.Count)
                {
                    itemid = item.vStone[i];
                }
                petItem.setAvatarDetails(itemid, i, item.pet_rank, item.base_id);
            }
            judgeAvatarHasEquipOrBetterStone(m_curAvatarUID);
        }

        private void selectLingShou(int selectid)
        {
            resetShouSlot();
            setLingShouCheck(selectid);
            // m_selectID is set before the record check, so a missing beast still becomes the
            // current one.
            m_selectID = selectid;
            // config is used below without a null check, so selectid must be a beast config id.
            LingShouConfigData config = CDMC.instance.getData(ConfigDataType.LINGSHOU, selectid) as LingShouConfigData;
            ClientLingShouInfo item = AppCC.instance.itemController.getLingShou(m_selectID);
            if (item == null)
            {
                return;
            }
            if (!m_ShouDiamondCon.visible)
            {
                m_ShouDiamondCon.show();
            }
            // Reloads the render texture only when the model changes. The param must already hold
            // an int; reset() sets it to 0.
            int modelid = (int)m_petAvatar.getParam();
            if (modelid != config.getConfigID())
            {
                AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(config.getConfigID(), m_petAvatar, UIRoleRenderHookWrapper.BEHAVIOUR_STOP);
                modelid = config.getConfigID();
                m_petAvatar.setParam(modelid);
            }

            foreach (NPetDiamondItemWrapper petItem in m_shouEquipList)
            {
                petItem.hide();
            }
            for (int i = 0; i < config.getStoneCount(); ++i)
            {
                if (i >= m_shouEquipList.Count)
                {
                    break;
                }
                NPetDiamondItemWrapper petItem = m_shouEquipList[i];
                petItem.show();
                int itemid = 0;
                if (i < item.stones.Count)
                {
                    itemid = item.stones[i];
                }
                // Beast slots get the beast level and lingshou_id. Outfit slots get the rank
                // instead, and companion slots get pet_lv.
                petItem.setLingShouDetails(itemid, i, item.level, item.lingshou_id);
            }
            judgeLingShouHasEquipOrBetterStone(m_selectID);
        }

        private void setNPetDetails(string uid)
        {
            resetNPetSlot();
            // m_curPetUID is stored before the item check, so a missing companion still becomes
            // current, with its slots cleared.
            m_curPetUID = uid;
            ClientItem item = AppCC.instance.itemController.getItem(m_curPetUID);
            if (item == null)
            {
                return;
            }
            if (!m_equipDiamondCon.visible)
            {
                m_equipDiamondCon.show();
            }
            // Wrappers are reset and hidden again after resetNPetSlot, and then only the
            // configured count is shown.
            foreach (NPetDiamondItemWrapper title in m_diamondList)
            {
                title.reset();
                title.hide();
            }
            NPetConfigData petConfig = CDMC.instance.getData(ConfigDataType.NPET, item.base_id) as NPetConfigData;
            for (int i = 0; i < petConfig.getStoneCount(); ++i)
            {
                if (i >= m_diamondList.Count)
                {
                    break;
                }
                NPetDiamondItemWrapper petItem = m_diamondList[i];
                petItem.show();
                int itemid = 0;
                if (i < item.vStone.Count)
                {
                    itemid = item.vStone[i];
                }
                // Companion slots get pet_lv and the base id along with the gem id and index.
                petItem.setDetails(itemid, i, item.pet_lv, item.base_id);
            }
            judgeNPetHasEquipOrBetterStone(m_curPetUID);
        }

        public void judgeNPetHasEquipOrBetterStone(string uid)
        {
            // The slot count comes from the item found by uid, while each flag is queried for
            // m_curPetUID. setNPetDetails passes m_curPetUID, so both name one companion.
            ClientItem item = AppCC.instance.itemController.getItem(uid);
            if (item == null)
            {
                return;
            }
            NPetConfigData petConfig = CDMC.instance.getData(ConfigDataType.NPET, item.base_id) as NPetConfigData;
            for (int i = 0; i < petConfig.getStoneCount(); ++i)
            {
                if (i >= m_diamondList.Count)
                {
                    break;
                }
                NPetDiamondItemWrapper petItem = m_diamondList[i];
                bool isShow = AppCC.instance.uiController.canNPetHasBetterStoneOrCanEquipStone(m_curPetUID, i);
                if (isShow)
                {
                    petItem.m_userWrapper.show();
                }
                else
                {
                    petItem.m_userWrapper.hide();
                }
            }
        }

        public void judgeAvatarHasEquipOrBetterStone(string uid)
        {
            ClientItem item = AppCC.instance.itemController.getItem(uid);
            if (item == null)
            {
                return;
            }
            RoleClothConfigData petConfig = CDMC.instance.getData(ConfigDataType.AVATAR, item.base_id) as RoleClothConfigData;
            for (int i = 0; i < petConfig.getStoneTypeList().Count; ++i)
            {
                if (i >= m_avatarEquipList.Count)
                {
                    break;
                }
                NPetDiamondItemWrapper petItem = m_avatarEquipList[i];
                // Unlike the companion and beast versions, this one queries with the uid argument.
                bool isShow = AppCC.instance.uiController.canAvatarHasBetterStoneOrCanEquipStone(uid, i);
                if (isShow)
                {
                    petItem.m_userWrapper.show();
                }
                else
                {
                    petItem.m_userWrapper.hide();
                }
            }
        }

        protected void resetDiamonList()
        {
            // Each cell is reset and its notice hidden. setDiamondList then fills from index 0, so
            // cells past the filled count stay empty.
            foreach (FuWenItemWrapper item in m_mySelectList)
            {
                item.reset();
                item.m_noticeSP.hide();
            }
        }

        /// <summary>
        /// Plays the slot effect only when the set request matches the tab on screen and its slot
        /// has a wrapper. Removals, with an empty item_id, play nothing.
        /// </summary>
        public void onSetStone(MessagePetSetStoneReq msg)
        {
            if (msg.item_id.Equals(string.Empty))
            {
                return;
            }
            // Both the tab on screen and the request type must match. Example: a WEAPON request
            // that arrives while the beast tab is shown plays nothing.
            if (m_curShowType == NPET && msg.type == NPET)
            {
                // The slot is checked against the wrapper count, so a slot past the last wrapper
                // plays nothing.
                if (msg.slot >= m_diamondList.Count)
                {
                    return;
                }
                NPetDiamondItemWrapper item = m_diamondList[msg.slot];
                item.m_effect.play(string.Empty);
            }
            else if (m_curShowType == AVATAR && msg.type == AVATAR)
            {
                if (msg.slot >= m_avatarEquipList.Count)
                {
                    return;
                }
                NPetDiamondItemWrapper item = m_avatarEquipList[msg.slot];
                item.m_effect.play(string.Empty);
            }
            else if (m_curShowType == WEAPON && msg.type == WEAPON)
            {
                if (msg.slot >= m_weaponList.Count)
                {
                    return;
                }
                NPetDiamondItemWrapper item = m_weaponList[msg.slot];
                item.m_effect.play(string.Empty);
            }
            else if (m_curShowType == LINGSHOU && msg.type == LINGSHOU)
            {
                if (msg.slot >= m_shouEquipList.Count)
                {
                    return;
                }
                NPetDiamondItemWrapper item = m_shouEquipList[msg.slot];
                item.m_effect.play(string.Empty);
            }
        }

        /// <summary>
        /// Sorts gems by base_id ascending only. The configs fetched here are not used.
        /// </summary>
        private int Compare(ClientItem itemX, ClientItem itemY)
        {
            ItemConfigData configX = (ItemConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ITEM, itemX.base_id);
            ItemConfigData configY = (ItemConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ITEM, itemY.base_id);
            // Only base_id decides the order. List.Sort is not stable, so gems with equal base_id
            // may appear in any order.
            return UtilityFunction.compareInt(itemX.base_id, itemY.base_id);
        }

        /// <summary>
        /// Refills the bag grid with owned gems that fit the current target's slot types, packed
        /// from the start. The loop stops when the grid is full. If the target is unknown, such as
        /// no companion selected, every gem is shown unfiltered.
        /// </summary>
        public void setDiamondList()
        {
            resetDiamonList();
            // The companion and outfit items are both looked up whatever the tab. Only the one
            // matching m_curShowType filters below.
            ClientItem petItem = AppCC.instance.itemController.getItem(m_curPetUID);
            ClientItem avatarItem = AppCC.instance.itemController.getItem(m_curAvatarUID);
            RoleClothConfigData avatarConfig = null;
            if (avatarItem != null)
            {
                avatarConfig = CDMC.instance.getData(ConfigDataType.AVATAR, avatarItem.base_id) as RoleClothConfigData;
            }
            NPetConfigData petConfig = null;
            // The beast config is fetched for m_selectID on each refill.
            LingShouConfigData lconfig = CDMC.instance.getData(ConfigDataType.LINGSHOU, m_selectID) as LingShouConfigData;
            // petConfig stays null unless the companion tab is on screen with a selected
            // companion, which leaves the companion filter below inactive.
            if (petItem != null && m_curShowType == NPET)
            {
                petConfig = CDMC.instance.getData(ConfigDataType.NPET, petItem.base_id) as NPetConfigData;
            }
            List<ClientItem> itemList = ApplicationControllerCenter.getInstance().itemController.getItemListByFuncType(ItemConfigData.FUN_TYPE_DIAMOND);
            // Gems are ordered by base_id before packing.
            itemList.Sort(Compare);
            int index = 0;
            foreach (ClientItem item in itemList)
            {
                if (index >= m_mySelectList.Count)
                {
                    break;
                }
                ItemConfigData stoneConfig = ConfigDataManagerCenter.getItemConfig(item.base_id);
                if (stoneConfig == null)
                {
                    continue;
                }
                // The cell is picked before filtering, and a skipped gem leaves index unchanged,
                // so the next accepted gem lands in the same cell. Example: gems A, B and C where
                // B does not fit go to cells 0 and 1.
                FuWenItemWrapper wrapper = m_mySelectList[index];
                if (petConfig != null && m_curShowType == NPET)
                {
                    bool canhold = petConfig.isStoneType(stoneConfig.getDiamondType());
                    if (!canhold)
                    {
                        continue;
                    }
                }
                else if (avatarConfig != null && m_curShowType == AVATAR)
                {
                    bool canhold = avatarConfig.isStoneType(stoneConfig.getDiamondType());
                    if (!canhold)
                    {
                        continue;
                    }
                }
                else if (lconfig != null && m_curShowType == LINGSHOU)
                {
                    bool canhold = lconfig.isStoneType(stoneConfig.getDiamondType());
                    if (!canhold)
                    {
                        continue;
                    }
                }
                else if (m_curShowType == WEAPON)
                {
                    // The weapon and its configs are fetched again for each gem. A missing weapon
                    // config skips that gem rather than showing it.
                    ClientWeapon curWeapon = AppCC.instance.itemController.getCurEquipWeapon();
                    WeaponConfigData config = CDMC.instance.getData(ConfigDataType.WEAPON, curWeapon.weaponid) as WeaponConfigData;
                    if (config == null)
                    {
                        continue;
                    }
                    WeaponTempleteConfigData tconfig = CDMC.instance.getData(ConfigDataType.WEAPON_TEMPLETE, config.getTemplete()) as WeaponTempleteConfigData;
                    bool canhold = tconfig.isStoneType(stoneConfig.getDiamondType());
                    if (!canhold)
                    {
                        continue;
                    }
                }
                // Only an accepted gem fills a cell and advances index.
                wrapper.setDetails(item);
                index++;
            }
            // The bag view scrolls back to the top after each refill.
            m_scrollWrapper.scrollToTop(true);
        }

        public int getCurShowType()
        {
            // This is 0 until reset first sets the companion tab.
            return m_curShowType;
        }

        public string getCurPetUID()
        {
            // Returns string.Empty when no companion is selected.
            return m_curPetUID;
        }

        public string getCurAvatarUID()
        {
            // Returns string.Empty when no outfit is selected.
            return m_curAvatarUID;
        }

        /// <summary>
        /// Handles the buy-open-slot prompt. The slot sent is recomputed as the first locked slot
        /// (-1), and nothing is sent when none is left. For beasts, item_id carries the beast id as
        /// a string.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            // param is the tag given to showPromptCostBox, so it must be a string.
            string promptTag = (string)param;
            // Only Ok sends a request; other buttons end the call.
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                // Tags are matched with Contains, so a tag containing one of these words takes the
                // first matching branch, in this order.
                if (promptTag.Contains("slotWeapon"))
                {
                    // For weapons, item_id carries the weapon uniqueid, and the slot is the first
                    // -1 entry.
                    m_msg.item_id = AppCC.instance.itemController.getCurEquipWeapon().uniqueid;
                    m_msg.slot = getWeaponEmptySlot();
                    m_msg.type = WEAPON;
                    // When nothing is sent, m_msg keeps -1 and its other fields; the next send
                    // rewrites them.
                    if (m_msg.slot == -1)
                    {
                        return;
                    }
                    ApplicationFacade.getInstance().SendNotification("OPEN_SLOT_DO", m_msg);
                }
                else if (promptTag.Contains("slotNpet"))
                {
                    // For companions, item_id carries m_curPetUID.
                    m_msg.item_id = m_curPetUID;
                    m_msg.slot = getCurPetEmptySlot();
                    m_msg.type = NPET;
                    if (m_msg.slot == -1)
                    {
                        return;
                    }
                    ApplicationFacade.getInstance().SendNotification("OPEN_SLOT_DO", m_msg);
                }
                else if (promptTag.Contains("slotLingShou"))
                {
                    m_msg.item_id = m_selectID.ToString();
                    m_msg.slot = getCurLingShouEmptySlot();
                    m_msg.type = LINGSHOU;
                    if (m_msg.slot == -1)
                    {
                        return;
                    }
                    ApplicationFacade.getInstance().SendNotification("OPEN_SLOT_DO", m_msg);
                }
                else if (promptTag.Contains("slotAvatar"))
                {
                    // For outfits, item_id carries m_curAvatarUID.
                    m_msg.item_id = m_curAvatarUID;
                    m_msg.slot = getCurAvatarEmptySlot();
                    m_msg.type = AVATAR;
                    if (m_msg.slot == -1)
                    {
                        return;
                    }
                    ApplicationFacade.getInstance().SendNotification("OPEN_SLOT_DO", m_msg);
                }
            }
        }

        /// <summary>
        /// The first slot reading -1, which these getters treat as locked. Throws if the current
        /// companion item is missing.
        /// </summary>
        private int getCurPetEmptySlot()
        {
            ClientItem item = AppCC.instance.itemController.getItem(m_curPetUID);
            // Example: vStone [305, 0, -1, -1] returns 2, while [305, 0] returns -1, because a 0
            // entry is empty, not locked.
            for (int i = 0; i < item.vStone.Count; ++i)
            {
                int itemid = item.vStone[i];
                if (itemid == -1)
                {
                    return i;
                }
            }
            return -1;
        }

        private int getCurAvatarEmptySlot()
        {
            // Outfit version. It reads m_curAvatarUID and throws when that uid names no item.
            ClientItem item = AppCC.instance.itemController.getItem(m_curAvatarUID);
            for (int i = 0; i < item.vStone.Count; ++i)
            {
                int itemid = item.vStone[i];
                if (itemid == -1)
                {
                    return i;
                }
            }
            return -1;
        }

        private int getCurLingShouEmptySlot()
        {
            // Beast version over stones, for the beast in m_selectID. A missing record throws.
            ClientLingShouInfo item = AppCC.instance.itemController.getLingShou(m_selectID);
            for (int i = 0; i < item.stones.Count; ++i)
            {
                int itemid = item.stones[i];
                if (itemid == -1)
                {
                    return i;
                }
            }
            return -1;
        }

        private int getWeaponEmptySlot()
        {
            // Weapon version over the equipped weapon's vStone. It needs an equipped weapon.
            ClientWeapon curWeapon = AppCC.instance.itemController.getCurEquipWeapon();
            for (int i = 0; i < curWeapon.vStone.Count; ++i)
            {
                int itemid = curWeapon.vStone[i];
                if (itemid == -1)
                {
                    return i;
                }
            }
            return -1;
        }

        public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            if (param == null)
            {
                return;
            }
            if (param is string)
            {
                string str = (string)param;
            }
        }

        private void setPetCheck(NPetEquipItemWrapper wrapper)
        {
            // Marks the passed entry and unmarks the rest.
            foreach (NPetEquipItemWrapper item in m_equipPetList)
            {
                if (item.Equals(wrapper))
                {
                    item.m_selectFilter.show();
                }
                else
                {
                    item.m_selectFilter.hide();
                }
            }
        }

        private void setLingShouCheck(int select)
        {
            foreach (ButtonHookWrapper item in m_ShouSelectList)
            {
                // Hidden entries are skipped before their param is cast, and they keep whatever
                // mark they had.
                if (!item.visible)
                {
                    continue;
                }
                LingShouConfigData data = (LingShouConfigData)item.getParam();
                if (data.getId() == select)
                {
                    item.m_selectFilter.show();
                }
                else
                {
                    item.m_selectFilter.hide();
                }
            }
        }

        private void setAvatarCheck(string select)
        {
            foreach (ButtonHookWrapper item in m_avatarSelectList)
            {
                // Hidden outfit entries are skipped the same way before their param is cast to
                // string.
                if (!item.visible)
                {
                    continue;
                }
                string data = (string)item.getParam();
                if (data.Equals(select))
                {
                    item.m_selectFilter.show();
                }
                else
                {
                    item.m_selectFilter.hide();
                }
            }
        }

        /// <summary>
        /// Routes clicks on hook items by buttonKey. Companion and outfit entries with an empty uid
        /// param are ignored.
        /// </summary>
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("slot"))
            {
                onSelectSlot(wrapper as NPetDiamondItemWrapper);
            }
            else if (wrapper.buttonKey.Equals("pet"))
            {
                NPetEquipItemWrapper equip = wrapper as NPetEquipItemWrapper;
                // The entry param is cast to string, and an empty uid marks an entry with no
                // companion.
                string petuid = (string)wrapper.getParam();
                if (petuid.Equals(string.Empty))
                {
                    return;
                }
                setPetCheck(wrapper as NPetEquipItemWrapper);
                setNPetDetails(petuid);
                // After a new target is chosen, the bag is refiltered for its slot types.
                setDiamondList();
            }
            else if (wrapper.buttonKey.Equals("lingshou"))
            {
                // The beast id is read from the config object held in the entry param.
                LingShouConfigData data = (LingShouConfigData)wrapper.getParam();
                selectLingShou(data.getId());
                setDiamondList();
            }
            else if (wrapper.buttonKey.Equals("avatar"))
            {
                string selectid = (string)wrapper.getParam();
                if (selectid.Equals(string.Empty))
                {
                    return;
                }
                setAvatarCheck(selectid);
                selectAvatar(selectid);
                setDiamondList();
            }
        }

        private void setCheck(string buttonkey)
        {
            foreach (UIImageButtonWrapper wrapper in m_toggleList)
            {
                // The tab whose buttonKey equals the argument shows its m_noticeSP, and the others
                // hide theirs.
                if (buttonkey.Equals(wrapper.buttonKey))
                {
                    wrapper.m_noticeSP.show();
                }
                else
                {
                    wrapper.m_noticeSP.hide();
                }
            }
        }

        private void resetAvatarEquip()
        {
            // Hiding the slot panel and clearing the uid makes updateAvatarList fall back to the
            // first owned outfit.
            m_avatarDiamondCon.hide();
            m_curAvatarUID = string.Empty;
        }

        private void resetShouEquip()
        {
            // With m_selectID at 0, updateShouList selects the first active beast.
            m_ShouDiamondCon.hide();
            m_selectID = 0;
        }

        private void resetNPetEquip()
        {
            // With m_curPetUID empty, updatePetEquipState picks the first entry holding a
            // companion.
            m_equipDiamondCon.hide();
            m_curPetUID = string.Empty;
        }

        /// <summary>
        /// Handles buttons. One-key merge starts local CD record 9999 for m_composeCD seconds and
        /// disables the button before sending. The caller has to enable it again later. Tab
        /// switches do nothing if that tab is already shown, except for beasts, which always
        /// rebuild. Weapon, outfit and beast tabs also check system-open ids 104, 204 and 179.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // The merge button is matched by reference before any buttonKey test.
            if (wrapper.Equals(m_btnOne))
            {
                if (msg == null)
                {
                    msg = new MessageItemMergeReq();
                }
                // The same request object is rewritten on each click with itemid 0, count 0 and
                // onekey 1.
                msg.itemid = 0;
                msg.count = 0;
                msg.onekey = 1;
                // The cooldown record with cdtype 9999 is fetched or created, then its lefttime is
                // set to m_composeCD and it is added back.
                ClientCDInfo cdInfo = AppCC.instance.myPlayerController.getCDInfo(9999);
                if (cdInfo == null)
                {
                    cdInfo = new ClientCDInfo();
                    cdInfo.cdtype = 9999;
                }
                cdInfo.lefttime = m_composeCD;
                AppCC.instance.myPlayerController.addCDInfo(cdInfo);
                // The button is disabled before the notification is sent.
                wrapper.isEnabled = false;
                ApplicationFacade.getInstance().SendNotification("STONE_COMPOSE_DO", msg);
            }
            else if (wrapper.Equals(m_btnUp))
            {
                // The rank-up request carries m_curAvatarUID, which is string.Empty when no outfit
                // is selected.
                ApplicationFacade.getInstance().SendNotification("LV_AVATAR_DO", m_curAvatarUID);
            }
            else if (wrapper.buttonKey.Equals("weapon"))
            {
                bool isopen = AppCC.instance.myPlayerApplicationController().isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_WeaponEnter);
                if (!isopen)
                {
                    string openHint = ConfigDataManagerCenter.getOpenStrWithoutSystemName((int)com.bridano.v2.enm.kSysID.enmSystemID_WeaponEnter);
                    AppCC.instance.promptController.showPromptGuideBox(openHint, true);
                    return;
                }
                // The open check runs before the same-tab check, so a closed weapon system shows
                // its hint even while the weapon tab is shown.
                if (m_curShowType == WEAPON)
                {
                    return;
                }

                setCheck(wrapper.buttonKey);
                m_weaponContain.show();
                m_petContain.hide();
                m_lingShouContain.hide();
                m_avatarContain.hide();
                // m_curShowType is set only after updateWeaponInfo, then setDiamondList filters by
                // the new type. Keep that order.
                updateWeaponInfo();
                m_curShowType = WEAPON;
                setDiamondList();
            }
            else if (wrapper.buttonKey.Equals("npet"))
            {
                // The companion tab has no system-open check.
                if (m_curShowType == NPET)
                {
                    return;
                }
                setCheck(wrapper.buttonKey);
                m_weaponContain.hide();
                m_lingShouContain.hide();
                m_petContain.show();
                m_avatarContain.hide();
                // Clearing the selection here makes updatePetEquipState select the first equipped
                // companion. Example: entries A, empty and B choose A.
                resetNPetEquip();
                updatePetEquipState();
                m_curShowType = NPET;
                setDiamondList();
            }
            else if (wrapper.buttonKey.Equals("avatar"))
            {
                // Here the same-tab check runs before the open check, the reverse of the weapon
                // order.
                if (m_curShowType == AVATAR)
                {
                    return;
                }
                bool isopen = AppCC.instance.myPlayerApplicationController().isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_AvatarStone);
                if (!isopen)
                {
                    string openHint = ConfigDataManagerCenter.getOpenStrWithoutSystemName((int)com.bridano.v2.enm.kSysID.enmSystemID_AvatarStone);
                    AppCC.instance.promptController.showPromptGuideBox(openHint, true);
                    return;
                }
                // The player model is bound to the outfit render view before the list selects and
                // drives it.
                ApplicationControllerCenter.getInstance().textureRenderApplicationController().trySetMyRenderTexture(m_avatarAvatar, UIRoleRenderHookWrapper.BEHAVIOUR_STOP);
                m_avatarAvatar.playRoleBehavior(UIRoleRenderHookWrapper.BEHAVIOUR_STOP);
                setCheck(wrapper.buttonKey);
                m_weaponContain.hide();
                m_lingShouContain.hide();
                m_petContain.hide();
                m_avatarContain.show();
                // Clearing m_curAvatarUID lets updateAvatarList pick the first owned outfit.
                resetAvatarEquip();
                updateAvatarList(true);
                m_curShowType = AVATAR;
                setDiamondList();
            }
            else if (wrapper.buttonKey.Equals("lingshou"))
            {
                bool isopen = AppCC.instance.myPlayerApplicationController().isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_LingShou);
                if (!isopen)
                {
                    string openHint = ConfigDataManagerCenter.getOpenStrWithoutSystemName((int)com.bridano.v2.enm.kSysID.enmSystemID_LingShou);
                    AppCC.instance.promptController.showPromptGuideBox(openHint, true);
                    return;
                }
                setCheck(wrapper.buttonKey);
                m_weaponContain.hide();
                m_lingShouContain.show();
                m_petContain.hide();
                m_avatarContain.hide();
                // Clearing m_selectID lets updateShouList pick the first active beast.
                resetShouEquip();
                updateShouList(true);
                m_curShowType = LINGSHOU;
                setDiamondList();
            }
            else if (wrapper.buttonKey.Equals("fuwen"))
            {
                // Bag cells hold their ClientItem as param, and an empty cell's null param ends
                // the call.
                ClientItem item = (ClientItem)wrapper.getParam();
                if (item == null)
                {
                    return;
                }
                // A bag gem click sends tips with m_bool false. m_value is the gem's base id and
                // m_param2 its item uid. m_param names the current target in the same form the set
                // request uses.
                m_vo.m_key = m_curShowType;
                m_vo.m_value = item.base_id;
                if (m_curShowType == NPET)
                {
                    m_vo.m_param = m_curPetUID;
                }
                else if (m_curShowType == AVATAR)
                {
                    m_vo.m_param = m_curAvatarUID;
                }
                else if (m_curShowType == WEAPON)
                {
                    m_vo.m_param = AppCC.instance.itemController.getCurEquipWeapon().uniqueid;
                }
                else if (m_curShowType == LINGSHOU)
                {
                    m_vo.m_param = m_selectID.ToString();
                }
                // m_value2 is not written here, so it keeps the slot index from the last slot
                // click.
                m_vo.m_param2 = item.item_id;
                m_vo.m_bool = false;
                ApplicationFacade.getInstance().SendNotification("SHOW_STONE_TIPS", m_vo);
            }
        }

        /// <summary>
        /// Button double-clicks are ignored.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        /// <summary>
        /// Button presses are ignored.
        /// </summary>
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Returns the bag cell at a flat index, in row order, or null when out of range.
        /// </summary>
        public GameObject getItemByIndex(int index)
        {
            // The null and range checks let callers probe any index, even before the grid is
            // built.
            if (m_mySelectList != null && m_mySelectList.Count > 0 && index >= 0 && index < m_mySelectList.Count)
            {
                return m_mySelectList[index].gameObject;
            }
            return null;
        }
    }
}
