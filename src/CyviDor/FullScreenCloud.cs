/*
 * Builds and animates two mirrored banks of cloud sprites that close over the screen from the left
 * and right. init runs once: it sizes a grid from the protected UI width and height, places one
 * container a full screen width off each side, and fills each container with rows of clouds. The
 * innermost column of each side uses randomly chosen sprites and jittered offsets. emitClouds and
 * recycleClouds share m_curEmitState and m_emitDuration; each first ends the previous phase
 * through onCloudEmitComplete, then lazily runs init and tweens both containers inward over the
 * screen or outward past their start. Clouds are created only once, and later calls just move,
 * show or hide the two containers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace CyviDor
{
	public class FullScreenCloud : MonoBehaviour
	{
        public UIAtlas atlas;
        public string defaultSpritename = string.Empty;
        /// <summary>
        /// Added to the x of every odd row on both sides, so rows are staggered like bricks.
        /// </summary>
        public float emitXOffset;
        public float emitYOffset;
        public List<string> cloudSpriteNames = new List<string>();

        public float emitCellX;                 // 横向发射云的间距
        public float emitCellY;                 // 纵向发射云的间距

        /// <summary>
        /// Each Vector2 below is a range handed to UtilityFunction.rangeNumber, and the ranges
        /// apply only to the innermost (last) column of clouds.
        /// </summary>
        public Vector2 emitHeadLeftRandomXOffset = Vector3.zero;                 // 各自头一个云块的随机偏移量
        public Vector2 emitHeadLeftRandomYOffset = Vector3.zero;                 // 各自头一个云块的随机偏移量
        public Vector2 emitHeadRightRandomXOffset = Vector3.zero;                 // 各自头一个云块的随机偏移量
        public Vector2 emitHeadRightRandomYOffset = Vector3.zero;                 // 各自头一个云块的随机偏移量

        /// <summary>
        /// Extra distance past the off-screen start that both containers travel when recycling; the
        /// inward move ignores it.
        /// </summary>
        public float moveXOffset;
        public float moveYOffset;

        /// <summary>
        /// Makes init run only once, so the clouds are created a single time however often emit or
        /// recycle is called.
        /// </summary>
        bool m_initialized = false;

        /// <summary>
        /// Captured once in init; a later change of the protected UI size is not reflected in the
        /// grid or in the tween targets.
        /// </summary>
        float m_curScreenW;
        float m_curScreenH;

        int m_emitColumn;
        int m_emitRow;

        /// <summary>
        /// 0 = idle, 1 = emitting, 2 = recycling; only state 2 makes onCloudEmitComplete hide the
        /// clouds.
        /// </summary>
        int m_curEmitState = 0;
        /// <summary>
        /// Duration shared by both container tweens; it is set before startMove reads it.
        /// </summary>
        float m_emitDuration;

        GameObject m_leftContainer;
        GameObject m_rightContainer;

        /// <summary>
        /// Cached tween components, fetched or added on the first move and reused afterwards.
        /// </summary>
        TweenPosition m_leftTween;
        TweenPosition m_rightTween;

        public void reset()
        {
        }

		protected void init()
		{
            if (m_initialized)
            {
                return;
            }

            m_initialized = true;

            m_curScreenW = GameCommonInfo.GAME_UI_WIDTH_PROTECT;
            m_curScreenH = GameCommonInfo.GAME_UI_HEIGHT_PROTECT;

            // Each side only has to cover half the width. Example: 1280x720 with 200x150 cells
            // gives ceil(640/200) = 4 columns and ceil(720/150) = 5 rows per side.
            m_emitColumn = Mathf.CeilToInt((m_curScreenW * 0.5f) / (emitCellX));
            m_emitRow = Mathf.CeilToInt(m_curScreenH / (emitCellY));

            if (m_leftContainer == null)
            {
                m_leftContainer = NGUITools.AddChild(gameObject);
                m_leftContainer.name = "leftClouds";
                // Starts one full screen width to the left, so every cloud in it is off screen
                // until it is tweened in; the right container mirrors this.
                m_leftContainer.transform.localPosition = new Vector3(-m_curScreenW, 0f, 0f);
            }

            if (m_rightContainer == null)
            {
                m_rightContainer = NGUITools.AddChild(gameObject);
                m_rightContainer.name = "rightClouds";
                m_rightContainer.transform.localPosition = new Vector3(m_curScreenW, 0f, 0f);
            }

            for (int i = 0; i < m_emitRow; ++i)
            {
                for (int j = 0; j < m_emitColumn; ++j)
                {
                    // The last column is the front edge that reaches closest to the centre, so it
                    // gets a random sprite and random jitter.
                    if (j == m_emitColumn - 1)
                    {
                        // Even rows have no x shift, and odd rows are shifted by emitXOffset.
                        if (i % 2 == 0)
                        {
                            emitLeftCloud(j, i, UtilityFunction.rangeNumber(emitHeadLeftRandomXOffset), UtilityFunction.rangeNumber(emitHeadLeftRandomYOffset), true);
                            emitRightCloud(j, i, UtilityFunction.rangeNumber(emitHeadRightRandomXOffset), UtilityFunction.rangeNumber(emitHeadRightRandomYOffset), true);
                        }
                        else
                        {
                            emitLeftCloud(j, i, emitXOffset + UtilityFunction.rangeNumber(emitHeadLeftRandomXOffset), UtilityFunction.rangeNumber(emitHeadLeftRandomYOffset), true);
                            emitRightCloud(j, i, emitXOffset + UtilityFunction.rangeNumber(emitHeadRightRandomXOffset), UtilityFunction.rangeNumber(emitHeadRightRandomYOffset), true);
                        }
                    }
                    else
                    {
                        if (i % 2 == 0)
                        {
                            // Interior clouds use defaultSpritename and no jitter.
                            emitLeftCloud(j, i, 0f, 0f);
                            emitRightCloud(j, i, 0f, 0f);
                        }
                        else
                        {
                            emitLeftCloud(j, i, emitXOffset, 0f);
                            emitRightCloud(j, i, emitXOffset, 0f);
                        }
                    }
                }
            }
		}

        /// <summary>
        /// 云飞出
        /// </summary>
		public void emitClouds(float duration)
		{
            // 停掉回收云
            onCloudEmitComplete();

            // On the first call the containers are still null, so this does nothing and init
            // creates them just below.
            showClouds();

            m_curEmitState = 1;
            m_emitDuration = duration;

            init();
            startMove(false);
		}

        /// <summary>
        /// 云飞回
        /// </summary>
		public void recycleClouds(float duration)
		{
            // 停掉飞出云
            onCloudEmitComplete();

            // Recycling does not hide the clouds itself; state 2 makes the next
            // onCloudEmitComplete (at the next emit or recycle) hide them.
            m_curEmitState = 2;
            m_emitDuration = duration;

            init();
            startMove(true);
		}

        protected void onCloudEmitComplete()
        {
            // Only an active phase is ended, so calling this while idle changes nothing.
            if (m_curEmitState > 0)
            {
                if (m_curEmitState == 2)
                {
                    // 如果是回收
                    hideClouds();
                }

                m_curEmitState = 0;
            }
        }

        protected void emitLeftCloud(int columnIndex, int rowIndex, float offsetX, float offsetY, bool randomStyle = false)
        {
            // Uses m_leftContainer directly, so it must only be called after init has created the
            // containers.
            UISpriteWrapper objCloud = getCloud(m_leftContainer.gameObject, randomStyle);

            float posX = columnIndex * emitCellX + offsetX;
            // Row 0 sits at the top edge and rows step downward. Example: H = 720, cellY = 150,
            // row 2 gives 360 - 300 = 60.
            float posY = m_curScreenH * 0.5f - rowIndex * emitCellY + offsetY;

            objCloud.transform.localPosition = new Vector3(posX, posY, 0f);
        }

        protected void emitRightCloud(int columnIndex, int rowIndex, float offsetX, float offsetY, bool randomStyle = false)
        {
            UISpriteWrapper objCloud = getCloud(m_rightContainer.gameObject, randomStyle);

            // Mirrored: columns grow leftward, so the innermost column has the most negative x.
            // The stagger and jitter are still added with the same sign as on the left side.
            float posX = -columnIndex * emitCellX + offsetX;
            float posY = m_curScreenH * 0.5f - rowIndex * emitCellY + offsetY;

            objCloud.transform.localPosition = new Vector3(posX, posY, 0f);
        }

        protected void startMove(bool reverse)
        {
            if (m_leftTween == null)
            {
                m_leftTween = m_leftContainer.gameObject.GetComponent<TweenPosition>();
            }
            if (m_leftTween == null)
            {
                m_leftTween = m_leftContainer.gameObject.AddComponent<TweenPosition>();
            }

            if (reverse)
            {
                // Starts from the current position, so a move that interrupts a running tween
                // carries on without a jump.
                m_leftTween.from = m_leftContainer.transform.localPosition;
                // The outward target is 100 plus moveXOffset beyond the starting position of -W.
                m_leftTween.to = new Vector3(-m_curScreenW - 100f - moveXOffset, 0f, 0f);
            }
            else
            {
                m_leftTween.from = m_leftContainer.transform.localPosition;
                // Example with W = 1280: the left container goes to -740, so a head cloud at local
                // 600 ends at -140, and its mirror on the right ends at +140.
                m_leftTween.to = new Vector3(-m_curScreenW * 0.5f - 100f, 0f, 0f);
            }
            m_leftTween.duration = m_emitDuration;
            // The tween keeps running even when the game's time scale is slowed or zero.
            m_leftTween.ignoreTimeScale = true;
            // Rewinds before playing, so a finished or half-played tween starts again from its
            // from position.
            m_leftTween.ResetToBeginning();
            m_leftTween.PlayForward();

            if (m_rightTween == null)
            {
                m_rightTween = m_rightContainer.gameObject.GetComponent<TweenPosition>();
            }
            if (m_rightTween == null)
            {
                m_rightTween = m_rightContainer.gameObject.AddComponent<TweenPosition>();
            }

            if (reverse)
            {
                m_rightTween.from = m_rightContainer.transform.localPosition;
                m_rightTween.to = new Vector3(m_curScreenW + 100f + moveXOffset, 0f, 0f);
            }
            else
            {
                m_rightTween.from = m_rightContainer.transform.localPosition;
                m_rightTween.to = new Vector3(m_curScreenW * 0.5f + 100f, 0f, 0f);
            }
            m_rightTween.duration = m_emitDuration;
            m_rightTween.ignoreTimeScale = true;
            m_rightTween.ResetToBeginning();
            m_rightTween.PlayForward();
        }

        protected UISpriteWrapper getCloud(GameObject parent, bool randomStyle)
        {
            if (randomStyle)
            {
                // Head clouds take a sprite name from cloudSpriteNames; all other clouds use
                // defaultSpritename.
                return UIWrapperCreator.instance.createUISpriteWrapper(parent, UIBasicSprite.Type.Simple, atlas, randomCloudName(),
                    true, UIWidget.Pivot.Center, 5, 0f, 0f);
            }

            return UIWrapperCreator.instance.createUISpriteWrapper(parent, UIBasicSprite.Type.Simple, atlas, defaultSpritename,
                    true, UIWidget.Pivot.Center, 5, 0f, 0f);
        }

        protected string randomCloudName()
        {
            // cloudSpriteNames needs at least one entry whenever head clouds are created.
            int index = UnityEngine.Random.Range(0, cloudSpriteNames.Count-1);

            return cloudSpriteNames[index];
        }

        public void showClouds()
        {
            // A container that init has not created yet is skipped.
            if (m_leftContainer != null)
            {
                m_leftContainer.SetActive(true);
            }

            if (m_rightContainer != null)
            {
                m_rightContainer.SetActive(true);
            }
        }

        public void hideClouds()
        {
            if (m_leftContainer != null)
            {
                m_leftContainer.SetActive(false);
            }

            if (m_rightContainer != null)
            {
                m_rightContainer.SetActive(false);
            }
        }
	}
}
