/*
 * Lists the current team's battle fighters as ranked rows in a scrollable grid. setWin reuses
 * existing grid items and creates new ones only when there are more fighters than items. It
 * numbers rows from 1 in list order, then scrolls to the top. reset hides the close button and
 * containers, deactivates the grid items and scrolls back up.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using com.bridano.v2.copy;

namespace CyviDor
{
	/// <summary>
	/// 世界boss
	/// </summary>
	public class WorldBossResultView : UIWindowWrapper,IUITweenerWrapperQueuePlayerEventListener,IUIButtonWrapperEventListener
	{
		/// <summary>
		/// 关闭
		/// </summary>
		public UIImageButtonWrapper m_btnClose;
		/// <summary>
		/// 胜利窗体
		/// </summary>
		public UIWrapper m_winContainer;
		/// <summary>
		/// 三星成就
		/// </summary>
		public UIWrapper m_starThreeAwardContainer;
		/// <summary>
		/// 滚动条
		/// </summary>
		public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// 玩家排行列表
		/// </summary>
		public UIScrollItemGridWrapper m_grid;
	
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose(this.m_btnClose,false,destroy,true);
			this.m_btnClose=null;
			
			UIWrapperHelper.instance.dispose(this.m_winContainer,false,destroy,true);
			this.m_winContainer=null;
			
			UIWrapperHelper.instance.dispose(this.m_starThreeAwardContainer,false,destroy,true);
			this.m_starThreeAwardContainer=null;
			
			UIWrapperHelper.instance.dispose(this.m_ScrollWrapper,false,destroy,true);
			this.m_ScrollWrapper=null;
			
			UIWrapperHelper.instance.dispose(this.m_grid,false,destroy,true);
			this.m_grid=null;
		}
	
		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
		}
	
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
	
		}
	
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
	
		}
	
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
	
		}
		
		/// <summary>
		/// 重置
		/// </summary>
		public void reset(){
			this.m_btnClose.hide();
			this.m_winContainer.hide();
			this.m_starThreeAwardContainer.hide();
			this.resetList();
		}
		
		/// <summary>
		/// 重置列表
		/// </summary>
		private void resetList(){
			// Deactivating rather than destroying keeps the items for setWin to reuse.
			this.m_grid.deactiveItems();
			this.m_ScrollWrapper.scrollToTop(true);
		}
	
		public void onUITweenerWrapperQueueComplete (IUITWeenerWrapperQueuePlayer player, object param)
		{
		}
		
		public void setWin(){
			List<ClientBattleFightPlayerInfo> infos=AppCC.instance.teamController.getBattleFighterList();
			int index=0;
			int gridItemCount=this.m_grid.getItemCount();
			for(int i=0;i<infos.Count;i++){
				ClientBattleFightPlayerInfo info=infos[i];
				GameObject item=null;
				WorldBossRankItemWrapper beanItem=null;
				// index and i advance together, so item i is reused when it exists; e.g. with 3
				// items and 5 fighters, rows 4 and 5 come from createItem.
				if(index>=gridItemCount){
					item=this.m_grid.createItem();
					beanItem=item.GetComponent<WorldBossRankItemWrapper>();
				}else{
					item=this.m_grid.getItemAt(index);
					beanItem=item.GetComponent<WorldBossRankItemWrapper>();
				}
				// Rank is the list position plus one, so the order depends entirely on what
				// getBattleFighterList returns.
				beanItem.setDetails(info,i+1);
				this.m_grid.activeItemAt(index);
				index++;
			}
			this.m_ScrollWrapper.scrollToTop(true);
		}
	}
}
