/*
 * Shows a loading screen of member figures, each with a progress bar. Call init first: it loads
 * the member prefab synchronously and builds a container with its own UIPanel under the static UI
 * root. setMembers grows a pool of MemberLoadView objects, sorts them into a head row and a tail
 * row, and spaces each row evenly across the screen width. Progress updates find a view by the
 * char ID stored as its param. disposeMembers destroys the pool, and uninit drops the prefab,
 * after which setMembers does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.copy;

namespace CyviDor
{
	public class TeamLoadView
	{
		//prefabs
		GameObject m_memberPrefab;
		UIWrapper m_container;
		UIPanel m_panel;
		List<MemberLoadView> m_memberViews = new List<MemberLoadView>();

		public void init()
		{
			if(m_memberPrefab == null)
			{
				m_memberPrefab = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject,ResourcePath.getUIPath("MemberLoadPF"),"MemberLoadPF"
																																			   ,false,false);
			}
			if(m_container == null)
			{
				m_container = NGUITools.AddChild<UIWrapper>(null);
                UIRootWrapper.instance.showStaticUI(m_container.gameObject, 0, 0);
				m_container.transform.localPosition = Vector3.zero;
				m_container.transform.localScale = Vector3.one;
				m_container.transform.localEulerAngles = Vector3.zero;

                m_container.initWrapperImmediate();

				m_panel = m_container.gameObject.AddComponent<UIPanel>();
				m_panel.usePanelPriority = true;
				m_panel.localDepthDynamicSort = false;
				// This panel draws with priority 9 and depth 1.
				m_panel.panelPriority = 9;
				m_panel.localDepth = 1;

			}
		}

		public void uninit()
		{
			// Only the prefab reference is cleared; the container and member views are kept.
			m_memberPrefab = null;
		}

		public void show()
		{
			if(m_container != null)
			{
				m_container.show();
			}
		}

		public void hide()
		{
			if(m_container != null)
			{
				m_container.hide();
			}
		}

		public void setMembers(int copyType,int captainID,List<TeamMemberInfo> members)
		{
			if(m_memberPrefab == null)
			{
				return;
			}
			List<MemberLoadView> headViews = new List<MemberLoadView>();
			List<MemberLoadView> tailViews = new List<MemberLoadView>();

			// Iterating to the larger count both fills views for members and reaches leftover
			// pooled views so they can be hidden.
			int maxCount = Mathf.Max(m_memberViews.Count,members.Count);

			int i;

			for(i = 0;i < maxCount;i ++)
			{
				if(i < members.Count)
				{
					//创建小人
					if(i >= m_memberViews.Count)
					{
						// Views are created in order, so after this call index i exists in
						// m_memberViews.
						createMemberView();
					}
					//排序
					if(members[i].groupid == 2)
					{
						//非战斗模式队长排前面
						if(copyType == 7
						|| copyType == 33)
						{
							if(members[i].charid == captainID)
							{
								headViews.Insert(0,m_memberViews[i]);
							}
							else
							{
								headViews.Add(m_memberViews[i]);
							}
						}
						else//战斗模式队长排后面
						{
							if(members[i].charid == captainID)
							{
								tailViews.Insert(0,m_memberViews[i]);
							}
							else
							{
								tailViews.Add(m_memberViews[i]);
							}
						}
					}
					else
					{
						//无组排前
						if(members[i].charid == captainID)
						{
							headViews.Insert(0,m_memberViews[i]);
						}
						else
						{
							headViews.Add(m_memberViews[i]);
						}
					}
					m_memberViews[i].show();
					//设置具体值
					setMember(members[i],m_memberViews[i]);
				}
				else
				{
					if(i < m_memberViews.Count)
					{
						// Clearing the param stops updateMemberProgress from matching a hidden
						// leftover view.
						m_memberViews[i].setParam(null);
						m_memberViews[i].hide();
					}
				}
			}
			//布局
			int centralX = -(int)(GameCommonInfo.GAME_UI_WIDTH * 0.5f);
			int headY = 0;
			int tailY = 0;

			// When both rows are used, head sits at a sixth of the height above centre and tail at
			// a third below; a single row stays at y 0.
			if(headViews.Count > 0 && tailViews.Count > 0)
			{
				headY = (int)(GameCommonInfo.GAME_UI_HEIGHT * 0.5f/3f);
				tailY = -(int)(GameCommonInfo.GAME_UI_HEIGHT * 0.5f/3f * 2f);
			}

			int headCount = headViews.Count;
			int tailCount = tailViews.Count;

			// Each row splits the width into count plus one gaps. For example, with a width of
			// 1280 and 3 views, gap 320 from -640 places them at -320, 0 and 320.
			int headGap = GameCommonInfo.GAME_UI_WIDTH/(headCount + 1);
			int tailGap = GameCommonInfo.GAME_UI_WIDTH/(tailCount + 1);

			if(headViews.Count > 0)
			{
				for(i = 0;i < headCount;i ++)
				{
					headViews[i].x = centralX + headGap * (i + 1);
					headViews[i].y = headY;
				}
			}

			if(tailViews.Count > 0)
			{
				for(i = 0;i < tailCount;i ++)
				{
					tailViews[i].x = centralX + tailGap * (i + 1);
					tailViews[i].y = tailY;
				}
			}
		}

		protected void createMemberView()
		{
			GameObject parent = Object.Instantiate(m_memberPrefab) as GameObject;
			parent.transform.parent = m_container.transform;
			parent.transform.localPosition = Vector3.zero;
			parent.transform.localScale = Vector3.one;
			parent.transform.localEulerAngles = Vector3.zero;
			m_container.addChild(parent,true);
			MemberLoadView loadView = parent.GetComponent<MemberLoadView>();
			loadView.initWrapperImmediate();
			m_memberViews.Add(loadView);
		}

		protected void setMember(TeamMemberInfo member,MemberLoadView view)
		{
			// The sprite name is built from the career, for example "HalfHead3".
			view.icon.spriteName = string.Format("HalfHead{0}",member.career);
			view.icon.flip = UIBasicSprite.Flip.Nothing;
			view.lvLabel.setText(string.Format("Lv.{0}",member.level));
			view.nameLabel.setText(member.name);
			view.progressBar.setValue(0,0,100,true);
			// The char ID is stored as the param so updateMemberProgress can find this view.
			view.setParam(member.charid);
			//临时解决颠倒问题
			if(member.groupid == 2)
			{
				// Group 2 icons are mirrored; the flip is reset above first because views are
				// reused.
				view.icon.flip = UIBasicSprite.Flip.Horizontally;
			}
		}

		public void updateMemberProgress(int charid,int progress)
		{
			for(int i = 0,count = m_memberViews.Count;i < count;i ++)
			{
				if(m_memberViews[i].getParam() == null)
				{
					continue;
				}
				if((int)m_memberViews[i].getParam() != charid)
				{
					continue;
				}
				// Only the first view with a matching char ID is updated, and it is set without a
				// tween.
				setMemberProgressFrom (m_memberViews [i],progress,true);
				break;
			}
		}

		protected void setMemberProgressFrom(MemberLoadView view,int value,bool directly)
		{
			if(directly)
			{
				view.progressBar.setValue(value,0,100);
				return;
			}
			// The bar's range is forced to 0 to 100 so the tween values line up with the percent
			// scale.
			if(view.progressBar.getMaxValue() != 100)
			{
				view.progressBar.setValue (view.progressBar.getCurrentValue (),0,100);
			}
			if(value == view.progressBar.getCurrentValue())
			{
				return;
			}
			if(view.progressTween == null)
			{
				view.progressTween = view.progressBar.gameObject.GetComponent<TweenNumber>();
			}
			if(view.progressTween == null)
			{
				view.progressTween = view.progressBar.gameObject.AddComponent<TweenNumber>();
			}
			view.progressTween.from = view.progressBar.getCurrentValue ();
			view.progressTween.to = value;
			// Duration is two seconds per full bar. For example, going from 20% to 70% takes 1
			// second.
			view.progressTween.duration = 2 * Mathf.Abs(value/100f - view.progressBar.getCurrentPercent());
			view.progressTween.ResetToBeginning();
			view.progressTween.PlayForward();
		}

		public void disposeMembers()
		{
			if(m_memberViews.Count <= 0)
			{
				return;
			}
			for(int i = 0, count = m_memberViews.Count;i < count;i ++)
			{
				// Each view is destroyed and the pool is emptied, so the next setMembers creates
				// new views from the prefab.
				UIWrapperHelper.instance.destroy(m_memberViews[i],true);
				m_memberViews[i] = null;
			}
			m_memberViews.Clear();
		}
	}
}
