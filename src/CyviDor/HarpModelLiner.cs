/*
 * Stretches a harp string line across the width the main camera sees at this object's depth, from
 * the left and right viewport edges plus offsets; setColorAt tints one end through the material.
 */
using UnityEngine;

namespace CyviDor
{
	public class HarpModelLiner : ModelUILiner
	{
		// 琴弦两端是否变换颜色
		public bool colorLiner = false;
		// 起点终点偏移量
		public Vector3 startOffset = Vector3.zero;
		public Vector3 endOffset = Vector3.zero;

		public HarpModelLiner () {
		}
		
		public void init()
		{
			updateSides();
			moveTo(m_transform.position+m_endPoint, true, true);

		}
		/**
		 * 更新两边的位置 
		 */ 
		public void updateSides() {
			// 确定与当前组成平版的z距离
			float tz = base.transform.position.z - Camera.main.transform.position.z;
			// 计算出被当前相差z距离平面占据的左边界
			Vector3 bs = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, tz));
			bs.y = 0;
			bs.z = 0;
			m_startPoint = bs + startOffset;

			// 计算出被当前相差z距离平面占据的右边界
			bs = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, tz));
			bs.y = 0;
			bs.z = 0;
			m_endPoint = bs + endOffset;
		}

		// 设置左右两边琴弦的颜色，索引=1为右边颜色，=0为左边颜色
		public void setColorAt(int index, Color col) {
			// Index 0 gives "_Color0" and 1 gives "_Color1". The call is ignored unless colorLiner
			// is set and the material has that property.
			string pname = string.Format("_Color{0}", index);
			if(colorLiner && m_lineRenderer.getMaterial().HasProperty(pname)) {
				m_lineRenderer.getMaterial().SetColor(pname, col);
			}
		}
	}
}
