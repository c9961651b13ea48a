/*
 * Shows the result of a wanted-task copy. setDetails resets the view and plays the win or lose
 * tween queue. It then loads the boss portrait and copy name for the task's real copy and fills
 * the award slots from the task's drop list. The close button carries the copy id as its parameter
 * for whoever listens to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using com.bridano.v2.copy;
using com.bridano.v2.quest;
using com.bridano.v2.item;
using com.bridano.v2.character;

namespace CyviDor{
	public class WantedResultView:UIWindowWrapper{
		public UIImageButtonWrapper m_btnClose;
		public UIWrapper m_winContainer;
		public UIWrapper m_wantedContainer;
		public UILabelWrapper m_nameTxt;
		public UISpriteWrapper m_bossSP;
		public UISpriteWrapper m_killSP;
		public List<ButtonHookWrapper> m_itemAwardList;
		public UIWrapper m_loseContainer;
		/// <summary>
        /// 奖励物品列表
        /// </summary>
        private List<AttrKeyValue> m_showList;
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose(this.m_btnClose,false,destroy,true);
			this.m_btnClose=null;
			UIWrapperHelper.instance.dispose(this.m_winContainer,false,destroy,true);
			this.m_winContainer=null;
			UIWrapperHelper.instance.dispose(this.m_wantedContainer,false,destroy,true);
			this.m_wantedContainer=null;
			UIWrapperHelper.instance.dispose(this.m_nameTxt,false,destroy,true);
			this.m_nameTxt=null;
			UIWrapperHelper.instance.dispose(this.m_loseContainer,false,destroy,true);
			this.m_loseContainer=null;
			UIWrapperHelper.instance.dispose(this.m_bossSP,false,destroy,true);
			this.m_bossSP=null;
			
			UIWrapperHelper.instance.dispose(this.m_itemAwardList,false,destroy,true);
			this.m_itemAwardList=null;
		}

		protected override void onInitWrapper ()
		{
		}
		
		/// <summary>
		/// 特定数据
		/// 重置
		/// </summary>
		public void reset(){
			this.m_winContainer.hide();
			this.m_loseContainer.hide();
			this.m_wantedContainer.hide();
			this.m_killSP.hide();
			foreach(ButtonHookWrapper button in this.m_itemAwardList){
				button.reset();
			}
		}
		
		/// <summary>
		/// 创建副本结果
		/// </summary>
		/// <param name="endNoti">副本通知</param>
		public void setDetails(MessageCopyEndNoti endNoti){
			this.reset();
			// A value above zero counts as a win and plays queue 2. Zero or negative plays queue 3
			// and shows no award tips.
			int result=endNoti.sucess;
			this.m_btnClose.setParam(endNoti.copyid);
			if(result>0){
				UITweenerWrapperManager.instance.playTweenerQueue("WantedResultPF",2);
			}else{
				UITweenerWrapperManager.instance.playTweenerQueue("WantedResultPF",3);
			}
			// The copy, task target and real copy id come from the task controller, not from
			// endNoti; endNoti supplies only the result and the close button parameter.
			int copyid=AppCC.instance.taskController.getEnterServerCopy();
			int realCopyID=AppCC.instance.taskController.getWantedTaskRealEnterCopyID(copyid);
			WantedTaskTarget target=AppCC.instance.taskController.getWantedTaskBy(copyid);
			int taskid=target.taskid;
			CopyConfigData copyCongfig=ConfigDataManagerCenter.getInstance().getData(9,realCopyID) as CopyConfigData;
			string bossAltasPicName=string.Empty;
			//立绘
			int altasID=ApplicationControllerCenter.getInstance().copyApplicationController().getWantedBossAtlasID(copyCongfig.getBossID(),ref bossAltasPicName);
			if(altasID>=0){
				string path=ResourcePath.getWantedBossAtlasPath(altasID);
				UIAtlas atlas=ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas,path,path,false,false,false);
				this.m_bossSP.atlas=atlas;
				this.m_bossSP.spriteName=bossAltasPicName;
			}
			else{
				this.m_bossSP.atlas=null;
				this.m_bossSP.spriteName=string.Empty;
			}
			this.m_nameTxt.text=copyCongfig.getCopyName();
			List<KeyValueVO> dropItemDatas=ConsumeUtility.getDropList(target.dropid,-1,-1);
			if(this.m_showList==null){
				this.m_showList=new List<AttrKeyValue>();
			}else{
				this.m_showList.Clear();
			}
			int index=0;
			// Drops beyond the number of award slots are skipped and left out of the tips; e.g.
			// five drops with four slots show four. Slots not reached keep the state set by reset.
			foreach(KeyValueVO kv in dropItemDatas){
				if(index>=this.m_itemAwardList.Count){
					break;
				}
				ButtonHookWrapper item=this.m_itemAwardList[index];
				UIUtility.hookLazyObject(kv.m_key,kv.m_value,item);
				AttrKeyValue keyValue=new AttrKeyValue();
				keyValue.key=kv.m_key;
				keyValue.value=kv.m_value;
				this.m_showList.Add(keyValue);
				index++;
			}
			if(result>0){
				EffectMediator.showAwardCommonTips(this.m_showList);
			}
		}
	}
}
