/*
 * Supplies an activity state machine with the character data it reads and writes: speed scale and
 * speeds, current and previous state IDs, trigger parameters, scene, parkour and city flags, role
 * data, landing id and angular velocity. Setters that can be refused return bool, while setState
 * returns nothing.
 */
using UnityEngine;

namespace CyviDor{
	/// <summary>
	/// 人物活动状态机数据获取接口
	/// </summary>
	public interface IActivityDataMediator {

		float getSpeedScale();
        /// <summary>
        /// Walk, run and sea speeds come as two-component vectors, unlike the single float jump
        /// speed and speed scale.
        /// </summary>
        Vector2 getWalkSpeed();
        Vector2 getRunSpeed();
        Vector2 getSeaSpeed();

        /// <summary>
        /// 返回最新的跳跃速度
        /// </summary>
        float getJumpSpeed(int count = 1);



        /// <summary>
        /// 通过当前的状态机ID、设置人物动作行为
        /// </summary>

		bool setStateInLogic(uint state);
        bool cancelState(uint state);
        void setState(uint state);

        uint getState();
        uint getLastState();


		bool canSetState(uint state);
		bool isKeepState(uint state);
        bool isKeepStateAtLast(uint state);
        DoBehaviorParams getTriggerExecuteParams();
        void setDoingTrigger(DoBehaviorParams trigger, bool needLock);


        /// <summary>
        /// 角色是否处于城镇场景中
        /// </summary>
        /// <returns></returns>
        bool isInCity();

        bool isInParkour();

        int getParkourBehavior();

        int getSceneType();

        int getSceneMoveType();

        void SetSyncKey(bool sy);

        bool IsSyncKey();

        int GetCharID();

        int getReplaceIdleBehavior();

        RoleData getRoleData();

        int getLandingId();
        void setAngularVelocity(float avel);
        float getAngularVelocity();
        bool isInBoatCopy();
	}
}
