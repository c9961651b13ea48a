/*
 * Tracks a PK match scene: the player NPCs placed in rooms, the player info lists, the room cell
 * objects, and the boat room building config that owns the rank labels and triggers. leaveScene
 * and enterScene deactivate and reactivate the NPCs in pkNPCObjectList without disposing them.
 * resetData disposes the NPCs and destroys rooms from a start index onward. Rank labels fade
 * through three alpha tweens that are built on first use and then shared. Room up and down
 * animations start through TriggerManager with the matching callback field. The label loops index
 * rightRoomLabels by the count of leftRoomLabels, so the right list needs at least as many
 * entries.
 */
using System.Collections.Generic;
using com.bridano.v2.pkmatch;
using UnityEngine;

namespace CyviDor
{
	public class PKMatchOperator
	{
		/// <summary>
		/// Left at the default 0, which leaveScene compares against.
		/// </summary>
		public static int STATE_NONE;
        public static int STATE_FETCH_DATA = 1;
        public static int STATE_DATA_READY = 2;
        public static int STATE_DATA_RELOAD = 3;

		public BoatRoomBuildingConfig buildingConfig;

        public UIStatic.UIDelegate<SceneTriggerPoint, object> callback4DownRooms;
        
        public UIStatic.UIDelegate<SceneTriggerPoint, object> callback4DownRoomsImmediately;

		public UIStatic.UIDelegate<SceneTriggerPoint, object> callback4UpRooms;
		public UIStatic.UIDelegate<SceneTriggerPoint, object> callback4UpRoomsImmediately;

		public UIStatic.UIDelegate<SceneTriggerPoint, object> callback4DownMyRoom;
		public UIStatic.UIDelegate<SceneTriggerPoint, object> callback4UpMyRoom;

	    public int enterCount = 0;
        public bool isNewData = false;
		public bool myRoomIsDown = false;

		/// <summary>
		/// NPCs owned by this operator; resetData disposes them and empties the list.
		/// </summary>
		public List<PKNPCObject> pkNPCObjectList = new List<PKNPCObject>();
		public List<ClientPKMatchPlayerInfo> othersInfo = new List<ClientPKMatchPlayerInfo>();
		public List<ClientPKMatchPlayerInfo> topInfo = new List<ClientPKMatchPlayerInfo>();
		public ClientPKMatchPlayerInfo myInfo = new ClientPKMatchPlayerInfo();
		public List<BoatRoomCellConfig> rooms = new List<BoatRoomCellConfig>();
		public bool isResetScene = true;

		int m_state;

		public void setState(int state)
		{
			m_state = state;
		}

		public int getState()
		{
			return m_state;
		}

		public void leaveScene()
		{
			if (m_state != STATE_NONE)
			{
				m_state = STATE_NONE;
			}
			for (int i = 0, len=pkNPCObjectList.Count; i < len; i++)
			{
				PKNPCObject npcObject = pkNPCObjectList [i];
				npcObject.deactivePlayer();
			}
		}

		public void enterScene()
		{
			for (int i = 0, len=pkNPCObjectList.Count; i < len; i++)
			{
				PKNPCObject npcObject = pkNPCObjectList [i];
				npcObject.activePlayer();
			}
		}
		
		/// <summary>
		/// Example: with five rooms and start 2, rooms 2 to 4 are destroyed and removed, and rooms
		/// 0 and 1 are kept. With start 0, every room goes.
		/// </summary>
		public void resetData(int start = 0)
		{
			destoryPlayers();
            destoryRooms(start);
		}

		void destoryPlayers()
		{
			for (int i = 0, len=pkNPCObjectList.Count; i < len; i++)
			{
				PKNPCObject npcObject = pkNPCObjectList [i];
				npcObject.disposePlayer();
			}
			pkNPCObjectList.Clear();
		}

		void destoryRooms(int start = 0)
		{ 
			// Every room from start to the end is destroyed before the list is trimmed. If start
			// is at or past Count, nothing is destroyed.
			for (int i = start, len=rooms.Count; i < len; i++)
			{
				BoatRoomCellConfig room = rooms[i];
				UIWrapperHelper.instance.destroy(room, true, true);
			}
			if (start == 0)
			{
			    rooms.Clear();
			}
			else
			{
			    // Removes from the tail down to start, so entries below start keep their indices
			    // and no elements are shifted.
			    while (rooms.Count > start)
			    {
                    rooms.RemoveAt(rooms.Count - 1);    
			    }
			}
		}

		protected UITweenData m_loadAniData;

		/// <summary>
		/// Builds the shared 1 to 0 alpha fade once, lasting 0.4 s, and returns the cached instance
		/// after that.
		/// </summary>
		protected UITweenData getLoadAniData()
		{
			if (m_loadAniData == null)
			{
				m_loadAniData = new UITweenData(UITweenData.TweenType.Alpha);
				m_loadAniData.setFrom(1f);
				m_loadAniData.setTo(0f);
				m_loadAniData.duration = 0.4f;
				m_loadAniData.ignoreTimeScale = false;
			}
			return m_loadAniData;
		}

	    protected UITweenData m_loadAniDirectlyData;

