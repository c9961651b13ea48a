/*
 * Keeps tweener queue definitions per container key, tracks live containers by GameObject name,
 * and plays queues through pooled UITweenerWrapperQueuePlayerDX players. Definitions are loaded
 * from the UITWEENER config table on first use via initConfigs, or added with addTweenerContainer,
 * and are parsed from strings split by '*', '|' and ','. A play call takes a pooled player,
 * records it under the container's key with its listener, and starts it with this manager as event
 * listener. On completion the manager either feeds the player the next queue of a multi-queue
 * play, or recycles it and notifies the stored listener.
 */
using System.Collections.Generic;
using CyviDor;
using UnityEngine;

public class UITweenerWrapperManager : IUITweenerWrapperQueuePlayerEventListener
{
	/// <summary>
	/// Queue string separators: '*' splits steps, '|' splits a step's parameters, ',' splits a
	/// parameter's fields.
	/// </summary>
	public const char QUEUE_SPLIT = '*';
	public const char PARAM_SPLIT = '|';
	public const char PROPERTY_SPLIT = ',';

	/// <summary>
	/// A parameter whose first field equals this holds time/name pairs for notifications instead of
	/// a tweener entry.
	/// </summary>
	public const string EVENT_MARK = "event";

	/// <summary>
	/// Containers keyed by GameObject name with any "(Clone)" removed.
	/// </summary>
	private Dictionary<string, UITweenerWrapperContainer> m_tweenerContainerMap = null;
	
	/// <summary>
	/// Queue definitions by container key, then queue id.
	/// </summary>
	private Dictionary<string, Dictionary<int, IUITweenerWrapperQueue>> m_tweenerQueueMap = null;

	private List<UITweenerWrapperQueuePlayerDX> m_tweenerQueuePlayerDXList = null;//缓存
	/// <summary>
	/// Listener to call when a player's last queue completes; the entry is removed at that point.
	/// </summary>
	private Dictionary<IUITWeenerWrapperQueuePlayer, IUITweenerWrapperQueuePlayerEventListener> m_tweenerListenerMap = null;
	private Dictionary<string, List<IUITWeenerWrapperQueuePlayer>> m_tweenerGoMap = null;//key-queueplayers gos运行中
	/// <summary>
	/// stopAllTweenerQueues walks this list backwards and prunes keys that are no longer in
	/// m_tweenerGoMap.
	/// </summary>
	private List<string> m_tweenerGoList = null;//keys

	/// <summary>
	/// Keys whose players stopAllTweenerQueues leaves running.
	/// </summary>
	private List<string> m_ignoreTweenerQueues = null;

	private bool m_initialized = false;
	
	public UITweenerWrapperManager()
	{
		m_tweenerContainerMap = new Dictionary<string, UITweenerWrapperContainer>();
		m_tweenerQueueMap = new Dictionary<string, Dictionary<int, IUITweenerWrapperQueue>>();

		m_tweenerQueuePlayerDXList = new List<UITweenerWrapperQueuePlayerDX>();
		m_tweenerListenerMap = new Dictionary<IUITWeenerWrapperQueuePlayer, IUITweenerWrapperQueuePlayerEventListener>();
		m_tweenerGoMap = new Dictionary<string, List<IUITWeenerWrapperQueuePlayer>>();
		m_tweenerGoList = new List<string>();

		m_ignoreTweenerQueues = new List<string>();
	}
	
