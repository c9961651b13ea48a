/*
 * Runs a pet enhancement panel in which other pet items are queued into a fixed row of slots as
 * feed for the selected pet. m_addShitDic maps each slot index, fixed in onInitWrapper from the
 * order of m_shitList, to the UIDs queued there; a slot holds copies of one UID up to that item's
 * feed limit. addShit, removeShit and the auto-fill loop change that map and then call
 * updateEnhanceExpInfo, which sums the queued experience into m_curAddExp, prices it, and redraws
 * the level, attribute and progress-bar previews. onSelectPet must run before the slots are used,
 * and tryFeed packs every queued UID into one MessagePetEnhanceReq sent with the "ENHANCE_PET_DO"
 * notification.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using com.bridano.v2.item;
    using UnityEngine;

    public class NPetEnhanceWrapper : UIParamWrapper, IPromptEventListener, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        /// <summary>
        /// Experience from all queued items, rebuilt by updateEnhanceExpInfo. Adding it to the
        /// pet's pet_exp gives the previewed experience used by addShit, getTargetExp and
        /// tryAutoAddShit.
        /// </summary>
        private int m_curAddExp;
        public UIImageButtonWrapper m_btnAuto;
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnFeed;
        /// <summary>
        /// item_id of the selected pet. It is an empty string from onInitWrapper until onSelectPet,
        /// and the click handlers ignore slot and button input while it is empty.
        /// </summary>
        private string m_curPetUID;
        /// <summary>
        /// Slot index to queued UIDs. Keys 0..m_shitList.Count-1 are created once in onInitWrapper,
        /// and the lists are only cleared afterwards, never removed, so loops can index it with any
        /// slot position.
        /// </summary>
        private Dictionary<int, List<string>> m_addShitDic;
        public List<CyviDor.TextFieldWrapper> m_attrList;
        /// <summary>
        /// The label's param holds a tag: empty, "lv" followed by a required role level, or "full".
        /// onSelectShit and tryAutoAddShit read it to refuse input before touching any slot.
        /// </summary>
        public CyviDor.TextFieldWrapper m_confirmTxt;
        /// <summary>
        /// The param set on this wrapper is 1 when the owned amount covers the cost and 0 when it
        /// does not. tryFeed reads it before sending.
        /// </summary>
        public CyviDor.TextFieldWrapper m_needGameCoinTxt;
        /// <summary>
        /// Besides drawing the bar, this wrapper's param carries the level-step count for
        /// onEnhanceUpNoti.
        /// </summary>
        public UIProgressBarWrapper m_enPB;
        public PlusNumWrapper m_levelNextTxt;
        public PlusNumWrapper m_levelTxt;
        /// <summary>
        /// The ClientItem passed to onSelectPet. updateEnhanceExpInfo reads its level, experience
        /// and stats instead of looking the pet up again.
        /// </summary>
        private ClientItem m_petInfo;
        /// <summary>
        /// Created on first feed and reused afterwards, with its UID list cleared on each call.
        /// </summary>
        private MessagePetEnhanceReq m_msg;
        /// <summary>
        /// Buffer returned by getShitIDList. Each call refills and returns the same instance, so a
        /// list a caller holds changes on the next call.
        /// </summary>
        private List<string> m_shitListID;
        /// <summary>
        /// Slot widgets in display order. A widget's position is its key in m_addShitDic, and
        /// updateEnhanceExpInfo and tryFeed show or hide the last one.
        /// </summary>
        public List<ButtonHookWrapper> m_shitList;

        /// <summary>
        /// Toggles one UID from the selection list. It compares the owned stack size with the
        /// copies queued across all slots, adds a copy while more remain, removes a single owned
        /// item that is already queued, and otherwise adds only when nothing of that UID is queued
        /// yet.
        /// </summary>
        public void addOrRemoveShit(string uid)
        {
            int count = 0;
            ClientItem item = AppCC.instance.itemController.getItem(uid);
            if (item != null)
            {
                count = item.count;
            }
            // Counts copies in every slot, because a stack larger than one slot's feed limit can
            // spread over several slots.
            int queuedCount = 0;
            foreach (List<string> slotUIDs in this.m_addShitDic.Values)
            {
                using (List<string>.Enumerator enumerator2 = slotUIDs.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        if (enumerator2.Current.Equals(uid))
                        {
                            queuedCount++;
                        }
                    }
                }
            }
            // Examples: owning 3 with 1 queued adds a copy. Owning 1 with 1 queued removes it from
            // whichever slot holds it. Owning 1 with 0 queued reaches the last branch and adds it.
            // Owning 3 with 3 queued matches no branch, so nothing changes.
            if ((queuedCount < count) && (count > 1))
            {
                this.addShit(uid, true);
            }
            else if ((queuedCount == count) && (count == 1))
            {
                this.removeShit(uid, -1);
            }
            else if ((queuedCount != count) || (count <= 1))
            {
                if (queuedCount == 0)
                {
                    this.addShit(uid, true);
                }
            }
        }

        /// <summary>
        /// Queues one copy of uid for the current pet and returns whether it was placed. The checks
        /// run in a fixed order: both items exist, the role meets the next pet level's requirement,
        /// the preview is below max level, the preview after this item stays within the role-level
        /// allowance, and there is slot room. On a failure with needNotice it shows a prompt and
        /// sends "ADD_PET_SHIT_WRONG". tryAutoAddShit passes false to stay silent.
        /// </summary>
        public bool addShit(string uid, bool needNotice = true)
        {
            ClientItem petItem = AppCC.instance.itemController.getItem(this.m_curPetUID);
            if (petItem == null)
            {
                return false;
            }
            ClientItem foodItem = AppCC.instance.itemController.getItem(uid);
            if (foodItem == null)
            {
                return false;
            }
            NPetConfigData petConfig = ConfigDataManagerCenter.getInstance().getData(0xc2, (long) petItem.base_id) as NPetConfigData;
            int maxEnhance = petConfig.getMaxEnhance();
            // Requirement for the pet's next level. When that level has no config, needRoleLevel
            // stays 0 and the role check passes.
            NPetEnhanceConfigData configByLevel = ConfigDataManagerCenter.getConfigByLevel(petConfig.getEnhanceID(), petItem.pet_lv + 1);
            int needRoleLevel = 0;
            if (configByLevel != null)
            {
                needRoleLevel = configByLevel.getNeedRoleLevel();
            }
            if (AppCC.instance.myPlayerController.getRoleData().getLevel() < needRoleLevel)
            {
                if (needNotice)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x3a0, new object[] { needRoleLevel }), true, PromptDefine.AudioStyle.Common);
                    ApplicationFacade.getInstance().SendNotification("ADD_PET_SHIT_WRONG");
                }
                return false;
            }
            NPetConfigData foodConfig = ConfigDataManagerCenter.getInstance().getData(0xc2, (long) foodItem.base_id) as NPetConfigData;
            int addExp = foodConfig.getAddExp();
            // The checks use the cumulative preview, so each copy is judged after everything
            // already queued. Example: pet_exp 100 with 50 queued gives curExp 150, and a food
            // worth 30 gives targetExp 180.
            int curExp = this.m_curAddExp + petItem.pet_exp;
            NPetEnhanceConfigData curConfig = ConfigDataManagerCenter.getConfigByExp(petConfig.getEnhanceID(), (long) curExp);
            int curLevel = curConfig.getLevel();
            if (curLevel >= maxEnhance)
            {
                if (needNotice)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x3a1, new object[0]), true, PromptDefine.AudioStyle.Common);
                    ApplicationFacade.getInstance().SendNotification("ADD_PET_SHIT_WRONG");
                }
                return false;
            }
            int targetExp = curExp + addExp;
            NPetEnhanceConfigData targetConfig = ConfigDataManagerCenter.getConfigByExp(petConfig.getEnhanceID(), (long) targetExp);
            // Example: role level 20 with levelOverLimit 5 allows a previewed level of 25 and
            // refuses 26.
            int levelOverLimit = ConfigDataManagerCenter.getConstConfig(0x4d).getFirstIntValue();
            int roleLevel = AppCC.instance.myPlayerController.getRoleData().getLevel();
            if (targetConfig.getLevel() > (roleLevel + levelOverLimit))
            {
                if (needNotice)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x664, new object[] { levelOverLimit }), true, PromptDefine.AudioStyle.Common);
                    ApplicationFacade.getInstance().SendNotification("ADD_PET_SHIT_WRONG");
                }
                return false;
            }
            if (this.isShitFull())
            {
                if (needNotice)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x3b9, new object[] { this.m_shitList.Count }), true, PromptDefine.AudioStyle.Common);
                    ApplicationFacade.getInstance().SendNotification("ADD_PET_SHIT_WRONG");
                }
                return false;
            }
            // Covers a UID that has no empty slot and no matching slot below its limit. It shows
            // the same message as the full case.
            if (!this.canThisUIDSlot(uid))
            {
                if (needNotice)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x3b9, new object[] { this.m_shitList.Count }), true, PromptDefine.AudioStyle.Common);
                    ApplicationFacade.getInstance().SendNotification("ADD_PET_SHIT_WRONG");
                }
                return false;
            }
            int feedLimit = foodConfig.getFeedLimit();
            int emptySlot = -1;
            bool isStacked = false;
            // Scans the slots in index order. The first slot that already holds this UID and is
            // under the food's feed limit gets another copy, which ends the scan. Otherwise the
            // first empty slot seen is remembered. Example: feed limit 5, slot 0 holding 5 copies
            // of A, slot 1 empty: A goes to slot 1.
            for (int i = 0; i < this.m_shitList.Count; i++)
            {
                ButtonHookWrapper wrapper = this.m_shitList[i];
                List<string> slotUIDs = this.m_addShitDic[i];
                bool hasUID = false;
                using (List<string>.Enumerator enumerator = slotUIDs.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        if (enumerator.Current.Equals(uid))
                        {
                            hasUID = true;
                            break;
                        }
                    }
                }
                if (hasUID && (slotUIDs.Count < feedLimit))
                {
                    isStacked = true;
                    slotUIDs.Add(uid);
                    wrapper.m_Txt.text = slotUIDs.Count.ToString();
                    break;
                }
                if ((slotUIDs.Count == 0) && (emptySlot == -1))
                {
                    emptySlot = i;
                }
            }
            // A new slot gets its icon hooked from the food's base_id and pet_rank. Stacking onto
            // an existing slot only updates its count text.
            if (!isStacked && (emptySlot >= 0))
            {
                ButtonHookWrapper emptyWrapper = this.m_shitList[emptySlot];
                List<string> emptySlotUIDs = this.m_addShitDic[emptySlot];
                UIUtility.hookPetData(foodItem.base_id, string.Empty, emptyWrapper, foodItem.pet_rank);
                emptySlotUIDs.Add(uid);
                emptyWrapper.m_Txt.text = emptySlotUIDs.Count.ToString();
            }
            // Refreshes cost, preview and m_curAddExp so that the next addShit call checks against
            // the new total.
            this.updateEnhanceExpInfo();
            return true;
        }

        /// <summary>
        /// Returns true when any slot is empty, or when a slot whose first UID equals addUID is
        /// still below that item's feed limit. A slot holding another UID is skipped, and so is a
        /// matching slot whose item or config cannot be resolved.
        /// </summary>
        public bool canThisUIDSlot(string addUID)
        {
            using (Dictionary<int, List<string>>.ValueCollection.Enumerator enumerator = this.m_addShitDic.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    int feedLimit;
                    List<string> slotUIDs = enumerator.Current;
                    if (slotUIDs.Count == 0)
                    {
                        return true;
                    }
                    if (slotUIDs[0].Equals(addUID))
                    {
                        ClientItem item = AppCC.instance.itemController.getItem(slotUIDs[0]);
                        if (item != null)
                        {
                            NPetConfigData data = CDMC.instance.getData(0xc2, (long) item.base_id) as NPetConfigData;
                            if (data == null)
                            {
                                continue;
                            }
                            feedLimit = data.getFeedLimit();
                            if (slotUIDs.Count < feedLimit)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true only when no slot is empty and every slot with a resolvable item and config
        /// has reached its feed limit. A slot whose item is missing or has no config counts as
        /// full. Example: four slots with limit 5 holding 5, 5, 5 and 2 give false.
        /// </summary>
        public bool isShitFull()
        {
            using (Dictionary<int, List<string>>.ValueCollection.Enumerator enumerator = this.m_addShitDic.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    List<string> slotUIDs = enumerator.Current;
                    if (slotUIDs.Count == 0)
                    {
                        return false;
                    }
                    ClientItem item = AppCC.instance.itemController.getItem(slotUIDs[0]);
                    if (item != null)
                    {
                        NPetConfigData data = CDMC.instance.getData(0xc2, (long) item.base_id) as NPetConfigData;
                        if (data == null)
                        {
                            continue;
                        }
                        int feedLimit = data.getFeedLimit();
                        if (slotUIDs.Count < feedLimit)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies of uid queued in total. Since a slot holds only one UID, matching on the first
        /// entry counts whole slots. tryAutoAddShit subtracts this from the owned count to find the
        /// units still free.
        /// </summary>
        public int getShitUIDTotleCount(string uid)
        {
            int total = 0;
            using (Dictionary<int, List<string>>.ValueCollection.Enumerator enumerator = this.m_addShitDic.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    List<string> slotUIDs = enumerator.Current;
                    if ((slotUIDs.Count > 0) && slotUIDs[0].Equals(uid))
                    {
                        total += slotUIDs.Count;
                    }
                }
            }
            return total;
        }

        /// <summary>
        /// Flattens all slots into one list with one entry per queued copy, so a UID queued three
        /// times appears three times.
        /// </summary>
        public List<string> getShitIDList()
        {
            if (this.m_shitListID == null)
            {
                this.m_shitListID = new List<string>();
            }
            else
            {
                this.m_shitListID.Clear();
            }
            using (Dictionary<int, List<string>>.ValueCollection.Enumerator enumerator = this.m_addShitDic.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    this.m_shitListID.AddRange(enumerator.Current);
                }
            }
            return this.m_shitListID;
        }

        public string getCurUID()
        {
            return this.m_curPetUID;
        }

        /// <summary>
        /// Previewed total experience: the pet's stored experience plus everything queued. It
        /// returns 0 when the pet item is no longer found.
        /// </summary>
        public int getTargetExp()
        {
            ClientItem item = AppCC.instance.itemController.getItem(this.m_curPetUID);
            if (item == null)
            {
                return 0;
            }
            return (this.m_curAddExp + item.pet_exp);
        }

        /// <summary>
        /// Slot clicks do nothing until a pet is selected.
        /// </summary>
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            if (!this.m_curPetUID.Equals(string.Empty))
            {
                this.onSelectShit(wrapper);
            }
        }

        /// <summary>
        /// Plays tween queue 4 when the stored level-step count is above 1, meaning the preview
        /// crosses into a higher level, and queue 5 otherwise. Both use the parameters that
        /// updateEnhanceExpInfo stored with base.setParam.
        /// </summary>
        public void onEnhanceUpNoti()
        {
            UITweenerWrapperQueueParams tweenParams = (UITweenerWrapperQueueParams) base.getParam();
            int levelSteps = (int) this.m_enPB.getParam();
            if (levelSteps > 1)
            {
                UITweenerWrapperManager.instance.playTweenerQueueDX("NPetPF", 4, false, tweenParams, null, false);
            }
            else
            {
                UITweenerWrapperManager.instance.playTweenerQueueDX("NPetPF", 5, false, tweenParams, null, false);
            }
        }

        /// <summary>
        /// Confirmation for the prompt tagged "eat". It passes false so that tryFeed sends without
        /// asking again.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string promptKey = (string) param;
                if (promptKey.Equals("eat"))
                {
                    this.tryFeed(false);
                }
            }
        }

        /// <summary>
        /// Clears the slots and totals first, so that items queued for the previous pet do not
        /// carry over, then redraws for the new pet.
        /// </summary>
        public void onSelectPet(ClientItem item)
        {
            this.reset();
            this.m_curPetUID = item.item_id;
            this.m_petInfo = item;
            this.updateEnhanceExpInfo();
        }

        /// <summary>
        /// Handles a click on one slot. A "lv" tag only shows the role-level prompt. Otherwise an
        /// empty slot opens either the selection list or the pet acquisition view, and a filled
        /// slot gives back one copy from that slot.
        /// </summary>
        private void onSelectShit(ButtonHookWrapper wrapper)
        {
            string confirmTag = (string) this.m_confirmTxt.m_label.getParam();
            if (confirmTag.Contains("lv"))
            {
                // Example: the tag "lv35" yields 35 for the message.
                string levelText = confirmTag.Substring("lv".Length);
                int needLevel = int.Parse(levelText);
                string message = LanguageConfig.instance.getCommonString(0x5d2, new object[] { needLevel });
                AppCC.instance.promptController.showPromptGuideBox(message, true, PromptDefine.AudioStyle.Common);
            }
            else
            {
                // The "full" tag shows its prompt but does not return, so the slot click is still
                // handled below.
                if (confirmTag.Equals("full"))
                {
                    string fullMessage = LanguageConfig.instance.getCommonString(0x3a1, new object[0]);
                    AppCC.instance.promptController.showPromptGuideBox(fullMessage, true, PromptDefine.AudioStyle.Common);
                }
                ClientItem item = AppCC.instance.itemController.getItem(this.m_curPetUID);
                NPetConfigData data = ConfigDataManagerCenter.getInstance().getData(0xc2, (long) item.base_id) as NPetConfigData;
                ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(item.base_id);
                int quality = itemConfig.getQuality();
                // The slot index that onInitWrapper stored on the label, which maps the clicked
                // widget back to its list.
                int key = (int) wrapper.m_labelTxt.getParam();
                List<string> slotUIDs = this.m_addShitDic[key];
                if (slotUIDs.Count == 0)
                {
                    List<ClientItem> petSortList = AppCC.instance.itemController.getPetSortList(2);
                    bool hasFood = false;
                    RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
                    // Looks for any item in the sorted list, other than the current pet, whose pet
                    // type is not 1. The selection list opens only when one exists, and the
                    // acquisition view opens otherwise.
                    for (int i = 0; i < petSortList.Count; i++)
                    {
                        ClientItem candidate = petSortList[i];
                        if (!candidate.item_id.Equals(this.m_curPetUID))
                        {
                            NPetConfigData candidateConfig = CDMC.instance.getData(0xc2, (long) candidate.base_id) as NPetConfigData;
                            if (candidateConfig.getPetType() != 1)
                            {
                                hasFood = true;
                                break;
                            }
                        }
                    }
                    if (!hasFood)
                    {
                        ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", AttrGetView.ATTR_PET);
                    }
                    else
                    {
                        ApplicationFacade.getInstance().SendNotification("OPEN_PET_SHIT_LIST", this.m_curPetUID);
                    }
                }
                else
                {
                    // A slot holds copies of one UID, so its first entry identifies it, and
                    // passing key limits the removal to this slot.
                    string firstUID = slotUIDs[0];
                    this.removeShit(firstUID, key);
                }
            }
        }

        /// <summary>
        /// Feeding passes true so that tryFeed may ask for confirmation. Both buttons are ignored
        /// while no pet is selected.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_btnFeed))
            {
                if (!this.m_curPetUID.Equals(string.Empty))
                {
                    this.tryFeed(true);
                }
            }
            else if (wrapper.Equals(this.m_btnAuto) && !this.m_curPetUID.Equals(string.Empty))
            {
                this.tryAutoAddShit();
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Disposes each child wrapper after the base class and nulls the field, so later use of
        /// the panel fails visibly instead of reaching disposed widgets.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_levelTxt, false, destroy, true);
            this.m_levelTxt = null;
            UIWrapperHelper.instance.dispose(this.m_levelNextTxt, false, destroy, true);
            this.m_levelNextTxt = null;
            UIWrapperHelper.instance.dispose<CyviDor.TextFieldWrapper>(this.m_attrList, false, destroy, true);
            this.m_attrList = null;
            UIWrapperHelper.instance.dispose(this.m_needGameCoinTxt, false, destroy, true);
            this.m_needGameCoinTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_shitList, false, destroy, true);
            this.m_shitList = null;
            UIWrapperHelper.instance.dispose(this.m_enPB, false, destroy, true);
            this.m_enPB = null;
            UIWrapperHelper.instance.dispose(this.m_btnFeed, false, destroy, true);
            this.m_btnFeed = null;
            UIWrapperHelper.instance.dispose(this.m_btnAuto, false, destroy, true);
            this.m_btnAuto = null;
            UIWrapperHelper.instance.dispose(this.m_confirmTxt, false, destroy, true);
            this.m_confirmTxt = null;
        }

        /// <summary>
        /// Must run before any slot call. It registers for button and slot events, starts with no
        /// pet, and creates one empty list per slot widget keyed by its position. The same key is
        /// stored on the widget's label so that onSelectShit can find the list.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            this.m_btnFeed.addListener(this);
            this.m_btnAuto.addListener(this);
            this.m_curPetUID = string.Empty;
            int key = 0;
            this.m_addShitDic = new Dictionary<int, List<string>>();
            using (List<ButtonHookWrapper>.Enumerator enumerator = this.m_shitList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ButtonHookWrapper slotWrapper = enumerator.Current;
                    slotWrapper.addListener(this);
                    List<string> slotUIDs = new List<string>();
                    this.m_addShitDic[key] = slotUIDs;
                    slotWrapper.m_labelTxt.setParam(key);
                    key++;
                }
            }
        }

        /// <summary>
        /// Removes one copy of uid from the first slot that holds it. A slot of -1 searches all
        /// slots, and any other value limits the search to that index. Because a slot holds copies
        /// of a single UID, dropping index 0 removes one of them. An emptied slot goes back to its
        /// "+" look, and the preview is redrawn even when nothing matched.
        /// </summary>
        public void removeShit(string uid, int slot = -1)
        {
            for (int i = 0; i < this.m_shitList.Count; i++)
            {
                ButtonHookWrapper wrapper = this.m_shitList[i];
                List<string> slotUIDs = this.m_addShitDic[i];
                if ((slot < 0) || (slot == i))
                {
                    bool hasUID = false;
                    using (List<string>.Enumerator enumerator = slotUIDs.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            if (enumerator.Current.Equals(uid))
                            {
                                hasUID = true;
                                break;
                            }
                        }
                    }
                    if (hasUID)
                    {
                        slotUIDs.RemoveAt(0);
                        if (slotUIDs.Count == 0)
                        {
                            wrapper.reset();
                            wrapper.m_labelTxt.text = "+";
                            wrapper.m_Txt.text = string.Empty;
                        }
                        else
                        {
                            wrapper.m_Txt.text = slotUIDs.Count.ToString();
                        }
                        break;
                    }
                }
            }
            this.updateEnhanceExpInfo();
        }

        /// <summary>
        /// Returns the panel to the state it has with no pet selected. This and tryFeed are the
        /// only places that change the feed button's enabled state back and forth. Attribute rows
        /// are hidden here and shown again row by row by updateEnhanceExpInfo.
        /// </summary>
        private void reset()
        {
            this.resetList();
            this.m_curAddExp = 0;
            this.m_btnFeed.isEnabled = true;
            this.m_btnAuto.show();
            this.m_confirmTxt.m_label.setParam(string.Empty);
            using (List<CyviDor.TextFieldWrapper>.Enumerator enumerator = this.m_attrList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.hide();
                }
            }
        }

        /// <summary>
        /// Empties every slot list and shows every slot widget as "+". It shows a cost of 0 against
        /// the amount owned from getMyCountBy(9, ...) and restores the normal color in case a
        /// shortfall flash was running.
        /// </summary>
        private void resetList()
        {
            using (List<ButtonHookWrapper>.Enumerator enumerator = this.m_shitList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ButtonHookWrapper slotWrapper = enumerator.Current;
                    slotWrapper.reset();
                    slotWrapper.m_labelTxt.text = "+";
                    slotWrapper.m_Txt.text = string.Empty;
                    slotWrapper.show();
                }
            }
            using (Dictionary<int, List<string>>.ValueCollection.Enumerator enumerator2 = this.m_addShitDic.Values.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    enumerator2.Current.Clear();
                }
            }
            int myCountBy = ConsumeUtility.getMyCountBy(9, string.Empty);
            UIUtility.setNeedFormat(this.m_needGameCoinTxt.m_content, 0, string.Empty, string.Empty);
            UIUtility.setOwnFormat(this.m_needGameCoinTxt.m_content2, myCountBy, "none", string.Empty);
            this.m_needGameCoinTxt.m_content2.setOrignalColor();
            this.m_curAddExp = 0;
        }

        /// <summary>
        /// Rebuilds all derived display state from m_addShitDic and m_petInfo, so it must run after
        /// every queue change. m_curAddExp is only reliable after it runs.
        /// </summary>
        public void updateEnhanceExpInfo()
        {
            // Clears any earlier "lv" or "full" tag. Only the branches below that still apply set
            // it again.
            this.m_confirmTxt.hide();
            this.m_confirmTxt.m_label.text = string.Empty;
            this.m_confirmTxt.m_label.setParam(string.Empty);
            NPetConfigData data = ConfigDataManagerCenter.getInstance().getData(0xc2, (long) this.m_petInfo.base_id) as NPetConfigData;
            int maxEnhance = data.getMaxEnhance();
            int totalAddExp = 0;
            int filledSlots = 0;
            if (this.m_curPetUID.Equals(string.Empty))
            {
                this.m_btnFeed.hide();
            }
            else
            {
                this.m_btnFeed.show();
            }
            // Each non-empty slot adds its food's experience times its copy count. Example: three
            // copies worth 40 plus one worth 100 give totalAddExp 220 and filledSlots 2. Slots
            // whose item has vanished are skipped.
            using (Dictionary<int, List<string>>.ValueCollection.Enumerator enumerator = this.m_addShitDic.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    List<string> slotUIDs = enumerator.Current;
                    if (slotUIDs.Count <= 0)
                    {
                        continue;
                    }
                    ClientItem item = AppCC.instance.itemController.getItem(slotUIDs[0]);
                    if (item == null)
                    {
                        continue;
                    }
                    NPetConfigData foodConfig = ConfigDataManagerCenter.getInstance().getData(0xc2, (long) item.base_id) as NPetConfigData;
                    int addExp = foodConfig.getAddExp();
                    int slotExp = addExp * slotUIDs.Count;
                    totalAddExp += slotExp;
                    filledSlots++;
                }
            }
            // The last slot widget stays hidden, with the auto button shown, while two or more
            // slots are empty. Example: six slots with four filled leaves 2 empty and hides it,
            // while five filled leaves 1 empty and shows it instead of the auto button.
            ButtonHookWrapper wrapper = this.m_shitList[this.m_shitList.Count - 1];
            int emptySlots = this.m_shitList.Count - filledSlots;
            if (emptySlots > 1)
            {
                wrapper.hide();
                this.m_btnAuto.show();
            }
            else
            {
                wrapper.show();
                this.m_btnAuto.hide();
            }
            int needCoin = 0;
            int firstIntValue = ConfigDataManagerCenter.getConstConfig(0x53).getFirstIntValue();
            // Integer division drops the remainder. Example: 220 experience with a divisor of 100
            // costs 2.
            needCoin = totalAddExp / firstIntValue;
            int myCountBy = ConsumeUtility.getMyCountBy(9, string.Empty);
            UIUtility.setNeedFormat(this.m_needGameCoinTxt.m_content, needCoin, string.Empty, string.Empty);
            UIUtility.setOwnFormat(this.m_needGameCoinTxt.m_content2, myCountBy, "none", string.Empty);
            // A shortfall is flagged only while the pet can still level. The 0 flag makes tryFeed
            // open the acquisition view instead of sending.
            if ((myCountBy < needCoin) && (this.m_petInfo.pet_lv < maxEnhance))
            {
                this.m_needGameCoinTxt.setParam(0);
                this.m_needGameCoinTxt.m_content2.startErrorFlash();
            }
            else
            {
                this.m_needGameCoinTxt.setParam(1);
                this.m_needGameCoinTxt.m_content2.setOrignalColor();
            }
            this.m_curAddExp = totalAddExp;
            int targetExp = this.m_petInfo.pet_exp + totalAddExp;
            // Level bands for the current experience and for the previewed experience. Their min
            // and max bound the bar values below.
            NPetEnhanceConfigData configByExp = ConfigDataManagerCenter.getConfigByExp(data.getEnhanceID(), (long) this.m_petInfo.pet_exp);
            NPetEnhanceConfigData targetConfig = ConfigDataManagerCenter.getConfigByExp(data.getEnhanceID(), (long) targetExp);
            // The preview copies rank, star, luck and vStone, so the two add-on lookups differ
            // only in experience and level.
            ClientItem preview = new ClientItem {
                base_id = this.m_petInfo.base_id,
                pet_exp = targetExp,
                pet_lv = targetConfig.getLevel(),
                pet_rank = this.m_petInfo.pet_rank,
                pet_star = this.m_petInfo.pet_star,
                pet_luck = this.m_petInfo.pet_luck
            };
            preview.vStone.AddRange(this.m_petInfo.vStone);
            this.m_levelTxt.setPlusNum(this.m_petInfo.pet_lv);
            this.m_levelNextTxt.setPlusNum(preview.pet_lv);
            int row = 0;
            Dictionary<int, int> curAddOn = AppCC.instance.itemController.getNPetAddOnBy(this.m_petInfo);
            Dictionary<int, int> previewAddOn = AppCC.instance.itemController.getNPetAddOnBy(preview);
            // Fills one row per current attribute, up to the number of rows. previewAddOn must
            // contain every key of curAddOn, or its indexer throws KeyNotFoundException.
            foreach (int attrId in curAddOn.Keys)
            {
                if (row >= this.m_attrList.Count)
                {
                    break;
                }
                int curValue = curAddOn[attrId];
                int nextValue = previewAddOn[attrId];
                string curValueText = ConfigDataUtility.getPkAttrValueStrWithouTitle(attrId, curValue, "f1");
                string nextValueText = ConfigDataUtility.getPkAttrValueStrWithouTitle(attrId, nextValue, "f1");
                CyviDor.TextFieldWrapper attrRow = this.m_attrList[row];
                attrRow.m_SP.spriteName = "icon_pkAttr_" + attrId;
                attrRow.m_label.text = curValueText;
                attrRow.m_content.text = nextValueText;
                attrRow.show();
                row++;
            }
            // Level bands are inclusive, hence the increments. Example: min 100 and max 199 give a
            // range of 100, and pet_exp 150 sits 50 into it.
            int curMaxExp = configByExp.getMaxExp();
            int curMinExp = configByExp.getMinExp();
            int curLevelExp = this.m_petInfo.pet_exp - curMinExp;
            int curLevelRange = curMaxExp - curMinExp;
            curLevelRange++;
            int targetMaxExp = targetConfig.getMaxExp();
            int targetMinExp = targetConfig.getMinExp();
            int targetLevelExp = targetExp - targetMinExp;
            int targetLevelRange = targetMaxExp - targetMinExp;
            targetLevelRange++;
            float startRatio = 0f;
            float endRatio = 0f;
            int levelSteps = 0;
            int roleLevel = AppCC.instance.myPlayerController.getRoleData().getLevel();
            // Below max level the bar and tween values are computed. At max level the else branch
            // draws a full bar and sets the "full" tag.
            if (this.m_petInfo.pet_lv < maxEnhance)
            {
                string expText = string.Concat(new object[] { targetLevelExp, "/", targetLevelRange });
                if (totalAddExp > 0)
                {
                    string nextAttriColor = UIUtility.getNextAttriColor();
                    this.m_enPB.setLableText(ConfigDataUtility.getColorText(expText, nextAttriColor));
                    int targetLevel = targetConfig.getLevel();
                    // When the preview reaches max level, the label is replaced with the common
                    // string instead of an experience count.
                    if (targetLevel == maxEnhance)
                    {
                        this.m_enPB.setLableText(ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(0xa5, new object[0]), nextAttriColor));
                    }
                    // No level change. The bar shows the current experience, and the overlay
                    // extends by the queued amount. Example: 50 of 100 plus 30 queued gives an
                    // overlay of 80, an endRatio of 0.8 and levelSteps 1.
                    if (targetLevel == this.m_petInfo.pet_lv)
                    {
                        this.m_enPB.setMinValue(0);
                        this.m_enPB.setMaxValue(curLevelRange);
                        this.m_enPB.setCurrentValue(curLevelExp);
                        this.m_enPB.m_filterAmoutSP.show();
                        int filledExp = curLevelExp + totalAddExp;
                        this.m_enPB.setFilterAmoutSPWidth(filledExp, curLevelRange);
                        expText = string.Concat(new object[] { filledExp, "/", targetLevelRange });
                        this.m_enPB.setLableText(ConfigDataUtility.getColorText(expText, nextAttriColor));
                        endRatio = ((float) (curLevelExp + totalAddExp)) / curLevelRange;
                        levelSteps = (targetLevel - this.m_petInfo.pet_lv) + 1;
                    }
                    else if (targetLevel > this.m_petInfo.pet_lv)
                    {
                        int newLevelExp = targetExp - targetMinExp;
                        int newLevelRange = targetMaxExp - targetMinExp;
                        newLevelRange++;
                        this.m_enPB.setMinValue(0);
                        this.m_enPB.setMaxValue(newLevelRange);
                        this.m_enPB.setCurrentValue(0L);
                        this.m_enPB.m_filterAmoutSP.show();
                        this.m_enPB.setFilterAmoutSPWidth(newLevelExp, newLevelRange);
                        expText = string.Concat(new object[] { newLevelExp, "/", newLevelRange });
                        this.m_enPB.setLableText(ConfigDataUtility.getColorText(expText, nextAttriColor));
                        startRatio = ((float) curLevelExp) / curLevelRange;
                        endRatio = ((float) newLevelExp) / newLevelRange;
                        levelSteps = (targetLevel - this.m_petInfo.pet_lv) + 1;
                    }
                }
                else
                {
                    NPetEnhanceConfigData nextConfig = ConfigDataManagerCenter.getConfigByLevel(data.getEnhanceID(), this.m_petInfo.pet_lv + 1);
                    int needRoleLevel = nextConfig.getNeedRoleLevel();
                    string addonNorAttriColor = UIUtility.geAddonNorAttriColor();
                    this.m_enPB.setMinValue(0);
                    this.m_enPB.setMaxValue(curLevelRange);
                    this.m_enPB.setCurrentValue(curLevelExp);
                    this.m_enPB.setLableText(ConfigDataUtility.getColorText(expText, addonNorAttriColor));
                    this.m_enPB.m_filterAmoutSP.hide();
                    if (roleLevel < needRoleLevel)
                    {
                        this.m_btnFeed.isEnabled = false;
                        wrapper.show();
                        this.m_btnAuto.hide();
                        this.m_confirmTxt.m_label.text = LanguageConfig.instance.getCommonString(0x3a0, new object[] { needRoleLevel });
                        this.m_confirmTxt.m_label.setParam("lv" + needRoleLevel);
                        this.m_confirmTxt.show();
                        // Run after the label text is set, because the background is sized from
                        // the printed text width.
                        this.adjustNoticeBg();
                    }
                }
                // Tween start ratio, end ratio and step count, packed for onEnhanceUpNoti. The
                // step count is also kept on m_enPB, where onEnhanceUpNoti reads it to choose the
                // tween queue.
                UITweenerWrapperQueueParams param = new UITweenerWrapperQueueParams();
                param.setTweenerProperty("DKEY_PET_ENHANCE_BAREXP", "pps", startRatio);
                param.setTweenerProperty("DKEY_PET_ENHANCE_BAREXP", "ppe", endRatio);
                param.setTweenerProperty("DKEY_PET_ENHANCE_BAREXP", "ppr", levelSteps);
                this.m_enPB.setParam(levelSteps);
                base.setParam(param);
            }
            else
            {
                this.m_enPB.setMinValue(0);
                this.m_enPB.setMaxValue(1);
                this.m_enPB.setCurrentValue(1L);
                string fullColor = UIUtility.getNextAttriColor();
                this.m_enPB.setLableText(LanguageConfig.instance.getCommonString(0xa5, new object[0]));
                this.m_btnFeed.isEnabled = false;
                wrapper.show();
                this.m_btnAuto.hide();
                this.m_confirmTxt.m_label.text = string.Empty;
                this.m_confirmTxt.m_label.setParam("full");
            }
        }

        private void adjustNoticeBg()
        {
            // Example: a printed width of 180 gives a background 200 wide.
            int labelWidth = (int) this.m_confirmTxt.m_label.printedSize.x;
            this.m_confirmTxt.m_bgSP.width = labelWidth + 20;
        }

        /// <summary>
        /// Fills the slots automatically from the sorted item list, walking it from the end and
        /// trying one unit at a time. It skips units already queued and any unit whose cost would
        /// exceed the owned amount. The current item is abandoned when its preview passes the
        /// role-level allowance. All further adding stops once addShit refuses, max level is
        /// reached or the slots are full.
        /// </summary>
        private void tryAutoAddShit()
        {
            string confirmTag = (string) this.m_confirmTxt.m_label.getParam();
            if (confirmTag.Contains("lv"))
            {
                string levelText = confirmTag.Substring("lv".Length);
                int needLevel = int.Parse(levelText);
                string message = LanguageConfig.instance.getCommonString(0x5d2, new object[] { needLevel });
                AppCC.instance.promptController.showPromptGuideBox(message, true, PromptDefine.AudioStyle.Common);
            }
            else
            {
                List<string> shitIDList = this.getShitIDList();
                ClientItem petItem = AppCC.instance.itemController.getItem(this.m_curPetUID);
                NPetConfigData data = ConfigDataManagerCenter.getInstance().getData(0xc2, (long) petItem.base_id) as NPetConfigData;
                int maxEnhance = data.getMaxEnhance();
                RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
                int levelOverLimit = ConfigDataManagerCenter.getConstConfig(0x4d).getFirstIntValue();
                int level = roleData.getLevel();
                List<ClientItem> petSortList = AppCC.instance.itemController.getPetSortList(2);
                bool isAdded = false;
                bool isOverLimit = false;
                int coinDivisor = ConfigDataManagerCenter.getConstConfig(0x53).getFirstIntValue();
                int myCountBy = ConsumeUtility.getMyCountBy(9, string.Empty);
                bool coinEnough = false;
                int leftTotal = 0;
                bool stop = false;
                // curExp is taken once per item, while queuedExp reads m_curAddExp afresh for each
                // unit. addShit repeats the level checks against the current totals. Example: 150
                // queued plus a food worth 60 with a divisor of 100 costs 2, so an owner of 1
                // skips that unit.
                for (int i = petSortList.Count - 1; i >= 0; i--)
                {
                    int count;
                    int unit;
                    ClientItem foodItem = petSortList[i];
                    NPetConfigData foodConfig = ConfigDataManagerCenter.getInstance().getData(0xc2, (long) foodItem.base_id) as NPetConfigData;
                    ItemConfigData foodItemConfig = ConfigDataManagerCenter.getItemConfig(foodItem.base_id);
                    count = foodItem.count;
                    int shitUIDTotleCount = this.getShitUIDTotleCount(foodItem.item_id);
                    int leftCount = count - shitUIDTotleCount;
                    if (leftCount <= 0)
                    {
                        continue;
                    }
                    // Counted before the stop check, so leftTotal covers free units of every item,
                    // including items after adding has stopped.
                    leftTotal += leftCount;
                    int curExp = this.m_curAddExp + petItem.pet_exp;
                    if (stop)
                    {
                        continue;
                    }
                    for (unit = 0; unit < leftCount; unit++)
                    {
                        int addExp = foodConfig.getAddExp();
                        int targetExp = addExp + curExp;
                        int queuedExp = this.m_curAddExp + addExp;
                        int needCoin = queuedExp / coinDivisor;
                        if (myCountBy >= needCoin)
                        {
                            NPetEnhanceConfigData configByExp = ConfigDataManagerCenter.getConfigByExp(data.getEnhanceID(), (long) targetExp);
                            int targetLevel = configByExp.getLevel();
                            if (targetLevel > (level + levelOverLimit))
                            {
                                isOverLimit = true;
                                break;
                            }
                            if (!this.addShit(foodItem.item_id, false))
                            {
                                stop = true;
                                break;
                            }
                            isAdded = true;
                            if (targetLevel >= maxEnhance)
                            {
                                stop = true;
                                break;
                            }
                            if (this.isShitFull())
                            {
                                stop = true;
                                break;
                            }
                            coinEnough = true;
                        }
                    }
                }
                // Feedback is given only when nothing was added. The over-limit prompt comes
                // first; an empty list opens the pet acquisition view, and free units that were
                // never placed open view 9.
                if (!isAdded)
                {
                    string overLimitMessage;
                    if (isOverLimit)
                    {
                        object[] args = new object[] { levelOverLimit };
                        overLimitMessage = LanguageConfig.instance.getCommonString(0x664, args);
                        AppCC.instance.promptController.showPromptGuideBox(overLimitMessage, true, PromptDefine.AudioStyle.Common);
                    }
                    else if (petSortList.Count == 0)
                    {
                        ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", AttrGetView.ATTR_PET);
                    }
                    else if (!coinEnough && (leftTotal > 0))
                    {
                        ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", 9);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the feed request from every queued copy and, when it is not empty and the cost
        /// flag allows, sends it. After sending, the feed button stays disabled until reset runs,
        /// and the last slot replaces the auto button.
        /// </summary>
        private void tryFeed(bool isAskQuality)
        {
            if (this.m_msg == null)
            {
                this.m_msg = new MessagePetEnhanceReq();
            }
            // The request object is reused, so the previous feed's UIDs must be cleared before the
            // current ones are added.
            this.m_msg.item_ids.Clear();
            this.m_msg.item_id = this.m_curPetUID;
            bool needQualityConfirm = false;
            List<string> shitIDList = this.getShitIDList();
            using (List<string>.Enumerator enumerator = shitIDList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string foodUID = enumerator.Current;
                    ClientItem item = AppCC.instance.itemController.getItem(foodUID);
                    ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(item.base_id);
                    NPetConfigData data = ConfigDataManagerCenter.getInstance().getData(0xc2, (long) item.base_id) as NPetConfigData;
                    this.m_msg.item_ids.Add(foodUID);
                }
            }
            // An empty queue shows a prompt and sends nothing.
            if (this.m_msg.item_ids.Count == 0)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x3a4, new object[0]), true, PromptDefine.AudioStyle.Common);
            }
            else if (((int) this.m_needGameCoinTxt.getParam()) == 0)
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", 9);
            }
            else if (needQualityConfirm && isAskQuality)
            {
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(0x63c, new object[0]), string.Empty, "eat", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
            }
            else
            {
                ApplicationFacade.getInstance().SendNotification("ENHANCE_PET_DO", this.m_msg);
                this.m_btnFeed.isEnabled = false;
                ButtonHookWrapper wrapper = this.m_shitList[this.m_shitList.Count - 1];
                wrapper.show();
                this.m_btnAuto.hide();
            }
        }
    }
}
