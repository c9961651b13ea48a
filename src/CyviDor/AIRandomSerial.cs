/*
 * Supplies random numbers to AI behaviours. getRandomNumber picks a source in order: the battle
 * controller's random value when sync-key mode is on and FrameSyncMode is Server. Next, the list
 * passed to SetRandomSerial, read in a cycle, when sync-key mode is on under another sync mode.
 * Otherwise, or when that list is null or empty, it uses rangeInt(0,100). The start, stop and
 * reset methods are empty hooks for subclasses.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
public abstract class AIRandomSerial : MonoBehaviour,IAIBase
{
    public List<int> m_randomSerial = null;
    public int m_random_index = 0;

    public virtual void Awake()
    {
        m_random_index = 0;    
    }
    
    public void SetRandomSerial(List<int> ls)
    {
        m_randomSerial = ls;
    }

    public virtual int getRandomNumber()
    {
        if (ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
        {            
            if (BattleSyncSettings.FrameSyncMode == BattleSyncSettings.SyncMode.Server)
            {
               int random= ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandom();
               return random;
            }
            else
            {
                if (m_randomSerial != null && m_randomSerial.Count > 0)
                {
                    // The index is wrapped before the read, so a list of 3 yields entries
                    // 0,1,2,0,1 and so on. Wrapping here also keeps the index in range if
                    // SetRandomSerial later supplies a shorter list.
                    m_random_index = m_random_index % m_randomSerial.Count;
                    return m_randomSerial[m_random_index++];
                }
            }
        }
        return UtilityFunction.rangeInt(0,100);
    }

    public virtual void StartAI()
    {
  
    }
    public virtual void StopAI()
    {
      
    }

    public virtual void ResetAI()
    {
    
    }

    public virtual void ResetAIState()
    {

    }
}
}
