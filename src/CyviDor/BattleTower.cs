/*
 * Shows the current tower floor in one label through a localized text template.
 */
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 爬塔水晶UI
	/// </summary>
	public class BattleTower : UIWrapper
	{
		public UILabelWrapper floorLabel;
		
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			
			UIWrapperHelper.instance.dispose(floorLabel, false, destroy, true);
			floorLabel = null;
		}
		
		public void setTowerFloor(int floor)
		{
			// Nothing is shown when no label is bound.
			if(floorLabel==null)
				return;

			// The floor number is passed into common string entry 85.
			floorLabel.text = LanguageConfig.instance.getCommonString(85,floor);//"楼F";
		}
	}
}
