/*
 * Marks a scene object that a guide step can point at, described by a name, a target type, a click
 * type and optional corner transforms. While activated with worldTarget or updatePositionAlways
 * set, it subscribes to the global timer and fires positionChangeCallback on every tick. Static
 * wait fields let a caller wait for a named target in a named container, and notifyCreateComplete
 * fires the waiting callback when both names match.
 */
using System;
using UnityEngine;

namespace CyviDor
{
	public class GuideTarget : MonoBehaviour
		, IGlobalTimerLocalListener
	{
		public enum TargetType
		{
			Area,			//区域
			Button,			//按钮
			Trigger,		//触发器
			CopySpot,		//副本光点
		}

		public enum ButtonClickType
		{
			Click,			//点击
			Press,			//按住
			DoubleClick,	//双击
		}

		/// <summary>
		/// 目标名字，类名加途径标示
		/// </summary>
		public string targetName = string.Empty;

		/// <summary>
		/// 目标类型
		/// </summary>
		public TargetType targetType = TargetType.Area;

		//对应按钮类型
		public ButtonClickType buttonClickType = ButtonClickType.Click;

		/// <summary>
		/// 点击时是否执行
		/// </summary>
		public bool clickAlways = false;

		public bool updatePositionAlways = false;
		public bool worldTarget = false;

		//目标
		public GameObject realTarget;
		public Transform topLeft;
		public Transform bottomRight;

		//位置改变通知
		public EventDelegate.Callback positionChangeCallback;

		int m_configTargetType = -1; 				// 大于0则是点击实际目标的引导，否则使用targetType


		#region 等待
		/// <summary>
		/// These fields are static, so all GuideTarget instances share a single pending wait.
		/// </summary>
		public static string waitContainer = string.Empty;
		public static string waitTarget = string.Empty;
		public static EventDelegate.Callback waitCallback = null;

		/// <summary>
		/// A wait counts as pending only when the callback and both names are set.
		/// </summary>
		public static bool isWaiting()
		{
			if (waitCallback != null && !string.IsNullOrEmpty(waitContainer) && !string.IsNullOrEmpty(waitTarget))
			{
				return true;
			}

			return false;
		}

		public static void resetWait()
		{
			waitContainer = string.Empty;
			waitTarget = string.Empty;
			waitCallback = null;
		}
		#endregion
		

		private bool m_activated = false;


		public void setConfigTargetType(int value)
		{
			m_configTargetType = value;
		}

		public int getConfigTargetType() 
		{
			return m_configTargetType;
		}

		/// <summary>
		/// A positive config value selects the enum entry at value minus one, so 1 gives Area and 2
		/// gives Button. Zero or a negative value falls back to the inspector's targetType.
		/// </summary>
		public TargetType getTargetType() 
		{
			if(m_configTargetType > 0)
				return (TargetType)(m_configTargetType - 1);
			else
				return this.targetType;
		}

		/// <summary>
		/// m_activated makes this idempotent. deactiveTarget checks the same two flags, so keep
		/// them unchanged while the target is active so that the timer subscription is removed
		/// exactly once.
		/// </summary>
		public void activeTarget()
		{
			if (m_activated)
			{
				return;
			}

			m_activated = true;

			if (worldTarget || updatePositionAlways)
			{
				GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
			}
		}

		public void deactiveTarget()
		{
			if (!m_activated)
			{
				return;
			}

			m_activated = false;

			if (worldTarget || updatePositionAlways)
			{
				GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
			}
		}

		public void notifyPositionChange()
		{
			if (positionChangeCallback != null)
			{
				positionChangeCallback();
			}
		}

		/// <summary>
		/// 通知创建完成
		/// </summary>
		/// <param name="containerName"></param>
		public void notifyCreateComplete(string containerName)
		{
			// Both names must be non-empty and equal to this container and this target before the
			// callback runs.
			if (!string.IsNullOrEmpty(waitContainer) && waitContainer.Equals(containerName) &&
				!string.IsNullOrEmpty(waitTarget) && waitTarget.Equals(targetName) &&
				waitCallback != null)
			{
				waitCallback();
			}
		}

		public void dispose(bool destroy)
		{
			// Deactivating first removes any timer subscription before the references are cleared.
			deactiveTarget();

			positionChangeCallback = null;

			realTarget = null;
			topLeft = null;
			bottomRight = null;
		}

		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			notifyPositionChange();

			return false;
		}
	}
}
