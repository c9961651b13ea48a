/*
 * Walks the effect prefabs in one folder and, for each prefab lacking a ParticleEffect,
 * instantiates it and calls UtilityFunction.AddComponent2Perfab, counting those it reports as
 * replaced. Start fills the static queue with up to nPreCount paths after skipping the first
 * startIndex prefabs. Update then calls UpdateEffect every frame, which takes one path every 50
 * frames and destroys the spawned instance 30 frames later. Every 480 frames it also unloads
 * unused assets and forces a collection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using CyviDor;
using System.IO;

public class UpdateEffectPrefab : MonoBehaviour
{
    public int nPreCount = 500;
    public int startIndex = 0;//针对某些粒子系统导致更新崩溃
    /// <summary>
    /// Coroutine form of the walk: handles the head path without checking for an existing
    /// component, waits one second, destroys the instance and starts a new run of itself until the
    /// queue is empty.
    /// </summary>
    IEnumerator IUpdateEffect()
    {
        if (UpdateEffectPrefab.lEffects.Count > 0)
        {
            string sName = UpdateEffectPrefab.lEffects[0];
            Object prefab = Resources.LoadAssetAtPath(sName, typeof(Object));
            GameObject effect = Instantiate(prefab) as GameObject;
            effect.SetActive(true);
            bool bReplacePerfab = false;
            CyviDor.ParticleEffect pe = CyviDor.UtilityFunction.AddComponent2Perfab<CyviDor.ParticleEffect>(effect,prefab,out bReplacePerfab);
            UpdateEffectPrefab.lEffects.RemoveAt(0);
            if (bReplacePerfab)
            {
                nUpdateCount++;
                UnityEngine.Debug.Log(sName);
            }
            yield return new WaitForSeconds(1f);
            UnityEngine.Object.Destroy(effect);
            StartCoroutine(IUpdateEffect());
        }
        else
        {
            UnityEngine.Debug.Log(string.Format("更新特效完成,{0}/{1}", nUpdateCount, UpdateEffectPrefab.lEffects.Count));
        }
    }
    /// <summary>
    /// Static, so all instances share one queue, and each UpdateAllEffectPerfabs call replaces it.
    /// </summary>
    static List<string> lEffects;
    int nUpdateCount;
    Object prefab;
    ParticleEffect pe;
    bool bReplacePerfab;//是否替换了预制
    /// <summary>
    /// Instance spawned on a frame divisible by 50, kept until the frame with remainder 30 destroys
    /// it.
    /// </summary>
    GameObject effect;
    GameObject gPrefab;
    void Start()
    {
        UpdateAllEffectPerfabs();
    }
    void UpdateAllEffectPerfabs()
    {
        int nIndex = 0;
        nUpdateCount = 0;
        lEffects = new List<string>();
        string sBasePath = "Assets/Develop/effect";
        // A missing folder leaves the queue empty, so UpdateEffect only runs its periodic cleanup.
        if (Directory.Exists(sBasePath))
        {
            foreach (string fileName in Directory.GetFiles(sBasePath))
            {
                if (fileName.EndsWith(".prefab") && File.Exists(fileName))
                {
                    // nIndex counts only prefab files; with startIndex 2 and nPreCount 500, the
                    // first two prefabs are skipped and at most 500 are queued.
                    if (nIndex >= startIndex)
                    {
                        lEffects.Add(fileName);
                        if (lEffects.Count >= nPreCount)
                            break;
                    }
                    nIndex++;
                }
            }
        }
        UnityEngine.Debug.Log(lEffects.Count);
    }
    void UpdateEffect()
    {
        // One queued path is handled per 50 frames, e.g. at frames 50, 100 and 150.
        if ((Time.frameCount % 50) == 0)
        {
            if (lEffects.Count > 0)
            {
                string sName = lEffects[0];
                UnityEngine.Debug.Log(sName);
                prefab = Resources.LoadAssetAtPath(sName, typeof(Object));
                if (null == prefab)
                {
                    UnityEngine.Debug.LogWarning(sName);
                }
                else
                {
                    pe = null;
                    try
                    {
                        // An asset that is not a GameObject leaves gPrefab null and logs a prefab
                        // error below.
                        gPrefab = prefab as GameObject;
                    }
                    catch
                    {
                        UnityEngine.Debug.Log(sName);
                    }
                    if (null != gPrefab)
                    {
                        pe = gPrefab.GetComponent<ParticleEffect>();
                    }
                    else
                    {
                        UnityEngine.Debug.LogWarning(string.Format("Prefabe error {0}", sName));
                    }
                    // Prefabs that already carry a ParticleEffect are left alone; all others go on
                    // to instantiation.
                    if (null == pe)
                    {
                        effect = Instantiate(prefab) as GameObject;
                        if (null != effect)
                        {
                            effect.SetActive(true);
                            // The out flag reports whether the prefab was replaced; only then is
                            // the path counted and logged.
                            pe = CyviDor.UtilityFunction.AddComponent2Perfab<ParticleEffect>(effect,prefab,out bReplacePerfab);
                            if (bReplacePerfab)
                            {
                                nUpdateCount++;
                                UnityEngine.Debug.Log(sName);
                            }
                        }
                        else
                        {
                            UnityEngine.Debug.LogWarning(string.Format("Instantiate error {0}", sName));
                        }
                    }
                }
                // The head path is removed whether or not it loaded, so a failing asset is never
                // retried.
                lEffects.RemoveAt(0);
                if (lEffects.Count == 0)
                {
                    UnityEngine.Debug.Log(string.Format("更新特效完成,{0}/{1}", nUpdateCount, lEffects.Count));
                }
            }
        }
        else if ((Time.frameCount % 50) == 30)
        {
            // At remainder 30, twenty frames before the next path, the spawned instance is
            // destroyed.
            if (null != effect)
            {
                UnityEngine.Object.Destroy(effect);
                effect = null;
            }
        }
        // This 480-frame cleanup runs independently of the 50-frame cycle.
        if ((Time.frameCount % 480) == 0)
        {
            UnityEngine.Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }
	void Update ()
	{
        UpdateEffect();
	}
}
