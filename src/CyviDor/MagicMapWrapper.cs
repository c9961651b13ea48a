/*
 * Shows the sea scene's map in a panel and places the player's marker at a spot. setMapData loads
 * the map, hooks its image and then works out how far the map may slide while its edges stay
 * inside the panel. updateMyPlayerMapPostion uses those limits, so setMapData must run first.
 * Spots are sprites named "spot" plus an id, and each id is read from the name at init.
 */
namespace CyviDor
{
    using System.Collections.Generic;
    using UnityEngine;

    internal class MagicMapWrapper : UIWrapper
    {
        public UIHookWrapper m_MapHookSP = null;
        public UIPanel m_mapPanel = null;
        public MapPlayerWrapper m_myPlayer = null;
        private MapConfigData m_mapConfig = null;
        private int m_totlePlayerNum = 0;
        public List<UISpriteWrapper> m_spotList = null;
        /// <summary>
        /// Slide limits set by initTransData; the right and bottom limits are the negatives of the
        /// left and top ones.
        /// </summary>
        private float maxLeftBorderX = 0;
        private float maxRightBorderX = 0;
        private float maxTopBorderY = 0;
        private float maxBottomBorderY = 0;

        public MagicMapWrapper() : base()
        {
        }

        override protected void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_MapHookSP, false, destroy);
            this.m_MapHookSP = null;
            UIWrapperHelper.instance.dispose(this.m_spotList, false, destroy);
            this.m_spotList = null;
            UIWrapperHelper.instance.dispose(this.m_myPlayer, false, destroy);
            this.m_myPlayer = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // The marker starts for this player at 0,0.
            m_myPlayer.initPlayer(GameCommonInfo.MY_UID, 0, 0);
            foreach (UISpriteWrapper spot in this.m_spotList)
            {
                string spotDex = spot.name.Substring("spot".Length);
                int spotID = int.Parse(spotDex);
                spot.setParam(spotID);
            }
        }

        private void initTransData()
        {
            // Half the panel is subtracted from half the map: a 2000-wide map in an 800-wide panel
            // gives 600, so the map may move 600 either way. A map narrower than the panel gives
            // 0, which keeps it centred.
            float mapPanelH = m_mapPanel.width / 2;
            maxLeftBorderX = m_mapConfig.getUIWidht() / 2 - mapPanelH;
            if (maxLeftBorderX < 0)
            {
                maxLeftBorderX = 0;
            }
            maxRightBorderX = -maxLeftBorderX;
            float mapPanelV = m_mapPanel.height / 2;
            maxTopBorderY = m_mapConfig.getUIHeight() / 2 - mapPanelV;
            if (maxTopBorderY < 0)
            {
                maxTopBorderY = 0;
            }
            maxBottomBorderY = -maxTopBorderY;
        }

        public void setMapData()
        {
            reset();
            SceneConfigData sceneConfig = ConfigDataManagerCenter.getInstance().getData(10, SceneConfigData.SEA_SCENE_ID) as SceneConfigData;
            int mapRes = sceneConfig.resID();
            m_mapConfig = ConfigDataManagerCenter.getInstance().getData(85, mapRes) as MapConfigData;
            string path = ResourcePath.getUIMapPath(mapRes);
            m_MapHookSP.setHookData(path, mapRes.ToString(), 1);
            initTransData();
        }

        /// <summary>
        /// Puts the marker and the map back at the origin.
        /// </summary>
        public void reset()
        {
            this.m_myPlayer.moveToNewPostion(0, 0);
            this.m_MapHookSP.x = 0;
            this.m_MapHookSP.y = 0;
        }

        /// <summary>
        /// Returns the spot whose id parameter matches, or null.
        /// </summary>
        private UISpriteWrapper getSpot(int spot)
        {
            foreach (UISpriteWrapper spotSp in this.m_spotList)
            {
                int spotID = (int)spotSp.getParam();
                if (spotID == spot)
                {
                    return spotSp;
                }
            }
            return null;
        }

        public void updateMyPlayerMapPostion(int mapNpcID)
        {
            UISpriteWrapper curSpot = getSpot(mapNpcID);
            m_myPlayer.updateRealPos(curSpot.x, curSpot.y);
            float x = curSpot.x;
            float y = curSpot.y;
            // Inside the limits, the map moves so the spot sits at the panel centre and the marker
            // stays at 0. Past a limit, the map stops at it and the marker moves off centre
            // instead: with a limit of 600 and a spot at x 700, the map sits at -600 and the
            // marker at 100.
            if (x > maxLeftBorderX)
            {
                float onMapX = x - maxLeftBorderX;
                this.m_myPlayer.x = onMapX;
                m_MapHookSP.x = -maxLeftBorderX;
            }
            else if (x < maxRightBorderX)
            {
                float onMapX = x - maxRightBorderX;
                this.m_myPlayer.x = onMapX;
                m_MapHookSP.x = -maxRightBorderX;
            }
            else
            {
                this.m_myPlayer.x = 0;
                m_MapHookSP.x = -x;
            }
            // The y axis follows the same rule, using the top and bottom limits.
            if (y > maxTopBorderY)
            {
                float onMapY = y - maxTopBorderY;
                this.m_myPlayer.y = onMapY;
                m_MapHookSP.y = -maxTopBorderY;
            }
            else if (y < maxBottomBorderY)
            {
                float onMapY = y - maxBottomBorderY;
                this.m_myPlayer.y = onMapY;
                m_MapHookSP.y = -maxBottomBorderY;
            }
            else
            {
                this.m_myPlayer.y = 0;
                m_MapHookSP.y = -y;
            }
        }
    }
}
