/*
 * A base component for a magic-assist target. Each frame in which the magic with magicId is
 * active, it runs the subclass update hook. When that magic stops, it calls clearUpdate once.
 * Subclasses use the distance and mouse-hit helpers to detect their trigger and then call call().
 * call() counts the execution, completes the configured guide, deactivates the magic state and
 * fires executeCallback. canExecute caps executions at executeTotal when that is positive.
 */
using CyviDor;
using UnityEngine;

namespace CyviDor
{
	public abstract class MagicAssistBase : MonoBehaviour
	{
		public int magicId = -1;
		public float executeDistance;
		public GameObject targetObject;
		public Collider targetCollider;
		public EventDelegate.Callback executeCallback;

		public SceneNPCObject releaseLocNPC;
		public int completeGuideId;
		public int executeTotal;

		private bool m_updating = false;
		private int m_executeCount = 0;

		protected MagicAssistBase()
		{
			
		}
		
		private void Start()
		{
			init();
		}
		
		public virtual void init()
		{
			
		}

		private void Update()
		{
			// No hook runs while either target reference is missing, not even clearUpdate.
			// m_updating stays as it was, so a pending clearUpdate fires once both references are
			// set again.
			if(targetObject == null)
				return;
			if(targetCollider == null)
				return;

			if(MagicState.instance.isMagicNow(magicId))
			{
				m_updating = true;
				update();
			}
			else if(m_updating)
			{
				m_updating = false;
				clearUpdate();
			}
		}

		public bool canExecute()
		{
			// A zero or negative executeTotal means unlimited. With executeTotal 3, this returns
			// false after the third call().
			if(executeTotal > 0)
				return m_executeCount < executeTotal;
				
			return true;
		}
		
		public bool isInDistance()
		{
			// An executeDistance of zero or below turns the range check off.
			return executeDistance <= 0 || Vector3.Distance(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPosition(), targetObject.transform.position) <= executeDistance;
		}
		
		protected bool isMouseHit()
		{
			return MouseState.instance.isMouseHit(targetCollider);
		}
		
		protected bool isMouseHit(out RaycastHit hitInfo)
		{
			return MouseState.instance.isMouseHit(targetCollider, out hitInfo);
		}
		
		protected Vector3 getTargetPosition()
		{
			return targetObject.transform.position;
		}
		
		protected void setTargetPosiiton(Vector3 pos)
		{
			targetObject.transform.position = pos;
		}
		
		protected Transform getTargetTransform()
		{
			if(targetObject != null)
			{
				return targetObject.transform;
			}
			return null;
		}

		protected Vector3 getPlayerPosition()
		{
			// Aims at 70% of the player's height above its position: a height of 2 gives +1.4 on
			// y.
			return ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPosition() + new Vector3(0.0f, ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getPlayerHeight() * 0.7f, 0.0f);
		}
		
		protected void call()
		{
			// Counted first, so canExecute already reflects this execution when the callback below
			// runs.
			m_executeCount++;
			
			// A guide id of 0 means there is no guide to complete.
			if(completeGuideId != 0)
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().completeGuide(completeGuideId);
			
			MagicState.instance.deactiveMagicState(magicId, true, this);
			if(executeCallback != null)
				executeCallback();
		}
		
		protected virtual void update()
		{
			
		}
		
		protected virtual void clearUpdate()
		{
			
		}
	}
}
