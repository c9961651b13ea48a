/*
 * Arranges child widgets with an NGUI UIGrid that is created on first use. Each relayout call
 * builds and configures the grid if it is missing, then sets the arrangement and pivot and
 * repositions the children. Each cell is the origin cell size plus a gap, and inactive children
 * are skipped.
 */
using UnityEngine;

namespace CyviDor
{
    public class LayoutWrapper : UIWrapper
    {
        private UIGrid m_grid;
        public int m_orginCellWidth;
        public int m_orginCellHeight;
        public float m_gapWidth  = 0;
        public float m_gapHeight = 0;
        public UIGrid.Arrangement m_arrangement;
        public UIWidget.Pivot m_pivot = UIWidget.Pivot.TopLeft;
        public int maxLine = 0;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_grid, false, destroy, true);
            m_grid = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        private void initData()
        {
            // m_grid is assigned before relayoutBy runs, so relayoutBy never calls back into
            // initData.
            m_grid = gameObject.AddComponent<UIGrid>();
            m_grid.cellWidth = (m_orginCellWidth + m_gapWidth);
            m_grid.cellHeight = (m_orginCellHeight + m_gapHeight);
            m_grid.hideInactive = true;
            // A maxLine of zero leaves UIGrid with no limit per line.
            m_grid.maxPerLine = maxLine;
            relayoutBy(m_arrangement, m_pivot);
            relayoutBy(m_arrangement, m_pivot);
        }

        public void relayoutBy(UIGrid.Arrangement arrangement, UIWidget.Pivot pivot)
        {
            if (m_grid == null)
            {
                initData();
            }
            m_grid.arrangement = arrangement;
            m_grid.pivot = pivot;
            m_grid.Reposition();
        }

        public void relayoutByGapWidth(float gap, UIWidget.Pivot pivot)
        {
            if (m_grid == null)
            {
                initData();
            }

            // The grid is repositioned once with the old cell width, then again with the origin
            // width plus the gap. The new width stays for later relayoutBy calls; an origin of 100
            // with gap 10 gives 110.
            relayoutBy(UIGrid.Arrangement.Horizontal, pivot);
            m_grid.cellWidth = (m_orginCellWidth + gap);
            m_grid.Reposition();
        }

        public void relayoutByGapHeight(float gap, UIWidget.Pivot pivot)
        {
            if (m_grid == null)
            {
                initData();
            }

            // Works like the width variant but arranges vertically and sets cellHeight instead.
            relayoutBy(UIGrid.Arrangement.Vertical, pivot);
            m_grid.cellHeight = (m_orginCellHeight + gap);
            m_grid.Reposition();
        }
    }
}
