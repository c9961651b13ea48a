/*
 * Adjusts rendering load for each scene from the measured frame rate, and keeps the chosen level
 * per scene in an XML file under the persistent data path. Outside the city it lowers a level
 * index that caps hit effects and battle numbers. In the city it lowers an index into far clip
 * distances. Both start calls first run stopCheck, then resetState reapplies the current scene's
 * stored level, and a sampling coroutine on the main camera's HostCameraBase steps the level down
 * while frames stay slow. stopCheck ends sampling, raises the level one step if no sample fell
 * under 25 fps, and writes both dictionaries back to disk.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Eltania;
using Mono.Xml;
using System.Security;

namespace CyviDor
{
    public class QualityApplicationController : IApplicationController, IQualityApplicationController
    {
        public QualityApplicationController()
        {
        }

        #region Interface Implements

        /// <summary>
        /// Must run before the other members, because it creates both dictionaries that they index
        /// without null checks, then fills them from the file. Setting m_nScene to -1 keeps the
        /// first stopCheck from raising or saving anything.
        /// </summary>
        public bool doInitialize()
        {
            m_nScene = -1;
            m_camera = null;
            m_dicCity2Quality = new Dictionary<int, int>();
            m_dicCopy2Quality = new Dictionary<int, int>();
			loadQualityData();
            return true;
        }

        public void doResetController()
        {
        }

        #endregion

        #region IQualityApplicationController Members

        public void beginCheckQuality()
        {
            stopCheck();
            // The coroutines are started on this component, and stopCheck stops them through this
            // same reference.
            m_camera = Camera.main.GetComponent<HostCameraBase>();
            resetState();
            // Without a HostCameraBase no sampling starts. resetState has already run, and in a
            // non-city scene it then set fixed counts instead of the stored level.
            if (null != m_camera)
            {
                m_checkInner = beginCheckQualityInner();
                m_camera.StartCoroutine(m_checkInner);
            }
        }

        /// <summary>
        /// Works like beginCheckQuality but starts sampling without the 2.5 second delay.
        /// </summary>
        public void checkQualityImmediately()
        {
            stopCheck();
            m_camera = Camera.main.GetComponent<HostCameraBase>();
            resetState();
            if (null != m_camera)
            {
                m_updateQuality = UpdateQuality();
                m_camera.StartCoroutine(m_updateQuality);
            }
        }

        private IEnumerator beginCheckQualityInner()
        {
            if (null != m_camera)
            {
                yield return new WaitForSeconds(2.5f);
                m_updateQuality = UpdateQuality();
                m_camera.StartCoroutine(m_updateQuality);
            }
        }

        public void stopCheck()
        {
            if (null != m_camera)
            {
                if (null != m_checkInner) m_camera.StopCoroutine(m_checkInner);
                if (null != m_updateQuality) m_camera.StopCoroutine(m_updateQuality);
            }
            m_checkInner = null;
            m_updateQuality = null;
            // A value of -1 means no check has run since the last stop, so nothing is raised or
            // saved.
            if (-1 != m_nScene)
            {
                // bHighFps stays true only if every sample was 25 fps or more. The scene's stored
                // level then goes up one step, capped at index 3. A stored -1 is left as it is.
                if (bHighFps)
                {
                    int nLevel = -1;
                    if (m_bCopy)
                    {
                        // The indexer needs the key to exist; resetState always adds m_nScene to
                        // the matching dictionary before sampling starts.
                        nLevel = m_dicCopy2Quality[m_nScene];
                        if ((-1 != nLevel) && (nLevel < m_aHitEffectCounts.Length - 1))
                        {
                            m_dicCopy2Quality[m_nScene] = (nLevel + 1);
                        }
                    }
                    else
                    {
                        nLevel = m_dicCity2Quality[m_nScene];
                        if ((-1 != nLevel) && (nLevel < m_aCameraRanges.Length - 1))
                        {
                            m_dicCity2Quality[m_nScene] = (nLevel + 1);
                        }
                    }
                }
                // Saving happens after every check, because lowerEffectCount and
                // lowerRangeOfCamera also change the dictionaries during sampling.
                saveQualityData();
            }
            // Clearing the indices makes the next lowering restart from the top index, and
            // BattleLevel -1 matches the cleared hit effect index.
            m_nScene = -1;
            m_nHitEffectIndex = -1;
            m_nCameraRangeIndex = -1;
            bHighFps = true;
            TimerMono.BattleLevel = -1;
        }

        private IEnumerator UpdateQuality()
        {
            while(true)
            {
                float previousUpdateTime = Time.time;
                int previousUpdateFrames = Time.frameCount;
                yield return new WaitForSeconds(3.0f);
                float timeElapsed = Time.time - previousUpdateTime;
                int framesChanged = Time.frameCount - previousUpdateFrames;

                // A zero or negative time scale would make the division below meaningless, so
                // sampling ends instead.
                if (Time.timeScale <= 0.0f) break;

                // Time.time is scaled, so dividing by timeScale gives real seconds. Example: 3
                // game seconds at timeScale 0.5 is 6 real seconds, and 108 frames in that time
                // gives 18 fps.
                float fps = (float)framesChanged / (timeElapsed / Time.timeScale);
                if (fps < 25.0f) bHighFps = false;
                // Below 18 fps the camera effect goes off and the level drops in the same sample.
                // From 18 up to 22 only one step is taken, with the camera effect going first. At
                // 22 or more nothing changes here, though a value under 25 still clears bHighFps.
                if (fps < 18.0f)
                {
                    if (m_camera.isCameraEffectOn()) m_camera.turnoffCameraEffect();
                    lowerEffect();
                }
                else if (fps < 22.0f)
                {
                    if (m_camera.isCameraEffectOn()) m_camera.turnoffCameraEffect();
                    else lowerEffect();
                }

                // Only the index for the current scene type moves and the other stays -1, so
                // sampling stops once the active index reaches the lowest level.
                if (0 == m_nHitEffectIndex || 0 == m_nCameraRangeIndex) break;
            }
        }

        /// <summary>
        /// Picks the action from the mode resetState recorded: hit counts outside the city, far
        /// clip distance in the city.
        /// </summary>
        private void lowerEffect()
        {
            if (m_bCopy)
            {
                lowerEffectCount();
            }
            else
            {
                lowerRangeOfCamera();
            }
        }

        /// <summary>
        /// Steps the hit effect level down: -1 goes to the top index 3, then 2, 1 and 0, and at 0
        /// nothing happens. Example: from -1 the caps become 4 hits and 15 battle numbers.
        /// </summary>
        private void lowerEffectCount()
        {
            if (0 == m_nHitEffectIndex)
            {
                return;
            }
            else if (m_nHitEffectIndex < 0)
            {
                m_nHitEffectIndex = m_aHitEffectCounts.Length - 1;
            }
            else
            {
                m_nHitEffectIndex--;
            }
            // The two count arrays are parallel and share this index.
            BattleEffectManger.nMaxHitCount = m_aHitEffectCounts[m_nHitEffectIndex];
            BattleNumber.MAX_NUMBER_COUNT = m_aBattleNumberCounts[m_nHitEffectIndex];
            if (m_dicCopy2Quality.ContainsKey(m_nScene))
            {
                m_dicCopy2Quality[m_nScene] = m_nHitEffectIndex;
            }
            TimerMono.BattleLevel = m_nHitEffectIndex;
        }

        /// <summary>
        /// Uses the same stepping as lowerEffectCount over the far clip distances: -1 goes to 250,
        /// then 150, 100 and 75.
        /// </summary>
        private void lowerRangeOfCamera()
        {
            if (0 == m_nCameraRangeIndex)
            {
                return;
            }
            else if (m_nCameraRangeIndex < 0)
            {
                m_nCameraRangeIndex = m_aCameraRanges.Length - 1;
            }
            else
            {
                m_nCameraRangeIndex--;
            }
            // The far plane is only ever shortened. If it is already 200, moving to index 3 (250)
            // leaves it at 200.
            if (Camera.main.farClipPlane > m_aCameraRanges[m_nCameraRangeIndex])
            {
                Camera.main.farClipPlane = m_aCameraRanges[m_nCameraRangeIndex];
            }
            if (m_dicCity2Quality.ContainsKey(m_nScene))
            {
                m_dicCity2Quality[m_nScene] = m_nCameraRangeIndex;
            }
        }

        /// <summary>
        /// Reads the current scene and whether it is outside the city, then applies that scene's
        /// stored level before sampling begins.
        /// </summary>
        private void resetState()
        {
            m_nScene = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene();
            m_bCopy = (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY));
            if (m_bCopy)
            {
                if (m_dicCopy2Quality.ContainsKey(m_nScene))
                {
                    m_nHitEffectIndex = m_dicCopy2Quality[m_nScene];
                }
                else
                {
                    // A scene not seen before starts from a level derived from the other non-city
                    // scenes. It is stored at once, so later lookups by key succeed.
                    m_nHitEffectIndex = getDefaultIndex(m_dicCopy2Quality);
                    m_dicCopy2Quality.Add(m_nScene, m_nHitEffectIndex);
                }
                if (-1 != m_nHitEffectIndex && null != m_camera)
                {
                    m_camera.turnoffCameraEffect();
                    BattleEffectManger.nMaxHitCount = m_aHitEffectCounts[m_nHitEffectIndex];
                    BattleNumber.MAX_NUMBER_COUNT = m_aBattleNumberCounts[m_nHitEffectIndex];
                }
                else
                {
                    // When there is no level or no camera component, these fixed counts are used
                    // instead of the table values.
                    BattleEffectManger.nMaxHitCount = 5;
                    BattleNumber.MAX_NUMBER_COUNT = 18;
                }
            }
            else
            {
                if (m_dicCity2Quality.ContainsKey(m_nScene))
                {
                    m_nCameraRangeIndex = m_dicCity2Quality[m_nScene];
                    if (-1 != m_nCameraRangeIndex)
                    {
                        if (Camera.main.farClipPlane > m_aCameraRanges[m_nCameraRangeIndex])
                        {
                            Camera.main.farClipPlane = m_aCameraRanges[m_nCameraRangeIndex];
                        }
                    }
                }
                else
                {
                    // A new city scene starts at -1, which leaves the far plane unchanged until
                    // sampling lowers it.
                    m_nCameraRangeIndex = -1;
                    m_dicCity2Quality.Add(m_nScene, m_nCameraRangeIndex);
                }
                if (-1 != m_nCameraRangeIndex && null != m_camera)
                {
                    m_camera.turnoffCameraEffect();
                }
            }
        }

        /// <summary>
        /// Averages the stored levels while skipping -1 entries, and rounds up. It adds one while
        /// fewer than 3 scenes are stored, counting -1 entries, and caps the result at index 3.
        /// Example: levels {0, 1} give ceil(0.5) = 1, then 2, since only 2 scenes are stored.
        /// Returns -1 when the dictionary is empty or holds only -1.
        /// </summary>
        private int getDefaultIndex(Dictionary<int, int> dic)
        {
            int ncount = dic.Count;
            if (0 == ncount)
            {
                return -1;
            }
            float fResult = 0;
            int nLimited = 0;
            foreach (int key in dic.Values)
            {
                if (-1 == key) continue;
                fResult += key;
                nLimited++;
            }
            if (0 == nLimited)
            {
                return -1;
            }
            fResult = Mathf.Ceil(fResult / (float)nLimited);
            if (ncount < 3)
            {
                fResult++;
            }
            if (fResult > m_aHitEffectCounts.Length - 1)
            {
                fResult = m_aHitEffectCounts.Length - 1;
            }
            return (int)fResult;
        }

        /// <summary>
        /// Rewrites the whole file from both dictionaries, one quality element per scene. Non-city
        /// levels are written as type 1 and city levels as type 0.
        /// </summary>
        private void saveQualityData()
        {
            // Doc
            XmlDocument xmlDocument = new XmlDocument();
            
            // root node
            XmlElement qualitysNode = xmlDocument.CreateElement("qualitys");

            // save copy data
            XmlElement elementXml = null;
            foreach (KeyValuePair<int, int> it in m_dicCopy2Quality)
            {
                elementXml = xmlDocument.CreateElement("quality");
                elementXml.SetAttribute("id", it.Key);
                elementXml.SetAttribute("type", 1);
                elementXml.SetAttribute("level", it.Value);
                qualitysNode.AppendChild(elementXml);
            }
            foreach (KeyValuePair<int, int> it in m_dicCity2Quality)
            {
                elementXml = xmlDocument.CreateElement("quality");
                elementXml.SetAttribute("id", it.Key);
                elementXml.SetAttribute("type", 0);
                elementXml.SetAttribute("level", it.Value);
                qualitysNode.AppendChild(elementXml);
            }

            xmlDocument.AppendChild(qualitysNode);
            xmlDocument.Save(QualityFile);
        }
		
		/// <summary>
		/// Clears both dictionaries and then fills them from the file. A missing or unparsable file
		/// leaves them empty, so every scene starts at its default.
		/// </summary>
		private void loadQualityData()
		{
            m_dicCity2Quality.Clear();
            m_dicCopy2Quality.Clear();

            // file reader
            if (File.Exists(QualityFile))
            {
                string xmlContent = File.ReadAllText(QualityFile);
                // 使用SecurityParser加载XML
                SecurityParser parser = new SecurityParser();
                try
                {
                    parser.LoadXml(xmlContent);
                }
                catch
                {
                    // 读不成功就直接返回
                    return;
                }

                // 获取XML结构
                SecurityElement xmlElements = parser.ToXml();
                if (null == xmlElements || null == xmlElements.Children)
                {
                    return;
                }

                int nCount = xmlElements.Children.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    SecurityElement element = (SecurityElement)xmlElements.Children[i];
                    if ("quality" == element.Tag)
                    {
                        // Only type "0" goes to the city dictionary; any other type value goes to
                        // the other dictionary.
                        if (ConfigDataUtility.getXmlAttribute(element, "type").Equals("0"))
                        {
                            m_dicCity2Quality.Add(ConfigDataUtility.getIntXmlAttribute(element, "id"), ConfigDataUtility.getIntXmlAttribute(element, "level"));
                        }
                        else
                        {
                            m_dicCopy2Quality.Add(ConfigDataUtility.getIntXmlAttribute(element, "id"), ConfigDataUtility.getIntXmlAttribute(element, "level"));
                        }
                    }
                }
            }
		}


        #endregion

        #region Member Variables

        private HostCameraBase m_camera;
        private IEnumerator m_checkInner;
        private IEnumerator m_updateQuality;
        /// <summary>
        /// Maps a scene id to its stored level index, where -1 means no limit has been chosen for
        /// that scene.
        /// </summary>
        private Dictionary<int, int> m_dicCity2Quality;
        private Dictionary<int, int> m_dicCopy2Quality;
        /// <summary>
        /// Holds the scene under check, or -1 when no check is active.
        /// </summary>
        private int m_nScene;
        private bool m_bCopy;
        /// <summary>
        /// The entries are ordered from lowest to highest load, so index 0 is the most reduced
        /// level.
        /// </summary>
        int[] m_aHitEffectCounts = { 1, 2, 3, 4 };
        int[] m_aBattleNumberCounts = { 5, 10, 12, 15 };
        /// <summary>
        /// A value of -1 means this controller has set no cap yet.
        /// </summary>
        int m_nHitEffectIndex = -1;
        int[] m_aCameraRanges = { 75, 100, 150, 250 };
        int m_nCameraRangeIndex = -1;
        /// <summary>
        /// Any sample below 25 fps clears this, and stopCheck then skips the level raise.
        /// </summary>
        bool bHighFps = true;

        int m_nSavedHitEffectIndex = -1;
        int m_nSaveCameraRange = -1;

        /// <summary>
        /// Saving and loading both use this single path.
        /// </summary>
        private string QualityFile = Application.persistentDataPath + "/Quality.xml";

        #endregion
    }
}
