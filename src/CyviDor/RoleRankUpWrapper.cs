/*
 * Drives a role rank-up panel that shows big rank stars, the current rank's small inner stars,
 * each attribute's current value with the gain the next rank level adds, and the item costs for
 * that next level. setDetails, also reached through updateDetails, reads the role's rank level and
 * looks up rank rows for that level and the next in config table 26. It then refreshes the
 * attributes and stars, and refreshes the cost slots and submit button through updateNeed unless
 * it starts a small-star tween. onRankUpNoti either tweens the last small star of a completed rank
 * onto its big star or falls back to updateDetails(true). onInitWrapper must run before
 * setDetails, because it stores the attribute key on each label that setDetails reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.bridano.v2.enm;
namespace CyviDor
{
    internal class RoleRankUpWrapper : UIWrapper
        , IUIButtonWrapperEventListener
    {	
    	/// <summary>
    	/// Set to common string 216 when no next rank level exists and to 217 otherwise, but only
    	/// when no small-star animation is requested.
    	/// </summary>
    	public TextFieldWrapper m_confirmTxt;
    	/// <summary>
    	/// Big rank stars; onRankUpNoti maps rank r to index r-1, and setDetails passes the current
    	/// rank to every entry.
    	/// </summary>
    	public List<SkillStarWrapper> m_bigStarList = new List<SkillStarWrapper>();
    	/// <summary>
    	/// Attribute labels; onInitWrapper parses each label's name into the attribute key stored
    	/// as its param.
    	/// </summary>
    	public List<TextFieldWrapper> m_attriList = new List<TextFieldWrapper>();
    	public UIWrapper m_needContainer = null;
    	/// <summary>
    	/// Item cost slots that updateNeed fills in order; any cost beyond the slot count is
    	/// neither shown nor checked.
    	/// </summary>
    	public List<ButtonHookWrapper> m_HeadList = new List<ButtonHookWrapper>();
    	/// <summary>
    	/// Small inner stars for one rank; the first getMaxInnerStar entries are shown and the rest
    	/// hidden.
    	/// </summary>
    	public List<RankStarWrapper> m_smallStarList = new List<RankStarWrapper>();
    	/// <summary>
    	/// Holds the small stars and is hidden when the role has no next rank level.
    	/// </summary>
    	public LayoutWrapper m_starLayout;

    	int m_playStar = 0;
    	
    	public UIImageButtonWrapper m_btnSubmit;
    	public UIImageButtonWrapper m_btnClose;
    	
    	public UIWrapper m_rankTipsWrapper = null;	//tips
    	public UIButtonWrapper m_btnNormal = null;	//tips normal
    	public UIButtonWrapper m_btnJump = null;	//tips jump
    	public UIButtonWrapper m_btnRun = null;	//tips run
    	public ButtonHookWrapper m_itemGetHook = null;
        /// <summary>
        /// Base dispose runs first, then each list and child wrapper is passed to UIWrapperHelper
        /// with the caller's destroy flag and its field is set to null.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            
            UIWrapperHelper.instance.dispose<SkillStarWrapper>(m_bigStarList, false, destroy, true);
            m_bigStarList = null;
            
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_attriList, false, destroy, true);
            m_attriList = null;

            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_HeadList, false, destroy, true);
            m_HeadList = null;

            UIWrapperHelper.instance.dispose<RankStarWrapper>(m_smallStarList, false, destroy, true);
            m_smallStarList = null;
            
            UIWrapperHelper.instance.dispose(m_confirmTxt, false, destroy, true);
            m_confirmTxt = null;

            UIWrapperHelper.instance.dispose(m_needContainer, false, destroy, true);
            m_needContainer = null;

            UIWrapperHelper.instance.dispose(m_starLayout, false, destroy, true);
            m_starLayout = null;

            UIWrapperHelper.instance.dispose(m_btnSubmit, false, destroy, true);
            m_btnSubmit = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_rankTipsWrapper, false, destroy, true);
            m_rankTipsWrapper = null;

            UIWrapperHelper.instance.dispose(m_btnNormal, false, destroy, true);
            m_btnNormal = null;

            UIWrapperHelper.instance.dispose(m_btnJump, false, destroy, true);
            m_btnJump = null;

            UIWrapperHelper.instance.dispose(m_btnRun, false, destroy, true);
            m_btnRun = null;

            UIWrapperHelper.instance.dispose(m_itemGetHook, false, destroy, true);
            m_itemGetHook = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            
            m_btnSubmit.addListener(this);
            foreach (var p_attri in m_attriList)
            {
            	// Skips "attri" plus one more character, so "attri_5" gives "5" and key 5;
            	// int.Parse throws if the remainder is not a number.
            	string keyStr = p_attri.name.Substring("attri".Length+1);
            	int key = int.Parse(keyStr);
            	// setDetails reads this key back with getParam to look up attribute totals.
            	p_attri.setParam(key);
            }
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
			if(wrapper.Equals(m_btnSubmit) ) 
			{
				// The current rank level is stored on the button's image label before the request
				// notification goes out.
				RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
				int rankLevel = data.getRoleRankLevel();
				m_btnSubmit.m_imageLabel.setParam(rankLevel);
				// Only the submit button reacts; the rank-up request leaves as a "ROLE_RANK_UP_DO"
				// notification.
				ApplicationFacade.getInstance().SendNotification("ROLE_RANK_UP_DO");
			}
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        	
        }
        
        /// <summary>
        /// Adds the rank's extra addons to the role's growth attributes key by key, so growth
        /// {1:100} with extras (1,20),(2,5) gives {1:120, 2:5}; a null config yields an empty map,
        /// so setDetails reads every key as 0.
        /// </summary>
        Dictionary<int, int> getTotleAttriList(RoleRankConfigData config)
        {
        	Dictionary<int, int> attriList = null;
        	if(config == null)
        	{
        		attriList = new Dictionary<int, int>();
        		return attriList;
        	}

        	
        	RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        	// The growth id and the extras depend on the role's own config id as well as on the
        	// rank row.
        	int growId = config.getGrowIdBy(data.getConfigID());
        	attriList = RoleUtility.getGrowAttriList(data.getLevel(), growId);

        	List<KeyValueVO> extraList = config.getExtraAddonListBy(data.getConfigID());
        	foreach (var vo in extraList)
        	{
        		if(attriList.ContainsKey(vo.m_key))
        		{
        			int v = attriList[vo.m_key];
        			attriList[vo.m_key] = vo.m_value + v;
        		}
        		else
        			attriList[vo.m_key] = vo.m_value;
        	}
        	
        	return attriList;
        }
        public bool setRankTips()
        {
        	return false;
        }
        /// <summary>
        /// Compares the rank row for the current level with the row one level below it.
        /// </summary>
        public void onRankUpNoti()
        {
        	RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			
			int preRankLevel = data.getRoleRankLevel();
			RoleRankConfigData configRank = ConfigDataManagerCenter.getInstance().getData(26, preRankLevel) as RoleRankConfigData;
			RoleRankConfigData configRankPre = ConfigDataManagerCenter.getInstance().getData(26, preRankLevel-1) as RoleRankConfigData;
			
			// A null lower row, as at the first level, or an unchanged rank goes to
			// updateDetails(true); otherwise the big star for the lower rank, at index rank-1,
			// becomes the tween target.
			if(configRankPre != null && configRankPre.getRank() < configRank.getRank())
			{
				//rank
				SkillStarWrapper preRank = m_bigStarList[configRankPre.getRank()-1];
				int preInner = configRankPre.getInnerLevel();
				
				// Example: lower rank with 5 max inner stars, inner level 5 and 6 small stars
				// gives stars 1–5 with background and foreground, star 6 hidden, and star 5 as the
				// tween start.
				int totle = configRankPre.getMaxInnerStar();
				//star 播放
				int smallCount = m_smallStarList.Count;
				RankStarWrapper lastSmallStar = null;
				for(int i = 0; i < smallCount; i++)
				{
					int id = i + 1;	
					if(id <= totle)
					{
						m_smallStarList[i].showBackground();
						// Each visible star's foreground is put back at its local origin before
						// the fill pass.
						m_smallStarList[i].foreground.transform.localPosition = Vector3.zero;
						if(id <= preInner)
						{
							m_smallStarList[i].showForeground();
							if(id == preInner)
							{
								lastSmallStar = m_smallStarList[i];
							}
						}
					}
					else
					{
						m_smallStarList[i].hide();
					}
				}
				// Re-centres the visible stars with a gap width of 2 after the show/hide pass.
				m_starLayout.relayoutByGapWidth(2f, UIWidget.Pivot.Center);
				m_starLayout.show();
				
				// If the inner level is 0 or exceeds the small star count, no start star is picked
				// and no tween plays.
				if(lastSmallStar != null)
				{
					lastSmallStar.onSmallUpStart();
					UITweenerWrapperQueueParams p_tweeenerQueueParams = new UITweenerWrapperQueueParams();
					p_tweeenerQueueParams.addCompareKeyValue("ROLE_RANK_UP_SMALL", preInner);
					p_tweeenerQueueParams.addCompareKeyValue("ROLE_RANK_UP_BIG", configRankPre.getRank());
					// The tween's "ps" and "pe" points are the small and big stars' world
					// positions, each offset by -40 pixels in y and -1 pixel in z through
					// pixelToGlobal.
					p_tweeenerQueueParams.setTweenerProperty(string.Empty, "ps", lastSmallStar.transform.position + new Vector3(0, UIWrapperLayout.instance.pixelToGlobal(-40), -UIWrapperLayout.instance.pixelToGlobal(1)));
					p_tweeenerQueueParams.setTweenerProperty(string.Empty, "pe", preRank.transform.position + new Vector3(0, UIWrapperLayout.instance.pixelToGlobal(-40), -UIWrapperLayout.instance.pixelToGlobal(1)));
					// The end of step 3 notifies the small star, and the ends of steps 5 and 6
					// notify the big star.
					p_tweeenerQueueParams.addStaticStepEndNotificationParam((int)UITweenerWrapperDefines.TweenerQueueStaticStepParams.ROUND_QUEUE_RELATED_STEP_3
						, lastSmallStar);
					p_tweeenerQueueParams.addStaticStepEndNotificationParam((int)UITweenerWrapperDefines.TweenerQueueStaticStepParams.ROUND_QUEUE_RELATED_STEP_5
						, preRank);
					p_tweeenerQueueParams.addStaticStepEndNotificationParam((int)UITweenerWrapperDefines.TweenerQueueStaticStepParams.ROUND_QUEUE_RELATED_STEP_6
						, preRank);
					
					UITweenerWrapperManager.instance.playTweenerQueueDX("RolePF", 
						(int)CyviDor.UITweenerWrapperDefines.FairyExpWrapperTweenerID.ROLE_RANK_UP, false,
						p_tweeenerQueueParams, null, false);
				}
			}
			else
			{
				updateDetails(true);
			}
        }
        
        /// <summary>
        /// Forwards to setDetails unchanged.
        /// </summary>
        public void updateDetails(bool playSmallAnimation = false)
        {
			setDetails(playSmallAnimation);
        }
				
        /// <summary>
        /// With playSmallAnimation true, the confirm text and attribute labels are left as they
        /// are, and the small-star tween may replace the cost refresh.
        /// </summary>
        public void setDetails(bool playSmallAnimation = false)
        {
        	RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        	
			int rankLevel = data.getRoleRankLevel();
			RoleRankConfigData configRank = ConfigDataManagerCenter.getInstance().getData(26, rankLevel) as RoleRankConfigData;
			Dictionary<int, int> totleAttriList = getTotleAttriList(configRank);

			RoleRankConfigData configRankNext = ConfigDataManagerCenter.getInstance().getData(26, rankLevel+1) as RoleRankConfigData;
			
			//可进阶
			bool isFull = false;
			// With no next row the role is at max level: the star layout hides, isFull is set and
			// the current row is reused as the next one, so every addon computes to 0 and
			// updateNeed disables submit.
			if(configRankNext == null)
			{
				m_starLayout.hide();
				isFull = true;
				configRankNext = configRank;
				

				if(!playSmallAnimation)
					m_confirmTxt.m_label.text = LanguageConfig.instance.getCommonString(216);
			}
			else
			{
				m_starLayout.show();
				if(!playSmallAnimation)
					m_confirmTxt.m_label.text = LanguageConfig.instance.getCommonString(217);
				
			}

			if(!playSmallAnimation)
			{
				// Example: totals of 100 before and 130 after for a key with a real value of 250
				// pass 250 and 30 to getCurAndAddonStr; a key missing from either map counts as 0.
				Dictionary<int, int> afterAttriList = getTotleAttriList(configRankNext);
				RoleData p_data = AppCC.instance.myPlayerController.getRoleData();
				foreach (var p_wrapper in m_attriList)
				{
					int key = (int)p_wrapper.getParam();
					int before = 0;	
					if(totleAttriList.ContainsKey(key))
						before = totleAttriList[key];

					// The current value comes from the role's real PK attribute, not from the rank
					// totals.
					int cur = p_data.getRealPkAttr((kPKAttr)key);

					int after = 0;
					if(afterAttriList.ContainsKey(key))
						after = afterAttriList[key];

					int addon = after - before;
					p_wrapper.m_label.text = UIUtility.getCurAndAddonStr(cur, addon, false, "+");
				}
				
			}
				
				
			//设置Rank
			int rank = configRank.getRank();
			SkillStarWrapper preRank = null;
			// Every big star gets the same rank and icon scale; the last one whose isStepWait
			// returns true becomes the tween target.
			for(int i = 0; i < m_bigStarList.Count; i++)
			{
				SkillStarWrapper starWrapper = m_bigStarList[i];
				
				starWrapper.setDetails(rank, configRank.geticonScale(), playSmallAnimation);
				if(m_bigStarList[i].isStepWait())
				{
					preRank = m_bigStarList[i];
				}
			}
			
			int totle = configRank.getMaxInnerStar();
			//inner 设置
			int preInner = configRank.getInnerLevel() -1;
			
			//star 播放
			int smallCount = m_smallStarList.Count;
			RankStarWrapper lastSmallStar = null;
			for(int i = 0; i < smallCount; i++)
			{
				int id = i + 1;	
				if(id <= totle)
				{
					m_smallStarList[i].showBackground();
					m_smallStarList[i].foreground.transform.localPosition = Vector3.zero;
					if(id <= preInner)
					{
						m_smallStarList[i].showForeground();
						if(playSmallAnimation && id == preInner)
						{
							lastSmallStar = m_smallStarList[i];
						}
					}
				}
				else
				{
					m_smallStarList[i].hide();
				}
			}
			m_starLayout.relayoutByGapWidth(2f, UIWidget.Pivot.Center);
			// The tween needs a start star, the animation flag and a waiting big star; when it
			// starts, the costs and submit state are not refreshed here.
			if(lastSmallStar != null && playSmallAnimation && preRank != null)
			{
				lastSmallStar.onSmallUpStart();
				 preRank.onSmallUpStart();
				UITweenerWrapperQueueParams p_tweeenerQueueParams = new UITweenerWrapperQueueParams();
				p_tweeenerQueueParams.addCompareKeyValue("ROLE_RANK_UP_SMALL", preInner);
				p_tweeenerQueueParams.addCompareKeyValue("ROLE_RANK_UP_BIG", configRank.getRank());
				// Same start and end points as in onRankUpNoti, but with no y offset.
				p_tweeenerQueueParams.setTweenerProperty(string.Empty, "ps", lastSmallStar.transform.position + new Vector3(0, UIWrapperLayout.instance.pixelToGlobal(0), -UIWrapperLayout.instance.pixelToGlobal(1)));
				p_tweeenerQueueParams.setTweenerProperty(string.Empty, "pe", preRank.transform.position + new Vector3(0, UIWrapperLayout.instance.pixelToGlobal(0), -UIWrapperLayout.instance.pixelToGlobal(1)));
				// The end of step 0 notifies the small star; optional steps PE3 and PE4 notify the
				// big star.
				p_tweeenerQueueParams.addStaticStepEndNotificationParam(0
					, lastSmallStar);
				p_tweeenerQueueParams.addStaticStepOptionalNotificationParam(UITweenerWrapperDefines.TweenerQueueOptionalStepParams.ROUND_QUEUE_OPTIONAL_PE3
					, preRank);
				p_tweeenerQueueParams.addStaticStepOptionalNotificationParam(UITweenerWrapperDefines.TweenerQueueOptionalStepParams.ROUND_QUEUE_OPTIONAL_PE4
					, preRank);
				
				UITweenerWrapperManager.instance.playTweenerQueueDX("RolePF", 
					(int)UITweenerWrapperDefines.FairyExpWrapperTweenerID.ROLE_RANK_UP_SMALL, false,
					p_tweeenerQueueParams, null, false);
					
			}
			else
			{
				setRankTips();
				updateNeed(configRankNext, isFull);
			}
        }
        
        /// <summary>
        /// Builds the cost list from the next row's consume key and value and shows item costs in
        /// the slots in order.
        /// </summary>
        void updateNeed(RoleRankConfigData configRankNext, bool isFull)
        {
			List<KeyValueVO> consumeList = ConsumeUtility.getComsumeList(configRankNext.getConsmue().m_key, configRankNext.getConsmue().m_value);
			int showId = 0;
			bool isEnough = true;
			foreach (var consume in consumeList)
			{
				//item 滿了
				if(showId >= m_HeadList.Count)
					break;

				int storeLevel = ConsumeUtility.getMyCountBy(consume.m_key, string.Empty);
				if(!ItemConfigData.isItemRange(consume.m_key))
				{

					
				}
				else
				{
					ButtonHookWrapper itemWrapper = m_HeadList[showId];
					UIUtility.hookLazyObject(consume.m_key, consume.m_value, itemWrapper, false);
					
					UIUtility.setNeedFormat(itemWrapper.m_labelTxt, consume.m_value, string.Empty, string.Empty);  
					UIUtility.setOwnFormat(itemWrapper.m_Txt, storeLevel, "none", string.Empty);
					//不足
					if(consume.m_value > storeLevel && !isFull)
					{
						isEnough  = false;
						itemWrapper.m_Txt.startErrorFlash();
					}
					else
					{
						itemWrapper.m_Txt.setOrignalColor();
					}
					showId++;
				}
			}
			
			
			// Submit stays disabled at max level even when every cost is met.
			if(isEnough && !isFull)
			{
				m_btnSubmit.isEnabled = true;
			}
			else
			{
				m_btnSubmit.isEnabled = false;
			}
			
        }
    }
}
