/*
 * Keeps reusable UI prefab instances alive across scene loads. PrefabPoolManager is a singleton
 * created on first access. It builds a persistent root object and three pools: role header
 * sprites, title resources parented under a child of that root, and UI stuff. HeaderSpritePool
 * wraps a SimpleLimitPool with handlers that load, destroy or tidy a header. Those handlers pass
 * titles and name backgrounds back to the title pool, so the two pools depend on each other
 * through the singleton. request and recycle refresh or unbind the header's LookAtCamera
 * components around each use.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
    public class HeaderSpritePool
    {
        /// <summary>
        /// Passed to the underlying pool as its limit count.
        /// </summary>
        public const int MAX_HEADER_CACHE = 11;
        private SimpleLimitPool<RoleHeaderSprite> m_headerPool = null;

        public HeaderSpritePool()
        {
            m_headerPool = new SimpleLimitPool<RoleHeaderSprite>();
            m_headerPool.setLimitCount(MAX_HEADER_CACHE);
            m_headerPool.markRecycleUse(false);
            m_headerPool.setCeateHandler(this.onCreateHeader);
            m_headerPool.setClearHandler(this.onClearHeader);
            m_headerPool.setRecycleHandler(this.onRecycleHeader);
        }

        public void clear()
        {
            m_headerPool.clearRestMembers();
        }

        public RoleHeaderSprite request()
        {
            RoleHeaderSprite header = m_headerPool.requestMember();
            // Refreshes every LookAtCamera under the header, inactive ones included, before
            // handing it out.
            refreshHeaderLAC(header);

            return header;
        }

        public void recycle(RoleHeaderSprite header)
        {
            // A null header is ignored.
            if (header == null)
            {
                return;
            }

            // Unbinds the cameras and restores the default white name color, so the next user
            // starts from a plain header.
            clearHeaderLAC(header);
            header.setRoleNameColor(Color.white);
            m_headerPool.recycleMember(header);
        }

        private RoleHeaderSprite onCreateHeader()
        {
            // Loads the RoleHeaderSprite UI asset through the load controller and marks it
            // DontDestroyOnLoad, so pooled headers outlive scene changes.
            GameObject go = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getUIPath("RoleHeaderSprite"), "RoleHeaderSprite", true, true, false);
            GameObject.DontDestroyOnLoad(go);
            return go.GetComponent<RoleHeaderSprite>();
        }

        private void onClearHeader(RoleHeaderSprite header)
        {
            // The value returned when each slot is set to null is handed to the title pool, so
            // title resources go back to their own pool before the header is destroyed.
            PrefabPoolManager.instance.title.recycle(header.setRoleHeadTitle(null));
            PrefabPoolManager.instance.title.recycle(header.setRoleNameBG(null));
            GameObject.DestroyImmediate(header.gameObject);
        }

        private void onRecycleHeader(RoleHeaderSprite header)
        {
            PrefabPoolManager.instance.title.recycle(header.setRoleHeadTitle(null));
            PrefabPoolManager.instance.title.recycle(header.setRoleNameBG(null));
            header.reset();
            // Drops the label texture callback, so a pooled header keeps no handler from its last
            // user.
            header.nameLabel.setLabelTextureUpdateCallback(null);
            header.hide();
        }

        public void refreshHeaderLAC(RoleHeaderSprite header)
        {
            if (header == null)
            {
                return;
            }

            LookAtCamera[] cameras = header.GetComponentsInChildren<LookAtCamera>(true);
            if(cameras != null && cameras.Length > 0)
            {
                for(int count = cameras.Length, index = 0; index < count; index ++)
                {
                    cameras[index].updateSelf();
                }
            }
        }

        public void clearHeaderLAC(RoleHeaderSprite header)
        {
            if (header == null)
            {
                return;
            }

            LookAtCamera[] cameras = header.GetComponentsInChildren<LookAtCamera>(true);
            if (cameras != null && cameras.Length > 0)
            {
                for (int count = cameras.Length, index = 0; index < count; index++)
                {
                    // Unbinds the camera first, then updates, so each LookAtCamera settles with no
                    // bound camera.
                    cameras[index].setBindCam(null, false);
                    cameras[index].updateSelf();
                }
            }
        }
    }

    public class PrefabPoolManager
    {
        private GameObject m_root = null;
        private HeaderSpritePool m_headerPool = null;
        private TitleResPool m_titlePool = null;
        private UIStuffPool m_uiStuffPool = null;

        public PrefabPoolManager()
        {
            // NGUITools.AddChild(null) creates a new top-level object, which then persists across
            // scene loads.
            m_root = NGUITools.AddChild(null);
            m_root.name = "prefab_pools";

            GameObject.DontDestroyOnLoad(m_root);

            m_headerPool = new HeaderSpritePool();
            // The title pool gets a child transform of the persistent root, so its instances
            // survive scene loads along with the root.
            m_titlePool = new TitleResPool(NGUITools.AddChild(m_root).transform);
            m_uiStuffPool = new UIStuffPool();
        }

        private static PrefabPoolManager m_instance = null;
        public static PrefabPoolManager instance
        {
            get
            {
                // Created on first access; every later call returns the same instance.
                if (m_instance == null)
                {
                    m_instance = new PrefabPoolManager();
                }
                return m_instance;
            }
        }

        public HeaderSpritePool header
        {
            get
            {
                return m_headerPool;
            }
        }

        public TitleResPool title
        {
            get
            {
                return m_titlePool;
            }
        }

        public UIStuffPool uiStuff
        {
            get
            {
                return m_uiStuffPool;
            }
        }

        public void clearPools()
        {
            m_headerPool.clear();
            m_titlePool.clear();
            m_uiStuffPool.clear();
        }
    }
}
