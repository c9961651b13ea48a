/*
 * Loads a group of child loaders and acts as their listener. In Order mode loadAsset starts the
 * child at m_loadIndex, that child's complete or error callback clears m_isLoading, and the next
 * updateState advances the index and starts the next child. In Abreast mode all children start
 * together as one step, which ends once every child is complete or has failed. The package calls
 * each child's updateState from its own, and a failed child goes into m_errorItems and sets the
 * package's error flag.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// 资源下载包
	/// </summary>
	public class LoadAssetPackage:LoadAsset,ILoadAssetEventListener, ILoadAssetPackage
	{
		public enum PackageType
		{
			Common = 0,
			Level = 1,
			LevelPart = 2,
		}

		public enum PackageLoadType
		{
			Order = 0,
			Abreast,
		}

		private PackageType m_packType;
		private PackageLoadType m_loadType;
		
		//id
		private int m_id;
		private bool m_showUI;
		/// <summary>
		/// Number of finished steps; in Abreast mode it only goes from 0 to 1.
		/// </summary>
		private int m_loadIndex;
		/// <summary>
		/// Number of steps: the child count in Order mode, 1 in Abreast mode (0 if there are no
		/// children).
		/// </summary>
		private int m_loadLength;
		/// <summary>
		/// True while a step runs; updateStateInner advances only once a callback has cleared it.
		/// </summary>
		private bool m_isLoading;
		//顺序下载
		private List<ILoadAsset> m_assetItems;
		/// <summary>
		/// Created on the first error, so getErrorList returns null until a child has failed.
		/// </summary>
		private List<ILoadAsset> m_errorItems;
		private ILoadAsset m_currentItem;


		public LoadAssetPackage(int packageId, string name):base(name)
		{
			m_id = packageId;
			m_assetItems = new List<ILoadAsset>();
			
		}

		public PackageType packageType
		{
			get{return m_packType;}
			set{m_packType = value;}
		}

		public PackageLoadType packageLoadType
		{
			get{return m_loadType;}
			set{m_loadType = value;}
		}

		/// <summary>
		/// 获取资源包的id
		/// </summary>
		public int id
		{
			get{return m_id;}
		}
		
		/// <summary>
		/// 获取正在加载的资源元素名称
		/// </summary>
		/// <value>The name of the asset.</value>
		public string assetName
		{
			get{
				if(m_currentItem != null)
				{
					if(m_currentItem is ILoadAssetPackage)
					{
						// A nested package reports the name of its own current child.
						return (m_currentItem as ILoadAssetPackage).assetName;
					}
					else
					{
						return m_currentItem.name;
					}
				}
				return String.Empty;
			}
		}
		/// <summary>
		/// 获取或设置 是否显示加载UI(外部赋值)
		/// </summary>
		public bool showUI{
			get{ return m_showUI;}
			set{m_showUI = value;}
		}

		public float assetProgress
		{
			get
			{
				// Order gives only the current child's progress (0 between steps); Abreast gives
				// the mean, for example children at 1.0, 0.5 and 0 give 0.5.
				if(m_loadType == PackageLoadType.Order)
				{
					//找出当前下载的进度
					if(m_currentItem != null)
					{
						return m_currentItem.progress;
					}
				}
				else
				{
					//并行下载 统一计算进度
					if(m_assetItems.Count > 0)
					{
						float progressSum = 0;
						int nCount = m_assetItems.Count;
						for(int i = 0 ; i < nCount;++i)
						{
							progressSum += m_assetItems[i].progress;
						}

						return progressSum / (float)nCount;
					}
				}
				return 0;
			}
		}
		
		/// <summary>
		/// 获取已下载总长
		/// </summary>
		public int assetLoaded
		{
			get
			{
				return m_loadIndex;
			}
		}
		
		/// <summary>
		/// 获取资源存储总长
		/// </summary>
		public int assetTotal
		{
			get
			{
				return m_loadLength;
			}
		}

		public void addAsset(ILoadAsset asset)
		{
			m_assetItems.Add(asset);
		}

		public List<ILoadAsset> getErrorList()
		{
			return m_errorItems;
		}

		public List<ILoadAsset> getAssetList()
		{
			return m_assetItems;
		}
		/// <summary>
		/// 清除元素，缓存，单个资源的dispose触发，在recycle里需要执行
		/// </summary>
		public void clearAssets()
		{
			// Failed children are dropped without being disposed; child packages go back to the
			// controller in both clear methods.
			if(m_errorItems != null && m_errorItems.Count > 0)
			{
				m_errorItems.Clear();
			}
			clearAssetItems(false);
		}

		/// <summary>
		/// 清除元素，定制资源，单个资源的dispose手动执行
		/// </summary>
		public void clearAndDisposeAssets()
		{
			if(m_errorItems != null && m_errorItems.Count > 0)
			{
				int nLen = m_errorItems.Count;
				for(int i = 0; i < nLen; ++i)
				{
					m_errorItems[i].dispose();
					m_errorItems[i] = null;
				}
				m_errorItems.Clear();
			}
			clearAssetItems(true);
		}

		/// <summary>
		/// 重置状态，复位
		/// </summary>
		public override void reset ()
		{
			// Besides resetting failed children, this empties the child list, so the package has
			// to be filled again before the next load.
			base.reset ();
			
			m_loadIndex = 0;

			if(m_errorItems != null && m_errorItems.Count > 0)
			{
				int nLen = m_errorItems.Count;
				for(int i = 0;i < nLen ; ++i)
				{
					m_errorItems[i].reset();
				}
				m_errorItems.Clear();
			}
			
			clearAssetItems(false);
		}
		/// <summary>
		/// 加载
		/// </summary>
		protected override void loadInner ()
		{
			base.loadInner ();

			m_loadIndex = 0;
			if(m_loadType == PackageLoadType.Order)
			{
				m_loadLength = m_assetItems.Count;
			}
			else
			{
				m_loadLength = m_assetItems.Count > 0 ? 1 : 0;
			}

			if(m_loadLength > 0)
			{
				setStateLoading();

				loadAsset();
			}
			else
			{
				// An empty package finishes at once with progress 1.
				updateProgress(1);
				setStateCompleteWait();
			}
		}

		/// <summary>
		/// 每帧执行
		/// </summary>
		protected override void updateStateInner (float deltaTime)
		{
			base.updateStateInner (deltaTime);

			// For example, with three children in Order: when child 0 completes, the index becomes
			// 1, progress 1/3, and child 1 starts; when child 2 completes, the index reaches 3,
			// progress 1, and the package moves to CompleteWait.
			if(!m_isLoading)
			{
				//准备下一个
				m_loadIndex++;
				updateProgress((float)m_loadIndex/(float)m_loadLength);
				if(m_loadIndex < m_loadLength)
				{
					//下载
					loadAsset();
				}
				else
				{
					//完成
					setStateCompleteWait();
				}
			}
			else
			{
				if(m_loadType == PackageLoadType.Order)
				{
					if(m_currentItem != null)
					{
						//执行更新
						m_currentItem.updateState(deltaTime);

						if(m_currentItem != null)
						{
							// With several steps, progress comes from onLoadAssetProgress instead.
							if(m_loadLength == 1)
							{
								//自行计算进度
								updateProgress(m_currentItem.progress);
							}
						}
						
					}
				}
				else
				{
					//并行下载
					float progressSum = 0;
					int nCount = m_assetItems.Count;
					for(int i = 0 ; i < nCount;++i)
					{
						//更新
						m_assetItems[i].updateState(deltaTime);
						//计算进度
						progressSum += m_assetItems[i].progress;

					}
					
					updateProgress(progressSum/(float)nCount);
				}

			}
		}

		/// <summary>
		///加载一个新的资源，根据类型
		/// </summary>
		protected void loadAsset()
		{
			if(packageLoadType == PackageLoadType.Order)
			{
				m_isLoading = true;
				//等待上一个资源加载完成
				
				m_currentItem = m_assetItems[m_loadIndex];
				// The listener is added before load() because an already complete child answers
				// load() with an immediate complete event, which ends the step before the next
				// update.
				m_currentItem.addListener(this);
				m_currentItem.load();
				
			}
			else
			{
				m_isLoading = true;
				//并行加载
				int len = m_assetItems.Count;
				for(int i = 0;i < len; ++i)
				{
					m_assetItems[i].addListener(this);
					m_assetItems[i].load();
				}
		
			}
		}



		/// <summary>
		/// 终止
		/// </summary>
		protected override void stopLoadInner ()
		{
			base.stopLoadInner ();

			// Each child's stopLoad also clears its listeners, this package among them; base
			// stopLoad then resets the package, which empties the child list.
			if (m_assetItems.Count > 0 ) 
			{
				int len = m_assetItems.Count;
				for(int i = 0;i < len; ++i)
				{
				
					m_assetItems[i].stopLoad();

				}
			}

			cancelState();
			m_isLoading = false;
		}

		/// <summary>
		/// 清除附属的资源集
		/// </summary>
		protected void clearAssetItems(bool dispose)
		{
			if (m_assetItems.Count > 0) 
			{
				int len = m_assetItems.Count;
				for(int i = 0;i < len; ++i)
				{
					ILoadAssetPackage assetPackage = m_assetItems[i] as ILoadAssetPackage;
					if(assetPackage != null)
					{
						// Child packages are handed back to the controller, never disposed here;
						// other children are disposed only when asked.
						ApplicationControllerCenter.getInstance().loadApplicationController().recycleAssetPackage(assetPackage);
					}
					else
					{
						if(dispose)
						{
							m_assetItems[i].dispose();
						}
					}
				
				}
				
				m_assetItems.Clear();
			}
		}

		public void onLoadAssetStart(ILoadAsset asset)
		{

		}
		
		public void onLoadAssetProgress(ILoadAsset asset, float progress)
		{
			if(m_loadType == PackageLoadType.Order)
			{
				// For example, step 1 of 4 with the child at 0.5 gives (1 + 0.5) / 4 = 0.375.
				updateProgress((m_loadIndex + progress)/(float)m_loadLength);
			}
			else
			{
				updateProgress(assetProgress);
			}
		}
		
		public void onLoadAssetError(ILoadAsset asset)
		{
			asset.removeListener(this);
			m_currentItem = null;
			
			// In Order mode the next child still starts after a failure. A later load() of a
			// package with errors calls reset, which empties the child list.
			setError();//出错
			
			if(m_errorItems == null)
			{
				m_errorItems = new List<ILoadAsset>();
				
			}
			m_errorItems.Add(asset);
			if(m_loadType == PackageLoadType.Order || allItemsDone())
			{
				m_isLoading = false;
			}

		}
		
		public void onLoadAssetComplete(ILoadAsset asset)
		{
			asset.removeListener(this);
			if(m_loadType == PackageLoadType.Order)
			{
				m_currentItem = null;
			
				m_isLoading = false;
			}
			else
			{
				// In Abreast mode the step ends only when every item is complete or has failed.
				if(allItemsDone())
				{
					m_currentItem = null;
					m_isLoading = false;
				}
			}
		}

		private bool allItemsDone()
		{
			int len = m_assetItems.Count;
			for(int i = 0; i < len; ++i)
			{
				// A child counts as done when it is complete or listed in m_errorItems.
				if(!m_assetItems[i].isComplete && (m_errorItems == null || !m_errorItems.Contains(m_assetItems[i])))
				{
					return false;
				}
			}
			return true;
		}

		protected override void onDispose ()
		{
			base.onDispose ();

			if(m_errorItems != null)
			{
				m_errorItems.Clear();
			}
			clearAssetItems(false);
			
		}
		/// <summary>
		/// True when every child is complete, and also for an empty package; the package's own
		/// state is not consulted.
		/// </summary>
		public bool isComplete
		{
			get
			{
				bool allComplete = true;
				if(m_assetItems.Count > 0)
				{
					int len = m_assetItems.Count;
					for(int i = 0;i < len; ++i)
					{
						if(!m_assetItems[i].isComplete)
						{
							allComplete = false;
							break;
						}
					}
				}
				return allComplete;
			}
		}

		public string name{
			get{
				// An empty name with exactly one child takes that child's name.
				if(string.Empty.Equals(m_name)&&(m_assetItems != null)&&(m_assetItems.Count == 1)){
					return m_assetItems[0].name;

				}
				return m_name;
			}
			set{
				m_name = value;
			}
		}

		/// <summary>
		/// 暂停下载
		/// </summary>
		public void Pause(){
			// Only Order mode sets m_currentItem, so pausing and resuming reach just the current
			// child, and only when it is a LoadAssetItem.
			if(m_currentItem != null && m_currentItem is LoadAssetItem){
				(m_currentItem as LoadAssetItem).Pause();
			}
		}

		/// <summary>
		/// 恢复下载
		/// </summary>
		public void Resume(){
			if(m_currentItem != null && m_currentItem is LoadAssetItem){
				(m_currentItem as LoadAssetItem).Resume();
			}
		}
	}
}
