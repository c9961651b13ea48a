/*
 * Holds one scene's authored data (spawn points, regions, paths, buildings, ground meshes, element
 * groups and fog and lighting values) and drives two per-frame jobs. Awake runs init, which copies
 * the hidden ground parameters into every ground mesh and prunes null entries. Each frame, Update
 * asks each ground to fold the player distance and a vertical offset into shared accumulators,
 * then applies the negated offset to the main player's capsule. Element-group visibility is
 * refreshed only after startUpdateElements and only while the lock is off. applyToCurrent pushes
 * the stored fog and lighting values into RenderSettings.
 */
namespace CyviDor
{
    using System.Collections.Generic;
    using UnityEngine;

    public class SceneConfig : MonoBehaviour
    {
        public List<ScenePartConfigData> partConfigs = new List<ScenePartConfigData>();
        /// <summary>
        /// Looked up by getSubScene through each entry's subSceneId, which defaults to -1.
        /// </summary>
        public List<SceneConfig> subScenes = new List<SceneConfig>();
        [HideInInspector]
        public int subSceneId = -1;
        public List<SceneRegionData> regions = new List<SceneRegionData>();
        public List<SceneRegionData> islandRegions = new List<SceneRegionData>();
        public bool customUIShow = false;
        public bool isCopy = false;
        public float m_fAccessoriesDistance = 15f;
        public List<UnityEngine.Transform> bornPositions = new List<UnityEngine.Transform>();
        public List<UnityEngine.Transform> mainBornPositions = new List<UnityEngine.Transform>();
        public List<UnityEngine.Transform> enemyBornPositions = new List<UnityEngine.Transform>();
        public List<UnityEngine.Transform> wantedEnemyBorns = new List<UnityEngine.Transform>();
        public List<PathPoint> pathPoints = new List<PathPoint>();
        public List<PathPoint> islandPathPoints = new List<PathPoint>();
        public CameraRegionData cameraRegion;
        public List<SceneBuildingConfig> buildings = new List<SceneBuildingConfig>();
        public List<SceneBuildingPoint> buildingPoints = new List<SceneBuildingPoint>();
        public string guidePosCondition = string.Empty;
        public UnityEngine.Transform guidePosition;
        public float fallingAudioHeight = -1f;
        public float m_playerHideDistance = 20f;
        public List<SceneElementGroup> m_lElements;
        public List<SoundRegion> m_lMusicRegions = new List<SoundRegion>();
        public List<GroundMesh> m_lGrounds = new List<GroundMesh>();
        public List<UnityEngine.GameObject> m_lStableGrounds = new List<UnityEngine.GameObject>();
        /// <summary>
        /// These hidden values through m_stableBorder are pushed into each GroundMesh by init, so
        /// changing them after Awake has no effect on grounds that were already set up.
        /// </summary>
        [HideInInspector]
        public float _Width = 0.5f;
        [HideInInspector]
        public float hostWeight = 18f;
        [HideInInspector]
        public float groundWeight = 3f;
        [HideInInspector]
        public float m_k = 1000f;
        [HideInInspector]
        public float m_r = 30f;
        [HideInInspector]
        public float m_g = 9.8f;
        [HideInInspector]
        public float m_h = 0.5f;
        [HideInInspector]
        public float m_stableBorder = 0.2f;
        public float gravity2 = 35f;
        public List<UnityEngine.Transform> treasureBoxPoints = new List<UnityEngine.Transform>();
        /// <summary>
        /// Paired with m_containsLastStayPosition: the vector is only meaningful while the flag is
        /// set, and getLastStayPosition clears the flag on read.
        /// </summary>
        private UnityEngine.Vector3 m_lastStayPosition = UnityEngine.Vector3.zero;
        private int m_lastScene = -1;
        [HideInInspector]
        public bool replaceRenderSettings = false;
        [HideInInspector]
        public bool fog = false;
        [HideInInspector]
        public Color fogColor;
        [HideInInspector]
        public FogMode fogMode;
        [HideInInspector]
        public float fogDensity;
        [HideInInspector]
        public float fogStartDistance;
        [HideInInspector]
        public float fogEndDistance;
        [HideInInspector]
        public Color ambientLight;
        [HideInInspector]
        public float haloStrength;
        [HideInInspector]
        public float flareStrength;
        [HideInInspector]
        public float flareFadeSpeed;
        private bool m_containsLastStayPosition;
        private bool m_bUpdateGroup;
        private bool m_bLockElementsUpdate;
        public static string defaultFootStep = string.Empty;
        /// <summary>
        /// playerDis and centery are accumulators that Update resets to 10 and 0 each frame and
        /// passes by reference to every ground's UpdateGround.
        /// </summary>
        private float playerDis = 10f;
        private float centery;
        /// <summary>
        /// Set while distance-based visibility updates are running, so that switching to
        /// ignore-distance mode makes every group visible exactly once.
        /// </summary>
        private bool bGroupsUpdated;
        private IPlayer mainPlayer;

        /// <summary>
        /// Copies the stored fog, ambient, halo and flare values into the global RenderSettings
        /// only when forced is true or replaceRenderSettings is set; otherwise the current render
        /// settings are left unchanged.
        /// </summary>
        public void applyToCurrent(bool forced = false)
        {
            if (forced || this.replaceRenderSettings)
            {
                RenderSettings.fog = this.fog;
                RenderSettings.fogColor = this.fogColor;
                RenderSettings.fogMode = this.fogMode;
                RenderSettings.fogDensity = this.fogDensity;
                RenderSettings.fogStartDistance = this.fogStartDistance;
                RenderSettings.fogEndDistance = this.fogEndDistance;
                RenderSettings.ambientLight = this.ambientLight;
                RenderSettings.haloStrength = this.haloStrength;
                RenderSettings.flareStrength = this.flareStrength;
                RenderSettings.flareFadeSpeed = this.flareFadeSpeed;
            }
        }

