/*
 * The daily activity tab: a scrolling grid of HuoDongItemWrapper rows plus a description and award
 * panel. onInitWrapper creates one row per entry in config table 259. setRecordList fills the rows
 * in id order with the open configs of TYPE_HUODONG, then selects the first one. A click on a row,
 * keyed "huodong", shows that config's details. A click on a function button, keyed "path", sends
 * its path id as TRY_FIND_PATH_BY_PATHID. updateLeftCount combines the per-row limit flags, and
 * getItemBySystemID finds a row for the guide.
 */
namespace CyviDor
{
	using UnityEngine;
	using System.Collections.Generic;

	internal class HuoDongWrapper : UIWrapper,
									IUIButtonWrapperEventListener
	{
		public UIWrapper 				m_actContain;
		public TextFieldWrapper			m_descTxt;
		public List<ButtonHookWrapper> 	m_awardList;

		public UIScrollViewWrapper		m_ScrollWrapper;
		public UIScrollItemGridWrapper	m_MyGrid;
		
		/// <summary>
		/// Index i here matches grid item i, since setRecordList activates grid items with the same
		/// index it uses in this list.
		/// </summary>
		protected List<HuoDongItemWrapper> 	m_mySelectList;
		/// <summary>
		/// Config table 259, loaded in onInitWrapper; if it is null, no rows are pre-created.
		/// </summary>
		private Dictionary<int,BaseConfigData> m_dic;
		private List<HuoDongConfigData> recordList;
        
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_awardList,false,destroy);
			m_awardList = null;
			UIWrapperHelper.instance.dispose(m_mySelectList,false,destroy);
			m_mySelectList = null;
			UIWrapperHelper.instance.dispose(m_descTxt,false,destroy);
			m_descTxt = null;
			UIWrapperHelper.instance.dispose(m_ScrollWrapper,false,destroy);
			m_ScrollWrapper = null;
			UIWrapperHelper.instance.dispose(m_MyGrid,false,destroy);
			m_MyGrid = null;
			UIWrapperHelper.instance.dispose(m_actContain,false,destroy);
			m_actContain = null;
			m_dic = null;
		}

        protected override void onInitWrapper()
		{
			m_mySelectList = new List<HuoDongItemWrapper>();
			m_dic = ConfigDataManagerCenter.getInstance().getDataArray(259);
			if(m_dic==null)
				return;
			int count=m_dic.Count;
			// One row per table entry, including closed ones; setRecordList creates more rows only
			// if the filtered list is longer.
			for(int i = 0; i < count; ++i)
			{
				HuoDongItemWrapper tmpWrapper=null;
				GameObject item = null;
				item = m_MyGrid.createItem();
				tmpWrapper = item.GetComponent<HuoDongItemWrapper>();
				tmpWrapper.addListener(this);
				tmpWrapper.buttonKey = "huodong";

				tmpWrapper.m_btnFun.addListener(this);
				tmpWrapper.m_btnFun.buttonKey = "path";
				m_mySelectList.Add(tmpWrapper);
			}
			m_MyGrid.resetPosition();
		}

		public void reset()
		{
			resetList();
			m_descTxt.hide();
		}

		/// <summary>
		/// Deactivates all grid items; setRecordList activates only as many as it fills.
		/// </summary>
		private void resetList()
		{
			m_MyGrid.deactiveItems();
			m_ScrollWrapper.scrollToTop(true);
		}
		
		/// <summary>
		/// Sorts in ascending id order; for example, ids 9, 2, 5 become 2, 5, 9.
		/// </summary>
		private int compare(HuoDongConfigData configx,HuoDongConfigData configy)
		{
			return UtilityFunction.compareInt(configx.getId(),configy.getId());
		}

		/// <summary>
		/// Every visible row is updated, with no early exit, and the result is true if any of them
		/// reports its limit reached.
		/// </summary>
		public bool updateLeftCount()
		{
			bool reachMax=false;
			
			foreach(HuoDongItemWrapper item in m_mySelectList)
			{
				if(item.visible == false)
					continue;
				bool reach=item.updateLeftCount();
				if(reach)
				{
					reachMax=true;
				}
			}
			return reachMax;
		}

		public void setRecordList()
		{
			// Built only on the first call; later calls reuse the same filtered, sorted list.
			if(recordList == null)
			{
				recordList = new List<HuoDongConfigData>();
				foreach(HuoDongConfigData config in m_dic.Values)
				{
					if(!config.isOpen()||config.getType()!=HuoDongConfigData.TYPE_HUODONG)
						continue;
					
					recordList.Add(config);
				}
				
				recordList.Sort(compare);
			}

			int i = 0;
			for(int j=0;j < recordList.Count; j++)
			{
				HuoDongItemWrapper tmpWrapper=null;
				GameObject item = null;
				if(i >= m_mySelectList.Count)
				{
					item = m_MyGrid.createItem();
					tmpWrapper = item.GetComponent<HuoDongItemWrapper>();
					tmpWrapper.addListener(this);
					tmpWrapper.buttonKey = "huodong";
					
					tmpWrapper.m_btnFun.addListener(this);
					tmpWrapper.m_btnFun.buttonKey = "path";
					m_mySelectList.Add(tmpWrapper);
				}
				else
				{
					tmpWrapper = m_mySelectList[i];
				}
				
				
				HuoDongConfigData config=recordList[j];
				tmpWrapper.setDetails(config);
				// Clears each row's selection marker; setDetails on the first config sets it again
				// through setCheck.
				tmpWrapper.m_noticeSP.hide();
				m_MyGrid.activeItemAt(i);
				i++;
			}
			m_ScrollWrapper.scrollToTop(true);
			if(recordList.Count > 0)
			{
				HuoDongConfigData config=recordList[0];
				setDetails(config);
			}
			else
			{
				Debug.LogError("no huodong Config");
			}
		}
		
		/// <summary>
		/// Matches rows by config id, using the param that HuoDongItemWrapper.setDetails stored;
		/// hidden rows are skipped.
		/// </summary>
		private void setCheck(HuoDongConfigData config)
		{
			foreach(HuoDongItemWrapper item in m_mySelectList)
			{
				if(item.visible == false)
					continue;
				
				HuoDongConfigData check=(HuoDongConfigData)item.getParam();
				
				if(check.getId()==config.getId())
				{
					item.m_noticeSP.show();
				}
				else
				{
					item.m_noticeSP.hide();
				}
				
			}
		}
		
		/// <summary>
		/// All award slots are reset and hidden, then up to m_awardList.Count awards are shown; for
		/// example, 5 awards and 4 slots show the first 4.
		/// </summary>
		private void setDetails(HuoDongConfigData config)
		{
			setCheck(config);
			m_descTxt.show();
			m_descTxt.m_content.text = config.getDesc();
			
			foreach(ButtonHookWrapper item in m_awardList)
			{
				item.reset();
				item.hide();
			}
			
			List<KeyValueVO> awards = config.getAwards();
			int i = 0;
			foreach(KeyValueVO vo in awards)
			{
				if(i >= m_awardList.Count)
					break;
				
				ButtonHookWrapper wrapper = m_awardList[i];

                UIUtility.hookLazyObjectWithWords(vo.m_key, string.Empty, wrapper);

				wrapper.show();
				++i;
			}
		}
		#region events handlers
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.buttonKey.Equals("huodong"))
			{
				HuoDongConfigData config =(HuoDongConfigData)wrapper.getParam();
				setDetails(config);
			}
			else if(wrapper.buttonKey.Equals("path"))
			{
				// An unboxing cast, so the param must be the int path id that
				// HuoDongItemWrapper.setDetails gave to the button.
				int id=(int)wrapper.getParam();
				ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID",id);
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) { }

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) { }
		#endregion

		#region events handle
		/// <summary>
		/// Returns the first row whose config has sysID, after scrolling the grid to it with
		/// lookAt. Rows are checked whether or not they are visible. The function button's object
		/// is returned if present, otherwise the row itself.
		/// </summary>
		public GameObject getItemBySystemID(int sysID)
		{
			if(m_mySelectList!=null && m_mySelectList.Count>0)
			{
				int itemCount=m_mySelectList.Count;
				for(int index=0;index<itemCount;index++)
				{
					if(m_mySelectList[index] == null)
						continue;
				
					if(m_mySelectList[index].m_config == null)
						continue;
				
					if(m_mySelectList[index].m_config.getSys() == sysID)
					{
						m_MyGrid.lookAt(index);
						if(m_mySelectList[index].m_btnFun!=null)
							return m_mySelectList[index].m_btnFun.gameObject;
						return m_mySelectList[index].gameObject;
					}
				}
				
			}

			return null;
		}
		#endregion
	}
}
