/*
 * Holds the top panel's widgets and computes which notice markers are shown. On its first call
 * setLimitActive builds two lists of system ids from an activity config table, split by type; it
 * then shows the activity marker when any system in the first list has attempts left, or failing
 * that when a listed activity has join state 1 or 2, and shows the second marker when any system
 * in the other list has attempts left. setSystemLeftCount is the shared per-system counter built
 * from daily limit records. judgeNoticeAct shows or hides a notice label from global state, and
 * clicking that label marks it read and broadcasts a notification that the mediator turns back
 * into setNoticeState.
 */
using System.Collections.Generic;

using UnityEngine;

using com.bridano.v2.enm;
using com.bridano.v2.activity;
using com.bridano.v2.mail;

namespace CyviDor
{
	public class TopView : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIWrapper m_cityContainer;//主城界面
		/// <summary>
		/// System ids whose activity entries have type TYPE_HUODONG; null until setLimitActive
		/// first runs.
		/// </summary>
		private List<int> m_btnList;
		/// <summary>
		/// System ids of the remaining open activity entries; drives m_jingJiNoticeSP.
		/// </summary>
		private List<int> m_jingJIList;
		
		public NavigationButtonGroup m_btnRightContainer;//主城右側按鈕
		public UIImageButtonWrapper m_btnUpdate;
		public UISpriteWrapper m_noticeGangSP;
		public UISpriteWrapper m_activeNoticeSP;
		public UISpriteWrapper m_jingJiNoticeSP;
		public UIImageButtonWrapper m_actNoticeTxt;
		
		/// <summary>
		/// Scene type stored by setBtnState; reset to 0 on dispose.
		/// </summary>
		private int m_sceneType;
		
		public TopView():base()
		{
			
		}
		/// <summary>
		/// Each widget is disposed and then nulled so no reference survives the wrapper; the
		/// container and button group pass false as the second argument, unlike the others.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_btnUpdate,true,destroy,true);
			m_btnUpdate = null;
			UIWrapperHelper.instance.dispose(m_actNoticeTxt,true,destroy,true);
			m_actNoticeTxt = null;
			UIWrapperHelper.instance.dispose(m_activeNoticeSP,true,destroy,true);
			m_activeNoticeSP = null;
			UIWrapperHelper.instance.dispose(m_jingJiNoticeSP,true,destroy,true);
			m_jingJiNoticeSP = null;
			UIWrapperHelper.instance.dispose(m_noticeGangSP,true,destroy,true);
			m_noticeGangSP = null;
			UIWrapperHelper.instance.dispose(m_cityContainer,false,destroy,true);
			m_cityContainer = null;
			UIWrapperHelper.instance.dispose(m_btnRightContainer,false,destroy,true);
			m_btnRightContainer = null;

