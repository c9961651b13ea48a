/*
 * Builds the client's routing table from notification names to command classes. Each name, grouped
 * by feature area, is registered on the shared facade against the class that will handle it.
 * Sending any of these names later creates a fresh instance of the mapped class and calls its
 * Execute with the notification. Many names share one class, so the registered string, which
 * arrives as the notification's Name, is all that lets a class such as PkMatchCommand tell its
 * requests apart. The only state touched is the controller's name-to-type map; a name registered
 * twice keeps the type from the later call. All of this must run before any of these names is
 * sent, because a name with no mapping simply reaches no command.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// A PureMVC simple command whose whole job is registering other commands. It has no fields, so
    /// nothing depends on an earlier run. Running it again re-registers the same names with the
    /// same classes, which leaves routing as it was.
    /// </summary>
    public class ControllersInitializeCommand : SimpleCommand
    {
        /// <summary>
        /// Ignores its notification argument and makes only RegisterCommand calls on the shared
        /// facade. Lookup is by exact string, so the order of these calls does not matter for
        /// distinct names; it matters only for a name registered more than once, where the later
        /// call wins. A sender must use each string exactly as written here, including its spelling
        /// and case, or its notification reaches no command.
        /// </summary>
        public override void Execute(INotification notification)
        {
            //
            // 任务
            //

            //获取任务
            Facade.RegisterCommand("FETCH_TASK_LIST_DO", typeof(TaskCommand));
            //领取任务
            Facade.RegisterCommand("ACCEPT_TASK_DO", typeof(TaskCommand));
            //提交任务
            Facade.RegisterCommand("COMMIT_TASK_DO", typeof(TaskCommand));
            //直接提交任务
            Facade.RegisterCommand("COMMIT_TASK_DIRECT_DO", typeof(TaskCommand));
            //放弃任务
            Facade.RegisterCommand("ABADON_TASK_DO", typeof(TaskCommand));
            //拜访NPC
            Facade.RegisterCommand("TALK_NPC_TASK_DO", typeof(TaskCommand));
            //替换拜访NPC
            Facade.RegisterCommand("TALK_NPC_TASK_MAGIC_DO", typeof(TaskCommand));
            //刷新任务
            Facade.RegisterCommand("REFRSH_TASK_DO", typeof(TaskCommand));



            //请求活跃度信息
            Facade.RegisterCommand("GET_ALIVE_INFO_DO", typeof(TaskCommand));
            //领取活跃度奖励
            Facade.RegisterCommand("GAIN_ALIVE_AWARD_DO", typeof(TaskCommand));


            //所在城市的任务刷新NPC
            Facade.RegisterCommand("GET_CITY_REFRESH_NPC_DO", typeof(TaskCommand));

            //
            //通缉令
            //
            //获取通缉令
            Facade.RegisterCommand("GET_WANTED_TASK_DO", typeof(TaskCommand));
            //重置通缉令
            Facade.RegisterCommand("RESET_WANTED_TASK_DO", typeof(TaskCommand));
            //购买通缉令
            Facade.RegisterCommand("BUY_WANTED_TASK_DO", typeof(TaskCommand));

            //重置帮派镖车数量
            Facade.RegisterCommand("RESET_GANG_TASK_DO", typeof(TaskCommand));
            //重置风险镖车数量
            Facade.RegisterCommand("RESET_RISK_TASK_DO", typeof(TaskCommand));
            //
            // 业务
            //


            Facade.RegisterCommand("PROCESS_VOICE_CHAT", typeof(BusinessCommand));
            // RY_RECEIVE_VOICE and PROCESS_VOICE_CHAT above carry no _DO suffix, unlike most names
            // here. The facade treats each name as an opaque string, so the suffix plays no part
            // in dispatch. Both go to BusinessCommand, not to ChatCommand, which handles
            // START_RECEIVE_CHAT_DO and END_RECEIVE_CHAT_DO further down.
            Facade.RegisterCommand("RY_RECEIVE_VOICE", typeof(BusinessCommand));

            // 获取服务器角色列表
            Facade.RegisterCommand("GET_SERVER_ROLE_LIST_DO", typeof(BusinessCommand));
            // 创建角色
            Facade.RegisterCommand("CREATE_ROLE_DO", typeof(BusinessCommand));
            // 角色登陆登出游戏
            Facade.RegisterCommand("CHAR_LOGIN_IN_DO", typeof(BusinessCommand));
            // 角色等级提升
            Facade.RegisterCommand("ROLE_RANK_UP_DO", typeof(BusinessCommand));
            // 角色天赋提升
            Facade.RegisterCommand("ROLE_TALANT_UP_DO", typeof(BusinessCommand));

            // 取CD信息
            Facade.RegisterCommand("GET_CD_INFO_DO", typeof(BusinessCommand));
            // 取点次数限制
            Facade.RegisterCommand("GET_DAY_LIMIT_DO", typeof(BusinessCommand));
            // 请求换装
            Facade.RegisterCommand("AVATAR_REQ_DO", typeof(BusinessCommand));

            // 祈福
            Facade.RegisterCommand("PRAY_DO", typeof(BusinessCommand));
            // 取祈福时间
            Facade.RegisterCommand("GET_PRAY_RECORD_DO", typeof(BusinessCommand));
            // 取自己的祈福次数
            Facade.RegisterCommand("GET_DAY_LIMIT_DO", typeof(BusinessCommand));
            // 获取祈文显示信息
            Facade.RegisterCommand("GET_PRAY_SHOW_DO", typeof(BusinessCommand));

            // 取玩家公开信息
            Facade.RegisterCommand("GET_CHAR_PUBLIC_INFO_DO", typeof(BusinessCommand));
            //清除CD
            Facade.RegisterCommand("CLEAR_CD_DO", typeof(BusinessCommand));
            //删除角色
            Facade.RegisterCommand("DELETE_CHAR_DO", typeof(BusinessCommand));

            //购买体力
            Facade.RegisterCommand("BUY_ENERGY_DO", typeof(BusinessCommand));
            //购买道术
            Facade.RegisterCommand("BUY_MAGIC_DO", typeof(BusinessCommand));



            //每日登陆领取奖励
            Facade.RegisterCommand("GET_DAY_LOGIN_AWARD_DO", typeof(BusinessCommand));
            //获取7天登陆领取奖励信息
            Facade.RegisterCommand("GET_TOTLE_LOGIN_AWARD_INFO_DO", typeof(BusinessCommand));
            //领取7天登陆领取奖励
            Facade.RegisterCommand("GET_TOTLE_LOGIN_AWARD_DO", typeof(BusinessCommand));


            //获取用过的道术次数
            Facade.RegisterCommand("GET_MAGIC_USE_TIMES_DO", typeof(BusinessCommand));
            //使用道术
            Facade.RegisterCommand("USE_MAGIC_DO", typeof(BusinessCommand));
            //请求对象身上的激活的道术buff
            Facade.RegisterCommand("GET_ROLE_BUFF_DO", typeof(BusinessCommand));
            //删除一个正在生效中的道术buff
            Facade.RegisterCommand("DELETE_ROLE_BUFF_DO", typeof(BusinessCommand));

            //获得想背箱子列表
            Facade.RegisterCommand("GET_MAGIC_BOX_LIST_DO", typeof(BusinessCommand));
            //打开想宝箱

            Facade.RegisterCommand("OPEN_MAGIC_BOX_DO", typeof(BusinessCommand));
			
			//设置新手指引引导完成的指引ID 
			Facade.RegisterCommand("SET_USED_GUIDE_ID_DO", typeof(BusinessCommand));

            // GET_ONCE_BOX_LIST_DO sits between the guide-ID and client key-value registrations
            // and, like them, maps to BusinessCommand. Its placement has no effect, since the
            // controller looks commands up by name alone.
            Facade.RegisterCommand("GET_ONCE_BOX_LIST_DO", typeof(BusinessCommand));

            //设置客户端键值
            Facade.RegisterCommand("SET_CLIENT_KV_DO", typeof(BusinessCommand));

            //获取排名奖励的物品
            Facade.RegisterCommand("GET_AWARD_ENTERY_INFO_DO", typeof(BusinessCommand));
            //领取物品
            Facade.RegisterCommand("GAIN_AWARD_ENTERY_DO", typeof(BusinessCommand));

            //请求君子六艺信息
            Facade.RegisterCommand("GET_KNOWLEDGE_DO", typeof(BusinessCommand));
            //君子六艺升级
            Facade.RegisterCommand("LEVEL_UP_KNOWLEDGE_DO", typeof(BusinessCommand));
            //君子六艺参悟
            Facade.RegisterCommand("FOSTER_KNOWLEDGE_DO", typeof(BusinessCommand));
            //君子六艺参悟保存
            Facade.RegisterCommand("SAVE_FOSTER_KNOWLEDGE_DO", typeof(BusinessCommand));
            //君子六艺进阶
            Facade.RegisterCommand("RANK_UP_KNOWLEDGE_DO", typeof(BusinessCommand));
            //在线返还
            Facade.RegisterCommand("BACK_ONLINE_NOTI", typeof(BusinessCommand));

            // 服务器连接
            Facade.RegisterCommand("FT_LOGIN_SERVER_DO", typeof(BusinessCommand));

            // 购买酒杯
            Facade.RegisterCommand("BUY_WINE_DO", typeof(BusinessCommand));
            // 取走酒杯
            Facade.RegisterCommand("DRAW_WINE_DO", typeof(BusinessCommand));
            //
            // 好友
            //

            // 取得好友信息
            Facade.RegisterCommand("GET_FRIEND_DO", typeof(FriendCommand));
            // 取得最近聊天的人信息
            Facade.RegisterCommand("GET_RECENT_TAKL_DO", typeof(FriendCommand));
            // 添加一个好友
            Facade.RegisterCommand("ADD_FRIEND_DO", typeof(FriendCommand));
            // 删除好友
            Facade.RegisterCommand("DELETE_FRIEND_DO", typeof(FriendCommand));
            // 取得好友在线状态
            Facade.RegisterCommand("GET_ONLINE_STATE_DO", typeof(FriendCommand));
            // 添加一个最近对话的人
            Facade.RegisterCommand("ADD_ONE_RECENT_TALK_CHAR_DO", typeof(FriendCommand));
            // 点赞
            Facade.RegisterCommand("ZAN_DO", typeof(FriendCommand));
            // 获取赞榜singleton进度
            Facade.RegisterCommand("GET_ZAN_DO", typeof(FriendCommand));

            //
            // 送花
            //
            //送花
            Facade.RegisterCommand("SEND_FLOWER_DO",typeof(FriendCommand));
            //获取我送花的list
            Facade.RegisterCommand("GET_MY_SEND_LIST_DO",typeof(FriendCommand));
            //获取我收到花的list
            Facade.RegisterCommand("GET_MY_BE_SEND_LIST_DO",typeof(FriendCommand));
            //获取花魁list
            Facade.RegisterCommand("GET_FLOWER_RANK_DO",typeof(FriendCommand));
            //获取我的未领取花魁的头衔
            Facade.RegisterCommand("GET_MY_FLOWER_TITLE_DO",typeof(FriendCommand));
            //激活花魁头衔
            Facade.RegisterCommand("ACTIVE_FLOWER_TITLE_DO",typeof(FriendCommand));
            //装备花魁头衔
            Facade.RegisterCommand("EQUIP_FLOWER_TITLE_DO",typeof(FriendCommand));
            //获取我的送花记录
            Facade.RegisterCommand("GET_MY_SEND_RECORD_DO",typeof(FriendCommand));

            //
            // 漂流瓶
            //
            // 打开漂流瓶
            Facade.RegisterCommand("OPEN_BOTTLE_DO",typeof(FriendCommand));
            // 取得漂流瓶
            Facade.RegisterCommand("GET_BOTTLE_DO",typeof(FriendCommand));
            // 投放漂流瓶 
            Facade.RegisterCommand("THROW_BOTTLE_DO",typeof(FriendCommand));
            // 开一组漂流瓶
            Facade.RegisterCommand("SURE_OPEN_BOTTLE_DO",typeof(FriendCommand));
            // 取消开一组漂流瓶
            Facade.RegisterCommand("CANCEL_OPEN_BOTTLE_DO",typeof(FriendCommand));

            // 取得排行榜
            Facade.RegisterCommand("GET_RANK_DO", typeof(FriendCommand));

            //
            // 仇人
            //
            // 发起掠夺
            Facade.RegisterCommand("START_ROB_DO", typeof(FriendCommand));
            // 取得邀请记录
            Facade.RegisterCommand("GET_INVITE_LOG_DO", typeof(FriendCommand));
            // 应答邀请记录
            Facade.RegisterCommand("ANSWER_INVITE_LOG_DO", typeof(FriendCommand));

            //
            // 红包
            //
            //邀请入帮
            Facade.RegisterCommand("INVITE_JOIN_GANG_DO", typeof(FriendCommand));
            //领取红包
            Facade.RegisterCommand("GAIN_HONG_BAO_DO", typeof(FriendCommand));
            //邀请入帮派
            Facade.RegisterCommand("INVITE_JOIN_BAND_DO", typeof(FriendCommand));

            //
            // 签到
            //
            //领取累计签到奖励
            Facade.RegisterCommand("GET_TOTLE_SIGN_AWARD_DO", typeof(FriendCommand));
            //请求签到信息
            Facade.RegisterCommand("GET_SIGN_DO", typeof(FriendCommand));
            //签到
            Facade.RegisterCommand("SIGN_DO", typeof(FriendCommand));
            //补签
            Facade.RegisterCommand("RE_SIGN_DO", typeof(FriendCommand));

            //
            // 成就称号
            //
            //取得成就称号
            Facade.RegisterCommand("GET_TITLE_DO", typeof(FriendCommand));
            //装备
            Facade.RegisterCommand("EUIQP_TITLE_DO", typeof(FriendCommand));
            //卸除
            Facade.RegisterCommand("UNEUIQP_TITLE_DO", typeof(FriendCommand));
            //
            // 镖车信息
            //
          
            //取镖车记录
            Facade.RegisterCommand("GET_CARGO_INFO_DO", typeof(FriendCommand));
            //取得指定镖车
            Facade.RegisterCommand("GET_MY_CARGO_ROB_LOG_DO", typeof(FriendCommand));

            //发起运镖
            Facade.RegisterCommand("START_CARGO_DO", typeof(FriendCommand));

            // 刷新镖车类型
            Facade.RegisterCommand("REFRESH_CARGO_TYPE_DO", typeof(FriendCommand));
            //取镖车类型
            Facade.RegisterCommand("GET_CARGO_TYPE_DO", typeof(FriendCommand));
            //加速运镖
            Facade.RegisterCommand("SPEED_UP_CARGO_DO", typeof(FriendCommand));
            //取运镖申请列表
            Facade.RegisterCommand("GET_CARGO_APPLY_DO", typeof(FriendCommand));
            //发布运镖申请广播
            Facade.RegisterCommand("BROADCAST_CARGO_APPLY_DO", typeof(FriendCommand));
            //同意加入运镖队列
            Facade.RegisterCommand("AGREE_JOIN_CARGO_APPLY_DO", typeof(FriendCommand));
         
            //
            // 武斗场
            //
            //获取武斗场被击败日志
            Facade.RegisterCommand("GET_FRIEND_LOG_DO", typeof(FriendCommand));
            // 买掠夺成功次数
            Facade.RegisterCommand("BUY_ROB_DO", typeof(FriendCommand));

            //
            // 场景
            //

            // 请求进入场景
            Facade.RegisterCommand("REQ_SERVER_ENTER_SCENE_DO", typeof(SceneCommand));
            // 同步玩家移动
            Facade.RegisterCommand("SYNC_PLAYER_MOVE", typeof(SceneCommand));
            // 进入城市区域广播
            Facade.RegisterCommand("ENTER_CITY_REGION_NOTI", typeof(SceneCommand));
            // 离开城市区域广播
            Facade.RegisterCommand("LEAVE_CITY_REGION_NOTI", typeof(SceneCommand));
            //落岛
            Facade.RegisterCommand("LANDING_ISLAND_DO", typeof(SceneCommand));

            //
            // 物品
            //

            // 获取物品信息
            Facade.RegisterCommand("GET_ITEM_INFO_DO", typeof(ItemCommand));
            // 移动物品
            Facade.RegisterCommand("MOVE_ITEM_DO", typeof(ItemCommand));
            // 购买物品
            Facade.RegisterCommand("BUY_ITEM_DO", typeof(ItemCommand));
            // 使用物品
            Facade.RegisterCommand("USE_ITEM_DO", typeof(ItemCommand));
            // 使用某物品的全部个数
            Facade.RegisterCommand("USE_ALL_ITEM_DO", typeof(ItemCommand));
            //使用物品通过挖宝位置 
            Facade.RegisterCommand("USE_ITEM_BY_PICK_INDEX_DO", typeof(ItemCommand));
            // 扩展背包
            Facade.RegisterCommand("EXPAND_PACKAGE_DO", typeof(ItemCommand));
            // 包裹排序
            Facade.RegisterCommand("SORT_PACKAGE_DO", typeof(ItemCommand));

            //
            // 装备
            //

            // 取得装备信息
            Facade.RegisterCommand("GET_EQUIP_DO", typeof(ItemCommand));
            // 装备强化
            Facade.RegisterCommand("EQUIP_ENHANCE_DO", typeof(ItemCommand));
            // 装备改造
            Facade.RegisterCommand("EQUIP_RANKUP_DO", typeof(ItemCommand));
            // 装备升星
            Facade.RegisterCommand("EQUIP_STARUP_DO", typeof(ItemCommand));
            // 装备镶嵌宝石
            Facade.RegisterCommand("EQUIP_SET_DIAMOND_DO", typeof(ItemCommand));
            // 装备摘除宝石
            Facade.RegisterCommand("EQUIP_REMOVE_DIAMOND_DO", typeof(ItemCommand));
            // 装备合成
            Facade.RegisterCommand("ITEM_COMPOSE_DO", typeof(ItemCommand));
            // 宝石合成
            Facade.RegisterCommand("STONE_COMPOSE_DO", typeof(ItemCommand));

            //
            // 兵器
            //

            // 取得兵器信息
            Facade.RegisterCommand("GET_WEAPON_DO", typeof(ItemCommand));
            // 兵器强化
            Facade.RegisterCommand("ENHANCE_WEAPON_DO", typeof(ItemCommand));
            // 吞噬兵器
            Facade.RegisterCommand("EAT_WEAPON_DO", typeof(ItemCommand));
            // 佩戴兵器
            Facade.RegisterCommand("SET_WEAPON_DO", typeof(ItemCommand));
            // 切换兵器符文
            Facade.RegisterCommand("CHANGE_WEAPON_BUFF_DO", typeof(ItemCommand));
            // 兵器进阶，兵器突破
            Facade.RegisterCommand("ADVANCE_WEAPON_DO", typeof(ItemCommand));

            // 取得兵器奖池信息
            Facade.RegisterCommand("GET_WEAPON_DRAW_DO", typeof(ItemCommand));
            // 一次兵器抽奖
            Facade.RegisterCommand("WEAPON_DRAW_DO", typeof(ItemCommand));

            // 取得兵器竞猜信息
            Facade.RegisterCommand("GET_WEAPON_GAMEBLE_DO", typeof(ItemCommand));
            // 请求开启兵器竞猜
            Facade.RegisterCommand("WEAPON_GAMEBLE_DO", typeof(ItemCommand));
            // 请求兵器竞猜定向
            Facade.RegisterCommand("WEAPON_GAMEBLE_DIRECT_DO", typeof(ItemCommand));

            //
            // 宠物
            //
            // 宠物升级经验历史
            Facade.RegisterCommand("NPET_HISTORY_DO", typeof(ItemCommand));
            // 宠物强化
            Facade.RegisterCommand("ENHANCE_PET_DO", typeof(ItemCommand));
            // 宠物进阶
            Facade.RegisterCommand("RANK_UP_PET_DO", typeof(ItemCommand));
            // 宠物升星
            Facade.RegisterCommand("STAR_UP_PET_DO", typeof(ItemCommand));
            // 宠物吞噬
            Facade.RegisterCommand("EAT_PET_DO", typeof(ItemCommand));
            // 宠物装备加持
            Facade.RegisterCommand("EQUIP_PET_DO", typeof(ItemCommand));
            // 玩家请求跟随宠物
            Facade.RegisterCommand("FOLLOW_PET_DO", typeof(ItemCommand));
            // 宠物镶嵌宝石
            Facade.RegisterCommand("SET_PET_DIAMOND_DO", typeof(ItemCommand));
            // 使用宠物装备
            Facade.RegisterCommand("OTHER_EQUIP_PET_DO", typeof(ItemCommand));
            // 跟随替换时，合成宠物外观卷轴
            Facade.RegisterCommand("LV_AVATAR_DO", typeof(ItemCommand));
            //
            // 挖宝
            // 
            Facade.RegisterCommand("START_DIG_DO", typeof(ItemCommand));
            // END_DIG_DO, DIG_DO and START_DIG_DO above all go to ItemCommand. PureMVC builds a
            // new command object for every notification, so the instance handling START_DIG_DO is
            // not the one that later handles END_DIG_DO. Anything that must last across a dig
            // therefore cannot live in the command's own fields.
            Facade.RegisterCommand("END_DIG_DO", typeof(ItemCommand));
            // DIG_DO is a separate key from START_DIG_DO and END_DIG_DO. The map does no prefix or
            // partial matching, so only this exact string reaches this registration.
            Facade.RegisterCommand("DIG_DO", typeof(ItemCommand));
            
            //
            // 洗髓
            // 
            Facade.RegisterCommand("DECO_EQUIP_DO", typeof(ItemCommand));
            // DECO_UNEQUIP_DO is the counterpart key to DECO_EQUIP_DO above. Both, and the three
            // that follow, share ItemCommand, which can tell them apart only through the
            // notification's Name.
            Facade.RegisterCommand("DECO_UNEQUIP_DO", typeof(ItemCommand));
            // DECO_WASH_DO goes to the same ItemCommand type as the equipment, weapon and pet keys
            // above. Any change to how ItemCommand branches on names therefore affects this group
            // too.
            Facade.RegisterCommand("DECO_WASH_DO", typeof(ItemCommand));
            // The map stores the class, not an instance, so no ItemCommand exists for
            // DECO_TRANSFER_DO until that notification is actually sent.
            Facade.RegisterCommand("DECO_TRANSFER_DO", typeof(ItemCommand));
            // DECO_RECOVER_DO closes the group. Each key is independent, so removing any one of
            // these lines leaves only that notification unrouted while the rest keep working.
            Facade.RegisterCommand("DECO_RECOVER_DO", typeof(ItemCommand));
            //
            // 出售物品
            // 
            Facade.RegisterCommand("SELL_ITEM_DO", typeof(ItemCommand));
            // SELL_SINGLE_ITEM_DO is distinct from SELL_ITEM_DO on the line above. Both map to
            // ItemCommand, which can tell the two requests apart only by the name it is given.
            Facade.RegisterCommand("SELL_SINGLE_ITEM_DO", typeof(ItemCommand));
			//
            // 灵器
            // 
            Facade.RegisterCommand("GET_LINGQI_DO", typeof(ItemCommand));
			// START_LINGQI_DO is a separate key from GET_LINGQI_DO. A sender can post it without a
			// prior GET, because the facade enforces no order between the two; any such order is
			// left to ItemCommand and its callers.
			Facade.RegisterCommand("START_LINGQI_DO", typeof(ItemCommand));
			
            //
            // 灵兽
            //
			Facade.RegisterCommand("GET_LING_SHOU_DO", typeof(ItemCommand));//取灵兽信息
			// ACTIVE_LS_DO and the LS keys after it share ItemCommand with GET_LING_SHOU_DO. To
			// the facade, the short LS form and the longer LING_SHOU form are simply different
			// strings.
			Facade.RegisterCommand("ACTIVE_LS_DO", typeof(ItemCommand));//激活灵兽
			// ENHANCE_LS_DO and ENHANCE_WEAPON_DO from the weapon group are separate keys on the
			// same class. Each request arrives under its own name.
			Facade.RegisterCommand("ENHANCE_LS_DO", typeof(ItemCommand));//灵兽强化
			// RANK_LS_DO differs from RANK_UP_PET_DO in the pet group. Both names are registered,
			// so a sender that uses the wrong one is not dropped; it reaches the other branch of
			// ItemCommand instead.
			Facade.RegisterCommand("RANK_LS_DO", typeof(ItemCommand));//灵兽进阶
			// EQUIP_LS_DO is independent of EQUIP_PET_DO and OTHER_EQUIP_PET_DO above. All three
			// share ItemCommand.
			Facade.RegisterCommand("EQUIP_LS_DO", typeof(ItemCommand));//灵兽装备
			// GET_TRANSPORT_DO is routed to ItemCommand like the rest of this block. The cargo
			// keys such as GET_CARGO_INFO_DO go to FriendCommand instead.
			Facade.RegisterCommand("GET_TRANSPORT_DO", typeof(ItemCommand));//运输信息
			// FOSTER_TRANSPORT_DO is a different key from FOSTER_KNOWLEDGE_DO, which goes to
			// BusinessCommand. The shared FOSTER_ prefix carries no grouping meaning for dispatch.
			Facade.RegisterCommand("FOSTER_TRANSPORT_DO", typeof(ItemCommand));//发送运输灵兽
			// REFINE_WEAPON_DO sits in this block but maps to ItemCommand, the same class as the
			// weapon keys earlier. Moving the line to another block would therefore change
			// nothing.
			Facade.RegisterCommand("REFINE_WEAPON_DO", typeof(ItemCommand)); //炼炉兵器
			// OPEN_SLOT_DO, like FOLLOW_LS_DO after it, goes to ItemCommand. FOLLOW_LS_DO and
			// FOLLOW_PET_DO are two separate keys on that class.
			Facade.RegisterCommand("OPEN_SLOT_DO", typeof(ItemCommand)); //开启灵兽槽
			//添加宠物出战
			Facade.RegisterCommand("FOLLOW_LS_DO", typeof(ItemCommand));

            //
            //  聊天
            // 
            //聊天请求
            Facade.RegisterCommand("CHAT_DO", typeof(ChatCommand));
            //请求语音接收
            Facade.RegisterCommand("START_RECEIVE_CHAT_DO", typeof(ChatCommand));
            //结束语音接收
            Facade.RegisterCommand("END_RECEIVE_CHAT_DO", typeof(ChatCommand));
            //获取最近50人历史聊天记录
            Facade.RegisterCommand("GET_LAST_50_CHAT_LIST_DO", typeof(ChatCommand));

            //获取一个聊天活动
            Facade.RegisterCommand("GET_ACITIVITY_DO", typeof(ChatCommand));
            //加入一个活动
            Facade.RegisterCommand("JOIN_ACITIVITY_DO", typeof(ChatCommand));
            // LEAVE_ACITIVITY_DO completes the GET, JOIN and LEAVE trio on ChatCommand. All three
            // use the ACITIVITY spelling, so a sender must post exactly that string; a differently
            // spelled name reaches no command and raises no error.
            Facade.RegisterCommand("LEAVE_ACITIVITY_DO", typeof(ChatCommand));
            //
            // 帮派
            //

            // 取得帮派信息列表
            Facade.RegisterCommand("GET_GANG_LIST_DO", typeof(GangCommand));
            // 创建帮派
            Facade.RegisterCommand("CREATE_GANG_DO", typeof(GangCommand));
            // 解散帮派
            Facade.RegisterCommand("DISMISS_GANG_DO", typeof(GangCommand));
            // 购买飞船
            Facade.RegisterCommand("BUY_BOAT_DO", typeof(GangCommand));
            // 飞船升级
            Facade.RegisterCommand("UPGRADE_BOAT_DO", typeof(GangCommand));
            // 申请加入帮派
            Facade.RegisterCommand("APPLY_JOIN_GANG_DO", typeof(GangCommand));
            // 取消加入帮派
            Facade.RegisterCommand("CANCEL_JOIN_GANG_DO", typeof(GangCommand));
            // 取得申请加入帮派成员
            Facade.RegisterCommand("GET_APPLY_GANG_MEMBER_DO", typeof(GangCommand));
            // 同意加入帮派
            Facade.RegisterCommand("AGREE_JOIN_GANG_DO", typeof(GangCommand));
            // 拒绝加入帮派
            Facade.RegisterCommand("REFUSE_JOIN_GANG_DO", typeof(GangCommand));
            // 取得自己已经申请的帮派本次
            Facade.RegisterCommand("GET_MY_APPLY_GANG_DO", typeof(GangCommand));
            // 取得被踢出的帮派
            Facade.RegisterCommand("GET_BE_GANG_BE_KICK_DO", typeof(GangCommand));
            // 踢出帮派
            Facade.RegisterCommand("KICK_GANG_MEMBER_DO", typeof(GangCommand));
            // 取消踢出帮派

            Facade.RegisterCommand("CANCEL_KICK_GANG_MEMBER_DO", typeof(GangCommand));
            // 船舱工作
            Facade.RegisterCommand("CABIN_WORK_DO", typeof(GangCommand));
            // 帮派捐献金币
            Facade.RegisterCommand("DONATIE_GANG_GOLD_DO", typeof(GangCommand));
            // 退出帮派
            Facade.RegisterCommand("EXIT_GANG_DO", typeof(GangCommand));
            // 取得自己所在的帮派详细信息
            Facade.RegisterCommand("GET_MY_GANG_DO", typeof(GangCommand));
            // 编辑帮派公告
            Facade.RegisterCommand("EDIT_GANG_BULLETIN_DO", typeof(GangCommand));
            // 变更船舱角色
            Facade.RegisterCommand("CHANGE_CABIN_ROLE_DO", typeof(GangCommand));
            // 获取舱位角色限制
            Facade.RegisterCommand("GET_CABIN_LIMIT_DO", typeof(GangCommand));
            // 搜索帮派列表
            Facade.RegisterCommand("SEARCH_GANG_DO", typeof(GangCommand));
            // 进入帮派团本
            Facade.RegisterCommand("ENTER_GANG_COPY_DO", typeof(GangCommand));
            // 帮派战开始匹配
            Facade.RegisterCommand("GB_START_MATCH_DO", typeof(GangCommand));
            // 取消帮派战匹配
            Facade.RegisterCommand("GB_CANCEL_MATCH_DO", typeof(GangCommand));
            // 查询自己帮派的战况
            Facade.RegisterCommand("GET_MY_GB_INFO_DO", typeof(GangCommand));
            // 重置帮主结界
            Facade.RegisterCommand("RESET_GANG_BOSS_DO", typeof(GangCommand));

            //
            // 帮派
            //

            // 取得帮派信息列表
            Facade.RegisterCommand("GET_BAND_LIST_DO", typeof(GangCommand));
            // 创建帮派
            Facade.RegisterCommand("CREATE_BAND_DO", typeof(GangCommand));
            // 申请加入帮派
            Facade.RegisterCommand("APPLY_JOIN_BAND_DO", typeof(GangCommand));
            // 取消加入帮派
            Facade.RegisterCommand("CANCEL_JOIN_BAND_DO", typeof(GangCommand));
            // 取得申请加入帮派成员
            Facade.RegisterCommand("GET_APPLY_BAND_MEMBER_DO", typeof(GangCommand));
            // 同意加入帮派
            Facade.RegisterCommand("AGREE_JOIN_BAND_DO", typeof(GangCommand));
            // 取得自己已经申请的帮派本次
            Facade.RegisterCommand("GET_MY_APPLY_BAND_DO", typeof(GangCommand));
            // 取得被踢出的帮派
            Facade.RegisterCommand("GET_BAND_BE_KICK_DO", typeof(GangCommand));
            // 踢出帮派
            Facade.RegisterCommand("KICK_BAND_DO", typeof(GangCommand));
            // 退出帮派
            Facade.RegisterCommand("EXIT_BAND_DO", typeof(GangCommand));
            // 取得自己所在的帮派详细信息
            Facade.RegisterCommand("GET_MY_BAND_DO", typeof(GangCommand));


            // 替换帮主
            Facade.RegisterCommand("REPLACE_BAND_CAP_DO", typeof(GangCommand));
            // 获取舱位角色限制
            Facade.RegisterCommand("GET_CABIN_LIMIT_DO", typeof(GangCommand));

            // 使用飞船
            Facade.RegisterCommand("USE_BOAT_DO", typeof(GangCommand));
            // 帮派日志
            Facade.RegisterCommand("GET_GANG_LOG_DO", typeof(GangCommand));

            // 升级帮派科技
            Facade.RegisterCommand("UP_GANG_TECH_DO", typeof(GangCommand));
            // 升级帮派技能
            Facade.RegisterCommand("UP_GANG_ROLE_SKILL_DO", typeof(GangCommand));

            // 国运
            //发起商计
            Facade.RegisterCommand("START_BUSINESS_DO", typeof(GangCommand));
            //投入商计
            Facade.RegisterCommand("COMMIT_GANG_BUSINESS_DO", typeof(GangCommand));
            //购买商计
            Facade.RegisterCommand("BUY_GANG_BUSINESS_DO", typeof(GangCommand));

            // 个人信息
            Facade.RegisterCommand("GET_GANG_BUSINESS_DO", typeof(GangCommand));

            // 帮派成员

            Facade.RegisterCommand("GET_GANG_MEMBER_AVATAR_DO", typeof(GangCommand));
            // 帮派首领

            Facade.RegisterCommand("GET_GANG_BOSS_DO", typeof(GangCommand));

            // 帮派签到
            Facade.RegisterCommand("GANG_SIGN_DO", typeof(GangCommand));
            // 领取俸禄
            Facade.RegisterCommand("GAIN_GANG_SALARY_DO", typeof(GangCommand));
            // 升级帮派驻地
            Facade.RegisterCommand("UPGRADE_GANG_HOUSE_DO", typeof(GangCommand));
            // 一键入帮
            Facade.RegisterCommand("AUTO_JOIN_GANG_DO", typeof(GangCommand));
            // 帮派设置
            Facade.RegisterCommand("SET_GANG_DO", typeof(GangCommand));
            // 帮派领奖
            Facade.RegisterCommand("GAIN_AWARD_GANG_DO", typeof(GangCommand));
            // 领取红包
            Facade.RegisterCommand("GAIN_FLY_DO", typeof(GangCommand));
            // 请求红包
            Facade.RegisterCommand("ASK_FLY_DO", typeof(GangCommand));
            // 请求红包信息
            Facade.RegisterCommand("GET_FLY_INFO_DO", typeof(GangCommand));
            // 一键发红包
            Facade.RegisterCommand("START_FLY_DO", typeof(GangCommand));

            //
            // 运营
            //

            // 取得登陆礼包信息
            Facade.RegisterCommand("GET_LOGIN_AWARD_DO", typeof(OpratingCommand));
            // 领起登陆礼包信息
            Facade.RegisterCommand("DRAW_LOGIN_AWARD_DO", typeof(OpratingCommand));

            // 取得在线奖励信息
            Facade.RegisterCommand("GET_ONLINE_AWARD_DO", typeof(OpratingCommand));
            // 领起在线奖励信息
            Facade.RegisterCommand("DRAW_ONLINE_AWARD_DO", typeof(OpratingCommand));
            // 请求抽奖转盘信息
            Facade.RegisterCommand("GET_ROTATE_DO", typeof(OpratingCommand));
            // 重置转盘
            Facade.RegisterCommand("RESET_ROTATE_DO", typeof(OpratingCommand));
            // 请求抽奖
            Facade.RegisterCommand("DRAW_ROTATE_DO", typeof(OpratingCommand));

            //循环充值
            Facade.RegisterCommand("GET_LOOP_PAY_DO", typeof(OpratingCommand));

            //获得月卡信息
            Facade.RegisterCommand("GET_MONTH_CARD_DO", typeof(OpratingCommand));
            //获得月卡奖励
            Facade.RegisterCommand("DRAW_MONTH_CARD_DO", typeof(OpratingCommand));

            //兑换游戏币
            Facade.RegisterCommand("PAY_DO", typeof(OpratingCommand));

            // DO_PAY and PAY_DO above are two different keys that both go to OpratingCommand.
            // Swapping the word order produces a distinct string, so each needs its own
            // registration to be routed.
            Facade.RegisterCommand("DO_PAY", typeof(OpratingCommand));
            //请求充值信息
            Facade.RegisterCommand("GET_PAY_LIMIT_DO", typeof(OpratingCommand));

            //取活动信息
            Facade.RegisterCommand("GET_ACT_DO", typeof(OpratingCommand));

            // GET_ACT_TOTLE_PAY lacks the _DO ending used by GET_ACT_DO above. Because names are
            // plain strings, a sender posting GET_ACT_TOTLE_PAY_DO would not reach
            // OpratingCommand.
            Facade.RegisterCommand("GET_ACT_TOTLE_PAY", typeof(OpratingCommand));

            //回调购买物品
            Facade.RegisterCommand("BUY_GOLD_HIS_DO", typeof(OpratingCommand));

            // 取开福排行榜第一名名字
            Facade.RegisterCommand("GET_KAI_FU_RANK_NAME_DO", typeof(OpratingCommand));
            // 做GM 操作
            Facade.RegisterCommand("GM_DO_SOMETHINE_DO", typeof(OpratingCommand));

           
            //提交奖励码
            Facade.RegisterCommand("SUBMIT_AWARD_CODE_DO", typeof(OpratingCommand));
           
            //接受奖励码
            Facade.RegisterCommand("ACCEPT_AWARD_CODE_DO", typeof(OpratingCommand));

            // 请求成长基金的信息
            Facade.RegisterCommand("GET_GROW_FUND_DO", typeof(OpratingCommand));
            // 购买成长基金
            Facade.RegisterCommand("BUY_GROW_FUND_DO", typeof(OpratingCommand));

            //15到返利
            Facade.RegisterCommand("BUY_GOLD_DO", typeof(OpratingCommand));

            // 领取成长基金
            Facade.RegisterCommand("DRAW_GROW_FUND_DO", typeof(OpratingCommand));

            //
            // 邮件
            //

            // 取得最新邮件
            Facade.RegisterCommand("GET_MAIL_DO", typeof(MailCommand));
            // 发送邮件
            Facade.RegisterCommand("SEND_MAIL_DO", typeof(MailCommand));
            // 读取邮件
            Facade.RegisterCommand("READ_MAIL_DO", typeof(MailCommand));
            // 取得读取的邮件
            Facade.RegisterCommand("GET_READ_MAIL_DO", typeof(MailCommand));
            // 读取邮件列表
            Facade.RegisterCommand("READ_MAIL_LIST_DO", typeof(MailCommand));

            // 取经祭祈福开始
            Facade.RegisterCommand("START_SERVER_PRAY_DO", typeof(MailCommand));
            // 取得祈福
            Facade.RegisterCommand("GET_PRAY_DO", typeof(MailCommand));

            //
            // 比武场
            //

            Facade.RegisterCommand("GET_PK_MATCH_FIGHT_LIST_DO",
                typeof(PkMatchCommand));
            // GET_PK_MATCH_RANK_DO continues the PkMatchCommand block begun by the call split over
            // the two lines above. That line break is formatting only.
            Facade.RegisterCommand("GET_PK_MATCH_RANK_DO", typeof(PkMatchCommand));
            // PK_MATCH_BUY_DO shares PkMatchCommand with the PK_SCORE and SINGLE_SCORE keys later
            // in this block. The class thus receives three families of names and tells them apart
            // by Name.
            Facade.RegisterCommand("PK_MATCH_BUY_DO", typeof(PkMatchCommand));
            // PK_MATCH_START_PK_DO and PK_MATCH_END_PK_DO on the next line are separate keys. The
            // facade keeps no link between them, so any rule that an end must follow a start is
            // not enforced by this routing.
            Facade.RegisterCommand("PK_MATCH_START_PK_DO", typeof(PkMatchCommand));
            // Each send of PK_MATCH_END_PK_DO creates a new PkMatchCommand, so values held by the
            // instance that handled the start request are not available to it.
            Facade.RegisterCommand("PK_MATCH_END_PK_DO", typeof(PkMatchCommand));
            // GET_PK_MATCH_HISTORY_DO is separate from GET_PK_SCORE_HISTORY_DO and
            // GET_SINGLE_SCORE_HISTORY_DO below. All three reach PkMatchCommand under their own
            // names.
            Facade.RegisterCommand("GET_PK_MATCH_HISTORY_DO", typeof(PkMatchCommand));
            // PK_MATCH_REFRESH_DO ends the PK_MATCH family. It puts REFRESH last, while
            // REFRESH_PK_SCORE_LIST_DO below puts it first; the two are unrelated keys.
            Facade.RegisterCommand("PK_MATCH_REFRESH_DO", typeof(PkMatchCommand));

            // The PK_SCORE family starts here, with history, list, refresh, start and rank keys,
            // each registered separately on PkMatchCommand.
            Facade.RegisterCommand("GET_PK_SCORE_HISTORY_DO", typeof(PkMatchCommand));
            // GET_PK_SCORE_LIST_DO is routed on its own. Whether it must come before
            // START_PK_SCORE_DO is not decided by the facade.
            Facade.RegisterCommand("GET_PK_SCORE_LIST_DO", typeof(PkMatchCommand));
            // REFRESH_PK_SCORE_LIST_DO has no SINGLE_SCORE counterpart registered in this method.
            Facade.RegisterCommand("REFRESH_PK_SCORE_LIST_DO", typeof(PkMatchCommand));
            // START_PK_SCORE_DO and START_SINGLE_SCORE_DO both go to PkMatchCommand. If a sender
            // mixes them up, the notification still lands in a registered branch, so the mistake
            // shows up as wrong behaviour rather than a dropped notification.
            Facade.RegisterCommand("START_PK_SCORE_DO", typeof(PkMatchCommand));
            Facade.RegisterCommand("GET_PK_SCORE_RANK_DO", typeof(PkMatchCommand));

            // BUY_PK_SCORE_COUNT_DO is set apart from the other PK_SCORE keys by a blank line but
            // maps to the same class, so its position only aids reading.
            Facade.RegisterCommand("BUY_PK_SCORE_COUNT_DO", typeof(PkMatchCommand));

            // GET_SINGLE_SCORE_HISTORY_DO begins the SINGLE_SCORE family. It follows the PK_SCORE
            // naming pattern but is a separate set of strings.
            Facade.RegisterCommand("GET_SINGLE_SCORE_HISTORY_DO", typeof(PkMatchCommand));
            Facade.RegisterCommand("GET_SINGLE_SCORE_LIST_DO", typeof(PkMatchCommand));
            // CONTINUE_SINGLE_SCORE_DO has no PK_SCORE counterpart registered in this method.
            Facade.RegisterCommand("CONTINUE_SINGLE_SCORE_DO", typeof(PkMatchCommand));
            // START_SINGLE_SCORE_DO is independent of CONTINUE_SINGLE_SCORE_DO. The facade keeps
            // no session, so which of the two is valid at a given moment is not decided by this
            // routing.
            Facade.RegisterCommand("START_SINGLE_SCORE_DO", typeof(PkMatchCommand));
            Facade.RegisterCommand("GET_SINGLE_SCORE_RANK_DO", typeof(PkMatchCommand));
            
            // BUY_SINGLE_SCORE_COUNT_DO is the last PkMatchCommand key. Every name from the
            // GET_PK_MATCH_FIGHT_LIST_DO call down to here reaches that class.
            Facade.RegisterCommand("BUY_SINGLE_SCORE_COUNT_DO", typeof(PkMatchCommand));
            
            
            //
            // 矿工商店
            //

            // 取矿工商店信息
            Facade.RegisterCommand("GET_MG_SHOP_DO", typeof(MgShopCommand));
            // 刷新矿工商店信息
            Facade.RegisterCommand("REFRESH_MG_SHOP_DO", typeof(MgShopCommand));
            // 购买矿工商店物品
            Facade.RegisterCommand("BUY_MG_SHOP_DO", typeof(MgShopCommand));
            // 出售矿工商店物品
            Facade.RegisterCommand("SELL_MG_SHOP_DO", typeof(MgShopCommand));

            //
            // 登仙塔
            //
            //取得登仙历史记录
            Facade.RegisterCommand("GET_TOWER_HISTORY_DO", typeof(TowerCommand));
            //取得新登仙塔信息
            Facade.RegisterCommand("GET_NEW_TOWER_INFO_DO", typeof(TowerCommand));
            //新登仙塔
            Facade.RegisterCommand("TOWER_SE_ZI_DO", typeof(TowerCommand));
            //新登仙塔一键过关
            Facade.RegisterCommand("TOWER_ONE_KEY_PASS_DO", typeof(TowerCommand));

            //取登仙塔救援信息
            Facade.RegisterCommand("GET_TOWER_RESCUE_INFO_DO", typeof(TowerCommand));

            // GET_TOWER_RANK_DO and GET_CHAR_TOWER_RANK_DO on the next line are separate keys on
            // TowerCommand. Matching is whole-string, so neither matches a notification meant for
            // the other.
            Facade.RegisterCommand("GET_TOWER_RANK_DO", typeof(TowerCommand));
            // Registered right after the general tower rank key but independent of it. Removing
            // either line affects only its own notification.
            Facade.RegisterCommand("GET_CHAR_TOWER_RANK_DO", typeof(TowerCommand));
    
            // CONFIRM_MOVE_ON_DO is the last TowerCommand key; the next block sends its names to
            // CopyCommand.
            Facade.RegisterCommand("CONFIRM_MOVE_ON_DO", typeof(TowerCommand));

            //
            // 副本
            //
            
            Facade.RegisterCommand("CHECK_WAI_GUA_DO", typeof(CopyCommand));

            // 取得副本进度
            Facade.RegisterCommand("GET_COPY_PROGRESS_DO", typeof(CopyCommand));
            // 取得副本挂机
            Facade.RegisterCommand("GET_COPY_BAG_PROGRESS_DO", typeof(CopyCommand));
            // 取得副本进度
            Facade.RegisterCommand("GET_COPY_ISLAND_PROGRESS_DO", typeof(CopyCommand));

            // 取得航海进度
            Facade.RegisterCommand("GET_SEA_PROGRESS_DO", typeof(CopyCommand));

            // 进入单人副本挡
            Facade.RegisterCommand("ENTER_SINGLE_COPY_DO", typeof(CopyCommand));
            // 副本结束
            Facade.RegisterCommand("COPY_END_DO", typeof(CopyCommand));
            // 退出副本
            Facade.RegisterCommand("EXIT_SINGLE_COPY_DO", typeof(CopyCommand));

            // 生成器100日登陆活动 
            Facade.RegisterCommand("UPDATE_100_DATE_DO", typeof(CopyCommand));

            // 取得副本组队信息
            Facade.RegisterCommand("GET_TEAM_LIST_DO", typeof(CopyCommand));
            // 创建队伍
            Facade.RegisterCommand("CREATE_TEAM_DO", typeof(CopyCommand));
            // 创建精英队伍
            Facade.RegisterCommand("CREATE_ELITE_TEAM_DO", typeof(CopyCommand));
            // 加入队伍
            Facade.RegisterCommand("JOIN_COPY_TEAM_DO", typeof(CopyCommand));
            // 加入队长指定
            Facade.RegisterCommand("JOIN_TEAM_DO", typeof(CopyCommand));
            // 退出队伍
            Facade.RegisterCommand("EXIT_TEAM_DO", typeof(CopyCommand));
            // 解散队伍
            Facade.RegisterCommand("DISMISS_TEAM_DO", typeof(CopyCommand));
            // 踢除队友
            Facade.RegisterCommand("KICK_TEAM_PLAYER_DO", typeof(CopyCommand));
            // 发布招募信息
            Facade.RegisterCommand("PUBLISH_INIVITE_TEAM_DO", typeof(CopyCommand));

            // 进入组队副本
            Facade.RegisterCommand("ENTER_TEAM_COPY_DO", typeof(CopyCommand));
            // 进入游戏中完成通知
            Facade.RegisterCommand("TELL_SERVER_ENTER_LOAD_FINISH_DO", typeof(CopyCommand));
            // 退出组队副本
            Facade.RegisterCommand("EXIT_TEAM_COPY_DO", typeof(CopyCommand));
            // 取的精英副本信息
            Facade.RegisterCommand("GET_ELITE_COPY_DO", typeof(CopyCommand));
            // 一键扫荡每日副本
            Facade.RegisterCommand("DAILY_COPY_ONE_KEY_DO", typeof(CopyCommand));

            // 单人副本挑战失败救援
            Facade.RegisterCommand("COPY_RESCUE_DO", typeof(CopyCommand));

            // 扫荡副本
            Facade.RegisterCommand("WIPE_COPY_DO", typeof(CopyCommand));

            // 购买精英副本
            Facade.RegisterCommand("BUY_ELITE_COPY_DO", typeof(CopyCommand));

            // 取得远征副本信息
            Facade.RegisterCommand("GET_EXPEDITION_INFO_DO", typeof(CopyCommand));
            // 远征领取奖励
            Facade.RegisterCommand("GAIN_EXPEDITION_AWARD_DO", typeof(CopyCommand));


            // 领取副本星级奖励
            Facade.RegisterCommand("GAIN_COPY_STAR_AWARD_DO", typeof(CopyCommand));

            // 取得秘境副本信息
            Facade.RegisterCommand("GET_SECRET_COPY_DO", typeof(CopyCommand));

            // 重置副本次数
            Facade.RegisterCommand("RESET_COPY_DO", typeof(CopyCommand));

            // 重置精英副本次数
            Facade.RegisterCommand("RESET_ELITE_DO", typeof(CopyCommand));

            // 远征副本开始挑战
            Facade.RegisterCommand("EXPEDITION_START_PK_DO", typeof(CopyCommand));

            // 获得一天可进入的副本
            Facade.RegisterCommand("GET_DAY_COPY_DO", typeof(CopyCommand));

            // 购买副本次数
            Facade.RegisterCommand("BUY_COPY_COUNT_DO", typeof(CopyCommand));

            // 设置组队秘境副本的双倍模式
            Facade.RegisterCommand("SET_TEAM_SECRET_BEI_DO", typeof(CopyCommand));

            // 组队副本的再战模式
            Facade.RegisterCommand("CONTINUE_TEAM_COPY_DO", typeof(CopyCommand));

            // 组队对战开始匹配
            Facade.RegisterCommand("TVT_START_MATCH_DO", typeof(CopyCommand));
            //获得我的战斗信息
            Facade.RegisterCommand("GET_GB_SINGLE_INFO_DO", typeof(CopyCommand));
            //获得帮派胜利榜
            Facade.RegisterCommand("GET_GB_WINNER_INFO_DO", typeof(CopyCommand));


            //
            //问道
            //
            //请求答题
            Facade.RegisterCommand("GET_MY_RIGHT_ANSWER_DATE_DO", typeof(CopyCommand));
            //进行答题
            Facade.RegisterCommand("ANSWER_DATE_DO", typeof(CopyCommand));


            // 领取每日副本奖励
            Facade.RegisterCommand("GET_DAY_COPY_AWARD_DO", typeof(CopyCommand));

            // 取得玩家当前体力值
            Facade.RegisterCommand("GET_PVE_COUNT_DO", typeof(CopyCommand));

            // 购买玩家体力值
            Facade.RegisterCommand("BUY_PVE_COUNT_DO", typeof(CopyCommand));

            // 取得玩家战斗力
            Facade.RegisterCommand("GET_BATTLE_FIGHT_INFO_DO", typeof(CopyCommand));

            // 领取团队奖励
            Facade.RegisterCommand("DRAW_TEAM_AWARD_DO", typeof(CopyCommand));

            // 邀请交手
            Facade.RegisterCommand("INVITE_PK_DO", typeof(CopyCommand));

            // 取消邀请交手
            Facade.RegisterCommand("CANCEL_INVITE_PK_DO", typeof(CopyCommand));

            // 开始交手
            Facade.RegisterCommand("START_PK_DO", typeof(CopyCommand));

            // 应答邀请
            Facade.RegisterCommand("ANSWER_INVITE_PK_DO", typeof(CopyCommand));

            // 取活动排行数据
            Facade.RegisterCommand("GET_ACT_RANK_DATA_DO", typeof(CopyCommand));

            // 组队邀请
            Facade.RegisterCommand("COPY_TEAM_INVITE_DO", typeof(CopyCommand));

            // 组队邀请
            Facade.RegisterCommand("COPY_TEAM_INVITE_CHATBOX_DO", typeof(CopyCommand));

            // 创建组队
            Facade.RegisterCommand("CREATE_COPY_TEAM_DO", typeof(CopyCommand));

            // 获取角色属性
            Facade.RegisterCommand("GET_CHAR_FIGHT_INFO_DO", typeof(CopyCommand));

            // OPEN_COPY_BOX_DO goes to CopyCommand, while OPEN_MAGIC_BOX_DO is on BusinessCommand.
            // Box requests are therefore split across classes by name.
            Facade.RegisterCommand("OPEN_COPY_BOX_DO", typeof(CopyCommand));
            
            // TEAM_COPY_REVIVE_DO and TEAM_COPY_REVIVE_AUTO_DO below are separate keys. A sender
            // must use the exact one, since the controller never falls back from one name to a
            // similar one.
            Facade.RegisterCommand("TEAM_COPY_REVIVE_DO", typeof(CopyCommand));
            
            //自动复活
            Facade.RegisterCommand("TEAM_COPY_REVIVE_AUTO_DO", typeof(CopyCommand));
            
            // TEAM_COPY_LOADING_PROGRESS_DO, like TELL_SERVER_ENTER_LOAD_FINISH_DO earlier, goes
            // to CopyCommand. Each send builds a fresh CopyCommand, so repeated progress
            // notifications share no instance state.
            Facade.RegisterCommand("TEAM_COPY_LOADING_PROGRESS_DO", typeof(CopyCommand));
            
            // SINGLE_COPY_REVIVE_DO is kept apart from the team revive keys above, though all of
            // them share CopyCommand.
            Facade.RegisterCommand("SINGLE_COPY_REVIVE_DO", typeof(CopyCommand));

            //修行
            Facade.RegisterCommand("GET_XIUXING_COPY_INFO_DO", typeof(CopyCommand));
            // ENTER_XIUXING_COPY_DO and ENTER_SINGLE_XIUXING_COPY_DO are distinct keys, just as
            // ENTER_TEAM_COPY_DO and ENTER_SINGLE_COPY_DO are kept apart earlier.
            Facade.RegisterCommand("ENTER_XIUXING_COPY_DO", typeof(CopyCommand));
            // CopyCommand receives whichever of the two XIUXING enter names the sender used, and
            // that name is its only way to tell them apart.
            Facade.RegisterCommand("ENTER_SINGLE_XIUXING_COPY_DO", typeof(CopyCommand));
            
            // 宠物
            Facade.RegisterCommand("GET_PET_COPY_INFO_DO", typeof(CopyCommand));
            // REFRESH_PET_COPY_DO pairs with GET_PET_COPY_INFO_DO on CopyCommand, while other pet
            // keys such as ENHANCE_PET_DO go to ItemCommand. The target class depends on the whole
            // key, not on a word it shares with others.
            Facade.RegisterCommand("REFRESH_PET_COPY_DO", typeof(CopyCommand));
            
            // 杀机显现
            Facade.RegisterCommand("GET_TEAM_SECRET_DO", typeof(CopyCommand));            

            //
            // 技能
            //

            // 获取技能列表
            Facade.RegisterCommand("GET_SKILL_LIST_DO", typeof(SkillCommand));
            // 提升技能
            Facade.RegisterCommand("UP_SKILL_DO", typeof(SkillCommand));
            // 技能进阶
            Facade.RegisterCommand("RANK_UP_SKILL_DO", typeof(SkillCommand));
            // 购买技能点
            Facade.RegisterCommand("BUY_AO_YI_DO", typeof(SkillCommand));
            // 佩戴技能
            Facade.RegisterCommand("SET_SKILL_DO", typeof(SkillCommand));
            //开启技能栏信息
            Facade.RegisterCommand("GET_OPEN_SKILL_DO", typeof(SkillCommand));
            //购买铜币
            Facade.RegisterCommand("BUY_COIN_DO", typeof(SkillCommand));
            //设置手技能
            Facade.RegisterCommand("SET_SHOU_SKILL_DO", typeof(SkillCommand));

            //激活秘诀
            Facade.RegisterCommand("ACTIVE_MG_SKILL_DO", typeof(SkillCommand));
            //设置秘诀
            Facade.RegisterCommand("SET_MG_SKILL_DO", typeof(SkillCommand));
            //秘诀升级
            Facade.RegisterCommand("LEVEL_MG_SKILL_DO", typeof(SkillCommand));
            
            // BAND_LEADER_TRANSFER_DO is the only name mapped to BandCommand in this method. The
            // other BAND keys, including REPLACE_BAND_CAP_DO, are handled by GangCommand, so a
            // change meant for all band requests has to look at both classes.
            Facade.RegisterCommand("BAND_LEADER_TRANSFER_DO", typeof(BandCommand));
            //
            // 校场
            //
            Facade.RegisterCommand("GET_CAMPUS_INFO_DO", typeof(CampusCommand));
            // START_CAMPUS_GAME_DO, END_CAMPUS_GAME_DO and LOOP_END_CAMPUS_GAME_DO are three
            // separate keys on CampusCommand. The facade imposes no start-before-end order among
            // them.
            Facade.RegisterCommand("START_CAMPUS_GAME_DO", typeof(CampusCommand));

            //随机走到一个入口
            Facade.RegisterCommand("RANDOM_CAMPUS_ENTRANCE_DO", typeof(CampusCommand));

            //结束游戏
            Facade.RegisterCommand("END_CAMPUS_GAME_DO", typeof(CampusCommand));

            //进入校场的品阶
            Facade.RegisterCommand("ENTER_CAMPUS_GRADE_DO", typeof(CampusCommand));

            //循环游戏逻辑
            Facade.RegisterCommand("LOOP_END_CAMPUS_GAME_DO", typeof(CampusCommand));

            //购买护盾
            Facade.RegisterCommand("CAMPUS_BUY_LIFE_DO", typeof(CampusCommand));


            //
            // 统计
            //
            Facade.RegisterCommand("POST_STATISTICS_MESSAGE", typeof(StatisticsCommand));
            // POST_STATISTICS_LOGIN and POST_STATISTICS_LOGIN_ACCOUNT differ only by a suffix, yet
            // they are unrelated keys. Matching is whole-string, so one never triggers the
            // handling meant for the other.
            Facade.RegisterCommand("POST_STATISTICS_LOGIN", typeof(StatisticsCommand));
            // POST_STATISTICS_LOGIN_ACCOUNT and POST_STATISTICS_LOGOUT_ACCOUNT both reach
            // StatisticsCommand. It gets a new instance for each send and reads the Name to know
            // which event arrived.
            Facade.RegisterCommand("POST_STATISTICS_LOGIN_ACCOUNT", typeof(StatisticsCommand));
            // StatisticsCommand is registered only in this group, so the POST_STATISTICS names
            // here are the only ones that reach it.
            Facade.RegisterCommand("POST_STATISTICS_LOGOUT_ACCOUNT", typeof(StatisticsCommand));
            // POST_STATISTICS_PAUSE_ACCOUNT ends the StatisticsCommand group. Like the others it
            // has no _DO suffix, which makes no difference to routing.
            Facade.RegisterCommand("POST_STATISTICS_PAUSE_ACCOUNT", typeof(StatisticsCommand));
            
            //sdk 支付宝
            Facade.RegisterCommand("SDK_ALIPAY_DO", typeof(SdkCommand));
            
            //relay server
            Facade.RegisterCommand("RELAY_SERVER_LOGIN_DO",typeof(RelayCommand));
            // RELAY_SERVER_RECONNECT_DO is registered apart from RELAY_SERVER_LOGIN_DO. The
            // RelayCommand created for a reconnect therefore starts with none of the state from
            // login handling.
            Facade.RegisterCommand("RELAY_SERVER_RECONNECT_DO",typeof(RelayCommand));
            //玩家的移动
            Facade.RegisterCommand("RELAY_SERVER_PLAYER_INPUT_DO",typeof(RelayCommand));
            //收到玩家的移动
            Facade.RegisterCommand("RELAY_SERVER_PLAYER_INPUT_NOTI",typeof(RelayCommand));
            //战斗数据上传
            Facade.RegisterCommand("RELAY_SERVER_PLAYER_DAMAGE_UPLOAD_DO",typeof(RelayCommand));
            //战斗数据上传
            Facade.RegisterCommand("RELAY_SERVER_PLAYER_STATUS_UPLOAD_DO",typeof(RelayCommand));
            //战斗死亡数据上传
            Facade.RegisterCommand("RELAY_SERVER_PLAYER_KILL_UPLOAD_DO",typeof(RelayCommand));
            //战斗结束数据上传
            Facade.RegisterCommand("RELAY_SERVER_PLAYER_END_GAME_DO",typeof(RelayCommand));
            // RELAY_SERVER_PLAYER_CUSTOM_DATA_DO is the final registration. Only after Execute
            // returns are all names, this one included, routed to their commands.
            Facade.RegisterCommand("RELAY_SERVER_PLAYER_CUSTOM_DATA_DO",typeof(RelayCommand));
        }
    }
}
