using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 场景机关触发器
	/// 1、使用SceneTriggerArea构建触发器区域
	/// 2、接受回调(根据玩家位置确定是否进出触发器区域)
	/// </summary>
	public class SceneTriggerObject :
		SceneObject,
		ISceneTriggerAreaEventListener
	{
		// 场景机关触发器对应的触发器区域
		public SceneTriggerArea triggerArea;
		
		/// <summary>
		/// Raises the awake inner event.
		/// </summary>
		protected override void onAwakeInner ()
		{
			// Registering with the area is what makes enter and exit callbacks arrive; a null
			// triggerArea leaves this object deaf.
			base.onAwakeInner ();
			
			if(triggerArea != null)
			{
				triggerArea.addListener(this);
			}
		}
		
		/// <summary>
		/// Raises the destroy inner event.
		/// </summary>
		protected override void onDestroyInner ()
		{
			base.onDestroyInner ();
			
			// Unregisters so the area does not call back into a destroyed object.
			if(triggerArea != null)
			{
				triggerArea.removeListener(this);
			}
		}
		
		/// <summary>
		/// Raises the show event.
		/// </summary>
		protected override void onShow ()
		{
			base.onShow ();
			
			// Showing and hiding toggle the area's GameObject along with this object.
			if(triggerArea != null)
			{
				triggerArea.gameObject.SetActive(true);
			}
		}
		
		/// <summary>
		/// Raises the hide event.
		/// </summary>
		protected override void onHide ()
		{
			base.onHide ();

			if(triggerArea != null)
			{
				triggerArea.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// Determines whether this instance is in area the specified pos.
		/// </summary>
		/// <returns><c>true</c> if this instance is in area the specified pos; otherwise, <c>false</c>.</returns>
		/// <param name="pos">Position.</param>
		public bool isInArea(Vector3 pos)
		{
			// With no triggerArea every point counts as outside.
			if(triggerArea != null)
			{
				return triggerArea.containsPoint(pos);
			}

			return false;
		}
		
		/// <summary>
		/// On the scene trigger enter.
		/// </summary>
		/// <param name="area">Area.</param>
		/// <param name="player">Player.</param>
		public void onSceneTriggerEnter(SceneTriggerArea area , IFightPlayer player)
		{
			// The area argument is dropped; subclasses react through the Inner overrides.
			this.onSceneTriggerEnterInner(player);
		}

		/// <summary>
		/// On the scene trigger exit.
		/// </summary>
		/// <param name="area">Area.</param>
		/// <param name="player">Player.</param>
		public void onSceneTriggerExit(SceneTriggerArea area , IFightPlayer player)
		{
			this.onSceneTriggerExitInner(player);
		}
		
		/// <summary>
		/// Raises the scene trigger enter event.
		/// </summary>
		/// <param name="player">Player.</param>
		protected virtual void onSceneTriggerEnterInner(IFightPlayer player)
		{
			
		}
		
		/// <summary>
		/// Raises the scene trigger exit event.
		/// </summary>
		/// <param name="player">Player.</param>
		protected virtual void onSceneTriggerExitInner(IFightPlayer player)
		{
			
		}
	}
}
