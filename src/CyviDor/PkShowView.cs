/*
 * Builds the scrolling list of activity entries once, at init, from data array 259, keeping only
 * entries whose type is TYPE_JINGJI, and keeps the created items in m_mySelectList. Each item is
 * keyed "pk" and reports clicks back to this view, which sends a path-finding notification with
 * that entry's path id. updateLeftState refreshes all items, and getPkShowItemByIndex serves the
 * guide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class PkShowView : UIWindowWrapper , IUIButtonWrapperEventListener{
		//关闭
		public UIImageButtonWrapper m_btnClose;
		
		public UIScrollItemGridWrapper m_MyGrid;
		
		public UIScrollViewWrapper m_ScrollWrapper;
		
		
		
		protected List<PkShowItemWrapper> m_mySelectList;
		protected override void onDispose(bool destroy) {
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
			m_mySelectList = null;
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
			m_MyGrid = null;
			UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
			m_ScrollWrapper = null;
			
		}
		
		
		protected override void onInitWrapper() {
			base.onInitWrapper();
			m_mySelectList = new List<PkShowItemWrapper>();
			createList();
		}
		//创建列表
		private void createList() {
			Dictionary<int, BaseConfigData> configDataDict = ConfigDataManagerCenter.getInstance().getDataArray(259);
			// With no config data, the list stays empty, and updateLeftState and
			// getPkShowItemByIndex then find nothing.
			if (configDataDict == null) {
				return;
			}
			int count = 0;
			foreach (var config in configDataDict.Values) {
				HuoDongConfigData huodongconfig = (HuoDongConfigData)config;
				if (huodongconfig.getType() != HuoDongConfigData.TYPE_JINGJI) {
					continue;
				}
				PkShowItemWrapper wrapper = null;
				GameObject item = null;
				item = m_MyGrid.createItem();
				wrapper = item.GetComponent<PkShowItemWrapper>();
				wrapper.addListener(this);
				wrapper.buttonKey = "pk";
				m_mySelectList.Add(wrapper);
				wrapper.setDetails(huodongconfig);
				count += 1;
			}
			// Grid positions are reset once all items have been added.
			m_MyGrid.resetPosition();
		}
		
		public void updateLeftState() {//刷新
			foreach (PkShowItemWrapper wrapper in m_mySelectList) {
				wrapper.updateShow();
			}
		}
		
		public void reset() {
			m_ScrollWrapper.scrollToTop(true);
		}
		
		//列表页面逻辑
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
			if (wrapper.buttonKey.Equals("pk")) {
				// The item's param is the HuoDongConfigData stored by setDetails; its path id is
				// sent with the notification.
				var copyID = (HuoDongConfigData)wrapper.getParam();
				ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID",copyID.getPathID());
			}
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {
		}
		
		/// <summary>
		/// 获得PK列表的子列表项，指引使用
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public GameObject getPkShowItemByIndex(int index) {
			// Returns null when the list is empty or the index is at or past its end.
			if (m_mySelectList != null && m_mySelectList.Count > 0 && index < m_mySelectList.Count) {
				return m_mySelectList[index].gameObject;
			}
			return null;
		}
	}
}