        /// <summary>
        /// Element visibility updates stay off until startUpdateElements is called; init then
        /// prepares the ground meshes before the first Update.
        /// </summary>
        private void Awake()
        {
            this.m_bUpdateGroup = false;
            this.init();
        }

        public void clearLastStayPosition()
        {
            this.m_containsLastStayPosition = false;
            this.m_lastStayPosition = UnityEngine.Vector3.zero;
        }

        /// <summary>
        /// One-shot read: a stored position is returned once, and a second call without a new
        /// setLastStayPosition returns false with a zero vector.
        /// </summary>
        public bool getLastStayPosition(out UnityEngine.Vector3 value)
        {
            if (this.m_containsLastStayPosition)
            {
                this.m_containsLastStayPosition = false;
                value = this.m_lastStayPosition;
                return true;
            }
            value = UnityEngine.Vector3.zero;
            return false;
        }

        public int getLastScene() => 
            this.m_lastScene;

        /// <summary>
        /// Linear search that returns the first sub-scene whose subSceneId matches, or null when
        /// none matches or the list is empty.
        /// </summary>
        public SceneConfig getSubScene(int id)
        {
            if (this.subScenes.Count > 0)
            {
                int count = this.subScenes.Count;
                for (int i = 0; i < count; i++)
                {
                    if (this.subScenes[i].subSceneId == id)
                    {
                        return this.subScenes[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Walks m_lGrounds in place, configuring live entries and removing null ones, so Update
        /// later sees a compacted list. For example, [A, null, B] configures A, removes the null
        /// without advancing index (count drops to 2), and then configures B at index 1.
        /// </summary>
        protected virtual void init()
        {
            int count = this.m_lGrounds.Count;
            int index = 0;
            while (index < count)
            {
                if (null != this.m_lGrounds[index])
                {
                    this.m_lGrounds[index]._Width = this._Width;
                    this.m_lGrounds[index].hostWeight = this.hostWeight;
                    this.m_lGrounds[index].groundWeight = this.groundWeight;
                    this.m_lGrounds[index].m_k = this.m_k;
                    this.m_lGrounds[index].m_r = this.m_r;
                    this.m_lGrounds[index].m_g = this.m_g;
                    this.m_lGrounds[index].m_h = this.m_h;
                    this.m_lGrounds[index].m_stableBorder = this.m_stableBorder;
                    this.m_lGrounds[index].setStableGrounds(this.m_lStableGrounds);
                    index++;
                }
                else
                {
                    // index is not advanced after a removal because the next element has shifted
                    // into the current slot.
                    this.m_lGrounds.RemoveAt(index);
                    count--;
                }
            }
        }

        public void setLastScene(int value)
        {
            this.m_lastScene = value;
        }

        public void setLastStayPosition(UnityEngine.Vector3 value)
        {
            this.m_containsLastStayPosition = true;
            this.m_lastStayPosition = value;
        }

        public void setLockElementsUpdate(bool value)
        {
            this.m_bLockElementsUpdate = value;
        }

        /// <summary>
        /// Also clears any lock, so visibility refreshes resume on the next tenth frame.
        /// </summary>
        public void startUpdateElements()
        {
            this.m_bUpdateGroup = true;
            this.m_bLockElementsUpdate = false;
        }

        /// <summary>
        /// Ground processing runs only when grounds exist; the player is fetched lazily and kept
        /// once found, so a null result is retried on later frames.
        /// </summary>
        private void Update()
        {
            int count = this.m_lGrounds.Count;
            if (count > 0)
            {
                if (this.mainPlayer == null)
                {
                    this.mainPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                }
                // Reset before each pass so values from the previous frame don't carry into this
                // frame's accumulation across all grounds.
                this.playerDis = 10f;
                this.centery = 0f;
                for (int i = 0; i < count; i++)
                {
                    if (null != this.m_lGrounds[i])
                    {
                        this.m_lGrounds[i].UpdateGround(ref this.playerDis, ref this.centery);
                    }
                }
                if (this.mainPlayer != null)
                {
                    // The accumulated centery is applied with its sign flipped, e.g. a total of
                    // 0.3 gives a capsule offset of -0.3.
                    this.mainPlayer.setCapsuleOffset(-this.centery);
                }
            }
            // Ignore-distance mode takes precedence over the distance refresh below: it makes all
            // groups visible once, then does nothing more until distance mode resumes.
            if (GameDistanceInfo.m_ignoreDistance)
            {
                if (this.bGroupsUpdated)
                {
                    this.bGroupsUpdated = false;
                    int elementCount = this.m_lElements.Count;
                    for (int j = 0; j < elementCount; j++)
                    {
                        this.m_lElements[j].setVisible(true);
                    }
                }
            }
            else if (this.m_bUpdateGroup && (this.m_lElements != null))
            {
                // While locked, the refresh is skipped and bGroupsUpdated keeps its previous
                // value.
                if (this.m_bLockElementsUpdate)
                {
                    return;
                }
                this.bGroupsUpdated = true;
                // Visibility is recomputed only on frames whose count is a multiple of 10, e.g.
                // frames 10, 20 and 30, which spreads the cost of updateVisible.
                if ((UnityEngine.Time.frameCount % 10) == 0)
                {
                    int elementCount = this.m_lElements.Count;
                    for (int k = 0; k < elementCount; k++)
                    {
                        this.m_lElements[k].updateVisible();
                    }
                }
            }
        }
    }
}
