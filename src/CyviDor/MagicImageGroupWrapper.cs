/*
 * Tracks a freehand stroke over a group of spots and lights each line whose spots have all been
 * crossed. While the left mouse button is held, Update samples the pointer, converts it into the
 * spot container's local space and appends it to m_TemplateList. refreshImage then runs
 * judgeHoverSpot, which marks a spot as hovered once any segment between two samples crosses its
 * box, and shows lines whose related spots are all hovered. On release an incomplete trace is
 * discarded; a complete one latches m_allHover and calls onFinishDraw on each listener.
 * m_lineSpotDic, built at init from "lineId|spots" strings, ties lines to spots.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class MagicImageGroupWrapper : global::UIEventWrapper<IMagicImageGroupEventListener>
    {
        /// <summary>
        /// This list and m_bgImageList are only used by setAtlas.
        /// </summary>
        public List<global::UISpriteWrapper> m_lineImageList = new List<global::UISpriteWrapper>();
        public global::UIWrapper m_spotContainer;
        public List<global::UISpriteWrapper> m_spotImageList;
        public List<global::UIParamWrapper> m_lineSPList;
        /// <summary>
        /// Each entry is split on '|': the first part is a line id, and the second part is parsed
        /// by parseMultiValueInt into that line's spot ids.
        /// </summary>
        public List<string> m_lineRelateSpotStrList;
        protected Dictionary<int, List<int>> m_lineSpotDic;
        /// <summary>
        /// Spot ids crossed by the current trace. Entries are added only after a Contains check, so
        /// none repeat.
        /// </summary>
        protected List<int> m_hoverSpotIDList;
        /// <summary>
        /// Sampled pointer positions in spot-container local space. They are stored as Vector2, so
        /// z is dropped.
        /// </summary>
        protected List<Vector2> m_TemplateList;
        /// <summary>
        /// A child of the spot container, created on first use and reused to turn a global pointer
        /// position into a local one.
        /// </summary>
        protected GameObject m_tempObj;
        protected Vector3 m_oldMousePos;
        /// <summary>
        /// Set once a complete trace is released. It stops sampling and makes refreshImage do
        /// nothing until destroyDraw clears it.
        /// </summary>
        protected bool m_allHover;
        public List<global::UISpriteWrapper> m_bgImageList = new List<global::UISpriteWrapper>();
        private int m_groupID;
        public MagicDrawImageWrapper m_view;
        /// <summary>
        /// Keeps the guide notification in Update to the first press only. It is never set back to
        /// 0 in this class.
        /// </summary>
        private int m_guideCounter;

        public MagicImageGroupWrapper()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            global::UIWrapperHelper.instance.dispose<global::UISpriteWrapper>(this.m_spotImageList, false, destroy, true);
            this.m_spotImageList = null;
            global::UIWrapperHelper.instance.dispose<global::UIParamWrapper>(this.m_lineSPList, false, destroy, true);
            this.m_lineSPList = null;
            global::UIWrapperHelper.instance.dispose(this.m_spotContainer, false, destroy, true);
            this.m_spotContainer = null;
            global::UIWrapperHelper.instance.dispose(this.m_view, false, destroy, true);
            this.m_view = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            this.m_TemplateList = new List<Vector2>();
            this.m_oldMousePos = new Vector3(0f, 0f, 0f);
            this.m_hoverSpotIDList = new List<int>();
            foreach (global::UISpriteWrapper spot in this.m_spotImageList)
            {
                // Spot ids come from names such as "spot7", which gives 7.
                string spotIdStr = spot.name.Substring("spot".Length);
                if ((spot == null) && DebugInfo.DEBUG)
                {
                    Debug.LogError("error----------" + base.name);
                }
                int spotId = int.Parse(spotIdStr);
                spot.setParam(spotId);
                spot.spriteName = string.Empty;
                // Each spot becomes an invisible 36 by 36 hit box, and judgeHoverSpot builds its
                // box from this width and height.
                spot.width = 0x24;
                spot.height = 0x24;
                spot.localAlpha = 0f;
            }
            foreach (global::UIParamWrapper line in this.m_lineSPList)
            {
                string lineIdStr = line.name.Substring("line".Length);
                int lineId = int.Parse(lineIdStr);
                line.setParam(lineId);
                line.hide();
            }
            this.m_lineSpotDic = new Dictionary<int, List<int>>();
            foreach (string relateStr in this.m_lineRelateSpotStrList)
            {
                List<string> parts = new List<string>();
                ConfigDataUtility.split(relateStr, '|', ref parts);
                int key = int.Parse(parts[0]);
                string spotsStr = parts[1];
                List<int> spotIds = new List<int>();
                ConfigDataUtility.parseMultiValueInt(spotsStr, ref spotIds);
                // A repeated line id overwrites the spot list from the earlier string.
                this.m_lineSpotDic[key] = spotIds;
            }
            string groupIdStr = base.name.Substring("group".Length);
            // Names such as "group3" give 3. Update does nothing while this is 0.
            this.m_groupID = int.Parse(groupIdStr);
        }

        private void Update()
        {
            if ((this.m_view != null) && (this.m_groupID != 0))
            {
                if (this.m_view.isOtherLineHasLight(this.m_groupID))
                {
                    this.m_TemplateList.Clear();
                }
                else
                {
                    if (Input.GetMouseButton(0))
                    {
                        if (this.m_guideCounter == 0)
                        {
                            this.m_guideCounter = 1;
                            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("MAGIC_DRAW_COMPLETE");
                        }
                        if (!this.m_allHover)
                        {
                            Vector3 mousePos = global::UIRootWrapper.instance.getMouseClickUIPositionGlobal();
                            // Samples only when the pointer has moved, so holding still adds no
                            // duplicate points.
                            if (!mousePos.Equals(this.m_oldMousePos))
                            {
                                this.m_oldMousePos.x = mousePos.x;
                                this.m_oldMousePos.y = mousePos.y;
                                this.m_oldMousePos.z = mousePos.z;
                                if (this.m_tempObj == null)
                                {
                                    this.m_tempObj = NGUITools.AddChild(this.m_spotContainer.gameObject);
                                }
                                // The position is set in global space and read back as
                                // localPosition, which converts it into the container's space.
                                this.m_tempObj.transform.position = mousePos;
                                Vector3 localPos = new Vector3(this.m_tempObj.transform.localPosition.x, this.m_tempObj.transform.localPosition.y, this.m_tempObj.transform.localPosition.z);
                                this.m_TemplateList.Add(localPos);
                                // Passing false lets lines light during the stroke without
                                // latching completion.
                                this.refreshImage(false);
                            }
                        }
                    }
                    // On release, an incomplete trace is wiped first, so the refresh that follows
                    // hides the lines. A complete trace is left in place, so the refresh latches
                    // it and notifies listeners.
                    if (Input.GetMouseButtonUp(0))
                    {
                        if (!this.isAllHover())
                        {
                            this.destroyDraw();
                        }
                        this.refreshImage(true);
                    }
                }
            }
        }

        /// <summary>
        /// Marks each not-yet-hovered spot that any segment crosses, testing every pair of samples
        /// i &lt; j rather than only neighbours. The box is centred on the spot. For example, a
        /// 36-wide spot at x = 100 spans 82 to 118. The checks stop as soon as every spot is
        /// hovered.
        /// </summary>
        private void judgeHoverSpot()
        {
            if (!this.isAllHover())
            {
                foreach (global::UISpriteWrapper spot in this.m_spotImageList)
                {
                    int spotId = (int) spot.getParam();
                    if (!this.m_hoverSpotIDList.Contains(spotId))
                    {
                        // The halving is integer division done before the conversion to float, so
                        // a width of 35 gives 17, not 17.5.
                        float halfWidth = spot.width / 2;
                        float halfHeight = spot.height / 2;
                        float left = spot.x - halfWidth;
                        float right = spot.x + halfWidth;
                        float bottom = spot.y - halfHeight;
                        float top = spot.y + halfHeight;
                        Vector2 topLeft = new Vector2(left, top);
                        Vector2 topRight = new Vector2(right, top);
                        Vector2 bottomLeft = new Vector2(left, bottom);
                        Vector2 bottomRight = new Vector2(right, bottom);
                        Box box = new Box(topLeft, topRight, bottomLeft, bottomRight);
                        for (int i = 0; i < this.m_TemplateList.Count; i++)
                        {
                            // The conversion from Vector2 to Vector3 gives z = 0, and only x and y
                            // are used.
                            Vector3 startPoint = (Vector3) this.m_TemplateList[i];
                            float startX = startPoint.x;
                            float startY = startPoint.y;
                            for (int j = i + 1; j < this.m_TemplateList.Count; j++)
                            {
                                Vector3 endPoint = (Vector3) this.m_TemplateList[j];
                                float endX = endPoint.x;
                                float endY = endPoint.y;
                                Line line = new Line(startX, startY, endX, endY);
                                bool isCross = UtilityFunction.CheckLineBoxCross(line, box);
                                if (isCross && !this.m_hoverSpotIDList.Contains(spotId))
                                {
                                    this.m_hoverSpotIDList.Add(spotId);
                                    break;
                                }
                            }
                            if (this.isAllHover())
                            {
                                break;
                            }
                        }
                        if (this.isAllHover())
                        {
                            break;
                        }
                    }
                }
            }
        }

        private void destroyDraw()
        {
            this.m_TemplateList.Clear();
            this.m_hoverSpotIDList.Clear();
            this.m_allHover = false;
        }

        /// <summary>
        /// Because the hovered list holds no duplicates, equal counts mean every spot is crossed. A
        /// group with no spots counts as fully hovered.
        /// </summary>
        public bool isAllHover()
        {
            return (this.m_hoverSpotIDList.Count == this.m_spotImageList.Count);
        }

        /// <summary>
        /// Counts the lines currently shown.
        /// </summary>
        public int getLightLineCount()
        {
            int count = 0;
            foreach (global::UIParamWrapper wrapper in this.m_lineSPList)
            {
                if (wrapper.visible)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Clears the trace and the latch, then hides every line explicitly. This includes a line
        /// with an empty spot list, which refreshImage would still show.
        /// </summary>
        public void reset()
        {
            this.destroyDraw();
            this.refreshImage(false);
            this.m_oldMousePos.x = 0f;
            this.m_oldMousePos.y = 0f;
            this.m_oldMousePos.z = 0f;
            foreach (global::UIParamWrapper wrapper in this.m_lineSPList)
            {
                wrapper.hide();
            }
        }

        /// <summary>
        /// Does nothing once a trace has latched. Every line's id must have an entry in
        /// m_lineSpotDic, or the dictionary lookup throws.
        /// </summary>
        public void refreshImage(bool isMouseUp)
        {
            if (!this.m_allHover)
            {
                this.judgeHoverSpot();
                foreach (global::UIParamWrapper wrapper in this.m_lineSPList)
                {
                    int lineId = (int) wrapper.getParam();
                    List<int> spotIds = this.m_lineSpotDic[lineId];
                    bool allSpotsHover = true;
                    foreach (int spotId in spotIds)
                    {
                        if (!this.m_hoverSpotIDList.Contains(spotId))
                        {
                            allSpotsHover = false;
                            break;
                        }
                    }
                    if (allSpotsHover)
                    {
                        wrapper.show();
                    }
                    else
                    {
                        wrapper.hide();
                    }
                }
                // Finishing needs both conditions: every spot crossed and the button released, so
                // a trace completed mid-stroke only latches on mouse-up.
                if (this.isAllHover() && isMouseUp)
                {
                    this.m_allHover = true;
                    base.iterateListener(new global::UIEventWrapper<IMagicImageGroupEventListener>.IteratingListenerDelegate(this.notifyFinishDraw));
                }
            }
        }

        private void notifyFinishDraw(IMagicImageGroupEventListener listener)
        {
            listener.onFinishDraw(this);
        }

        public void setAtlas(global::UIAtlas atlas)
        {
            // Loops to the longer of the two lists, and each list is checked by index, so their
            // lengths may differ.
            int count = Mathf.Max(this.m_bgImageList.Count, this.m_lineImageList.Count);
            for (int i = 0; i < count; i++)
            {
                if (i < this.m_bgImageList.Count)
                {
                    this.m_bgImageList[i].atlas = atlas;
                }
                if (i < this.m_lineImageList.Count)
                {
                    this.m_lineImageList[i].atlas = atlas;
                }
            }
        }
    }
}