			m_sceneType = 0;
		}
		
		protected override void onInitWrapper()
		{
			// Routes clicks on the notice label to onUIButtonWrapperClick in this class.
			m_actNoticeTxt.addListener(this);
		}
		
		/// <summary>
		/// Does nothing unless system 189 is open. A visible label is marked read, and the re-check
		/// that follows then hides it, because judgeNoticeAct hides the label when the read flag is
		/// set.
		/// </summary>
		public void setNoticeState()
		{
			bool noticOpen =  AppCC.instance.myPlayerController.isSysOpen(189);
			if(!noticOpen)
				return;
			if( m_actNoticeTxt.visible)
			{
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.OLD_ACTIVE_NOTICE_ID,true);
				judgeNoticeAct();
			}
		}
		
		public void judgeNoticeAct()
		{
			// The same state key is read as an int for the activity id here and as a bool for the
			// read flag below.
			int actId = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.OLD_ACTIVE_NOTICE_ID);
			if( actId==0)
			{
				m_actNoticeTxt.hide();
				return;
			}
			bool hasRead = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.OLD_ACTIVE_NOTICE_ID);
			
			if( hasRead)
			{
				
				m_actNoticeTxt.hide();
				return;
			}
			// The label stays hidden when the id is 0, the notice is read, or the id has no entry
			// in table 187; only then is it shown with text built from common string 2323, the
			// start time and the name.
			ActivityConfigData t_actConfig = CDMC.instance.getData(187,actId) as ActivityConfigData;
			if( t_actConfig == null)
			{
				m_actNoticeTxt.hide();
				return;
			}
			
			m_actNoticeTxt.show();


			m_actNoticeTxt.m_imageLabel.text = LanguageConfig.instance.getCommonString(2323, t_actConfig.getStartTimeStr(),
			                                                                           t_actConfig.getName()
			                                                                           );
		}
		


		
		
		public bool isContainSysid(int sysid)
		{
			// Throws NullReferenceException if called before setLimitActive has built m_btnList.
			if(m_btnList.Contains(sysid))
			{
				return true;
			}
			return false;
		}
		
		public void setLimitActive()
		{
			
			
			// The lists are built once and keep only entries for which isOpen was true at that
			// moment; later calls reuse them as they are.
			if( m_btnList == null)
			{
				m_jingJIList = new List<int>();
				m_btnList = new List<int>();
				
				Dictionary<int,BaseConfigData> dicHuodong = CDMC.instance.getDataArray(259);

				foreach( HuoDongConfigData huodongConfigData in dicHuodong.Values)
				{
					if( !huodongConfigData.isOpen())
						continue;
					if(huodongConfigData.getType() == HuoDongConfigData.TYPE_HUODONG)
					{
						m_btnList.Add(huodongConfigData.getSys());
					}
					else
					{
						m_jingJIList.Add(huodongConfigData.getSys());
					}
				}
			}
			
			//活動
			m_jingJiNoticeSP.hide();
			// Both markers are hidden first, so each call recomputes them from scratch and shows
			// only what it finds.
			m_activeNoticeSP.hide();
			
			bool hasAttemptsLeft = false;
			
			
			foreach(int t_sysid in m_btnList)
			{
				int lefttime = 0;
				// Only the returned flag matters here; the counted value is discarded and the loop
				// stops at the first system that has attempts left.
				hasAttemptsLeft = setSystemLeftCount(t_sysid,ref lefttime);
				if(hasAttemptsLeft)
				{

					break;
				}
			}
			
			
			bool actOpen = AppCC.instance.myPlayerController.isSysOpen(174);
			// The activity scan runs only when no listed system has attempts left and system 174
			// is open.
			if(hasAttemptsLeft)
			{
				m_activeNoticeSP.show();
			}
			else
			if( actOpen)
			{

				
				Dictionary<int,BaseConfigData> actDic = CDMC.instance.getDataArray(187);
				
				bool hasActivity = false;
				
				foreach(ActivityConfigData t_data in actDic.Values)
				{
					if(!t_data.showInList())
						continue;
					ClientActivityInfo actiInfo =  AppCC.instance.mailController.getActivity( ((BaseConfigData)t_data).getId() );
					// An activity with no client info counts as join state 0 and never lights the
					// marker.
					int joinState = 0;
					if(actiInfo!=null)
					{
						joinState = actiInfo.state;
					}

					
					
					
					if( joinState == 1 ||
					   joinState == 2)
					{
						hasActivity = true;
						break;
					}
				}
				if(hasActivity)
				{
					m_activeNoticeSP.show();
				}
			}
			
			
			//京机图标
			hasAttemptsLeft = false;
			foreach(int t_sysid in m_jingJIList)
			{
				int lefttime = 0;
				hasAttemptsLeft = setSystemLeftCount(t_sysid,ref lefttime);
				if(hasAttemptsLeft)
				{
					break;
				}
			}
			if(hasAttemptsLeft)
			{
				m_jingJiNoticeSP.show();
			}
			
			
		}
		
		
		
		
		
		/// <summary>
		/// Each handled id has its own formula, and all handled ids except 180 return true when the
		/// system is open and the count is above 0. Id 193 also returns true when mail list 28 is
		/// non-empty, even if the system is closed. Ids not handled return false and leave
		/// leftCount untouched.
		/// </summary>
		public static bool setSystemLeftCount(int sysid,ref int leftCount)
		{
			bool sysOpen = AppCC.instance.myPlayerController.isSysOpen(sysid);
				if(sysid == 33)
				{
					LimitInfo t_leiLimit = AppCC.instance.myPlayerController.getDayLimitInfo(19);
					LimitInfo t_vipLimit = AppCC.instance.myPlayerApplicationController().getDayLimitInfo(39);
					// Example: total 5, done 4 and 2 on the second record gives 5 + 2 - 4 = 3
					// attempts, which returns true if the system is open.
					leftCount = t_leiLimit.totleCount + t_vipLimit.doneCount - t_leiLimit.doneCount;
					if(sysOpen && leftCount>0)
					{
						return true;
					}
				}
				if(sysid == 194)
				{
					leftCount = AppCC.instance.myPlayerController.getRoleData().getPkScoreCount();
					if(sysOpen && leftCount>0)
					{
						return true;
					}
				}
				if( sysid == 195)
				{
					// One attempt is assumed until the record for 95 shows any completion, which
					// drops the count to 0.
					leftCount = 1;
					LimitInfo limitShiming = AppCC.instance.myPlayerController.getDayLimitInfo(95);
					if( limitShiming.doneCount > 0)
						leftCount = 0;
					if(sysOpen && leftCount>0)
					{
						return true;
					}
				}
				if(sysid == 27)
				{
					LimitInfo t_wsLimit = AppCC.instance.myPlayerController.getDayLimitInfo(14);
					LimitInfo vipwsLimit = AppCC.instance.myPlayerApplicationController().getDayLimitInfo(13);
					
					leftCount = vipwsLimit.totleCount-vipwsLimit.doneCount+t_wsLimit.doneCount;
					
					if(sysOpen && leftCount>0)
					{
						return true;
					}
				}
				if( sysid == 198)
				{
					LimitInfo t_dsLimit = AppCC.instance.myPlayerController.getDayLimitInfo(48);
					LimitInfo limit_vip = AppCC.instance.myPlayerApplicationController().getDayLimitInfo(47);
					
					leftCount = limit_vip.totleCount-limit_vip.doneCount+t_dsLimit.doneCount;
					
					if(sysOpen && leftCount>0)
					{
						return true;
					}
					
				}
				if( sysid == 193)
				{
					LimitInfo t_dexterityLimit = AppCC.instance.myPlayerController.getDayLimitInfo(68);
					leftCount =  t_dexterityLimit.totleCount - t_dexterityLimit.doneCount;
					if(sysOpen && leftCount>0)
					{
						return true;
					}
					
					List<ClientMailInfo> mailList = AppCC.instance.mailController.getMailListBy(28);
					if(mailList.Count > 0)
						return true;
				}
				if( sysid == 114)
				{
					LimitInfo t_sycflLimit = AppCC.instance.myPlayerController.getDayLimitInfo(29);
					LimitInfo t_sycbdLimit = AppCC.instance.myPlayerController.getDayLimitInfo(30);
					leftCount = t_sycbdLimit.doneCount + t_sycflLimit.totleCount - t_sycflLimit.doneCount;
					int husongLeft = 0;
					// Escort attempts are added to the count only when system 37 is open;
					// otherwise husongLeft stays 0.
					bool guard =  AppCC.instance.myPlayerController.isSysOpen(37);//开始了侍义巷护送
					if(guard)
					{
						LimitInfo t_sycHusongLimit = AppCC.instance.myPlayerController.getDayLimitInfo(36);
						husongLeft = t_sycHusongLimit.totleCount - t_sycHusongLimit.doneCount;
					}
					leftCount = leftCount + husongLeft;
					if(sysOpen && leftCount>0)
					{
						return true;
					}
				}
				if(sysid == 31)
				{
					LimitInfo t_baguaLimit = AppCC.instance.myPlayerController.getDayLimitInfo(20);
					LimitInfo t_baguaLimit2 = AppCC.instance.myPlayerController.getDayLimitInfo(21);
					leftCount =  t_baguaLimit2.doneCount + t_baguaLimit.totleCount - t_baguaLimit.doneCount;
					if(sysOpen && leftCount>0)
					{
						return true;
					}
				}
				
				if(sysid == 158)
				{
					LimitInfo limitNormal = AppCC.instance.myPlayerController.getDayLimitInfo(56);
					LimitInfo limitSpeed  = AppCC.instance.myPlayerController.getDayLimitInfo(57);
					LimitInfo limitLazy   = AppCC.instance.myPlayerController.getDayLimitInfo(58);
					// Done counts are capped at their totals, so an overrun adds nothing negative:
					// total 3 with done 5 becomes 3 - 3 = 0 before the second record's done count
					// is added.
					if(limitNormal.doneCount > limitNormal.totleCount)
						limitNormal.doneCount= limitNormal.totleCount;
					if(limitSpeed.doneCount > limitSpeed.totleCount)
						limitSpeed.doneCount= limitSpeed.totleCount;
					if(limitLazy.doneCount > limitLazy.totleCount)
						limitLazy.doneCount= limitLazy.totleCount;
					
					LimitInfo vipLimitNormal   = AppCC.instance.myPlayerController.getDayLimitInfo(65);
					LimitInfo vipLimitSpeed   = AppCC.instance.myPlayerController.getDayLimitInfo(66);
					LimitInfo vipLimitLazy   = AppCC.instance.myPlayerController.getDayLimitInfo(67);
					
					
					int tempnormal   = 0;
					int tempSpeed    = 0;
					int tempLazy     = 0;
					
					
					bool openNormal   = AppCC.instance.myPlayerController.isSysOpen(155);
					bool openSpeed    = AppCC.instance.myPlayerController.isSysOpen(156);
					bool openLazy     = AppCC.instance.myPlayerController.isSysOpen(157);
					
					if(openNormal)
					{
						tempnormal = limitNormal.totleCount-limitNormal.doneCount+vipLimitNormal.doneCount;
					}
					if(openSpeed)
					{
						tempSpeed =  limitSpeed.totleCount-limitSpeed.doneCount + vipLimitSpeed.doneCount;
					}
					if(openLazy)
					{
						tempLazy =   limitLazy.totleCount-limitLazy.doneCount   + vipLimitLazy.doneCount;
						
					}
					
					// Each sub-count is floored at 0 so one negative term cannot cancel another
					// before they are summed.
					if(tempnormal<0)
						tempnormal = 0;
					if(tempSpeed<0)
						tempSpeed = 0;
					if(tempLazy<0)
						tempLazy = 0;
					
					leftCount =tempnormal+tempSpeed+tempLazy;
					
					if(sysOpen && leftCount>0)
					{
						return true;
					}
				}
				if(sysid == 180)
				{
					return false;
				}
				if(sysid == 185)
				{
					// A negative attribute value is treated as 0 attempts.
					int numValue =  ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getNumAttriBy(kValueType.enmValueType_PetCopyFight);
					leftCount = numValue;
					if(leftCount<0)
						leftCount = 0;
					if(sysOpen && leftCount>0)
					{
						return true;
					}
				}
			return false;
		}
		
		public void reset()
		{
			// Only the update button is reset; markers are recomputed in the mediator's initData.
			m_btnUpdate.hide();
		}
		
		public void refreshBtnState()
		{
			setBtnState();
		}
		private void setBtnState()
		{
			int sceneInt = AppCC.instance.terrainApplicationController().getCurrentScene();
			SceneConfigData sceneConfig = CDMC.instance.getData(10,sceneInt) as SceneConfigData;
			// A scene id missing from table 10 gives null here and this line throws
			// NullReferenceException.
			int sceneType = sceneConfig.getSceneType();
			int sceneID = sceneConfig.getSceneValue();
			
			
			m_sceneType = sceneType;

			
			// Hidden first, so scene type 2 and any other unlisted type leave the city container
			// hidden.
			m_cityContainer.hide();
			if(sceneType == 1
			   ||sceneType == 11
			   ||sceneType == 3)//处于主城
			{
				m_cityContainer.show();
			}
			else if(sceneType == 4)//野地
			{
				m_cityContainer.show();
			}
			else if(sceneType == 2)
			{
				
			}
			
			
		}


		
		public void onUIButtonWrapperClick( IUIButtonWrapper wrapper )
		{
			// Only the notice label is handled. Setting the read flag before the broadcast makes
			// the mediator's setNoticeState check hide the label.
			if(wrapper.Equals(m_actNoticeTxt))
			{
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.OLD_ACTIVE_NOTICE_ID,true);
				ApplicationFacade.getInstance().SendNotification("JUDEGE_ACTIVE_NOTICE");
			}
			
		}
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
			
		}
		public void onUIButtonWrapperPress( IUIButtonWrapper wrapper, bool pressed )
		{
			
		}
	}
}
