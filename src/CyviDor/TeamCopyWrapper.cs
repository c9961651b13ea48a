/*
 * Lists elite copies for the wipe screen. onInitWrapper filters the copy configuration once into
 * m_copyList. setWipeCopyList walks that list, skips copies whose state is 0, and fills pooled
 * TeamCopySelectWrapper rows, creating a grid item only when the pool runs short. Rows are tagged
 * with fight type 5; clicking one sends TRY_ELITE_MAIN_TEAM_COPY for its copy ID and hides the
 * team window. The lookup helpers search the row pool by index or by the row's parameter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.item;

namespace CyviDor
{
	//显示精英副本 -- 扫荡
	public class TeamCopyWrapper : UIParamWrapper, IUIButtonWrapperEventListener
	{
        public TextFieldWrapper m_noTxt = null;
		public UIScrollItemGridWrapper m_MyGrid							= null;	//容器
		public UIScrollViewWrapper m_ScrollWrapper						= null;
		/// <summary>
		/// Row pool grown by setWipeCopyList and reused across calls; its index matches the grid
		/// item index passed to activeItemAt.
		/// </summary>
		protected List<TeamCopySelectWrapper> m_mySelectList				= null;

		public UIImageButtonWrapper m_btnClose							= null;

		public UISpriteWrapper m_maskSP									= null;

		public static int MAX_ONE_PAGE_LINE								= 6;

		private List<CopyConfigData> m_copyList							= null;
		
		private ConstConfigData m_constTeamConfig						= null;

		public TeamCopyWrapper()
		{
		}

		override protected void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
			m_MyGrid = null;

			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
			m_btnClose = null;

			UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
			m_ScrollWrapper = null;

			UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy);
			m_mySelectList = null;

			UIWrapperHelper.instance.dispose(m_maskSP, false, destroy);
			m_maskSP = null;

			UIWrapperHelper.instance.dispose(m_noTxt, false, destroy);
			m_noTxt = null;
		}

		override protected void onInitWrapper()
		{
			base.onInitWrapper();

			m_mySelectList = new List<TeamCopySelectWrapper>();

			//读取配置
			m_copyList = new List<CopyConfigData>();
			Dictionary<int, BaseConfigData> copyList = CDMC.instance.getDataArray(9);
			// With no copy table the list stays empty, and setWipeCopyList then shows the
			// empty-list text.
			if (copyList == null) return;
			m_constTeamConfig = ConfigDataManagerCenter.getConstConfig(138);
			// The foreach casts each value to CopyConfigData, so any other entry type in this
			// table would throw InvalidCastException.
			foreach (CopyConfigData configData in copyList.Values)
			{
				int copyID = configData.getId();
				bool unShow = false;
				// Copy IDs listed in the constant configuration are excluded; this check is
				// skipped if that configuration is missing.
				if(m_constTeamConfig != null && m_constTeamConfig.getValueList().Contains(copyID))
				{
					unShow = true;	
				}
				if(unShow)
				{
					continue;
				}

				if (CopyConfigData.isEliteCopy(copyID))
				{//精英副本都加进去
					m_copyList.Add(configData);
				}
			}


		}

		public void reset()
		{
			m_MyGrid.deactiveItems();

			//回到最上面
			m_ScrollWrapper.scrollToTop(true);

            m_noTxt.hide();
		}

		public void setWipeCopyList()//扫荡
		{
			reset();

			int showCount = 0;
			// Walks the list from the end, so rows appear in reverse m_copyList order. For
			// example, with four copies whose states are 1, 0, 2, 1, indexes 3, 2 and 0 become
			// rows 0, 1 and 2.
			for (int i = m_copyList.Count - 1; i >= 0; --i)
			{
				CopyConfigData configData = m_copyList[i];
				int copyStuate = AppCC.instance.copyController.getCopyState(configData.getId());
                if (copyStuate == 0) continue;
                
				TeamCopySelectWrapper wrapper = null;
				GameObject go = null;

				// The pool is used up, so a grid item is created, wired to this listener with key
				// "select", and kept for later calls.
				if (showCount >= m_mySelectList.Count)
				{
					go = m_MyGrid.createItem();
					wrapper = go.GetComponent<TeamCopySelectWrapper>();
					wrapper.addListener(this);
					wrapper.buttonKey = "select";
					m_mySelectList.Add(wrapper);
				}
				else
				{
					wrapper = m_mySelectList[showCount];
				}
				m_MyGrid.activeItemAt(showCount);
				wrapper.setCopyDetails(configData.getId(), 5);

				++showCount;
			}

			//重置
			m_ScrollWrapper.scrollToTop(true);

			if (showCount == 0)
			{
                m_noTxt.show();
			}

			// The mask appears only above MAX_ONE_PAGE_LINE rows: 7 rows shows it, 6 hides it.
			if (showCount > MAX_ONE_PAGE_LINE)
			{
				m_maskSP.show();
			}
			else
			{
				m_maskSP.hide();
			}
		}

		#region IUIButtonWrapperEventListener

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.buttonKey.Equals("select"))
			{
				KeyValueVO vo = (KeyValueVO)((IUIParamWrapper)wrapper).getParam();
				if (vo.m_value == 5)
				{
					ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.TRY_ELITE_MAIN_TEAM_COPY, vo.m_key);
				}

				//隐藏队系统
				GameFunction.hideMediator(WindowMediatorNameDefine.TEAM_WINDOW_MEDIATOR);
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{

		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		#endregion IUIButtonWrapperEventListener

		public GameObject getItemByIndex(int index)
		{
			if (m_mySelectList != null && m_mySelectList.Count > 0)
			{
				if (index >= 0 && index < m_mySelectList.Count)
				{
					return m_mySelectList[index].gameObject;
				}
			}

			return null;
		}
		public GameObject getUnEquipedItemByIndex(int index)
		{
			if (m_mySelectList != null && m_mySelectList.Count > 0)
			{
				RoleData roleInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
				int count = 0;
				ClientItem info = null;
				for (int i = 0, iLen = m_mySelectList.Count; i < iLen; ++i)
				{
					if (m_mySelectList[i] == null) continue;
					// Rows store a KeyValueVO as their parameter, so rows whose parameter is
					// not a ClientItem are skipped.
					info = m_mySelectList[i].getParam() as ClientItem;
					if (info == null) continue;
					int slot = roleInfo.getEquipPetSlot(info.item_id);
					if (slot >= 0) continue;
					// Returns the index-th row, counting only rows whose ClientItem parameter is
					// in no pet slot, meaning the slot is negative.
					if (index == count)
					{
						return m_mySelectList[i].gameObject;
					}

					count++;
				}
			}
			return null;
		}
		public GameObject getItemByItemID(int itemID)
		{
			if (m_mySelectList != null && m_mySelectList.Count > 0)
			{
				ClientItem info = null;
				for (int i = 0, iLen = m_mySelectList.Count; i < iLen; ++i)
				{
					info = m_mySelectList[i].getParam() as ClientItem;
					if (info == null) continue;

					if (info.base_id == itemID)
					{
						return m_mySelectList[i].gameObject;
					}
				}
			}
			return null;
		}
	}
}
