/*
 * Pools title objects by title config id on top of SimpleDicPool, and also hands out title UI bars
 * that are not pooled. On a request, the create handler looks up the TITLE config and loads the
 * prefab named by getRes. It instantiates that prefab and stamps the id into a ParameterData
 * component. Recycle reads the id back to return the object under the right key, where it waits
 * inactive under the pool root. UI bars are instantiated fresh on each call and destroyed by
 * recycleUI.
 */
using UnityEngine;

namespace CyviDor
{
	/**
	 * 称号
	 * */
	public class TitleResPool 
	{
		public const string DEFAULT_UI_RES_NAME = "chatbar_normal";
		private SimpleDicPool<int, GameObject> m_pool = new SimpleDicPool<int, GameObject>();
		private Transform m_root;
		public TitleResPool( Transform poolRoot )
		{
			m_root = poolRoot;
			m_root.name = "title_pool";
			m_pool.setCeateHandler( this.onCreateTitle );
			m_pool.setClearHandler( null );
			m_pool.setRecycleHandler( this.onRecycleTitle );
		}
		/** 加载界面 */
		protected GameObject loadTitleUIPrefab( int id )
		{
			string path = string.Empty;
			// Id 0 uses the default bar. An id with no config leaves path empty, so nothing is
			// loaded and null is returned.
			if ( id == 0 )
			{
				path = DEFAULT_UI_RES_NAME;
			}
			else
			{
				TitleConfigData titleCongig = ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.TITLE, id ) as TitleConfigData;
				if ( titleCongig != null )
				{
					path = titleCongig.getUIRes();
				}
			}
			return this.loadTitlePrefabInner( path );
		}
		/** 加载称号 */
		protected GameObject loadTitlePrefab( int id )
		{
			TitleConfigData titleCongig = ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.TITLE, id ) as TitleConfigData;
			if ( titleCongig != null )
			{
				return this.loadTitlePrefabInner( titleCongig.getRes() );
			}
			return null;
		}
		protected GameObject loadTitlePrefabInner( string res )
		{
			// Empty names return null before any path is built.
			if ( string.IsNullOrEmpty( res ) )
			{
				return null;
			}
			string path = ResourcePath.getTitlePath( res );
			GameObject prefab = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>( LoadApplicationController.LoadAssetType.GameObject, path, path, false, false, true );
			return prefab;
		}
		/** 加载并生成称号 */
		protected GameObject loadTitle( int id )
		{
			GameObject prefab = this.loadTitlePrefab( id );
			if ( prefab != null )
			{
				GameObject title = GameObject.Instantiate( prefab ) as GameObject;
				if ( title != null )
				{
					title.transform.position = Vector3.zero;
					title.transform.localScale = Vector3.one;
					ParameterData param = title.GetComponent<ParameterData>();
					if ( param == null )
					{
						param = title.AddComponent<ParameterData>();
					}
					// The id is stored so that recycle can recover this object's pool key.
					param.setParam( id );
				}
				return title;
			}
			return null;
		}
		protected GameObject onCreateTitle( int key )
		{
			return this.loadTitle( key );
		}
		protected void onRecycleTitle( GameObject go )
		{
			go.SetActive ( false );
			// The object waits inactive under the pool root until the pool hands it out again.
			go.transform.parent = m_root;
			go.transform.localScale = Vector3.one;
		}
		/// <summary>
		/// Not pooled: each call instantiates a new bar, and it returns null when no prefab loads.
		/// </summary>
		public UIBackgroundLabelWrapperEx requestUI( int id )
		{
			GameObject uiPrefab = this.loadTitleUIPrefab ( id );
			if ( uiPrefab == null )
			{
				return null;
			}
			GameObject uiGo = GameObject.Instantiate( uiPrefab ) as GameObject;
			if ( uiGo == null )
			{
				return null;
			}
			uiGo.transform.localPosition = Vector3.zero;
			uiGo.transform.localScale = Vector3.one;
			UIBackgroundLabelWrapperEx ui = uiGo.GetComponent<UIBackgroundLabelWrapperEx>();
			return ui;
		}
		public GameObject request( int id )
		{
			return m_pool.requestMember( id );
		}
		public void recycleUI( UIBackgroundLabelWrapperEx ui )
		{
			if ( ui == null )
			{
				return;
			}
			UIWrapperHelper.instance.destroy(ui, true, true);
			ui = null;
		}
		public void recycle( GameObject go )
		{
			if ( go == null )
			{
				return;
			}
			// Objects without ParameterData have no pool key, so they are destroyed instead of
			// pooled.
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
			m_root.DetachChildren();
			m_pool.clearMembers();
		}
	}
}
