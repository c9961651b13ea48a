/*
 * Plays a set of wind Animators in rounds. Each round picks m_nWindCountPerRound distinct random
 * indices and shows one wind at a time. When a wind's animation passes 0.99 normalized time, it is
 * hidden and the next wind is scheduled after m_nWindGap seconds, or a new round after m_nRoundGap
 * seconds. Scheduling uses Invoke by method name, so the startWind and startWindsRound names must
 * match those strings.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CyviDor;


public class SeaWind : MonoBehaviour {


    public int m_nWindCountPerRound = 1;
    public float m_nWindGap = 5.0f;
    public float m_nRoundGap = 5.0f;
  
    public List<Animator> m_lWinds;


  
    protected int m_nWindIndex;
    protected List<int>  m_windRound;


	// Use this for initialization
	void Start () {

        this.m_nWindIndex = 0;
        // 当前刮风刮的是哪个风的数据。
        this.m_windRound = new List<int>();
       
        // 资源中的风个数
        this.nWindsCount = this.m_lWinds.Count;

        // 先都隐藏，以便随机刮风。
        for (int i = 0; i < this.nWindsCount; i++)
        {
            this.m_lWinds[i].gameObject.SetActive(false);
        }

        // 已经打开风的数量 ： 一回合刮的风数量 = 配置中设置的
        if (this.m_nWindCountPerRound > 0)
        {
            this.startWindsRound();
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (null != this.m_curWind)
        {
            // Reads layer 0 of the current wind's Animator; onWindEnd hides that wind and queues
            // what comes next.
            if (this.m_curWind.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
            {
                this.onWindEnd();
            }
        }
	}
    private int nWindsCount;




    private void startWindsRound()
    {
        this.m_nWindIndex = 0;
        this.m_windRound.Clear();

        // m_nWindCountPerRound must not exceed the number of winds, because the loop exits only
        // after drawing that many distinct indices. Example: with 3 winds and a count of 2, the
        // draws 1, 1, 2 give [1, 2].
        for (int i = 0; i < this.m_nWindCountPerRound; )
        {
            // Unity's integer Random.Range excludes the upper bound, so results fall from 0 to
            // nWindsCount - 1.
            nWind = UnityEngine.Random.Range(0, nWindsCount);

            if (!m_windRound.Contains(nWind))
            {
                m_windRound.Add(nWind);
                i++;
            }
        }

        this.startWind();
    }


    private void startWind()
    {
        // 下一个风 , 打开播放。
        if (this.m_nWindIndex < this.m_nWindCountPerRound)
        {
            if (this.m_windRound[this.m_nWindIndex] < this.m_lWinds.Count)
            {
                for (int i = 0; i < this.m_nWindCountPerRound; i++)
                {
                    this.m_lWinds[this.m_windRound[i]].gameObject.SetActive(i == this.m_nWindIndex);

                    if (i == this.m_nWindIndex)
                    {
                        this.m_curWind = this.m_lWinds[this.m_windRound[i]];
                        this.m_curWind.gameObject.SetActive(true);
                    }
                }
            }

            // Counts winds already started in this round; onWindEnd compares it with the per-round
            // count to choose between the next wind and a new round.
            this.m_nWindIndex++;
        }
        else
        {
            // 没风可以刮了，间隔一会再开启新的一轮
            this.Invoke("startWindsRound", this.m_nRoundGap);
        }
    }

    private Animator m_curWind;
    private int nWind;

    private void onWindEnd()
    {
        this.m_curWind.gameObject.SetActive(false);

        if (this.m_nWindIndex < this.m_nWindCountPerRound)
        {
            // 还没刮完 间隔一段时间启动下一个风
            this.Invoke("startWind", this.m_nWindGap);
        }
        else
        {
            // 刮完了， 间隔一会再开启新的一轮
            this.Invoke("startWindsRound", this.m_nRoundGap);
        }
    }

    public void pauseWind()
    {
        // Disabling the component stops Update, so the end of the current wind is not detected
        // while paused.
        this.enabled = false;
        if (this.m_curWind != null)
        {
            this.m_curWind.gameObject.SetActive(false);
        }
    }

    public void resumeWind()
    {
        if (this.m_curWind != null)
        {
            this.m_curWind.gameObject.SetActive(true);
        }
        this.enabled = true;
    }
}
