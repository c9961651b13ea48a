/*
 * Starts background asset loads through the load controller, passing itself as listener and an
 * AsyncLoadVO as the load's param. onLoadAssetComplete reads that VO back, stores the prefab,
 * marks it finished and calls its callback with url, param and prefab.
 */
using System;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 动态最优化加载线程(单线程)
	/// </summary>
	public class DynamicLoadProcessThread : DynamicProcessThread<DynamicLoadProcessThread.AsyncLoadVO>, ILoadAssetEventListener
	{
		/// <summary>
		/// The abreastCount argument is ignored, and the base always receives 1.
		/// </summary>
		public DynamicLoadProcessThread(float interval, int priority = 0, int abreastCount = 1) : base(interval, priority, 1) {}
		
		/// <summary>
		/// 线程增加数据
		/// </summary>
		/// <param name="url">Url.</param>
		public void addData(LoadApplicationController.LoadAssetType assetType, string url, object param, 
			UIStatic.UIDelegate<string,object,object> callback){
			// The VO is not put into the base queue. It travels only as the param of the
			// background load.
			AsyncLoadVO data = new AsyncLoadVO(getRuntimeId());
			data.url = url;
			data.param = param;
			data.callback = callback;
			ApplicationControllerCenter.getInstance().loadApplicationController().startBackgroundLoad(assetType,url,url, this,data,false);
		}

		public override void clear(){
			base.clear();
		}

		public void onLoadAssetStart(ILoadAsset asset){}
		public void onLoadAssetProgress(ILoadAsset asset, float progress){}
		/// <summary>
		/// Nothing happens here on error. Only onLoadAssetComplete reaches the callback.
		/// </summary>
		public void onLoadAssetError(ILoadAsset asset){}
		public void onLoadAssetComplete(ILoadAsset asset){
			AsyncLoadVO data = asset.getParam() as AsyncLoadVO;
			if(data != null){
				data.prefab = (asset as LoadAssetItem).getPrefab() as UnityEngine.Object;
				data.finish = true;
				if(data.callback != null){
					data.callback(data.url, data.param, data.prefab);
				}
			}
		}

		public class AsyncLoadVO : DynamicThreadData {
			public AsyncLoadVO(int rId) : base(rId){}
			public string url = string.Empty;
			public UnityEngine.Object prefab;
			public object param;
			public UIStatic.UIDelegate<string,object,object> callback;
		}
	}
}
