/*
 * Pools UI objects by stuff type on top of SimpleDicPool. The create handler clones the matching
 * GameCommonRes prefab and stamps the type into ParameterData. Recycle reads the type back to
 * return the object under the right key. Pooled objects wait inactive and unparented.
 */
using UnityEngine;

namespace CyviDor
{
	/**
	 * 界面物件池
	 * */
	public class UIStuffPool 
	{
		/** 散人拖尾 */
		public const int STUFF_TYPE_TRAIL = 1;
		private SimpleDicPool<int, GameObject> m_pool = new SimpleDicPool<int, GameObject>();
		public UIStuffPool()
		{
			m_pool.setCeateHandler( this.onCreateUIStuff );
			m_pool.setClearHandler( null );
			m_pool.setRecycleHandler( this.onRecycleUIStuff );
		}
		protected GameObject onCreateUIStuff( int key )
		{
			GameObject go = null;
			// Only STUFF_TYPE_TRAIL (1) builds an object. Any other key, or a missing trail
			// prefab, yields null.
			if ( key == STUFF_TYPE_TRAIL )
			{
				if ( GameCommonRes.instance.prefab_dayCopyTrail != null )
				{
					go = UIWrapperHelper.instance.clone( GameCommonRes.instance.prefab_dayCopyTrail, null );
				}
			}
			if ( go != null )
			{
				ParameterData param = go.GetComponent<ParameterData>();
				if ( param == null )
				{
					param = go.AddComponent<ParameterData>();
				}
				param.setParam( key );
			}
			return go;
		}
		protected void onRecycleUIStuff( GameObject go )
		{
			go.SetActive ( false );
			// The object is detached from its UI parent while it waits in the pool.
			go.transform.parent = null;
		}
		public GameObject request( int id )
		{
			return m_pool.requestMember( id );
		}
		public void recycle( GameObject go )
		{
			if ( go == null )
			{
				return;
			}
			ParameterData param = go.GetComponent<ParameterData>();
			if ( param != null )
			{
				m_pool.recycleMember( param.getParamInt(), go );
			}
			else
			{
				GameObject.DestroyImmediate( go );
				go = null;
			}
		}
		public void clear()
		{
			m_pool.clearMembers();
		}
	}
}
