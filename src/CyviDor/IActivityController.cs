using UnityEngine;

namespace CyviDor{
  /// <summary>
  /// 行为活动注册总控接口
  /// </summary>
	public interface IActivityController {
	 /// <summary>
	 /// 激活掌控本质  
	 /// </summary>
	 /// <param name="controller">Controller.</param>
		void markActiveStateController(IActivityStateController controller);
	/// <summary>
	/// 失效掌控本质
	/// </summary>
	/// <param name="controller">Controller.</param>
		void markDeactiveStateController(IActivityStateController controller);
	/// <summary>
	/// 立即激活状态
	/// </summary>
	/// <returns><c>true</c>, if state immediately was activeed, <c>false</c> otherwise.</returns>
	/// <param name="stateID">状态ID</param>
	/// <param name="param">参数集.</param>
		bool activeStateImmediately(uint stateID,BaseParamsObject param = null);
	/// <summary>
	/// 失效马上状态
	/// </summary>
	/// <param name="stateID">State I.</param>
	/// <param name="param">Param.</param>
		void deactiveStateImmediately(uint stateID,BaseParamsObject param = null);
	/// <summary>
	/// 登记掌控本质接口
	/// </summary>
	/// <param name="controller">Controller.</param>
		void registerActivityStateController(IActivityStateController controller);
	/// <summary>
	/// 取消掌控本质接口
	/// </summary>
	/// <param name="controller">Controller.</param>
		void unregisterActivityStateController(IActivityStateController controller);
	/// <summary>
	/// 情况可见可控
	/// </summary>
	/// <param name="visualController">Visual controller.</param>
		void setActivityVisualController(IActivityVisualController visualController);
	/// <summary>
	/// 登记状态控制器的DataMedia
	/// </summary>
	/// <param name="dataGatter">Data gatter.</param>
		void setActivityDataMediator(IActivityDataMediator dataGatter);

		/// <summary>
		/// The owner must call update, since this interface has no Unity loop of its own.
		/// </summary>
		void update(float deltaTime);
	}
}
