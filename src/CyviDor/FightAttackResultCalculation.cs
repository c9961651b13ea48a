/*
 * Computes the outcome of one hit, writing damage into vo.hit and a kind into vo.type: -1 for a
 * miss, 0 for a normal hit, 1 for a critical or boosted hit. The main method rolls hit chance from
 * attacker and target pk attributes, then rolls a critical, then turns an attack number and the
 * target's hit attribute into damage. It then scales that damage by the frame hit percent, the
 * angry bonus and the PvP adjustment config. Two config records are loaded lazily into fields and
 * the critical level limit is cached, so one instance keeps state between calls.
 */
using System;

using com.bridano.v2.enm;

using UnityEngine;

namespace CyviDor
{
	public class FightAttackResultCalculation:IFightAttackResultCalculation
	{
		public enum Prop_Enum
		{
			Prop_Enum_Fire = 0,
			Prop_Enum_Ice = 1,
			Prop_Enum_Wind = 2,
			Prop_Enum_Thunder = 3,
		}

		public const float LEVEL_PARAM = 0.01f;

		public const float PROP_PARAM = 0.01f;

		/// <summary>
		/// Level below which criticals are cancelled outside sync-key mode; -1 means it has not yet
		/// been read from m_ccd.
		/// </summary>
		private int isCriLevelLimit = -1;

		private  float oriCriParam = 1.2f;//暴击附加系数
		private  float playerCriParam = 30;//对玩家暴击计算面板参数修正
		private  float criParam = -0.5f;//暴击概率计算面板参数修正
		private  float criParamPlayer = -0.04f;//对玩家暴击计算面板参数修正
		public float criPerUp = 1f;//暴击概率上限
		private  float criPerDown = 0f;//暴击概率下限
		
		private  float playerHitParam = 0.55f;
		private  float hitParam = 0.6f;
		private  float hitParamPlayer = 0.2f;
		private  float hitPerUp = 1f;//必中概率上限
		private  float hitPerDown =0.2f;//必中概率下限
		private  Range2 m_hitRange;
		
		private ConstConfigData m_ccd;
		private ConstConfigData m_pvpHurtAdjust;
		public int m_teamType;
				
		public FightAttackResultCalculation ()
		{
		
		}
		
		public bool isAttackeoHPLegal(AttackDataVo voData, IFightPlayer attacker, IFightPlayer attackeo, bool critical, int deltaHP)
		{
			return false;
		}
		
		public bool isAttackerHPLegal(AttackDataVo voData, IFightPlayer attacker, int deltaHP)
		{
			return true;
		}
		
