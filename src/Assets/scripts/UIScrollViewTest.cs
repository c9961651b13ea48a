/*
 * On Awake, clones the toggle group's first child ten times under that group and registers each
 * clone as a group child, also adding a clone to the grid while the loop index has reached the
 * grid's item count.
 */
using UnityEngine;

namespace Assets.scripts
{
	public class UIScrollViewTest : MonoBehaviour
	{
		public UIScrollItemGridWrapper m_btnRoleSelectGrid = null;
		public UIScrollViewWrapper m_selectScrollView = null;
		public UIToggleButtonWrapperGroup m_btnRoleSelectGroup = null;
		void Awake()
		{
			UIToggleButtonWrapper wrapper = null;
			GameObject newChild=null; 
			for (int i = 0; i < 10; ++i)
			{
				newChild = UIWrapperHelper.instance.clone(m_btnRoleSelectGroup.getChildWrapperByIndex(0).gameObject, m_btnRoleSelectGroup.gameObject);
				wrapper = newChild.GetComponent<UIToggleButtonWrapper>();
				// The direct cast throws if the clone's toggle component is not a
				// UIToggleImageButtonWrapper.
				m_btnRoleSelectGroup.addChildWrapper((UIToggleImageButtonWrapper)wrapper);
				// With an empty grid, i=0 meets a count of 0, so the first clone is added.
				if(i>=m_btnRoleSelectGrid.getItemCount())
					m_btnRoleSelectGrid.addItem(wrapper.gameObject);
			}
		}
	}
}
