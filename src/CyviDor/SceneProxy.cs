/*
 * Carries scene traffic between client and server: entering a scene, players and NPCs appearing or
 * leaving, entity movement and city-region changes. Incoming messages are dispatched by id to
 * private handlers. These turn protocol data into view objects or raw moves and publish them as
 * named notifications such as SCENE_ADD_PLAYER. Outgoing public methods each build and send one
 * message. syncEntityMove stamps moves with an estimated server time from ServerTimeInfo, and
 * onMovement uses that stamp on the local player's moves to update ServerTimeInfo.delay and
 * delaytotal.
 */
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// 场景相关的代理，处理进入场景/离开场景信息/场景人员移动/新玩家加入等.
    /// </summary>
    public class SceneProxy : BaseKeepConnectionProxy
    {
        /// <summary>
        /// 构造函数.
        /// </summary>
        public SceneProxy(): base("SCENE_INFO_PROXY")
        {
            
        }

        /// <summary>
        /// 返回本Proxy想要确认的协议号 
        /// <returns>协议号列表</returns>
        protected override List<int> interestNeedConformRequestIDs()
        {
            List<int> protocolIDs = new List<int>();

            protocolIDs.Add(com.bridano.v2.scene.MessageEnterScene.msgIdentifity);

            return protocolIDs;
        }

        /// <summary>
        /// 处理接收到的需要确认请求协议
        /// <param name="request">接收到的请求协议</param>
        protected override void processReceiveNeedConformRequest(IDomainMessageProtocolRequest request)
        {
            //根据请求协议号进行处理
            int protocolID = request.getMessageID();
            
            // The confirmation branch only casts the body. Nothing is sent, stored or notified
            // when the enter-scene request is confirmed.
            if (protocolID == com.bridano.v2.scene.MessageEnterScene.msgIdentifity)
            {
                //进入场景协议不会返回，不用处理
                com.bridano.v2.scene.MessageEnterScene msg = request.getRequestBody() as com.bridano.v2.scene.MessageEnterScene;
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

            protocolIDs.Add(com.bridano.v2.scene.MessageAddPlayer.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.scene.MessageAddNpc.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.scene.MessageEntityIntoScene.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.scene.MessageRemoveEntity.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.scene.MessageEntityMove.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.scene.MessageCityRegionNoti.msgIdentifity);

            return protocolIDs;
        }

        /// <summary>
        /// Process response according to different response protocol.
        /// </summary>
        /// <param name="response">Response object</param>
        protected override void processReceiveProtocolResponse(IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
        {
            int protocolID = response.getMessageID();
            if (protocolID == com.bridano.v2.scene.MessageAddPlayer.msgIdentifity)
            {
                //添加玩家
                onAddPlayer(response.getResponseBody() as com.bridano.v2.scene.MessageAddPlayer);
            }
            else if (protocolID == com.bridano.v2.scene.MessageAddNpc.msgIdentifity)
            {
                //添加NPC
                onAddNPC(response.getResponseBody() as com.bridano.v2.scene.MessageAddNpc);
            }
            else if (protocolID == com.bridano.v2.scene.MessageEntityIntoScene.msgIdentifity)
            { 
                //自己进入了场景,不能是ADD_PLAYER 和 ADD_NPC, 两者可能会出现顺序问题，走了单独的通道
                onServerToldToEnterScene(response.getResponseBody() as com.bridano.v2.scene.MessageEntityIntoScene);
            }
            else if (protocolID == com.bridano.v2.scene.MessageRemoveEntity.msgIdentifity)
            {
                //移除人物（玩家或非玩家）
                onRemovePlayer(response.getResponseBody() as com.bridano.v2.scene.MessageRemoveEntity);
            }
            else if (protocolID == com.bridano.v2.scene.MessageEntityMove.msgIdentifity)
            {
                //玩家移动
                com.bridano.v2.scene.MessageEntityMove msg = response.getResponseBody() as com.bridano.v2.scene.MessageEntityMove;
                // The receive time is copied onto the move before onMovement runs, because the
                // delay calculation there reads crecvdtime. When moves is null the stamp is
                // skipped and onMovement returns early.
                if (msg.moves != null)
                    msg.moves.crecvdtime = response.getRecvdTime();
                onMovement(msg);
            }
            else if (protocolID == com.bridano.v2.scene.MessageCityRegionNoti.msgIdentifity)
            {
                onCityRegionNoti(response.getResponseBody() as com.bridano.v2.scene.MessageCityRegionNoti);
            }
        }
        
        /// <summary>
        /// 服务端通知自己进入某个场景.
        /// </summary>
        /// <param name="msg">不包含坐标信息，客户端需自己派发一个移动人物(自己)协议</param>
        private void onServerToldToEnterScene(com.bridano.v2.scene.MessageEntityIntoScene msg)
        {
            // Only map_id is forwarded with SERVER_TOLD_ENTER_SCENE_NOTI; the coordinates are read
            // but not sent on.
            int posX = msg.x;
            int posY = msg.y;
            int map_id = msg.map_id;
            SendNotification("SERVER_TOLD_ENTER_SCENE_NOTI", map_id);
        }

        /// <summary>
        /// 添加人物.
        /// </summary>
        /// <param name="msg">添加人物信息,有两种情况：如果玩家本人从其它场景刚进入，服务ADD-PLAYER先于 SERVER-TOLD-ENTER-SCENE,此时客户端会根据前者自行进入场景，此时SERVER_TOLD_ENTER_SCENE协议相当于服务端来移动人物;如果玩家本人本已在场景中，刚刷新新场景，先发 SERVER-TOLD-ENTER-SCENE，再接着发 ADD-PLAYER协议，详细过程在onServerToldToEnterScene方法中.</param>
        private void onAddPlayer(com.bridano.v2.scene.MessageAddPlayer msg)
        {
            //玩家进入场景，通知主界面更新显示
            foreach (com.bridano.v2.scene.ScenePlayerInfo info in msg.infos)
            {
                //排除本人
                if (info.char_id == GameCommonInfo.MY_UID)
                {
                    // The entry whose char_id equals MY_UID is skipped, so no RoleData or
                    // notification is made for it here.
                    continue;
                }
                //有时是序章情况下，改ID
                if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isMyChar(info.char_id)
                    && !ApplicationControllerCenter.getInstance().teamController.isMyTeamMember(info.char_id))
                {
                    // An entry is also skipped when isMyChar matches it and it is not a current
                    // team member. An isMyChar match that is also a team member still goes
                    // through.
                    continue;
                }
                // A fresh RoleData is built for each entry and registered with the role-data
                // controller before the notification, so it is already registered when
                // SCENE_ADD_PLAYER goes out.
                RoleData roleData = new RoleData(RoleData.RoleType.TYPE_PLAYER, null);
                
                roleData.setCharBaseinfo(info.publicinfo, info.char_id);
                // The skill list is set only when the entry carries skills, so an empty list
                // leaves setSkillList uncalled. The beast and equipped magic skills are set every
                // time.
                if (info.skills.Count > 0)
                {
                    roleData.setSkillList(info.skills);
                }
                roleData.setShouSkillList(info.lingshou_skills);
                roleData.setEquipMagicSkill(info.equip_mskills);

                if (info.weapon != null)
                {
                    roleData.weaponid = info.weapon.weaponid;
                    roleData.setRoleWeaponInfo(info.weapon);
                }

                ApplicationControllerCenter.getInstance().roleDataApplicationController().addRoleData(roleData);
                AddPlayerVO vo = new AddPlayerVO();

                // new_coming is copied only when the message marks it as specified; otherwise the
                // VO keeps its default.
                if (msg.new_comingSpecified)
                {
                    vo.new_coming = msg.new_coming;
                }
                vo.roleData = roleData;
                // Origins arrive as integers scaled by 1000. For example, origin_x 12500 becomes
                // 12.5f.
                vo.position.x = info.origin_x * 0.001f;
                vo.position.y = info.origin_y * 0.001f;
                vo.position.z = info.origin_z * 0.001f;
                vo.roleData.setCurrentScene(msg.enter_copyid);

                int landingval = info.landingid;
                //进入停靠点(-1的话表示不是0，因为在其它的场景小岛的0值也会传给服务器)
                int landingindex = 0;
                // A nonzero landingid packs two values: division by AppConst.NUM_PER_THOUSAND
                // gives the landing id and the remainder gives the index. If that constant were
                // 1000, 5002 would split into id 5 and index 2. C# division truncates toward zero,
                // so a negative value yields a negative id and index, and zero leaves both at 0.
                if (landingval != 0) {
                    landingindex = landingval % (AppConst.NUM_PER_THOUSAND);
                    landingval = landingval / AppConst.NUM_PER_THOUSAND;
                }
                vo.roleData.setSyncLandingID(landingval);
                vo.roleData.setSyncLandingIndex(landingindex);
                //队长设置副本名字
                if (vo.roleData.uniqueID == -GameCommonInfo.MY_UID)
                {
                    SceneConfigData scd = ConfigDataManagerCenter.getInstance().getData(10, msg.enter_copyid) as SceneConfigData;
                    if (scd != null)
                    {
                        CopyConfigData ccd = ConfigDataManagerCenter.getInstance().getData(9, scd.getSceneValue()) as CopyConfigData;
                        if (ccd != null && ccd.getCopyType() == (int)CopyType.BABY_RACE)
                        {
                            int babyPK = roleData.getPkAttrBy(com.bridano.v2.enm.kPKAttr.PK_BABY);
                            int myPK = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getPkAttrBy(com.bridano.v2.enm.kPKAttr.PK_BABY);
                            if (babyPK > myPK)
                            {
                                vo.roleData.setName(LanguageConfig.instance.getCommonString(2410));
                            }
                            else {
                                vo.roleData.setName(LanguageConfig.instance.getCommonString(2411));
                            }
                        }
                    }
                }
                // One SCENE_ADD_PLAYER notification is sent for each entry that passed the
                // filters, not one per message.
                sendNotification("SCENE_ADD_PLAYER", vo, string.Empty);
            }
        }

        /// <summary>
        /// Add a NPC.
        /// </summary>
        /// <param name="msg">AddNpc message.</param>
        private void onAddNPC(com.bridano.v2.scene.MessageAddNpc msg)
        {
            // Each NPC entry becomes its own AddMonsterVO and SCENE_ADD_NPC notification. showtime
            // is true only when the field equals 1, and attrs are appended only when present and
            // non-empty.
            for (int i = 0, iLen = msg.infos.Count; i < iLen; i++)
            {
                AddMonsterVO vo = new AddMonsterVO();
                vo.uid = msg.infos[i].npc_id;
                vo.configID = msg.infos[i].npc_base_id;
                vo.subType = msg.infos[i].subtype;
                vo.hp = msg.infos[i].hp;
                vo.showtime = (msg.infos[i].showtime == 1);
                vo.copyID = msg.infos[i].copyid;
                vo.enertyLevel = msg.infos[i].energy_level;
                if (msg.infos[i].attrs != null && msg.infos[i].attrs.Count > 0)
                {
                    vo.attrs.AddRange(msg.infos[i].attrs);
                }
                sendNotification("SCENE_ADD_NPC", vo, string.Empty);
            }
        }

        /// <summary>
        /// Remove a Play.
        /// </summary>
        /// <param name="msg">RemoveEntity msg.</param>
        private void onRemovePlayer(com.bridano.v2.scene.MessageRemoveEntity msg)
        {
            RemovePlayerVO vo = new RemovePlayerVO();
            vo.type = (com.bridano.v2.scene.kEntityType)msg.entity_type;
            vo.id = msg.entity_id;
            // Only kEntity_Npc goes to SCENE_REMOVE_NPC. Every other entity type value is
            // published as SCENE_REMOVE_PLAYER.
            if (vo.type == com.bridano.v2.scene.kEntityType.kEntity_Npc)
            {
                sendNotification("SCENE_REMOVE_NPC", vo, string.Empty);
            }
            else
            {
                //玩家或ENTITY_PET
                sendNotification("SCENE_REMOVE_PLAYER", vo, string.Empty);
            }
        }

        /// <summary>
        /// Play movement.
        /// </summary>
        /// <param name="msg">MessageEntityMove msg.</param>
        private void onMovement(com.bridano.v2.scene.MessageEntityMove msg)
        {
            if (msg.moves == null)
                return;
            // Delay is measured only on moves whose entity_id is MY_UID, using their csendtime and
            // the crecvdtime set when the message was received.
            if (msg.moves.entity_id == GameCommonInfo.MY_UID)
            {
				ulong clientTime = (ulong)UtilityFunction.getTimeInMillis();
				ulong clientSyncDuration = clientTime - ServerTimeInfo.getInstance().getCheckerStartClientTime();
				// The current server time is estimated as the server time at the checker start
				// plus the client milliseconds elapsed since then.
				ulong currentServerTime = ServerTimeInfo.getInstance().getCheckerStartServerTime() + clientSyncDuration;
				// Suppose both checker start times are equal, a move is stamped 1000, received at
				// 1060 and handled at client time 1080. Then sendTOServerCost is 80,
				// recvFromServerCost is 80 - (1080 - 1060) = 60, and delaytotal is 1080 - 1000 =
				// 80. All terms are ulong.
				ulong sendTOServerCost = (currentServerTime - msg.moves.csendtime);
				ulong recvFromServerCost = sendTOServerCost - (clientTime - msg.moves.crecvdtime);
				ServerTimeInfo.delay = recvFromServerCost;
				ServerTimeInfo.delaytotal = clientTime - msg.moves.csendtime;
            }
            // The move is forwarded for every entity, the local player included.
            sendNotification("SCENE_MOVE_PLAYER", msg.moves, string.Empty);
        }

        private void onCityRegionNoti(com.bridano.v2.scene.MessageCityRegionNoti msg)
        {
            RegionPlayerVO vo = new RegionPlayerVO();
            vo.charId = msg.charid;
            vo.regionType = msg.regiontype;
            vo.opt = msg.opt;
            sendNotification("SCENE_MOVE_PLAYER_REGION", vo, string.Empty);
        }
        #region public function

        /// <summary>
        /// Call to let server know you are enter a scene.
        /// </summary>
        /// <param name="sce">Scene to enter.</param>
        public void enterScene2Server(int sce)
        {
            if (DebugInfo.DEBUG)
            {
                DebugInfo.Log(string.Format("enterCity: {0}", sce));
            }
            // The freshman scene is never sent to the server. The same notification that
            // onServerToldToEnterScene would raise is sent locally with the bare scene id, and the
            // method returns.
            if (sce == GameCommonInfo.FRESHMAN_SCENE)
            {
                //目前只有新手引导用到 发的场景ID无需带上线路
                this.SendNotification("SERVER_TOLD_ENTER_SCENE_NOTI", sce);
                return;
            }
            com.bridano.v2.scene.MessageEnterScene msg = new com.bridano.v2.scene.MessageEnterScene();
            msg.sceneid = sce;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Sync player movement to server.
        /// </summary>
        /// <param name="move">Entity move to sync.</param>
        public void syncEntityMove(com.bridano.v2.scene.EntityMove move)
        {
            // A null move sends nothing.
            if (move == null)
                return;
            com.bridano.v2.scene.MessageEntityMove msg = new com.bridano.v2.scene.MessageEntityMove();
            msg.moves = move;
			ulong clientTime = (ulong)UtilityFunction.getTimeInMillis();
			ulong clientSyncDuration = clientTime - ServerTimeInfo.getInstance().getCheckerStartClientTime();
			// csendtime uses the same server-time estimate as onMovement, so the two values are on
			// one scale when subtracted there.
			msg.moves.csendtime = ServerTimeInfo.getInstance().getCheckerStartServerTime() + clientSyncDuration;
			//帧数
			msg.moves.framecount = GlobalTimer.frameCount;
            sendMessage(msg.id, msg);
        }


        /// <summary>
        /// Sends the region type and operation. Region changes arriving as MessageCityRegionNoti
        /// are published as SCENE_MOVE_PLAYER_REGION.
        /// </summary>
        public void syncCityRegionState(int regionType, int opt)
        {
            com.bridano.v2.scene.MessageCityRegionOpt msg = new com.bridano.v2.scene.MessageCityRegionOpt();
            msg.regiontype = regionType;
            msg.opt = opt;

            sendMessage(msg.id, msg);
        }

        public void landingIsland2Server(int landingVal)
        {
            com.bridano.v2.scene.MessageLandingIsland msg = new com.bridano.v2.scene.MessageLandingIsland();
            msg.charid = GameCommonInfo.MY_UID;
            // The landing value is sent as given, with MY_UID as the character. The landingid
            // carried in ScenePlayerInfo is split into id and index in onAddPlayer.
            msg.landingid = landingVal;
            sendMessage(msg.id, msg);
        }

        #endregion

    }
}
