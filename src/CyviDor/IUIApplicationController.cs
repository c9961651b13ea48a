/*
 * Declares the UI controller as an IApplicationController. It holds a center notice queue of
 * CenterNoticeVO items, addressed by unique id and show place, along with flashing labels and
 * voice message data. Clear, save and judge groups cover copy seconds, host and monster
 * attributes, and role HP and MP. The rest is many bool can and has queries over skills, pets,
 * weapons, stones, composing and awards, plus int score getters.
 */
using System.Collections.Generic;

namespace CyviDor
{
    public interface IUIApplicationController : IApplicationController
    {
        void initCenterNotice();

        void addFlashLabel(UILabelWrapper wrapper);

        void stopFlashLabel(UILabelWrapper wrapper);

	    int getNextUniqueID();

        void addCenterShowVO(CenterNoticeVO vo);

        void removeAllCenterShowVO();

        CenterNoticeVO getCenterVOBy(int uniqueID);

        /// <summary>
        /// tvtype defaults to 0; the first-entry methods all work on one show place at a time.
        /// </summary>
        CenterNoticeVO getFirstShowVO(int showPlace, int tvtype = 0);

        void removeFirstShowVO(int showPlace);

        void changeFirstShowVO(CenterNoticeVO vo, int showPlace);

        void removeShowVO(int uid);

        void changeShowVO(CenterNoticeVO vo);

        bool hasFinishAchieve();
        
        void addYunYinData(RongyunMessage vo);

        RongyunMessage getYunYinData(string uniqueID);

        void removeAllYunYinData();

        CenterNoticeVO generanChatYuYin(RoleData role, RongyunMessage vo);

        void addWaiGuaKey(int key);
        
        int getWaiGuaKey();
        
        void clearCopySces();
        
        /// <summary>
        /// Both decode methods take a real seconds value, and each has a judge method that checks a
        /// current seconds value and returns a bool.
        /// </summary>
        void decodeCopySecs(int realSecs);
        
        bool judgeCopySecsWrong(int curSecs);

        void decodeCopySecsAddOn(int realSecs);
        
        bool judgeCopySecsAddOnWrong(int curSecs);
        
        /// <summary>
        /// saveServerHostAttr takes a RoleData, while judgeHostAttrIsWrong takes no arguments.
        /// </summary>
        void addJudgeUniqueID(int uid);
        void saveServerHostAttr(RoleData roleData);
        bool judgeHostAttrIsWrong();

        /// <summary>
        /// judgeMonsterAttrWrong checks one RoleData; judgeAllMonsterAttrWrong takes none.
        /// </summary>
        void clearMonsterAttr();
        void saveMonsterAttr(RoleData roleData);
        bool judgeMonsterAttrWrong(RoleData roleData);
        bool judgeAllMonsterAttrWrong();
        
        /// <summary>
        /// The HP and MP save and judge methods both take the value and the uniqueid it belongs to.
        /// </summary>
        void clearRoleCurHP();
        void saveRoleCurHP(int curhp, int uniqueid);
        bool judgeRoleCurHPWrong(int curhp, int uniqueid);
        
        void clearRoleCurMP();
        void saveRoleCurMP(int mp, int uniqueid);
        bool judgeRoleCurMPWrong(int mp, int uniqueid);
        
        /// <summary>
        /// Returns the CenterNoticeVO list for one show place.
        /// </summary>
        List<CenterNoticeVO> getShowList(int showPlace);

        void setHasNewInvite(bool hasNew);

        bool getHasNewInvite();

        bool canFreeNPetDraw(int drawType);

        bool hasVipAward();

        bool canVipAwardCanGet(int vip);

        /// <summary>
        /// All three dictionaries map int to int: owned avatars and titles, and attribute maps by
        /// item id or title id.
        /// </summary>
        Dictionary<int, int> getOwnAvatarAndTitleDic();

        Dictionary<int, int> getAvatarAttrDic(int itemID);

        Dictionary<int, int> getTitleAttrDic(int titleID);
        
        bool canRoleDoSomeThing();

        bool canRoleRankUp();

        bool getRoleCurCanDoTalant();

        bool canRoleTanaltIDUpGrade(int talant);

        bool isTalantPageOpen(int talantPage);

        /// <summary>
        /// Each score getter returns an int; getAvatarScore is the only one that takes an argument,
        /// the avatar type.
        /// </summary>
        int getTotleTalantLevel();

        int getTalantScore();

        int getRankScore();

        int getSkillLvScore();

        int getSkillRankScore();

        int getWeaponEquipQualityScore();

        int getWeaponEquipLvScore();

        int getWeaponEquipRankScore();

        int getWeaponEquipBuffScore();

        int getPetFosterScore();

        int getPetRankScore();

        int getAvatarScore(int avatarType);

        int getNPetLvScore();
        int getNPetRankScore();
        int getNPetStarScore();

        int getGangSkillLevelScore();

        bool canLingShouLevelUpBy(int lingshouid);

        bool canLingShouEquipStoneBy(int lingshouid);

        bool canLingShouRankUpBy(int lingshouid);

        bool canLingShouBeActiveBy(int lingshouid);

        bool canLingShouDoSomeThing();

