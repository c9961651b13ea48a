/*
 * On a button press, spawns nTestCount copies of the prefab in a zigzag starting at the prefab's
 * position. It then toggles them on repeating timers: stopPlay first at 1s and replay at 2s, each
 * every 2s. The copies are therefore hidden for one second, then shown for one.
 */
using UnityEngine;
using System.Collections.Generic;

public class TotalEffect : MonoBehaviour
{
    public GameObject prefab;
    public int nTestCount = 10;
    protected List<GameObject> m_ltEffect;
    void OnGUI()
    {
        if (GUI.Button(new Rect(300, 350, 100, 50), "播放"))
        {
            m_ltEffect = new List<GameObject>();
            Vector3 pos = prefab.transform.position;
            bool bFlag = true;
            for (int i = 0; i < nTestCount; i++)
            {
                // Every 50 copies the row moves up and back (z+0.5, y+0.3) and the x step flips.
                // For example, copies 0 to 49 step x by +0.1 and copies 50 to 99 by -0.1.
                if (i > 0 && i % 50 == 0)
                {
                    pos.z += 0.5f;
                    pos.y += 0.3f;
                    bFlag = !bFlag;
                }
                if (bFlag)
                {
                    pos.x += 0.1f;
                }
                else
                {
                    pos.x -= 0.1f;
                }
                // Each copy gets its own position, since pos is a struct copied on assignment.
                GameObject effect = Instantiate(prefab) as GameObject;
                effect.transform.position = pos;
                m_ltEffect.Add(effect);
            }
            this.InvokeRepeating("replay", 2f, 2f);
            this.InvokeRepeating("stopPlay", 1f, 2f);
        }
    }
    // Use this for initialization
    void Start()
    {

    }
    private void replay()
    {
        for (int i = 0; i < nTestCount; i++)
        {
            m_ltEffect[i].SetActive(true);
        }
    }
    private void stopPlay()
    {
        for (int i = 0; i < nTestCount; i++)
        {
            m_ltEffect[i].SetActive(false);
        }
    }
}
