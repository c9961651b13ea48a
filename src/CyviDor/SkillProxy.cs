/*
 * Manages the local player's skills through the server. Each public method sends one skill
 * request, and for the seven registered request ids, processReceiveNeedConformRequest reacts to
 * the confirmation by updating RoleData or raising a completion notification. Skill-list and
 * open-skill-list notifications rewrite the player's RoleData and announce what changed. The
 * m_bIsFetchOpenSkillList flag links the two paths: it is set when an open-skill-list request is
 * confirmed, and only after that does onOpenSkillList announce newly opened skills.
 */
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// 技能列表相关操作代理.
    /// </summary>
    public class SkillProxy : BaseKeepConnectionProxy
    {
        /// <summary>
        /// 是否对象已经加载玩家开启技能列表
        /// </summary>
        private bool m_bIsFetchOpenSkillList;

        /// <summary>
        /// 构造函数.
        /// </summary>
        public SkillProxy() : base("SKILL_PROXY") { }

        /// <summary>
        /// 返回本Proxy想要确认的协议号 
        /// <returns>协议号列表</returns>
        protected override List<int> interestNeedConformRequestIDs()
        {
            List<int> protocolIDs = new List<int>();
            protocolIDs.Add(com.bridano.v2.skill.MessageGetSkillInfoRequest.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.skill.MessageLevelUpSkillRequest.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.skill.MessageGetOpenSkillListRequest.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.skill.MessageChangeSlotSkillRequest.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.skill.MessageBuyAoyiRequest.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.character.MessageBuyCoinRequest.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.skill.MessageSetLingShouSkillsRequest.msgIdentifity);
            return protocolIDs;
        }

        /// <summary>
        /// 处理接收到的需要确认请求协议
        /// <param name="request">接收到的请求协议</param>
        protected override void processReceiveNeedConformRequest(IDomainMessageProtocolRequest request)
        {
            //根据请求协议号进行处理
            int protocolID = request.getMessageID();
            if (protocolID == com.bridano.v2.skill.MessageGetSkillInfoRequest.msgIdentifity)
            {
                SendNotification(ApplicationNotificationCenter.GET_SKILL_LIST_END);
            }
            else if (protocolID == com.bridano.v2.skill.MessageChangeSlotSkillRequest.msgIdentifity)
            {
                //设置装备技能协议，带技能ID和位置ID。
                com.bridano.v2.skill.MessageChangeSlotSkillRequest msg = request.getRequestBody() as com.bridano.v2.skill.MessageChangeSlotSkillRequest;
                SendNotification(ApplicationNotificationCenter.SET_SKILL_END, msg);
            }
            else if (protocolID == com.bridano.v2.skill.MessageSetLingShouSkillsRequest.msgIdentifity)
            {
                //添加灵兽的时候，修改用于技能面板
                com.bridano.v2.skill.MessageSetLingShouSkillsRequest msg = request.getRequestBody() as com.bridano.v2.skill.MessageSetLingShouSkillsRequest;
                // The beast skill slots are cleared and rebuilt from the confirmed request, with
                // slot i taking the skill for lingshouids[i].
                RoleData roleData = AppCC.instance.myPlayerApplicationController().getRoleData();
                roleData.clearShouSkill();
                for (int i = 0; i < msg.lingshouids.Count; ++i)
                {
                    int lingshouID = msg.lingshouids[i];
                    com.bridano.v2.skill.ClientLingShouSkillInfo skillInfo = new com.bridano.v2.skill.ClientLingShouSkillInfo();
                    skillInfo.lingshouid = lingshouID;

                    com.bridano.v2.item.ClientLingShouInfo lingshouInfo = AppCC.instance.itemController.getLingShou(lingshouID);
                    if (lingshouInfo == null)
                    {
                        // A beast missing from the item controller, or without config under key
                        // 237, is skipped. Its slot i stays as clearShouSkill left it, and later
                        // beasts keep their own indices instead of shifting down.
                        continue;
                    }

                    LingShouConfigData lingshouConfigData = CDMC.instance.getData(237, lingshouInfo.lingshou_id) as LingShouConfigData;
                    if (lingshouConfigData == null)
                    { 
                        continue; 
                    }

                    skillInfo.ranklevel = lingshouInfo.rank;
                    skillInfo.level = lingshouInfo.level;
                    skillInfo.skill_id = lingshouConfigData.getSkill();

                    roleData.setShouSkillBy(skillInfo, i);
                }
                // Attributes are recomputed once after all slots are set, and only then is
                // SET_SHOU_SKILL_END sent.
                roleData.updateShouSkillListAttr();
                SendNotification(ApplicationNotificationCenter.SET_SHOU_SKILL_END);
            }
            else if (protocolID == com.bridano.v2.skill.MessageGetOpenSkillListRequest.msgIdentifity)
            {
                // From this confirmation on, open-skill-list notifications may announce new
                // skills; nothing in this class resets the flag.
                this.m_bIsFetchOpenSkillList = true;
                SendNotification(ApplicationNotificationCenter.GET_OPEN_SKILL_END);
            }
            else if (protocolID == com.bridano.v2.skill.MessageLevelUpSkillRequest.msgIdentifity)
            {
                com.bridano.v2.skill.MessageLevelUpSkillRequest msg = request.getRequestBody() as com.bridano.v2.skill.MessageLevelUpSkillRequest;
                SendNotification(ApplicationNotificationCenter.SKILL_LEVEL_UP_END, msg);
            }
            else if (protocolID == com.bridano.v2.skill.MessageBuyAoyiRequest.msgIdentifity)
            {
                // The prompt uses common string 651 filled with the first int value of const
                // config 41, and BUY_ATTRI_END follows with the Aoyi value type.
                ConstConfigData ccd = ConfigDataManagerCenter.getConstConfig(41);
                int diamond = ccd.getFirstIntValue();
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(651,diamond),true,PromptDefine.AudioStyle.Common);
                //发一个购买成功的通知
                SendNotification(ApplicationNotificationCenter.BUY_ATTRI_END, com.bridano.v2.enm.kValueType.enmValueType_Aoyi);
            }
            else if (protocolID == com.bridano.v2.character.MessageBuyCoinRequest.msgIdentifity)
            {
            }
        }

        /// <summary>
        /// 返回本Proxy想要处理的错误码
        /// <returns>错误码</returns>
        protected override List<int> interestErrorCodes()
        {
            List<int> errorCodes = new List<int>();

            return errorCodes;
        }

        /// <summary>
        /// 返回本Proxy想要处理的协议号 
        /// <returns>协议号</returns>
        protected override List<int> interestProtocolResponseIDs()
        {
            List<int> protocolIDs = new List<int>();

            protocolIDs.Add(com.bridano.v2.skill.MessageSkillInfoNoti.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.skill.MessageSendOpenSkillListNoti.msgIdentifity);

            return protocolIDs;
        }

        /// <summary>
        /// Process response according to different response protocol.
        /// </summary>
        /// <param name="response">Response object</param>
        protected override void processReceiveProtocolResponse(IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
        {
            //根据请求协议号进行处理
            int protocolID = response.getMessageID();
            if (protocolID == com.bridano.v2.skill.MessageSkillInfoNoti.msgIdentifity)
            {
                onSkillList(response.getResponseBody() as com.bridano.v2.skill.MessageSkillInfoNoti);
            }
            else if (protocolID == com.bridano.v2.skill.MessageSendOpenSkillListNoti.msgIdentifity)
            {
                onOpenSkillList(response.getResponseBody() as com.bridano.v2.skill.MessageSendOpenSkillListNoti);
            }
        }

        /// <summary>
        /// 获取开启技能列表通知.
        /// </summary>
        /// <param name="msg">开启技能列表包含具体技能ID数组.</param>
        private void onOpenSkillList(com.bridano.v2.skill.MessageSendOpenSkillListNoti msg)
        {
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            if (roleData == null)
            {
                return;
            }

            // New skills are announced only once the open list has been requested and confirmed,
            // and only while the stored open list is non-empty. A list that arrives while the
            // stored one is empty is saved without announcing anything.
            if (this.m_bIsFetchOpenSkillList)
            {
                List<int> curSkillIDList = AppCC.instance.myPlayerController.getRoleData().getOpenSkillList();
                for (int i = 0; i < msg.vskilllist.Count; ++i)
                {
                    int skillID = msg.vskilllist[i];
                    bool openStatus = AppCC.instance.myPlayerController.getRoleData().isSkillOpen(skillID);
                    // A skill counts as new when isSkillOpen returns false for it before
                    // setOpenSkillList below replaces the stored list. If that check follows the
                    // stored list, then stored {1,2} and incoming {1,2,5} announce only 5.
                    if (!openStatus && curSkillIDList.Count > 0)
                    {
                        AppCC.instance.uiController.addNewGetSkill(skillID);
                        SendNotification(ApplicationNotificationCenter.NEW_SKILL_OPEN, skillID);
                    }
                }
            }

            // The new list is stored only after the comparison above; storing it first would make
            // every incoming skill look already open.
            roleData.setOpenSkillList(msg.vskilllist);

            SendNotification(ApplicationNotificationCenter.OPEN_SKILL_NOTI);
        }

        /// <summary>
        /// 获取技能列表通知.
        /// </summary>
        /// <param name="msg">技能列表数组.</param>
        private void onSkillList(com.bridano.v2.skill.MessageSkillInfoNoti msg)
        {
            bool updateSlotSkill = false;
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            if (roleData == null)
            {
                return;
            }
            // Beast, magic and equipped magic skill lists are each replaced only when their update
            // flag is above zero.
            if (msg.update_lingshouskill > 0)
            {
                roleData.setShouSkillList(msg.lingshouskills);
            }

            if (msg.update_magicskill > 0)
            {
                roleData.setSkillList(msg.vmagicskillinfo);
            }

            //替换技能，影响全部4个技能栏位的技能
            if (msg.update_equipmskill > 0)
            {
                roleData.setEquipMagicSkill(msg.equip_magicskills);
            }
            //替换装备，影响替换的那一个技能栏位的技能
            bool isUpdateSkillSlot = roleData.setSkillList(msg.vskillinfo);
            if (isUpdateSkillSlot)
            {
                updateSlotSkill = true;
            }

            SendNotification(ApplicationNotificationCenter.SKILL_INFO_NOTI);

            if (updateSlotSkill)
            {
                SendNotification(ApplicationNotificationCenter.EQUIP_SKILL_CHANGE);
            }
        }

        public void getSkillList()
        {
            com.bridano.v2.skill.MessageGetSkillInfoRequest msg = new com.bridano.v2.skill.MessageGetSkillInfoRequest();
            sendMessage(msg.id, msg);
        }

        public void getOpenSkillList()
        {
            com.bridano.v2.skill.MessageGetOpenSkillListRequest msg = new com.bridano.v2.skill.MessageGetOpenSkillListRequest();
            sendMessage(msg.id, msg);
        }

        public void setSkill(KeyValueVO vo)
        {
            com.bridano.v2.skill.MessageChangeSlotSkillRequest msg = new com.bridano.v2.skill.MessageChangeSlotSkillRequest();
            // The VO's key is the slot id and its value is the skill id.
            msg.slotid = vo.m_key;//slotID
            msg.skillid = vo.m_value;//skillID
            sendMessage(msg.id, msg);
        }

        public void upSkill(KeyValueVO vo)
        {
            com.bridano.v2.skill.MessageLevelUpSkillRequest msg = new com.bridano.v2.skill.MessageLevelUpSkillRequest();
            // The key is the skill id and the value is the level-up count.
            msg.skillid = vo.m_key;
            msg.count = vo.m_value;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 请求技能进阶.
        /// </summary>
        /// <param name="skillID">技能ID.</param>
        public void rankUpSkill(int skillID)
        {
            com.bridano.v2.skill.MessageRankUpSkillRequest msg = new com.bridano.v2.skill.MessageRankUpSkillRequest();
            msg.skillid = skillID;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 设置灵兽技能列表.
        /// </summary>
        /// <param name="message">灵兽技能设置请求.</param>
        public void setShouSkillList(com.bridano.v2.skill.MessageSetLingShouSkillsRequest message)
        {
            // The caller builds this request. Its confirmation rebuilds the beast skill slots from
            // lingshouids in processReceiveNeedConformRequest.
            sendMessage(message.id, message);
        }

        /// <summary>
        /// 使用钻石购买敖翼.
        /// </summary>
        public void buyAoYi()
        {
            com.bridano.v2.skill.MessageBuyAoyiRequest msg = new com.bridano.v2.skill.MessageBuyAoyiRequest();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 使用钻石购买元宝.
        /// </summary>
        public void buyCoin()
        {
            com.bridano.v2.character.MessageBuyCoinRequest msg = new com.bridano.v2.character.MessageBuyCoinRequest();
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 激活元素技能.
        /// </summary>
        /// <param name="skillID">元素技能ID.</param>
        public void activeMgSkill(int skillID)
        {
            com.bridano.v2.skill.MessageActiveMagicSkillRequest msg = new com.bridano.v2.skill.MessageActiveMagicSkillRequest();
            msg.skill_id = skillID;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 升级元素技能.
        /// </summary>
        public void levelMgSkill(int skillID)
        {
            com.bridano.v2.skill.MessageLevelUpMagicSkillRequest msg = new com.bridano.v2.skill.MessageLevelUpMagicSkillRequest();
            msg.skillid = skillID;
            // Each request raises a magic skill by one level.
            msg.count = 1;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 装备元素技能.
        /// </summary>
        /// <param name="skillID">元素技能ID.</param>
        public void equipMgSkill(int skillID)
        {
            com.bridano.v2.skill.MessageSetMagicSkillsRequest msg = new com.bridano.v2.skill.MessageSetMagicSkillsRequest();
            // Only the single given skill id is put in magicskillids.
            msg.magicskillids.Add(skillID);
            sendMessage(msg.id, msg);
        }
    }
}
