/*
 * Base class for the behavior helpers. Each public entry point returns early when param.config is
 * null; in that case updateParams reports true. Otherwise it casts config to T and passes it to a
 * protected virtual hook that a subclass overrides. By default the hooks do nothing, and
 * updateParamsInner returns true.
 */
using UnityEngine;

namespace CyviDor
{
	public class DoBehaviorHelperBase<T>: IDoBehaviorHelper
	{
		public DoBehaviorHelperBase()
		{
		}
		
		public bool updateParams(IActivityVisualController visual, DoBehaviorParams param, float deltaTime)
		{
			if(param.config == null)
			{
				return true;
			}
			// The cast goes through object so it compiles for any T. A config of any other type
			// throws InvalidCastException here.
			T config = (T)(object)param.config;
			return updateParamsInner(visual, param, config, deltaTime);
		}
		
		public void updateKey(IActivityVisualController visual, DoBehaviorParams param, IActivityKeyStateObjectManager activityKeyStateObjectManager)
		{
			if(param.config == null)
			{
				return;
			}
			T config = (T)(object)param.config;
			updateKeyInner(visual, config, activityKeyStateObjectManager);
		}
		
		public void completeBehavior(IActivityVisualController visual, DoBehaviorParams param)
		{
			if(param.config == null)
			{
				return;
			}
			T config = (T)(object)param.config;
			completeBehaviorInner(visual, config);
		}
		
		protected virtual bool updateParamsInner(IActivityVisualController visual, DoBehaviorParams param, T config, float deltaTime)
		{
			return true;
		}
		protected virtual void updateKeyInner(IActivityVisualController visual, T config, IActivityKeyStateObjectManager activityKeyStateObjectManager)
		{
		}
		
		protected virtual void completeBehaviorInner(IActivityVisualController visual, T config)
		{
		}
	}
}