		public virtual void calculationAttackResult (AttackDataVo voData ,IFightPlayer attacker, IFightPlayer attackeo, HitVO vo)
		{		
			// In the editor every hit deals 1, or 100000 with full power when our own config id is
			// below 10, as type 1. With full power and our own uid as the attacker the hit is
			// 600000000, and vo.type is left as it was.
			if (GameCommonInfo.bGameEditor) {
				vo.hit = 1;
				if (GameCommonInfo.bFullPower && ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getRoleData().getConfigID() < 10) {
					vo.hit = 100000;
				}
				
				vo.type = 1;
				return;
			}
			
			if (GameCommonInfo.bFullPower && attacker.getPlayerData().getUID() == GameCommonInfo.MY_UID) {
				vo.hit = 600000000;
				return;
			}

			int hitValue = 0;
			int type = 0;
			
			float angryValue = 0;
			
			bool isTowardPlayer = false;
			bool isPlayer = false;
			bool isPvp = false;
			float tempF = 0;
			
			
			int hmP = attacker.getPlayerData().getPkAttrBy(kPKAttr.LEVEL);//攻击方等次 玩家：玩家等级 怪物：怪物等级 宝宝：主人等级 宝宝剑魂：战斗召唤兽等级
			int pAtk = attacker.getPlayerData().getPkAttrBy(kPKAttr.enmPKAttr_Hit);//攻击方攻击属性 玩家攻击 怪物攻击  宝宝：主人攻击 召唤兽攻击
			int pCrt = attacker.getPlayerData().getPkAttrBy(kPKAttr.enmPKAttr_Crt);//攻击方攻击属性 玩家暴击率 怪物暴击率 宝宝的暴击率
			int hmA = attacker.getPlayerData().getPkAttrBy(kPKAttr.DEX);//攻击方等级&宝宝时为召唤兽等级 玩家：玩家敏捷 怪物：怪物敏捷  宝宝剑魂：战斗召唤兽等级

			int cmp = attacker.getPlayerData().getPkAttrBy(kPKAttr.enmPKAttr_Hit);// 攻击方命中属性 玩家必中属性 怪物必中属性 宝宝的必中值
			int dmD = attackeo.getPlayerData().getPkAttrBy(kPKAttr.enmPKAttr_Hit);// 被攻击方攻击属性
			int dmA = attackeo.getPlayerData().getPkAttrBy(kPKAttr.DEX);// 被攻击方敏捷
			int dmVp = attackeo.getPlayerData().getPkAttrBy(kPKAttr.enmPKAttr_Evd);// 被攻击方闪避值
			
			
			// Each config record is fetched once and kept; a null lookup is retried on the next
			// call.
			if(m_ccd == null){
				m_ccd = ConfigDataManagerCenter.getInstance().getData(43, 118) as ConstConfigData;
			}
			
			if(m_pvpHurtAdjust == null){
				m_pvpHurtAdjust = ConfigDataManagerCenter.getInstance().getData(43, 139) as ConstConfigData;
			}
			
			
			int skill = voData.skillInfo.getSkillID();
			if(attacker.isAngryState()){
				angryValue = attacker.getAngryAttackAddi();
			}			
			//命中率
			float tempHitPer = 0;
			int hitNum = 0;			
			// Hit chance is cmp divided by cmp plus target evasion, plus a flat bonus, clamped to
			// [0.2, 1] and turned into a percent. Against a monster with cmp 80 and dmVp 20 this
			// gives 80/100+0.6=1.4, clamped to 1, so hitNum is 100. Against a player evasion is
			// weighted by 0.55, so dmVp 100 gives 80/135+0.2≈0.79 and hitNum 79. A zero
			// denominator yields 0, which the clamp raises to hitNum 20.
			int tempDmvp = cmp + dmVp;		
			if(attackeo.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
			{
				tempF = cmp + playerHitParam * dmVp;
				tempDmvp = (int)tempF;
				tempHitPer = tempDmvp == 0 ? tempDmvp : ((float)cmp/tempDmvp)+hitParamPlayer;
				isPvp = true;
			}
			else
			{
			    tempHitPer = tempDmvp == 0 ? tempDmvp : ((float)cmp/tempDmvp)+hitParam;
			}
			tempHitPer = Math.Max(tempHitPer, hitPerDown);
			tempHitPer = Math.Min(tempHitPer, hitPerUp);
			hitNum = (int)(tempHitPer * 100);
			
			PlayerDataMediator attackerDataMe = null;
			
			// Missiles are credited to their owner: the owner's mediator supplies the random
			// rolls, the buff lookups and the angry bonus.
			if(attacker.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE){
				attackerDataMe = attacker.getPlayerData().getMissileOwnInfo().parentOwnDataMediator();
				if(attackerDataMe.angryState){
					angryValue = attackerDataMe.getAngryAttackAddi();
				}
			}else{
				attackerDataMe = attacker.getPlayerDataMediator();
			}
			
			isTowardPlayer = false;
			// For player attackers, and for the SOUL, TEMP and POS summon subtypes, hmP is
			// replaced by a skill attack number. Players get it only for missile types 0 and 1,
			// taken from the starting skill when startSkillInfoConfigData is set. isPlayer enables
			// the later PvP adjustment, and only SOUL also sets isTowardPlayer.
			if(attackerDataMe.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)// 吃养成计算
			{
				isPlayer = true;
				if(voData.skillInfo.getMissileType() == 0 || voData.skillInfo.getMissileType() == 1){
					if(voData.skillInfo.startSkillInfoConfigData != null){
						hmP = attacker.getPlayerData().getSkillAttackNumberByRealSkillID(voData.skillInfo.startSkillInfoConfigData.getSkillID());
						
					}else{
						hmP = attacker.getPlayerData().getSkillAttackNumberByRealSkillID(skill);
					}
				}
			}else if(attackerDataMe.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ItemSubType_SOUL){// 剑魂宝宝总是处理
				isPlayer = true;		
				//***剑魂宝宝刀魂技能附加
				hmP = attackerDataMe.getPlayerData().getShouSkillAttackNumberBySkillID(attackerDataMe.getPlayerData().getSummonOwnInfo().parentOwnSkillID());
				isTowardPlayer = true;
			}else if(attackerDataMe.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ItemSubType_TEMP){				
				isPlayer = true;	
				hmP = attackerDataMe.getPlayerData().getSkillAttackNumberByRealSkillID(attackerDataMe.getPlayerData().getSummonOwnInfo().parentOwnSkillID());
			}else if(attackerDataMe.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ItemSubType_POS){
				isPlayer = true;
				hmP = attackerDataMe.getPlayerData().getSkillAttackNumberByRealSkillID(attackerDataMe.getPlayerData().getSummonOwnInfo().parentOwnSkillID());
			}
			
			int random = attackerDataMe == null ? 0 : attackerDataMe.getRandom();
			
			// Buff attribute 107 on a player, or on a summon's owner, adds value*0.01 to hitNum,
			// truncated, so a value of 250 adds 2.
			if(attackerDataMe.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER){
				int value = 0;
				if(attackerDataMe.getBattleBuffAttrValue(BattleBuffDataLibrary.BuffType.All, 107, ref value)){
					tempF = value*PROP_PARAM;
					hitNum +=(int)tempF;
				}
			}else if(attackerDataMe.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ItemSubType_SOUL 
			         || attackerDataMe.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ItemSubType_TEMP 
			         || attackerDataMe.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ItemSubType_POS){
				
				PlayerDataMediator host = attackerDataMe.getPlayerData().getSummonOwnInfo().parentOwnDataMediator();
				if(host != null){
					int value = 0;
					if(host.getBattleBuffAttrValue(BattleBuffDataLibrary.BuffType.All, 107, ref value)){
						tempF = value*PROP_PARAM;
						hitNum +=(int)tempF;
					}
				}
			}
			
			// A roll at or below hitNum hits. Anything else is a miss that sets type -1 and hit 0
			// and returns before any scaling.
			if (random <= hitNum) 
			{	
				//暴击计算
				float tempCriPer;
				int criNum = 0;
				// Critical chance has the same shape: pCrt divided by pCrt plus target dex, minus
				// 0.5; against players dex is weighted by 30 and the offset is -0.04. The result
				// is clamped to [0, criPerUp], so pCrt 300 and dmA 100 against a monster give
				// 0.75-0.5=0.25 and criNum 25.
				int temp = pCrt + dmA;				
				if(attackeo.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
				{
				    tempF = pCrt + playerCriParam * dmA;
					temp = (int)tempF;
					tempCriPer = temp == 0 ? temp : ((float)pCrt/temp)+criParamPlayer;
				}
				else
				{
				    tempCriPer = temp == 0 ? temp : ((float)pCrt / temp) + criParam;
				}
				tempCriPer = Math.Max(tempCriPer, criPerDown);
				tempCriPer = Math.Min(tempCriPer, criPerUp);
				criNum = (int)(tempCriPer * 100);
					
				
				// Buff attribute 110 raises criNum the same way attribute 107 raised hitNum.
				if(attackerDataMe.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER){
					int value = 0;
					if(attackerDataMe.getBattleBuffAttrValue(BattleBuffDataLibrary.BuffType.All, 110, ref value)){
						tempF = value*PROP_PARAM;
						criNum +=(int)tempF;
					}
				}else if(attackerDataMe.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ItemSubType_SOUL 
				         || attackerDataMe.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ItemSubType_TEMP 
				         || attackerDataMe.getPlayerData().getSubType() == CopyItemConfig.ItemSubType.ItemSubType_POS){
					
					PlayerDataMediator host = attackerDataMe.getPlayerData().getSummonOwnInfo().parentOwnDataMediator();
					if(host != null){
						int value = 0;
						if(host.getBattleBuffAttrValue(BattleBuffDataLibrary.BuffType.All, 110, ref value)){
							tempF = value*PROP_PARAM;
							criNum +=(int)tempF;
						}
					}
				}
				
				
				int random2 = attackerDataMe.getRandom();
				bool isCri = false;
				// A rolled critical is cancelled in freshman guide mode. Outside sync-key mode it
				// is also cancelled when our level is below the configured limit.
				if(random2 <= criNum){
					isCri = true;
					
					if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE)){
						isCri = false;
					}else{
						//根据功能开启设置  在同步网游中 暴击为网游自己的功能
						if(isCriLevelLimit < 0 && m_ccd != null){
							isCriLevelLimit = m_ccd.getFirstIntValue();
						}
						
						if (!ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode() && 
							ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLevel() < isCriLevelLimit)
						{
							isCri = false;
						}
					}
				}
				
				if (isCri) 
				{
					// Damage is hmP*hmP/(hmP+dmD), truncated, so hmP 100 and dmD 100 give 50, and
					// a critical multiplies that by 1.2 to 60. When both values are 0 the damage
					// is 0.
					temp = hmP + dmD;
					tempF = temp == 0 ? temp : hmP * ((float)hmP / temp);
					
					hitValue = (int)tempF;
					tempF = oriCriParam * hitValue;
					hitValue = (int)tempF;
					type = 1;
				}
				else
				{
					temp = hmP + dmD;
					tempF = temp == 0 ? temp : hmP * ((float)hmP / temp);
					hitValue = (int)tempF;
				}
			}
			else
			{
				type = -1;
				vo.hit = 0;
				vo.type = type;
				return;
			}
			
			// 修正乘系数***攻击时若乘以系数为零，则伤害为1
			if (voData.nFrameData.hitPercent == 0)
			{
				hitValue = 1;
			}
			else
			{				
				// hitPercent acts as a multiplier: 0.5 turns 60 into 30.
				tempF = hitValue * voData.nFrameData.hitPercent;
				hitValue = (int)tempF;
			}
			
			// An active angry bonus adds hitValue*angryValue and sets type to 1 even without a
			// critical; 60 with 0.5 becomes 90.
			if (angryValue > 0) 
			{
				tempF = hitValue * angryValue;
				hitValue += (int)tempF;
				type = 1;
			}
			
			// Applies only when the attacker counts as a player and the target is a player. The
			// first config int is a percent that scales SOUL summon hits, the second scales every
			// such hit, and each is skipped unless positive; a second value of 80 turns 90 into
			// 72.
			if(isPlayer && isPvp && m_pvpHurtAdjust != null){
				if(isTowardPlayer && m_pvpHurtAdjust.getFirstIntValue() > 0){
					tempF = m_pvpHurtAdjust.getFirstIntValue() * 0.01f * hitValue;
					hitValue = (int)tempF;
				}
				
				if(m_pvpHurtAdjust.getSecondIntValue() > 0){
					tempF = m_pvpHurtAdjust.getSecondIntValue() * 0.01f * hitValue;
					hitValue = (int)tempF;					
				}
			}
			
			vo.hit = (int)(hitValue + 0.5f);	

			// A landed hit never deals less than 1.
			vo.hit = Math.Max(vo.hit, 1);
			vo.type = type;
		}
		
