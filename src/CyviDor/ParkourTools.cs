/*
 * Manages a toolbar of gear icons that slide between three anchors (last, current, next), plus one
 * separate accelerator icon. Gear icons are cloned from a template on demand into a pool that only
 * grows. initGears shows the first gearsCount icons at the next anchor and hides the rest, and
 * updateGears then tweens each icon to an anchor chosen by its position relative to the given
 * index. Press and release callbacks are stored, so icons cloned later get the same handlers as
 * existing ones.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using CyviDor;

namespace CyviDor
{	
	/// <summary>
	/// 跑酷工具栏UI封装
	/// </summary>
	public class ParkourTools : UIWrapper
	{		
		public BattleToolIcon		ToolAccGears				= null;
		public ParkourToolIcon		ToolGearsTemplate			= null;
		public Transform			gearsLocLast				= null;
		public Transform			gearsLocCur					= null;
		public Transform			gearsLocNext				= null;

		//skillpnltool
		private UIStatic.UIDelegate<ParkourToolIcon> m_pressedCallback			= null;
		private UIStatic.UIDelegate<ParkourToolIcon> m_releasedCallback			= null;
		/// <summary>
		/// Pool of cloned gear icons. Entries past the current gearsCount stay in the list, hidden
		/// and with index -1, so a later initGears can reuse them.
		/// </summary>
		private List<ParkourToolIcon>				 m_toolGearsList			= new List<ParkourToolIcon>();

		#region UIWidget

		protected override void onDispose( bool destroy )
		{			
			base.onDispose(destroy);

			// UI
			UIWrapperHelper.instance.dispose(ToolAccGears, true, destroy, true);
			ToolAccGears = null;
			
			UIWrapperHelper.instance.dispose(ToolGearsTemplate, true, destroy, true);
			ToolGearsTemplate = null;

			UIWrapperHelper.instance.dispose(m_toolGearsList, true, destroy, true);
			m_toolGearsList = null;

			gearsLocLast = null;
			gearsLocCur = null;
			gearsLocNext = null;

			//skillpnltool
			m_pressedCallback		= null;
			m_releasedCallback		= null;
		}

		#endregion 	
		
		/// <summary>
		/// Stores the callback for gears cloned later and pushes it to every gear already in the
		/// pool.
		/// </summary>
		public void setPressedCallback(UIStatic.UIDelegate<ParkourToolIcon> callback)
		{
			m_pressedCallback = callback;

			if( m_toolGearsList.Count > 0 )
			{
				int count = m_toolGearsList.Count;
				for( int i = 0; i < count; ++i )
				{
					m_toolGearsList[i].setPressedCallback(m_pressedCallback);
				}
			}
		}
		
		/// <summary>
		/// Same pattern as setPressedCallback, for release events.
		/// </summary>
		public void setReleasedCallback(UIStatic.UIDelegate<ParkourToolIcon> callback)
		{
			m_releasedCallback = callback;
			
			if( m_toolGearsList.Count > 0 )
			{
				int count = m_toolGearsList.Count;
				for( int i = 0; i < count; ++i )
				{
					m_toolGearsList[i].setReleasedCallback(m_releasedCallback);
				}
			}
		}

		#region SkillToolsView

		public void initView()
		{			
			ToolAccGears.initView();
			ToolGearsTemplate.hide();
		}
		
		public void initGears(int gearsCount,bool accGears)
		{
			//转齿
			int count = m_toolGearsList.Count;
			// The loop covers the larger of pool size and requested count. With a pool of 5 and
			// gearsCount 3, gears 0-2 are shown and 3-4 hidden; with gearsCount 7, gears 0-4 are
			// reused and 5-6 are cloned.
			if (count < gearsCount)
			{
				count = gearsCount;
			}

			for( int i = 0; i < count; ++i )
			{	
				if( i < gearsCount )
				{
					if( i >= m_toolGearsList.Count )
					{
						m_toolGearsList.Add(createToolGears());
						// New clones get whatever callbacks are stored, which are null if the
						// setters have not run yet.
						m_toolGearsList[i].setPressedCallback(m_pressedCallback);
						m_toolGearsList[i].setReleasedCallback(m_releasedCallback);
					}
					
					m_toolGearsList[i].show();
					m_toolGearsList[i].index = i;
					// Every shown gear starts at the next anchor, and updateGears moves it from
					// there.
					m_toolGearsList[i].transform.localPosition = gearsLocNext.localPosition;
					// The sprite name is "A" followed by the index, so gear 2 uses sprite "A2".
					m_toolGearsList[i].m_icon.spriteName = string.Format("A{0}", i);
				}
				else
				{
					if( i < m_toolGearsList.Count )
					{
						m_toolGearsList[i].index = -1;
						m_toolGearsList[i].hide();
					}
				}
			}            

			//氮气
			if( accGears )
			{    
				ToolAccGears.show();
			}    
			else 
			{
				ToolAccGears.hide();
			}
		} 

		public void showGears()
		{            
			if( m_toolGearsList.Count > 0 )
			{
				int count = m_toolGearsList.Count;
				for( int i = 0; i < count; ++i )
				{
					// Shows every pooled icon, including those that initGears hid past gearsCount.
					m_toolGearsList[i].show();
				}
			}
		} 

		public void hideGears()
		{
			if( m_toolGearsList.Count > 0 )
			{
				int count = m_toolGearsList.Count;
				for( int i = 0; i < count; ++i )
				{
					m_toolGearsList[i].hide();
				}
			}
		} 

		protected ParkourToolIcon createToolGears()
		{
			// Clones under this toolbar's own GameObject and activates the copy, because initView
			// hides the template.
			GameObject go = UIWrapperHelper.instance.clone(ToolGearsTemplate.gameObject, gameObject);
			go.SetActive(true);
			ParkourToolIcon toolIcon = go.GetComponent<ParkourToolIcon>();
			toolIcon.initWrapperImmediate();
			toolIcon.initTween();
			return toolIcon;
		}

		/// <summary>
		/// An index past the pool leaves every gear where it is. Gears before the current one go to
		/// the "last" slot and later ones to the "next" slot. Only the current gear and its immediate
		/// neighbours get false as the second tweenTo argument.
		/// </summary>
		public void updateGears(int gearsIndex)
		{
			int count = m_toolGearsList.Count;
			if( gearsIndex >= count )
			{
				return ;
			}

			// A negative gearsIndex sends every gear to the next anchor.
			for( int i = 0; i < count; ++i )
			{
				// Depth is +i up to the current gear and -i after it. With gearsIndex 2 the depths
				// are 0, 1, 2, -3, -4.
				if( i < gearsIndex - 1 )
				{	
					m_toolGearsList[i].tweenTo(gearsLocLast.localPosition,true);	
					m_toolGearsList[i].localDepth = i;
				}
				else if( i == gearsIndex - 1 )
				{
					m_toolGearsList[i].tweenTo(gearsLocLast.localPosition,false);	
					m_toolGearsList[i].localDepth = i;
				}
				else if( i == gearsIndex ) 
				{	
					m_toolGearsList[i].tweenTo(gearsLocCur.localPosition,false);	
					m_toolGearsList[i].localDepth = i;
				}
				else if( i == gearsIndex + 1 ) 
				{
					m_toolGearsList[i].tweenTo(gearsLocNext.localPosition,false);
					m_toolGearsList[i].localDepth = -i;
				}
				else
				{
					m_toolGearsList[i].tweenTo(gearsLocNext.localPosition,true);
					m_toolGearsList[i].localDepth = -i;
				}
			}
		}

		#endregion
	}
}
