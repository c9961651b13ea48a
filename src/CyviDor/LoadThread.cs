/*
 * Throttles asset loading. Each run call starts at most one queued asset while fewer than
 * m_maxLoad are loading, then calls updateState on every loading asset. An asset leaves the lists
 * when it reports completion through onLoadAssetComplete. That report can arrive inside run's
 * update loop, so removals requested during that loop go into a pending list and are applied after
 * the loop ends.
 */
namespace CyviDor
{
	using System.Collections.Generic;
	public class LoadThread : ILoadAssetEventListener
	{
		public LoadThread(int maxLoad)
		{
			m_maxLoad = maxLoad;
			m_assets = new List<ILoadAsset>();
			m_loadingAssets = new List<ILoadAsset>();
			m_removeAssets = new List<ILoadAsset>();
		}
		public bool loadAvailable
		{
			get
			{
				if (m_assets.Count > 0 || m_loadingAssets.Count > 0)
				{
					return true;
				}
				return false;
			}
		}
		public void addAsset(ILoadAsset asset)
		{
			if (!m_assets.Contains(asset))
			{
				m_assets.Add(asset);
			}
		}
		public void removeAsset(ILoadAsset asset)
		{
			// While run is iterating m_loadingAssets with a cached length, removal is deferred,
			// because removing directly would shrink the list under that loop and push the index
			// past its end.
			if (m_runing)
			{
				if (!m_removeAssets.Contains(asset))
				{
					m_removeAssets.Add(asset);
				}
			}
			else
			{
				if (m_loadingAssets.Contains(asset))
				{
					m_loadingAssets.Remove(asset);
				}
				else
				{
					if (m_assets.Contains(asset))
					{
						m_assets.Remove(asset);
					}
				}
			}
		}
		public void run(float deltaTime)
		{
			m_runing = true;
			// At most one asset starts per call. For example, with m_maxLoad 2 and five queued,
			// two calls are needed before two are loading.
			if (m_loadingAssets.Count < m_maxLoad && m_assets.Count > 0)
			{
				ILoadAsset _asset = m_assets[0];
				m_assets.RemoveAt(0);
				m_loadingAssets.Add(_asset);
				_asset.addListener(this);
				_asset.load();
			}
			int i = 0;
			int _length = 0;
			if (m_loadingAssets.Count > 0)
			{
				_length = m_loadingAssets.Count;
				for (i = 0; i < _length; i++)
				{
					m_loadingAssets[i].updateState(deltaTime);
				}
			}
			// The flag is cleared before the pending removals are applied, so removeAsset takes
			// its direct branch instead of re-queueing each asset into the list being walked.
			m_runing = false;
			if (m_removeAssets.Count > 0)
			{
				_length = m_removeAssets.Count;
				for (i = 0; i < _length; i++)
				{
					removeAsset(m_removeAssets[i]);
				}
				m_removeAssets.Clear();
			}
		}
		public void clear()
		{
			int i = 0;
			int _length = 0;
			if (m_loadingAssets.Count > 0)
			{
				_length = m_loadingAssets.Count;
				for (i = 0; i < _length; i++)
				{
					if (!m_removeAssets.Contains(m_loadingAssets[i]))
					{
						m_removeAssets.Add(m_loadingAssets[i]);
					}
				}
			}
			if (m_assets.Count > 0)
			{
				_length = m_assets.Count;
				for (i = 0; i < _length; i++)
				{
					if (!m_removeAssets.Contains(m_assets[i]))
					{
						m_removeAssets.Add(m_assets[i]);
					}
				}
			}
			if (m_removeAssets.Count > 0)
			{
				_length = m_removeAssets.Count;
				for (i = 0; i < _length; i++)
				{
					removeAsset(m_removeAssets[i]);
				}
				m_removeAssets.Clear();
			}
		}
		public void onLoadAssetStart(ILoadAsset asset)
		{
		}
		public void onLoadAssetProgress(ILoadAsset asset, float progress)
		{
		}
		public void onLoadAssetError(ILoadAsset asset)
		{
		}
		public void onLoadAssetComplete(ILoadAsset asset)
		{
			asset.removeListener(this);
			removeAsset(asset);
		}
		private int m_maxLoad;
		private List<ILoadAsset> m_assets;
		private List<ILoadAsset> m_loadingAssets;
		private bool m_runing;
		private List<ILoadAsset> m_removeAssets;
	}
}