		private void calculationPhysAttack(int skill, IFightPlayer attacker, IFightPlayer attackeo, HitVO vo)
		{
		}
		
		private void calculationUniqueAttack(int skill, IFightPlayer attacker, IFightPlayer attackeo, HitVO vo)
		{
		}
		
		private void calculationSkillAttack(int skill, IFightPlayer attacker, IFightPlayer attackeo, HitVO vo)
		{
		}
		
		private bool isCritical(IFightPlayer attacker, IFightPlayer attackeo)
		{
			return false;
		}
		
		private double calculationTargetPhysDefense(int skill, IFightPlayer attacker, IFightPlayer attackeo)
		{
			return 0;
		}
		
		private double calculationTargetSkillDefense(int skill, IFightPlayer attacker, IFightPlayer attackeo)
		{
			return 0;
		}
		
		private double calculationCCAttackRatio(IFightPlayer attacker, IFightPlayer attackeo)
		{
			return 0;
		}	
		
		private bool IsPhysAttack(IFightPlayer fighter, int skill)
		{
			return true;
		}
		
		private bool IsSkillAttack(IFightPlayer fighter, int skill)
		{
			SkillInfoConfigData skillInfo = ConfigDataManagerCenter.getInstance().getData(1, skill) as SkillInfoConfigData;
			if (skillInfo != null && skillInfo.getMissileType() == 0) {
				return true;
			}
			
			return false;
		}
		
		private bool IsUniqueAttack(IFightPlayer fighter, int skill)
		{
			if (fighter.getPlayerData().getType() == RoleData.RoleType.TYPE_MISSILE) {
				SkillInfoConfigData skillInfo = ConfigDataManagerCenter.getInstance().getData(1, skill) as SkillInfoConfigData;
				if (skillInfo != null && skillInfo.getMissileType() == 1) {
					return true;
				}
			} else {
				if (fighter.getPlayerData().getSkillsAttackList().IndexOf(skill) != -1) {
					return true;
				}
			}
			
			return false;
		}
		
		private int ChoosePropAttackEnum(IFightPlayer attacker)
		{
			return 0;
		}
		
		private int getPropAttackByEnum(int enumID, IFightPlayer fighter, bool bAttack)
		{
			return 0;
		}
		
		private int getSkillAddation(IFightPlayer fighter, int skill, int type)
		{
			return 0;
		}				
	}
}
