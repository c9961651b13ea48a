/*
 * Loads a scene by name, either additively or replacing the current scene. If the updater reports
 * no bundle for the scene, or the load controller already holds one, a LoadLevel async operation
 * is started and polled. Otherwise the updater loads the scene bundle for this item, and progress
 * arrives through UpdateAsyncProgress. updateStateInner reads whichever source is active and sets
 * CompleteWait once it is done.
 */
using System;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 加载场景资源集
	/// </summary>
	public class LoadAssetLevelItem:LoadAsset
	{
		//名称
		private string m_url = string.Empty;

		private int m_sceneId = 0;
		private int[] m_sceneIds;
		private bool m_additive;
		

		private AsyncOperation m_asyncOperation;

		private float m_async_progress;
		private bool m_async_done;

		public LoadAssetLevelItem(string name):base(name)
		{
			
		}
	
		/// <summary>
		/// Supplies progress when no AsyncOperation is held; while one is, updateStateInner
		/// overwrites these values on each call.
		/// </summary>
		public void UpdateAsyncProgress(float pro,bool isdone){
			m_async_progress = pro;
			m_async_done = isdone;
		}

		/// <summary>
		/// 设置异步下载信息 1，场景id
		/// </summary>
		/// <param name="url">场景名称</param>
		/// <param name="sceneId">场景id，非正数表示叠加加载</param>
		public void setAsset(string url,int sceneId)
		{
			m_url = url;
			// For example, 5 loads scene id 5 replacing the current scene, while -5 stores id 5
			// and loads additively; 0 stores id 0 and is additive.
			if(sceneId > 0)
			{
				m_sceneId = sceneId;
				m_additive = false;
			}
			else
			{
				m_sceneId = -sceneId;
				m_additive = true;
			}
			
		}

		public void setAsset(string url,int[] sceneIds)
		{
			m_url = url;
			// A list of ids always means additive loading; m_sceneId is left as it was.
			m_sceneIds = sceneIds;
			m_additive = true;
		}

		public void setAsset(string url)
		{
			m_url = url;
			m_additive = true;
		}
		/// <summary>
		/// 获取场景id
		/// </summary>
		public int getSceneId()
		{
			return m_sceneId;
		}

		/// <summary>
		/// 获取场景ids
		/// </summary>
		public int[] getSceneIds()
		{
			return m_sceneIds;
		}

		public override void reset ()
		{
			base.reset ();
			m_asyncOperation = null;
		}
		
		protected override void loadInner ()
		{
			base.loadInner ();
			setStateLoading();
			m_asyncOperation = null;
			m_async_progress = 0f;
			m_async_done = false;

			mobileLoad();

		}
		/// <summary>
		/// 移动平台的场景加载
		/// </summary>
		private void mobileLoad(){
			// An empty bundle name from the updater, or a bundle already held, means the scene can
			// be loaded by name directly.
			if(updater.GetInstance().getResourceAssetBundle(m_url).Equals(string.Empty) || (null != ApplicationControllerCenter.getInstance().loadApplicationController().GetAssetBundle(m_url))){
				if (m_additive){
					m_asyncOperation = Application.LoadLevelAdditiveAsync(m_url);
				}
				else{
					m_asyncOperation = Application.LoadLevelAsync(m_url);  
				}
			}else{
				updater.GetInstance().AsyncLoadAssetbundleScene(Application.persistentDataPath,m_url,this,m_additive);
			}
		}

		protected override void updateStateInner (float deltaTime)
		{
			base.updateStateInner (deltaTime);
			if(m_asyncOperation != null)
			{
				m_async_progress = m_asyncOperation.progress;
				m_async_done = m_asyncOperation.isDone;
			}

			// When the load finishes, progress is not set to 1 here; it keeps the last value
			// reported.
			if(m_async_done)
			{
				setStateCompleteWait();
			}
			else
			{
				updateProgress(m_async_progress);
			}
		}

		protected override void onDispose ()
		{
			base.onDispose ();

			m_asyncOperation = null;
		}
	}
}