	static UITweenerWrapperManager m_instance = null;
    public static UITweenerWrapperManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UITweenerWrapperManager();
            }            
            return m_instance;
        }
    }
	
	/// <summary>
	/// Runs once, since every play and prepare call invokes it first; when
	/// GameCommonInfo.bGameEditor is true nothing is loaded, yet the flag is still set.
	/// </summary>
	public void initConfigs()
	{
		if(m_initialized)
		{
			return;
		}
		
		m_initialized = true;
		
		if(!GameCommonInfo.bGameEditor)
		{
			Dictionary<int, BaseConfigData> dicConfigData = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataManagerCenter.CONFIG_TYPE.UITWEENER);
			
			List<int> keys = new List<int>();
			foreach(int key in dicConfigData.Keys)
			{
				keys.Add(key);
			}
			
			for(int i = 0, iMax = keys.Count; i < iMax; ++i)
			{
				addTweenerByConfig(dicConfigData[keys[i]] as UITweenerConfigData);
			}
		}
	}
	
	/// <summary>
	/// Stripping the clone suffix lets an instantiated prefab register under the prefab's name; a
	/// later object with the same name replaces the earlier entry.
	/// </summary>
	public void registerUITweenerContainer(string key, UITweenerWrapperContainer container)
	{
		if(key.Contains("(Clone)"))
		{
			key = key.Replace("(Clone)", string.Empty);
		}

		if(m_tweenerContainerMap.ContainsKey(key))
		{
			m_tweenerContainerMap[key] = container;
		}
		else
		{
			m_tweenerContainerMap.Add(key, container);
		}
	}
	
	/// <summary>
	/// The entry is removed only if it still points at this container, so destroying a replaced
	/// duplicate leaves the newer entry in place.
	/// </summary>
	public void unregisterUITweenerContainer(string key, UITweenerWrapperContainer container)
	{
		if(key != null && key.Contains("(Clone)"))
		{
			key = key.Replace("(Clone)", string.Empty);
		}

		if(m_tweenerContainerMap.ContainsKey(key) && m_tweenerContainerMap[key].Equals(container))
		{
			m_tweenerContainerMap.Remove(key);
		}
	}

	public void addIgnoreTweenerQueue(string key)
	{
		if(!m_ignoreTweenerQueues.Contains(key))
		{
			m_ignoreTweenerQueues.Add(key);
		}
	}

	public void removeIgnoreTweenerQueue(string key)
	{
		int index = m_ignoreTweenerQueues.IndexOf(key);
		if(index != -1)
		{
			m_ignoreTweenerQueues.RemoveAt(index);
		}
	}

	/// <summary>
	/// Builds a queue from one config row and stores it under the row's key and index. Example:
	/// queue "0|1,1*1|2,0,3" gives two steps, the first not reversed with tweener 1 that must
	/// finish, the second reversed with tweener 2 not waited on and data id 3.
	/// </summary>
	public void addTweenerByConfig(UITweenerConfigData config)
	{
		if(config == null)
		{
			return;
		}
		
		Dictionary<int, IUITweenerWrapperQueue> dicQueue = null;
		
		if(!m_tweenerQueueMap.ContainsKey(config.getKey()))
		{
			dicQueue = new Dictionary<int, IUITweenerWrapperQueue>();
			m_tweenerQueueMap.Add(config.getKey(), dicQueue);
		}
		else
		{
			dicQueue = m_tweenerQueueMap[config.getKey()];
		}
		
		UITweenerWrapperQueueData queue = new UITweenerWrapperQueueData();
		queue.id = config.getIndex();
		queue.type = config.getType();
		queue.delay = config.getDelay();
		queue.lanName = config.getLanName();
		queue.lanHelp = config.getLanHelp();
		queue.startAudio = config.getStartAudio();
		queue.startNotification = config.getStartNotification();
		queue.endNotification = config.getEndNotification();
		queue.stepNotifications = config.getStepNotifications();
		queue.stepAudios = config.getStepAudios();
		
		// Empty pieces from doubled or trailing '*' are skipped.
		string [] arrSplit = config.getQueue().Split(QUEUE_SPLIT);
		if(arrSplit != null && arrSplit.Length > 0)
		{
			for(int i = 0, iMax = arrSplit.Length; i < iMax; ++i)
			{
				if(string.IsNullOrEmpty(arrSplit[i]))
				{
					continue;
				}
				
				parseQueueData(arrSplit[i], queue.tweenerQueue, queue.type);
			}
		}
		
		// A duplicate id is logged and the later entry is skipped.
		if(dicQueue.ContainsKey(queue.id))
		{
			DebugInfo.LogError(config.getKey() + "error same key:" + queue.id);
			return;
		}
		
		dicQueue.Add(queue.id, queue);
	}

	/// <summary>
	/// Builds the same queue as addTweenerByConfig but returns it without storing it.
	/// </summary>
	public UITweenerWrapperQueueData getTweenerQueueData(UITweenerConfigData config)
	{
		UITweenerWrapperQueueData queue = new UITweenerWrapperQueueData();
		queue.id = config.getIndex();
		queue.type = config.getType();
		queue.delay = config.getDelay();
		queue.lanName = config.getLanName();
		queue.lanHelp = config.getLanHelp();
		queue.startAudio = config.getStartAudio();
		queue.startNotification = config.getStartNotification();
		queue.endNotification = config.getEndNotification();
		queue.stepNotifications = config.getStepNotifications();
		queue.stepAudios = config.getStepAudios();
		
		string [] arrSplit = config.getQueue().Split(QUEUE_SPLIT);
		if(arrSplit != null && arrSplit.Length > 0)
		{
			for(int i = 0, iMax = arrSplit.Length; i < iMax; ++i)
			{
				if(string.IsNullOrEmpty(arrSplit[i]))
				{
					continue;
				}
				
				parseQueueData(arrSplit[i], queue.tweenerQueue, queue.type);
			}
		}
		
		return queue;
	}

	/// <summary>
	/// The first parameter is the reverse flag, where 1 means reverse and an unparsable value
	/// leaves it false. Each later non-empty parameter is either an event list or a tweener entry
	/// "id,needFinish,dataId,hideOnEnd,skipIfHidden" whose missing trailing fields default to true,
	/// 0, false and (queueType == -1). One value goes into every flag list per entry, which keeps
	/// the lists aligned by position. Non-numeric tweener fields make int.Parse throw.
	/// </summary>
	protected void parseQueueData(string queue, List<UITweenerWrapperListData> list, int queueType)
	{
		string [] arrParam = queue.Split(PARAM_SPLIT);
		if(arrParam != null && arrParam.Length > 0)
		{
			UITweenerWrapperListData data = new UITweenerWrapperListData();
	
			int reverse = 0;
			if(int.TryParse(arrParam[0], out reverse))
			{
				data.reverse = (reverse == 1);
			}

			if(arrParam.Length > 1)
			{
				//时间事件
				int paramLength = arrParam.Length;
				string [] arrEvtParam = null;

				for(int i = 1; i < paramLength; ++i)
				{
					if(string.IsNullOrEmpty(arrParam[i]))
					{
						continue;
					}
					
					arrEvtParam = arrParam[i].Split(PROPERTY_SPLIT);

					if(arrEvtParam != null && arrEvtParam.Length > 0)
					{
						if(arrEvtParam[0].Equals(EVENT_MARK))
						{
							parseEvents(arrEvtParam, data);
						}
						else
						{
							data.tweenerIdList.Add(int.Parse(arrEvtParam[0]));
							
							if(arrEvtParam.Length > 1)
							{
								data.tweenerNeedFinishList.Add(int.Parse(arrEvtParam[1]) == 1);
							}
							else
							{
								data.tweenerNeedFinishList.Add(true);
							}

							if(arrEvtParam.Length > 2)
							{
								data.tweenerDataIdList.Add(int.Parse(arrEvtParam[2]));
							}
							else
							{
								data.tweenerDataIdList.Add(0);
							}

							if(arrEvtParam.Length > 3)
							{
								data.tweenerHideOnEndList.Add(int.Parse(arrEvtParam[3]) == 1);
							}
							else
							{
								data.tweenerHideOnEndList.Add(false);
							}
							
							if(arrEvtParam.Length > 4)
							{
								data.tweenerSkipIfHidenList.Add(int.Parse(arrEvtParam[4]) == 1);
							}
							else
							{
								data.tweenerSkipIfHidenList.Add(queueType == -1);
							}
						}
					}
				}
			}

			list.Add(data);
		}
	}

	/// <summary>
	/// Fields after the mark alternate time then name. Example: "event,0.5,show,1.2,hide" adds
	/// times 0.5 and 1.2 and names show and hide. A time that fails to parse is not added, while
	/// the name after it still is.
	/// </summary>
	protected void parseEvents(string [] evtParamStrs, UITweenerWrapperListData listData)
	{
		float _time = 0f;
		for(int i = 1, iMax = evtParamStrs.Length; i < iMax; ++i)
		{
			if(i % 2 == 1)
			{
				if(float.TryParse(evtParamStrs[i], out _time))
				{
					listData.optionalNotificationTimes.Add(_time);
				}
			}
			
			if(i % 2 == 0)
			{
				listData.optionalNotificationNames.Add(evtParamStrs[i]);
			}
		}
	}
	
	/// <summary>
	/// Registers a queue built in code under a key and id, creating the key's map on first use.
	/// </summary>
	public void addTweenerContainer(string key, int id, IUITweenerWrapperQueue queue)
	{
		Dictionary<int, IUITweenerWrapperQueue> dicQueue = null;
		
		if(!m_tweenerQueueMap.ContainsKey(key))
		{
			dicQueue = new Dictionary<int, IUITweenerWrapperQueue>();
			m_tweenerQueueMap.Add(key, dicQueue);
		}
		else
		{
			dicQueue = m_tweenerQueueMap[key];
		}
		
		// As in addTweenerByConfig, an existing id is kept and the new queue is ignored.
		if(!dicQueue.ContainsKey(id))
		{
			dicQueue.Add(id, queue);
		}
	}
	
	public IUITweenerWrapperQueue getTweenerQueue(string key, int id)
	{
		if(m_tweenerQueueMap.ContainsKey(key) && m_tweenerQueueMap[key].ContainsKey(id))
		{
			return m_tweenerQueueMap[key][id];
		}
		
		return null;
	}
	
	/// <summary>
	/// Ids with no stored queue are skipped; an empty id list gives null instead of an empty list.
	/// </summary>
	public List<IUITweenerWrapperQueue> getTweenerQueues(string key, List<int> ids)
	{
		if(ids.Count > 0)
		{
			List<IUITweenerWrapperQueue> queues = new List<IUITweenerWrapperQueue>();
			
			IUITweenerWrapperQueue queue = null;
			
			for(int i = 0, iMax = ids.Count; i < iMax; ++i)
			{
				queue = getTweenerQueue(key, ids[i]);
				
				if(queue != null)
				{
					queues.Add(queue);
				}
			}
			
			return queues;
		}
		
		return null;
	}

	public UITweenerWrapperContainer getTweenerContainer(string key)
	{
		if(m_tweenerContainerMap.ContainsKey(key))
		{
			return m_tweenerContainerMap[key];
		}
		
		return null;
	}

	/// <summary>
	/// Clears each stored queue for the key but leaves the entries in the map.
	/// </summary>
	public void clearTweenerQueues(string key)
	{
		if(m_tweenerQueueMap.ContainsKey(key))
		{
			Dictionary<int, IUITweenerWrapperQueue> queues = m_tweenerQueueMap[key];
			foreach(int id in queues.Keys)
			{
				queues[id].clear();
			}	
		}
	}

	/// <summary>
	/// Resets the tweeners of one queue without playing it, with ignoreDeactive taking precedence
	/// over ignoreGo; a missing container or queue makes it a no-op.
	/// </summary>
	public void prepareTweenerQueue(string key, int id, bool ignoreDeactive = false, GameObject[] ignoreGo = null)
	{
		initConfigs();
		
		UITweenerWrapperContainer container = getTweenerContainer(key);
		if(container == null)
		{
			return;
		}
		
		IUITweenerWrapperQueue queue = getTweenerQueue(key, id);
		if(queue == null)
		{
			return;
		}

		if(ignoreDeactive)
		{
			queue.resetTweenersStateWithoutDeactive(container);
		}
		else if(ignoreGo != null)
		{
			queue.resetTweenersStateWithoutIgnores(container, ignoreGo);
		}
		else
		{
			queue.resetTweenersState(container);
		}

	}

	
	/// <summary>
	/// Wraps param and ignoreUILock in a UITweenerWrapperQueueParams and hands the resolved
	/// container and queues to playTweenerQueuesDX.
	/// </summary>
	public bool playTweenerQueues(string key, List<int> ids, GameObject[] ignoreGo = null, bool reverse = false, IUITweenerWrapperQueuePlayerEventListener listener = null, object param = null, bool ignoreUILock = false, bool skip = false)
	{
		initConfigs();

		UITweenerWrapperQueueParams content = new UITweenerWrapperQueueParams();
		content.publicParam = param;
		content.ignoreUILock = ignoreUILock;

		return playTweenerQueuesDX(getTweenerContainer(key), getTweenerQueues(key, ids), reverse, content, listener, skip);
	}
	
	public bool playTweenerQueue(string key, int id, GameObject[] ignoreGo = null, bool reverse = false, IUITweenerWrapperQueuePlayerEventListener listener = null, object param = null, bool ignoreUILock = false, bool skip = false)
	{
		initConfigs();

		UITweenerWrapperQueueParams content = new UITweenerWrapperQueueParams();
		content.publicParam = param;
		content.ignoreUILock = ignoreUILock;

		return playTweenerQueueDX(key, id, reverse, content, listener, skip);
	}

	public bool playTweenerQueueDX(string key, int id, bool reverse = false, UITweenerWrapperQueueParams param = null, IUITweenerWrapperQueuePlayerEventListener listener = null, bool skip = false)
	{
		initConfigs();
		return playTweenerQueueDX(getTweenerContainer(key), getTweenerQueue(key, id), reverse, param, listener, skip);
	}

	/// <summary>
	/// Like playTweenerQueue, but also puts an end notification and its parameter into the params
	/// given to the player.
	/// </summary>
	public bool playTweenerQueueWithMessage(string key, int id,string endNotification, object endNotificationParam, bool reverse = false, IUITweenerWrapperQueuePlayerEventListener listener = null, object param = null, bool ignoreUILock = false, bool skip = false){
		initConfigs();
		
		UITweenerWrapperQueueParams content = new UITweenerWrapperQueueParams();
		content.publicParam = param;
		content.ignoreUILock = ignoreUILock;
		
		content.dynamicEndNotification= endNotification;
		content.dynamicEndNotificationParam = endNotificationParam;
		return playTweenerQueueDX(key, id, reverse, content, listener, skip);
	}
	
	/// <summary>
	/// Takes the last pooled player or makes a new one, records it under container.key in the
	/// running map and key list, and stores its listener. The first queue starts now and the rest
	/// go into param.queues, with params created if none were given, so
	/// onUITweenerWrapperQueueComplete can play them in turn. The caller's list loses its first
	/// element: [A, B, C] plays A and leaves param.queues as [B, C]. Returns false when the
	/// container or queues are missing or empty.
	/// </summary>
	public bool playTweenerQueuesDX(UITweenerWrapperContainer container, List<IUITweenerWrapperQueue> queues, bool reverse, UITweenerWrapperQueueParams param = null ,IUITweenerWrapperQueuePlayerEventListener listener = null, bool skip = false)
	{
		if(container != null && queues != null && queues.Count > 0)
		{
			UITweenerWrapperQueuePlayerDX player = null;
			if(m_tweenerQueuePlayerDXList.Count > 0)
			{
				player = m_tweenerQueuePlayerDXList[m_tweenerQueuePlayerDXList.Count-1];
				m_tweenerQueuePlayerDXList.RemoveAt(m_tweenerQueuePlayerDXList.Count-1);
				// A pooled player is cleared again before reuse.
				player.clear();
			}
			else
			{
				player = (new UITweenerWrapperQueuePlayerDX());
			}
			
			if(!m_tweenerGoMap.ContainsKey(container.key))
			{
				List<IUITWeenerWrapperQueuePlayer> players = new List<IUITWeenerWrapperQueuePlayer>();
				players.Add(player);
				m_tweenerGoMap.Add(container.key, players);
				
				if(!m_tweenerGoList.Contains(container.key))
				{
					m_tweenerGoList.Add(container.key);
				}
			}
			else
			{
				if(!m_tweenerGoMap[container.key].Contains(player))
				{
					m_tweenerGoMap[container.key].Add(player);
				}
			}
			
			if(!m_tweenerListenerMap.ContainsKey(player))
			{
				m_tweenerListenerMap.Add(player, listener);
			}
			else
			{
				m_tweenerListenerMap[player] = listener;
			}
			
			IUITweenerWrapperQueue queue = queues[0];
			queues.RemoveAt(0);

			if(queues.Count > 0)
			{
				if(param == null)
				{
					param = new UITweenerWrapperQueueParams();
				}

				param.queues = queues;
			}

			player.setKey(container.key);
			player.play(container, queue, this, param, skip);
			
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Single-queue form of playTweenerQueuesDX; param is passed through unchanged.
	/// </summary>
	public bool playTweenerQueueDX(UITweenerWrapperContainer container, IUITweenerWrapperQueue queue, bool reverse, UITweenerWrapperQueueParams param = null ,IUITweenerWrapperQueuePlayerEventListener listener = null, bool skip = false)
	{
		if(container != null && queue != null)
		{
			UITweenerWrapperQueuePlayerDX player = null;
			if(m_tweenerQueuePlayerDXList.Count > 0)
			{
				player = m_tweenerQueuePlayerDXList[m_tweenerQueuePlayerDXList.Count-1];
				m_tweenerQueuePlayerDXList.RemoveAt(m_tweenerQueuePlayerDXList.Count-1);
				player.clear();
			}
			else
			{
				player = (new UITweenerWrapperQueuePlayerDX());
			}
			
			if(!m_tweenerGoMap.ContainsKey(container.key))
			{
				List<IUITWeenerWrapperQueuePlayer> players = new List<IUITWeenerWrapperQueuePlayer>();
				players.Add(player);
				m_tweenerGoMap.Add(container.key, players);
				
				if(!m_tweenerGoList.Contains(container.key))
				{
					m_tweenerGoList.Add(container.key);
				}
			}
			else
			{
				if(!m_tweenerGoMap[container.key].Contains(player))
				{
					m_tweenerGoMap[container.key].Add(player);
				}
			}
			
			if(!m_tweenerListenerMap.ContainsKey(player))
			{
				m_tweenerListenerMap.Add(player, listener);
			}
			else
			{
				m_tweenerListenerMap[player] = listener;
			}
			
			player.setKey(container.key);
			player.play(container, queue, this, param, skip);
			
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// True while at least one player is recorded for the key.
	/// </summary>
	public bool hasTweenerQeue(string key)
	{
		if(!m_tweenerGoMap.ContainsKey(key))
		{
			return false;
		}
		
		List<IUITWeenerWrapperQueuePlayer> players = m_tweenerGoMap[key];
		
		if(players != null && players.Count > 0)
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Players are stopped from last to first because recycling removes each one from this same
	/// list. The key is then dropped from the map but stays in m_tweenerGoList until
	/// stopAllTweenerQueues prunes it.
	/// </summary>
	public void stopTweenerQueue(string key)
	{
		if(!m_tweenerGoMap.ContainsKey(key))
		{
			return;
		}
		
		List<IUITWeenerWrapperQueuePlayer> players = m_tweenerGoMap[key];
		
		if(players != null && players.Count > 0)
		{

			int iMax = players.Count;
			for(int i = iMax - 1; i >= 0; --i)
			{
				players[i].stop();
				recycleTweenerQueuePlayer(players[i]);
			}
		}
		
		m_tweenerGoMap.Remove(key);
	}
	
	/// <summary>
	/// Stops only players whose queue id matches; the key stays in the map even if its list ends up
	/// empty.
	/// </summary>
	public void stopTweenerQueue(string key, int id)
	{
		if(!m_tweenerGoMap.ContainsKey(key))
		{
			return;
		}
		
		List<IUITWeenerWrapperQueuePlayer> players = m_tweenerGoMap[key];

		if(players != null && players.Count > 0)
		{
			int iMax = players.Count;
			for(int i = iMax-1; i >= 0; --i)
			{
				if(players[i].getQueueId() == id)
				{
					players[i].stop();
					recycleTweenerQueuePlayer(players[i]);
				}
			}

		}
	}
	
	/// <summary>
	/// Keys are walked backwards so RemoveAt keeps the remaining indices valid. Ignored keys keep
	/// running, keys already gone from the map are pruned from the list, and stopped keys stay in
	/// the list.
	/// </summary>
	public void stopAllTweenerQueues()
	{
		List<IUITWeenerWrapperQueuePlayer> players = null;
		
		int i = 0;
		int iMax = m_tweenerGoList.Count;
		string go = string.Empty;
		int j = 0;
		int jMax = 0;
		for(i = iMax - 1; i >= 0; --i)
		{
			go = m_tweenerGoList[i];
			
			if(m_ignoreTweenerQueues.Contains(go))
			{
				continue;
			}
			
			if(!m_tweenerGoMap.ContainsKey(go))
			{
				m_tweenerGoList.RemoveAt(i);
			}
			else
			{
				players = m_tweenerGoMap[go];
				if(players != null && players.Count > 0)
				{
					jMax = players.Count;
					for(j = jMax -1; j >= 0; --j)
					{
						players[j].stop();
						recycleTweenerQueuePlayer(players[j]);
					}
				}

				m_tweenerGoMap.Remove(go);
			}
		}
	}

	/// <summary>
	/// Detaches the player from its key's running list, clears it, and adds it to the pool once;
	/// players of other types are only cleared.
	/// </summary>
	protected void recycleTweenerQueuePlayer(IUITWeenerWrapperQueuePlayer player)
	{
		if(m_tweenerGoMap.ContainsKey(player.getKey()) && m_tweenerGoMap[player.getKey()].Contains(player))
		{
			m_tweenerGoMap[player.getKey()].Remove(player);
		}
		
		player.clear();

		if(player is UITweenerWrapperQueuePlayerDX && !m_tweenerQueuePlayerDXList.Contains(player as UITweenerWrapperQueuePlayerDX))
		{
			m_tweenerQueuePlayerDXList.Add(player as UITweenerWrapperQueuePlayerDX);
		}
	}

	/// <summary>
	/// Players call this when a queue ends. If queues are pending, the next one is popped and the
	/// rest are written back into the player's params before playContinue. Otherwise the stored
	/// listener is removed, the player is recycled, and the listener is then called with a null
	/// player and the given param.
	/// </summary>
	public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
	{
		List<IUITweenerWrapperQueue> queues = player.getNextQueues();
		if(queues != null && queues.Count > 0)
		{
			IUITweenerWrapperQueue queue = queues[0];
			queues.RemoveAt(0);

			if(queues.Count > 0)
			{
				UITweenerWrapperQueueParams queueParams = player.getQueueParams();
				if(queueParams != null)
				{
					queueParams.queues = queues;
				}
			}

			player.playContinue(queue);
		}
		else
		{
			IUITweenerWrapperQueuePlayerEventListener listener = null;
			
			if(m_tweenerListenerMap.ContainsKey(player))
			{
				listener = m_tweenerListenerMap[player];
				m_tweenerListenerMap.Remove(player);
			}
			
			recycleTweenerQueuePlayer(player);
			
			if(listener != null)
			{
				listener.onUITweenerWrapperQueueComplete(null, param);
			}
		}
	}
}
