namespace CyviDor
{
	/// <summary>
	/// Declares a pass-condition processor that states which copy subtypes and battle types it
	/// handles. It has start, end, reset and time calls, copy and part entry, fighter notifications
	/// and two update ticks. Results go to a single listener assigned by the setter.
	/// </summary>
	public interface ICopyGatePassConditionProcessor
	{
		bool canProcessCopyTypes(int subType);
		bool canProcessBattleCopyTypes(BattleStateDefine.BattleType battleType, int copyType);
		CopyPartConfigData.PassCondition getCanProcessPassType();
		void start();
		void end();
		void reset();
		void startTime();
		void enterCopy(BaseCopyConfigData copy);
		void startCopyPart(CopyPartConfigData part);
		void endCurrentCopyPart();
		void notifyRemoveFighter(int id, RoleData.RoleType type, UnityEngine.Vector3 pos);
		void notifyFighterDeadImmediately(int id, RoleData.RoleType type);
		void notifyTriggerAction(int playerGroup, int id);
		void notifyUpdateFighter(RoleData roleData);
		void notifyOnceAttack(IFightPlayer fighter, System.Collections.Generic.List<IFightPlayer> destFighters);
		void update(float deltaTime);
		void stillUpdate(float deltaTime);
		void setCopyGatePassConditionProcessorEventListener(ICopyGatePassConditionProcessorEventListener listener);
	}
}