		/// <summary>
		/// The same fade-out over 0.01 s, used for an almost instant hide.
		/// </summary>
		protected UITweenData getLoadAniDirectlyData()
		{
			if (m_loadAniDirectlyData == null)
			{
				m_loadAniDirectlyData = new UITweenData(UITweenData.TweenType.Alpha);
				m_loadAniDirectlyData.setFrom(1f);
				m_loadAniDirectlyData.setTo(0f);
				m_loadAniDirectlyData.duration = 0.01f;
				m_loadAniDirectlyData.ignoreTimeScale = false;
			}
			return m_loadAniDirectlyData;
		}

		protected UITweenData m_loadRankAniData;

		/// <summary>
		/// Builds a 0 to 1 fade-in over 0.4 s, shared by every show method.
		/// </summary>
		protected UITweenData getLoadRankAniData()
		{
			if (m_loadRankAniData == null)
			{
				m_loadRankAniData = new UITweenData(UITweenData.TweenType.Alpha);
				m_loadRankAniData.setFrom(0f);
				m_loadRankAniData.setTo(1f);
				m_loadRankAniData.duration = 0.4f;
				m_loadRankAniData.ignoreTimeScale = false;
			}
			return m_loadRankAniData;
		}


		/// <summary>
		/// Fades out both labels at each index. With directly, which is the default, it uses the
		/// 0.01 s tween; otherwise the 0.4 s fade.
		/// </summary>
		public void hideAllRankInfo(bool directly = true)
		{
			for (int i = 0, iL = buildingConfig.leftRoomLabels.Count; i < iL; i++)
			{
				UITweenHelper.instance.tryStartTween(buildingConfig.leftRoomLabels[i].gameObject, directly?getLoadAniDirectlyData():getLoadAniData());
				UITweenHelper.instance.tryStartTween(buildingConfig.rightRoomLabels[i].gameObject, directly?getLoadAniDirectlyData():getLoadAniData());
			}
		}

		public void showAllRankInfo()
		{
			for (int i = 0, iL = buildingConfig.leftRoomLabels.Count; i < iL; i++)
			{
                UITweenHelper.instance.tryStartTween(buildingConfig.leftRoomLabels[i].gameObject, getLoadRankAniData());
				UITweenHelper.instance.tryStartTween(buildingConfig.rightRoomLabels[i].gameObject, getLoadRankAniData());
			}
		}

		/// <summary>
		/// Left label 0 is handled separately. Together with showOthersRankInfo, every label fades
		/// in exactly once.
		/// </summary>
		public void showMyRankInfo()
		{
            UITweenHelper.instance.tryStartTween(buildingConfig.leftRoomLabels[0].gameObject, getLoadRankAniData());
		}

		public void showOthersRankInfo()
		{
			// Skips only left label 0. For example, with three pairs it fades in left labels 1 and
			// 2 and right labels 0, 1 and 2.
			for (int i = 0, iL = buildingConfig.leftRoomLabels.Count; i < iL; i++)
			{
				if (i != 0) 
				{
					UITweenHelper.instance.tryStartTween(buildingConfig.leftRoomLabels[i].gameObject, getLoadRankAniData());
				}
				UITweenHelper.instance.tryStartTween(buildingConfig.rightRoomLabels[i].gameObject, getLoadRankAniData());
			}
		}

		public void playDownRoomsAnimation()
		{
            // The object trigger carries the callback, and the camera trigger starts alongside it
            // with none.
            TriggerManager.instance.startTrigger(9, buildingConfig.downRoomsObjectTrigger, callback4DownRooms);
            TriggerManager.instance.startTrigger(9, buildingConfig.downRoomsCameraTrigger);
		}

        public void playDownRoomsAnimationImmediately()
        {
            // Same triggers with a trailing true argument and the separate immediate callback
            // field, so callers can tell this path from the animated one.
            TriggerManager.instance.startTrigger(9, buildingConfig.downRoomsObjectTrigger, callback4DownRoomsImmediately, null, true);
            TriggerManager.instance.startTrigger(9, buildingConfig.downRoomsCameraTrigger, null, null, true);
        }

		public void playUpRoomsAnimation()
		{
            TriggerManager.instance.startTrigger(9, buildingConfig.upRoomsObjectTrigger, callback4UpRooms);
            TriggerManager.instance.startTrigger(9, buildingConfig.upRoomsCameraTrigger);
		}

		public void playUpRoomsAnimationImmediately()
		{
            TriggerManager.instance.startTrigger(9, buildingConfig.upRoomsObjectTrigger, callback4UpRoomsImmediately, null, true);
            TriggerManager.instance.startTrigger(9, buildingConfig.upRoomsCameraTrigger, null,null, true);
		}

		public void playUpMyRoomAnimation()
		{
            // Only an object trigger runs for this room, with no camera trigger.
            TriggerManager.instance.startTrigger(9, buildingConfig.upMyRoomObjectTrigger, callback4UpMyRoom);
		}

		public void playDownMyRoomAnimation()
		{
			TriggerManager.instance.startTrigger(9, buildingConfig.downMyRoomObjectTrigger, callback4DownMyRoom);
		}
	}
}
