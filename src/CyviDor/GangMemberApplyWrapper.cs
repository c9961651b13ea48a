/*
 * Lists pending join applications in a scrolling grid. Item wrappers created earlier are reused,
 * and new ones are created only when there are more applicants than pooled items. setMemberInfo
 * resets the scroll and deactivates every item, then fills and activates one item per applicant,
 * with alternating row backgrounds. setCheckState mirrors the gang's AutoJoin setting on the
 * notice sprite and stores it as the button param.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.gang;

namespace CyviDor
{
	public class GangMemberApplyWrapper : UIWrapper
	{

		public UIScrollItemGridWrapper m_MyGrid;
		public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// A pool of row wrappers, indexed like the grid items; it grows when needed and is never
		/// trimmed while the panel lives.
		/// </summary>
		protected List<ApplyMemeberWrapper> m_mySelectList;
		public TextFieldWrapper m_noTxt;
		public UIImageButtonWrapper m_btnCheckNotice;
		
		protected override void onDispose (bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose<ApplyMemeberWrapper>(m_mySelectList,false,destroy,true);
			m_mySelectList=null;
			
			UIWrapperHelper.instance.dispose(m_MyGrid,false,destroy,true);
			m_MyGrid=null;
			UIWrapperHelper.instance.dispose(m_ScrollWrapper,false,destroy,true);
			m_ScrollWrapper=null;
			UIWrapperHelper.instance.dispose(m_noTxt,false,destroy,true);
			m_noTxt=null;
			UIWrapperHelper.instance.dispose(m_btnCheckNotice,false,destroy,true);
			m_btnCheckNotice=null;
		}
		
		protected override void onInitWrapper ()
		{
			base.onInitWrapper();
			m_mySelectList=new List<ApplyMemeberWrapper>();
		}
		
		public void reset()
		{
			resetScroll();
		}
		
		public void setCheckState()
		{
			int val=AppCC.instance.gangController.getGangSetValue(kGangSetting.kGangSetting_AutoJoin);
			// The notice sprite is shown only when the AutoJoin setting is 0; any other value
			// hides it.
			if(val==0)
			{
				m_btnCheckNotice.m_noticeSP.show();
			}
			else
			{
				m_btnCheckNotice.m_noticeSP.hide();
			}
			m_btnCheckNotice.setParam(val);
		}
		
		public void resetScroll()
		{
			m_ScrollWrapper.scrollToTop();
			m_MyGrid.deactiveItems();
			m_noTxt.hide();
		}
		
		public void setMemberInfo()
		{
			resetScroll();
			List<ClientApplyMemberInfo> memebers=AppCC.instance.gangController.getApplyMemberList();
			int index=0;
			
			int count=memebers.Count;
			// With no applicants, the no-data text is shown again after resetScroll hid it.
			if(count==0)
			{
				m_noTxt.show();
			}
			
			for(int i=0;i<count;i++)
			{
				ApplyMemeberWrapper item=null;
				GameObject sourceObj=null;
				// If the pool holds 3 items and there are 5 applicants, indexes 3 and 4 create new
				// grid items and join the pool.
				if(index>=m_mySelectList.Count)
				{
					sourceObj=m_MyGrid.createItem();
					item=sourceObj.GetComponent<ApplyMemeberWrapper>();
					m_mySelectList.Add(item);
				}
				else
				{
					item=m_mySelectList[index];
				}
				item.setDetails(memebers[i]);
				// Even rows get create-hengB and odd rows create-hengA, which gives a striped
				// list.
				if(index%2==0)
					item.m_bgSp.spriteName="create-hengB";
				else
					item.m_bgSp.spriteName="create-hengA";
				m_MyGrid.activeItemAt(index);
				index++;
			}
		}
	}
}
