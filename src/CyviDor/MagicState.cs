/*
 * Holds magic status shared through a lazily created singleton: the magic in use, its parameter
 * and completion callback, an on/off state per registered battle magic, and the player's HP when
 * the magic began. activeMagicState and deactiveMagicState bracket each use. Activation stores
 * this state and sends a behaviour action to the local player. Deactivation may run the callback
 * and goal check, then clears the state and sends a closing action.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
public class MagicState
{
    public enum BattleMagicState
    {
        Unknown = 0,

        SwitchOn = 1,       // 开启使用
        SwitchOff = 2,      // 关闭使用
    }
    /// <summary>
    /// Ids never registered through addBattleMagic report Unknown.
    /// </summary>
    public BattleMagicState getBattleMagicState(int magicId)
    {
        if(m_battleMagicStates.ContainsKey(magicId))
        {
            return m_battleMagicStates[magicId];
        }

        return BattleMagicState.Unknown;
    }
    /// <summary>
    /// Registers an id once, starting at SwitchOn; repeat calls change nothing. The list and
    /// dictionary hold the same ids.
    /// </summary>
    public void addBattleMagic(int magicId)
    {
        if (!m_battleMagics.Contains(magicId))
        {
            m_battleMagics.Add(magicId);
            m_battleMagicStates.Add(magicId, BattleMagicState.SwitchOn);
        }
    }
    /// <summary>
    /// Sets every registered id back to SwitchOn; all ids stay registered.
    /// </summary>
    public void resetBattleMagicStates()
    {
        if(m_battleMagics.Count>0)
        {
            int count = m_battleMagics.Count;
            for(int i=0;i<count;i++)
            {
                m_battleMagicStates[m_battleMagics[i]] = BattleMagicState.SwitchOn;
            }
        }
    }
    /// <summary>
    /// Unregistered ids are ignored, so addBattleMagic must come first.
    /// </summary>
    public void setBattleMagicState(int magicId,BattleMagicState state)
    {
        if (m_battleMagicStates.ContainsKey(magicId))
        {
            m_battleMagicStates[magicId] = state;
        }
    }

    /// <summary>
    /// A second activation overwrites the stored id, parameter and callback without invoking the
    /// earlier callback.
    /// </summary>
    public void activeMagicState(int magicId, object param = null, UIStatic.UIDelegate<object, CyviDor.MagicAssistBase> callback = null)
    {
        m_magicNow = true;
		m_magicId = magicId;

        m_param = param;
        m_callback = callback;

        IPlayer player = ApplicationControllerCenter.getInstance ().myPlayerApplicationController ().getPlayer ();

		// 使用魔法过程中，不能进行任何操作，此处宣告使用魔法进行中
		DoBehaviorAction doBehaviorAction = new DoBehaviorAction ();
		// behaviorIds and behaviorTimes are parallel lists: each id pairs with the time at the
		// same index.
		doBehaviorAction.behaviorIds = new List<int> ();
		doBehaviorAction.behaviorIds.Add (920);
		doBehaviorAction.behaviorIds.Add (921);
		doBehaviorAction.behaviorTimes = new List<float> ();
		doBehaviorAction.behaviorTimes.Add (0f);
		doBehaviorAction.behaviorTimes.Add (100000000f);
		doBehaviorAction.loop = false;
		player.getFighter ().doAction (doBehaviorAction);
        // 缓存当前状态
        cacheMyState();
    }

    public void deactiveMagicState(int magicId, bool complete = true, CyviDor.MagicAssistBase target = null)
    {
		// Only the currently recorded id may end the magic; once cleared, only -1 matches.
		if (m_magicId != magicId) {
			return;
		}

        this.deactiveMagicState(complete, target);

        // Fired after the state is cleared, whether or not complete was true.
        if(useMagicComplateCallback != null)
            useMagicComplateCallback(magicId);
    }

    public void deactiveMagicState(bool complete = true, CyviDor.MagicAssistBase target = null)
    {
        // When not complete, the callback is dropped without being called.
        if (complete)
        {
            if (m_callback != null)
            {
                // Cleared before the call, so a deactivation from inside the callback cannot run
                // it again.
                UIStatic.UIDelegate<object, CyviDor.MagicAssistBase> callback = m_callback;
                m_callback = null;
                callback(m_param, target);
            }

            // Runs before m_magicId is reset below, so it receives the active id.
            ApplicationControllerCenter.getInstance().terrainApplicationController().tryFinishLayoutGoalByMagic(m_magicId);
        }

		m_magicNow = false;
		m_magicId = -1;
        m_param = null;
        m_callback = null;
		
		IPlayer player = ApplicationControllerCenter.getInstance ().myPlayerApplicationController ().getPlayer ();

		// 使用魔法结束，终止防止操作的表现，宣告使用魔法结束
		DoBehaviorAction doBehaviorAction = new DoBehaviorAction ();
		doBehaviorAction.behaviorIds = new List<int> ();
		doBehaviorAction.behaviorId = 922;
		doBehaviorAction.loop = false;
		player.getFighter ().doAction (doBehaviorAction);
    }

    public bool isMagicNow ()
    {
        return m_magicNow;
    }

	public bool isMagicNow (int destMagicId)
	{
		// Unlike isSameMagic, returns false when no magic is active.
		if (m_magicNow) {
			return m_magicId == destMagicId;
		}
		
		return false;
	}

    /// <summary>
    /// Ignores whether a magic is active.
    /// </summary>
    public bool isSameMagic(int destMagicId)
    {
        return m_magicId == destMagicId;
    }

    public bool isOpenMagicBook = false;

    #region HP

    /// <summary>
    /// HP at activation, the baseline for myMagicStateIsChange.
    /// </summary>
    protected void cacheMyState()
    {
        m_myCacheHP = ApplicationControllerCenter.getInstance().myPlayerController.getPlayer().getRoleData().getCurrentHP();
    }

    /// <summary>
    /// True only while a magic is active and HP has fallen below the cached value; equal or higher
    /// HP gives false.
    /// </summary>
    public bool myMagicStateIsChange()
    {
        if (isMagicNow())
        {
            if (m_myCacheHP > ApplicationControllerCenter.getInstance().myPlayerController.getPlayer().getRoleData().getCurrentHP())
            {
                return true;
            }
        }

        return false;
    }


    #endregion HP

    static MagicState m_instance = null;

    public static MagicState instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MagicState();
            }

            return m_instance;
        }
    }

	private int m_magicId = -1;

    private bool m_magicNow = false;
    private object m_param;
    private UIStatic.UIDelegate<object, CyviDor.MagicAssistBase> m_callback;

    private float m_myCacheHP;

    public UIStatic.UIDelegate<int> useMagicComplateCallback;

    List<int> m_battleMagics = new List<int>();
    Dictionary<int, BattleMagicState> m_battleMagicStates = new Dictionary<int, BattleMagicState>();
}
}
