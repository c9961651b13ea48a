/*
 * Shows a fixed list of day reward items. At init each item gets its list position as its param
 * and is made visible. setSalaryState later reads that position back to refresh each visible item,
 * so it depends on onInitWrapper having run first.
 */
using System.Collections.Generic;

namespace CyviDor {
	public class AwardEnergyWrapper : UIParamWrapper, IUIButtonWrapperEventListener {
		public List<DayEnergyItemWrapper> m_awardList;

		protected override void onDispose(bool destroy) {
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_awardList, false, destroy, true); m_awardList = null;
		}

		protected override void onInitWrapper() {
			base.onInitWrapper();
			int btnidx;
			for(btnidx = 0; btnidx < m_awardList.Count; btnidx ++ ) {
				if(btnidx >= m_awardList.Count){
					break;
				};
				DayEnergyItemWrapper item = m_awardList[btnidx];
				// Stores the index as an object; setSalaryState recovers it with an (int) cast.
				item.setParam(btnidx);
				item.show();
			};
		}

		public void reset(){
			
		}

		public void setSalaryState() {
			foreach(DayEnergyItemWrapper item in m_awardList) {
				// Hidden items are skipped, so only visible items are refreshed.
				if(!item.visible){
					continue;
				};
				int sIndex = (int)item.getParam();
				item.updateDetails(sIndex);
			};
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
			
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {
			
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {

		}
	}
}
