/*
 * Contract for the local player's controller. It holds the character list and RoleData, creates
 * and moves the main and second player objects, and gates key and player control. It also stores
 * per-player state from server data: day and weak limits, open systems, box lists, knowledge,
 * cooldowns, buffs, revive buffs, magic use counts and login awards. It handles facing, position,
 * moving into and out of a UI scene, follower display, and visibility checks. Many groups pair an
 * add or update call with getters keyed by int ids or enum types.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.enm;
using com.bridano.v2.buff;

namespace CyviDor
{
    public interface IMyPlayerApplicationController : IApplicationController
    {
        //== 模型包括的职业信息
        void addOneCharInfo(CharInfo info);
        /// <summary>
        /// Characters are addressed by int: removeOneCharInfo takes a charid, getOneChar a model,
        /// and isMyChar a uid.
        /// </summary>
        void removeOneCharInfo(int charid);
        CharInfo getOneChar(int model);
        bool hasChar();
        List<CharInfo> getCharList();
        void clearCharList();
        int getCharTotal();
        CharInfo getMaxLvChar();
        bool isMyChar(int uid);
        // --------------------------------------------------------------------------
        // * 获取角色
        // --------------------------------------------------------------------------
        IPlayer getPlayer();
        void setMyRoleData(RoleData roleData);
        /// <summary>
        /// initPlayer and initSecondPlayer both take int scene and move types, the second also a
        /// copy sub-type, and both return an IPlayer.
        /// </summary>
        IPlayer initPlayer(int nSceneType, int nSceneMoveType);
        IPlayer initSecondPlayer(int nSceneType, int nCopySubType, int nSceneMoveType);
        RoleData getRoleData();
        int getMyCareer();

        // --------------------------------------------------------------------------
        // *　是否允许玩家操控
        // --------------------------------------------------------------------------
        bool isEnableKeyControl();

        // --------------------------------------------------------------------------
        // *　允许玩家操控
        // --------------------------------------------------------------------------
        void enableKeyControl();
        /// <summary>
        /// Key control comes in two sets, the player's own and the member's, each with enable,
        /// disable and reset state; isEnableKeyControl queries the first.
        /// </summary>
        void disableKeyControl();
        void resetKeyState();
        void enableMemberKeyControl();
        void disableMemberKeyControl();
        void resetMemberKeyState();


        // --------------------------------------------------------------------------
        // *　初始化玩家每日限制信息
        // --------------------------------------------------------------------------
        void initDayLimit();
        
        // --------------------------------------------------------------------------
        // *　请求所有玩家每日限制信息
        // --------------------------------------------------------------------------
        void refreshDayLimit();
        
        // --------------------------------------------------------------------------
        // *　添加玩家其中某一天限制信息
        // --------------------------------------------------------------------------
        bool addDayLimitInfo(LimitInfo kv);
        
        // --------------------------------------------------------------------------
        // *　获取玩家某天限制信息
        // --------------------------------------------------------------------------
        LimitInfo getDayLimitInfo(int type);
        
        // --------------------------------------------------------------------------
        // *　添加玩家其中某一弱限制信息
        // --------------------------------------------------------------------------
        bool addWeakLimitInfo(LimitInfo kv);
        
        // --------------------------------------------------------------------------
        // *　获取玩家某弱限制信息
        // --------------------------------------------------------------------------
        LimitInfo getWeakLimitInfo(int type);
        
        //==============================================
        //系统开启列表
        void addOpenID(int sysList);
        /// <summary>
        /// Open systems are tracked by int id. isSysOpen accepts either the kSysID enum or a raw
        /// int, and isSysCanShow is a separate check from being open.
        /// </summary>
        void removeOpenID(int sysList);
        bool isSysOpen(kSysID sysId);
        bool isSysOpen(int sysid);
        bool isSysCanShow(int sysId);
        void fixedSysCanShowCondition();

        //== 宝箱信息
        void addMagicBoxList(List<int> boxList);
        /// <summary>
        /// Box ids arrive as a List&lt;int&gt;. isBoxNotOpen and removMagicBox work on single ids,
        /// and the show-in-map flag is a separate bool set through setShowMagicBoxInMap.
        /// </summary>
        List<int> getMagicBoxList();
        bool isBoxNotOpen(int boxid);
        void removMagicBox(int boxid);
        bool isShowMagicBoxInMap();
        void setShowMagicBoxInMap(bool isShow);

        //== 一次性宝箱信息
        void addOnceBoxList(List<int> boxList);
        /// <summary>
        /// Same add, list, check and remove shape as the magic box group, for once boxes.
        /// </summary>
        List<int> getOnceBoxList();
        bool isOnceNotOpen(int boxid);
        void removOnceBox(int boxid);

        //== 对应服务器 KnowledgeInfo
        void updateKnowledgeInfo(MessageKnowledgeNoti msg);
        /// <summary>
        /// Knowledge data is kept as the MessageKnowledgeNoti type; its attribute getters return
        /// int-to-int dictionaries and levels are read per int type.
        /// </summary>
        MessageKnowledgeNoti getKnowledgeInfo();
        Dictionary<int, int> getTotleKnowledgeAddAttr(bool withoutPercent);
        bool isKnowledgeOpen(int type);
        Dictionary<int, int> getMaxFosterAttr();
        int getKnowLevel(int type);

        //== CD
        void initCDInfo();
        /// <summary>
        /// Cooldowns are added as ClientCDInfo and read per int type; initCDInfo and
        /// judgeStartCDTime take no arguments.
        /// </summary>
        void addCDInfo(ClientCDInfo info);
        ClientCDInfo getCDInfo(int type);
        void judgeStartCDTime();

        //-- 对应服务器 AvatarInfo
        void changeWeapon(int weaponId);
        /// <summary>
        /// changeModel takes no argument, while changeWeapon, changeCarrier and changeBehavior each
        /// take an int.
        /// </summary>
        void changeModel();
        void changeCarrier(int avatarType);
        void changeBehavior(int avatarType);

        
        void changeTitle(int titleID, bool equipOrNot);


        //-- 对应服务器 BuffAttribute
        void addBuffList(List<ClientBuffInfo> buffList);
        /// <summary>
        /// addBuffList takes a list, removeBuff and getBuff take single int ids, and getBuffList
        /// returns an int-keyed dictionary.
        /// </summary>
        void removeBuff(int buffID);

        Dictionary<int, ClientBuffInfo> getBuffList();
        List<ClientBuffInfo> getCopyShowBuffList(int copyType);
        /// <summary>
        /// Takes the buff list as an argument, whereas getCopyShowBuffList takes only the copy
        /// type.
        /// </summary>
        List<ClientBuffInfo> getOtherCopyShowBuffList(int copyType, List<ClientBuffInfo> buffList);
        ClientBuffInfo getBuff(int buffID);
        bool existEquipBuffByType(kBuffFuncType bufType);
        int geEquiptBuffValueByType(kBuffFuncType bufType);

        /// <summary>
        /// Reads an int by both a buff function type and a kPKAttr attribute.
        /// </summary>
        int getBuffVOValueByType(kBuffFuncType bufType, kPKAttr attr);
        ClientBuffInfo getBuffBy(kBuffFuncType bufType);

        //==== 复活Buff信息
        void resetReviveBuff();
        /// <summary>
        /// Revive buff values are set and read as int pairs by key; resetReviveBuff is the
        /// parameterless reset.
        /// </summary>
        void setReviveBuff(int key, int value);
        int getReviveBuff(int key);

        //== 魔法使用次数
        void addMagicUseTimeList(List<AttrKeyValue> list);
        /// <summary>
        /// Use counts arrive as AttrKeyValue entries and are read per magic id; clearMagicUseTimes
        /// takes no arguments.
        /// </summary>
        int getMagicUseTime(int magicID);
        void clearMagicUseTimes();

        /// <summary>
        /// setCurUsedMagic takes one magic id and isMagicCurUsed checks one.
        /// </summary>
        bool isMagicCurUsed(int magicID);
        void setCurUsedMagic(int magicID);

        //== 对应服务器 MessageAccLoginGiftNoti
        void addTotleAwardInfo(MessageAccLoginGiftNoti msg);
        /// <summary>
        /// Award state is read per total day count, after a MessageAccLoginGiftNoti is passed to
        /// addTotleAwardInfo.
        /// </summary>
        int getTotleAwardState(int totleDay);
        int getLoginDay();


        //===============  辅助角色 ===================
        IPlayer getSecondPlayer();
        // --------------------------------------------------------------------------
        // *　设置辅助角色
        // --------------------------------------------------------------------------
        void activeSecondPlayer(IPlayer player);

        // --------------------------------------------------------------------------
        // *　卸载辅助角色
        // --------------------------------------------------------------------------
        IPlayer deactiveSecondPlayer();

		//---------------------follow npc management;------------------

        void changePet(int newPet);
        /// <summary>
        /// changeFollowPet and changeFollowLingShou take no arguments, while changePet takes the
        /// new pet id.
        /// </summary>
        void changeFollowPet();

		//---------------------follow lingshou  management;------------------
		
		void changeFollowLingShou();
		
        // --------------------------------------------------------------------------
        // * 重置角色朝向
        // --------------------------------------------------------------------------
        void turnRealDirectionByRotation(Vector3 rotation);
        /// <summary>
        /// Faces the player along a direction vector; turnRealDirectionByRotation, above, takes a
        /// rotation instead.
        /// </summary>
        void turnRealDirection(Vector3 direction);

        // --------------------------------------------------------------------------
        // * 获取玩家世界坐标
        // --------------------------------------------------------------------------
        Vector3 getPosition();
		/// <summary>
		/// Two overloads: a full Vector3, or only vx and vz with no y argument.
		/// </summary>
		void setPositionDirectly(Vector3 position);
		void setPositionDirectly(float vx, float vz);
		int getMyZoneId();

        // --------------------------------------------------------------------------
        // * 移动角色
        // --------------------------------------------------------------------------
        void gotoPosition(Vector3 pos, List<Vector3> path = null, int directions = 2, string behavior = "walk", IPlayerMoveEventListener listener = null, bool isPathMove = false);
        /// <summary>
        /// Stops a move begun with gotoPosition, whose path defaults to null, directions to 2,
        /// behavior to "walk", listener to null and isPathMove to false.
        /// </summary>
        void stopMove();

        // --------------------------------------------------------------------------
        // * 玩家控制相关
        // --------------------------------------------------------------------------
        void tryEnablePlayerControl();
        /// <summary>
        /// user is an object passed with each request, and resetPlayerControlUsers is the matching
        /// reset. justLock and deactiveCurrentState default to false, and hideUI to true.
        /// </summary>
        void tryEnableOrDisablePlayerControl(object user, bool enable, bool justLock = false, bool hideUI = true, bool deactiveCurrentState = false);
        void resetPlayerControlUsers();
        void resetMyPlayerProperties();

        // --------------------------------------------------------------------------
        // * 获取玩家属性
        // --------------------------------------------------------------------------
        string getMyName();
		int getMyLandingId();
		int getMyLandingIndex();
        /// <summary>
        /// index defaults to -1, so the landing id can be set without an index.
        /// </summary>
        void setMyLandingId(int id, int index = -1);

        // --------------------------------------------------------------------------
        // * 显示玩家跟随角色
        // --------------------------------------------------------------------------
        void showMyFollows(bool activeAI = false, bool resetStates = false);
        /// <summary>
        /// showMyFollows defaults activeAI and resetStates to false; deactiveAI here also defaults
        /// to false.
        /// </summary>
        void hideMyFollows(bool deactiveAI = false);
        /// <summary>
        /// Task follows are added and removed by task id.
        /// </summary>
        void addTaskFollows(int taskId);
        void removeTaskFollows(int taskId);

        // --------------------------------------------------------------------------
        // * 玩家相关场景切换
        // --------------------------------------------------------------------------
        void moveToUIScene(Vector3 bornPos, Vector3 bornDir, bool hideOnStart = false, bool noMove = false);
        /// <summary>
        /// Counterpart of moveToUIScene, whose hideOnStart and noMove default to false; showOnStart
        /// and noMove here also default to false.
        /// </summary>
        void moveBackFromUIScene(bool showOnStart = false, bool noMove = false);

        bool isHostAIMode();
        /// <summary>
        /// Story fairy mode is entered and left by a pair of parameterless calls.
        /// </summary>
        void enterStoryFairyMode();
        void leaveStoryFairyMode();

		int getMyLevel();
		float getMyBoatFieldAddition();

		bool isSyncHost();

        /// <summary>
        /// Four bool visibility checks, one each for other players, titles, follow pets and
        /// LingShou followers.
        /// </summary>
        bool canShowOtherPlayer();
        bool canShowTitle();
        bool canShowFollowPet();
        bool canShowFollowLingShou();
    }
}