        bool canLingQiDoSomeThingBy(int lingshouid);

        bool canLingQiDoSomeThing();

        bool canLingShouSetSkill();

        bool canBoatDoSomeThing();

        bool canBoatDoSomeThingBy(int boatID);

        bool canMgSkillActive(int skillid);

        bool canMgSkillUpLevel(int skillid);

        bool canMgSkillDoSomthingBy(int skillid);

        bool canMgSkillDoSomthing();

        Dictionary<int, int> getMgSkillAddOn();
        
        bool canKnowledgeDoSomeThing();

        bool canKnowledgeLevelUp(int knowledgeID);

        bool canKnowledgeFoster();

        bool canKnowledgeRankUp();

        bool canDecorateDoSomeThing();

        bool canDecorateCanEquip(int slot);

        bool canDecorateCanWash(int slot);

        /// <summary>
        /// New skills follow an add, clear, has and is pattern keyed by skill id.
        /// </summary>
        void addNewGetSkill(int skillID);

        void clearNewGetSkillList();

        bool hasNewSkill();

        bool isNewSkill(int skillID);

        bool canSKillDoSomeThing();

        /// <summary>
        /// The skill, pet and NPet rank-up checks and the NPet star-up checks take ignoreCoin,
        /// which defaults to false.
        /// </summary>
        bool canSkillRankUp(bool ignoreCoin = false);

        bool canSkillRankUpBy(int slotID, bool ignoreCoin = false);

        bool canSkilllevelUp();

        bool canSkillLevelUpBy(int slotID);

        bool canGangRoleSKillUpGradeBy(int skillid);
        
        bool canGangRoleSkillUpGrade();
        
        bool canGangHasLeftCanDoCount();

        bool canGangHouseUpGrade();

        bool canGangDoSomething();

        bool canPetDoSomeThing();

        bool canPetRankUp(bool ignoreCoin = false);

        bool canPetRankUpBy(int equipType, bool ignoreCoin = false);

        bool canPetBeFeed();
        
        bool canNPetDoSomeThing();

        /// <summary>
        /// NPet and avatar checks take string uids, while LingShou ones take int ids.
        /// </summary>
        bool canNPetDoSomeThingBy(string uid);

        bool canNPetEnhance();

        bool canNPetEnhanceBy(string uid);

        bool canNPetRankUp(bool ignoreCoin = false);

        bool canNPetRankUpBy(string uid, bool ignoreCoin = false);

        bool canNPetStarUp(bool ignoreCoin = false);

        bool canNPetStarUpBy(string uid, bool ignoreCoin  = false);

        bool canNPetHasBetterStoneOrCanEquipStone(string uid, int slot);

        bool canNPetHasBetterStoneOrCanEquipStoneBy(string uid);

        bool canAvatarHasBetterStoneOrCanEquipStone(string uid, int slot);

        bool canAvatarHasBetterStoneOrCanEquipStoneBy(string uid);

        bool canShouHasBetterStoneOrCanEquipStone(int uid, int slot);

        bool canShouHasBetterStoneOrCanEquipStoneBy(int uid);

        string getBestStoneBy(int curStoneID);

        bool canUpgradeCompose(KeyValueVO vo);

        bool canWeaponBetterStoneOrCanEquipStone(int slot);

        bool hasBsetQualityNPet(string curPetUID);

        bool isCurPetBestThanEquipPet(string curPetUID, string equipPetUID);

        bool isEquipPetHasBestQuality();
        
        bool hasCanEquipPet();

        bool hasCanEquipPeBy(int slot);

        bool canStoneDoSomeThing();

        bool isEquipNPetBetterOrCanEquipStone();

        bool isWeaponBetterOrCanEquipStone();

        bool isLingShouBetterOrCanEquipStone();

        bool isAvatarBetterOrCanEquipStone();

        bool canWeaponDoSomeThing();

        bool canWeaponRankUp();
        
        bool canWeaponLevelUp();

        bool canWeaponAttrRankUp(int attrIndex);

        bool hasNewHighWeapon();

        bool isBetterWeapon(string uid);

        bool hasAliveAward();

        bool canGrowFundGain();

        bool canRechargeActGainAward();

        bool canRechargeActGainAwardBy(int configid);

        bool canKaiFuTypeCanGain(int rankType);

        bool canMagicCoinDo();

        bool canCompose();

        bool canWeaponCompose();

        bool canWeaponComposeBy(int weaponID);

        bool canFoodCompose();

        bool canFoodComposeBy(int itemid);

        bool canStoneCompose();
  
        bool canStoneComposeBy(int itemid);

        bool canStoneTypeCompose(int attrtype);

        bool canNPetCompose();

        bool canNPetComposeBy(int weaponID);

        bool canNPetComposeByAttrType(int attrType);

        bool canIslandStarAwardGet(int islandbag, int star);

        bool canWipeCurOpenCopy();

        /// <summary>
        /// New usable items are added by item base id and can be cleared all at once or per item
        /// id.
        /// </summary>
        void addNewGetCanUseItem(int itembaseID);

        void clearNewGetCanUseItem();

        bool hasNewCanUseItem();

        void clearCanUseItem(int itemID);
    }
}
