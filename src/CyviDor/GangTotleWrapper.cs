/*
 * Fills the gang summary panel from the gang controller's current gang data and routes four
 * buttons to notifications or a mediator. onInitWrapper builds one grid item per open row of
 * config table 152, in table order, and keeps the function buttons of rows 5 and 4. setDetails
 * writes name, level, fund, experience bar, member count and intro, then calls updateList so each
 * built item refreshes its state, which relies on onInitWrapper having filled m_mySelectList.
 * getItemByIndex returns an item's GameObject or a child object, optionally scrolling it into
 * view.
 */
using System.Collections.Generic;
using com.bridano.v2.enm;
using com.bridano.v2.gang;
using com.bridano.v2.utils;
using UnityEngine;
namespace CyviDor
{
    public class GangTotleWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public TextFieldWrapper m_nameTxt;
        public TextFieldWrapper m_IDTxt;
        public TextFieldWrapper m_LvTxt;
        public UIHorizonProgressBarWrapper m_expTxt;
        public TextFieldWrapper m_countTxt;
        public TextFieldWrapper m_MyJobTxt;
        public TextFieldWrapper m_myAttr30Txt;
        public TextFieldWrapper m_myContributeTxt;
        public TextFieldWrapper m_introTxt;
        public UIImageButtonWrapper m_btnModify;
        public UIImageButtonWrapper m_btnWeek;
        public UIImageButtonWrapper m_btnRank;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Filled only in onInitWrapper, in step with the index passed to activeItemAt, so a list
        /// index equals the grid position.
        /// </summary>
        protected List<GangTypeItemWrapper> m_mySelectList;
        public UIImageButtonWrapper m_btnScene;
        /// <summary>
        /// Set from the function buttons of table rows with ids 4 and 5; they stay null when those
        /// rows are closed or absent.
        /// </summary>
        private UIImageButtonWrapper m_btnSign;
        private UIImageButtonWrapper m_btnSalary;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_myAttr30Txt,false,destroy,true);
            m_myAttr30Txt = null;
			UIWrapperHelper.instance.dispose(m_MyJobTxt,false,destroy,true);
			m_MyJobTxt = null;
            UIWrapperHelper.instance.dispose(m_countTxt,false,destroy,true);
			m_countTxt = null;
            UIWrapperHelper.instance.dispose(m_btnScene,false,destroy,true);
            m_btnScene = null;
			UIWrapperHelper.instance.dispose(m_btnRank,false,destroy,true);
			m_btnRank = null;
			UIWrapperHelper.instance.dispose(m_btnWeek,false,destroy,true);
			m_btnWeek = null;
			UIWrapperHelper.instance.dispose(m_btnModify,false,destroy,true);
			m_btnModify = null;
            UIWrapperHelper.instance.dispose(m_btnSign, false, destroy, true);
            m_btnSign = null;
            UIWrapperHelper.instance.dispose(m_btnSalary, false, destroy, true);
            m_btnSalary = null;
			UIWrapperHelper.instance.dispose(m_nameTxt,false,destroy,true);
			m_nameTxt = null;
			UIWrapperHelper.instance.dispose(m_IDTxt,false,destroy,true);
			m_IDTxt = null;
			UIWrapperHelper.instance.dispose(m_countTxt,false,destroy,true);
			m_countTxt = null;
			UIWrapperHelper.instance.dispose(m_countTxt,false,destroy,true);
			m_countTxt = null;
			UIWrapperHelper.instance.dispose(m_MyJobTxt,false,destroy,true);
			m_MyJobTxt = null;

			UIWrapperHelper.instance.dispose(m_myContributeTxt,false,destroy,true);
			m_myContributeTxt = null;
			UIWrapperHelper.instance.dispose(m_introTxt,false,destroy,true);
			m_introTxt = null;
			UIWrapperHelper.instance.dispose(m_btnModify,false,destroy,true);
			m_btnModify = null;
			UIWrapperHelper.instance.dispose<GangTypeItemWrapper>(m_mySelectList,false,destroy,true);
			m_mySelectList = null;
			UIWrapperHelper.instance.dispose(m_ScrollWrapper,false,destroy,true);
			m_ScrollWrapper = null;
			UIWrapperHelper.instance.dispose(m_MyGrid,false,destroy,true);
			m_MyGrid = null;
		}
        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_btnScene.addListener(this);
            m_btnModify.addListener(this);
            m_btnWeek.addListener(this);
            m_btnRank.addListener(this);
            m_mySelectList = new List<GangTypeItemWrapper>();
            // A null table leaves m_mySelectList empty, so updateList then does nothing and
            // getItemByIndex returns null.
            Dictionary<int, BaseConfigData> gangActTable = ConfigDataManagerCenter.getInstance().getDataArray(152) ;
            if (gangActTable == null)
                return;
            int idx = 0; 
            foreach (GangActConfigData data in gangActTable.Values)
            {
                // Closed rows get no grid item, so idx counts only open rows; e.g. rows A, B
                // (closed), C give items at positions 0 and 1.
                if (!data.isOpen())
                    continue;
                GangTypeItemWrapper guideW = null;
                GameObject pItem = null;
                pItem = m_MyGrid.createItem();
                guideW = (GangTypeItemWrapper)pItem.GetComponent<GangTypeItemWrapper>();
                guideW.setDetails(data);
                m_MyGrid.activeItemAt(idx);  
                m_mySelectList.Add(guideW);

                // If several rows share id 5 or 4, the button of the later row is the one kept.
                if (data.getId() == 5)
                {
                    m_btnSalary = guideW.m_btnFun;
                   
                }
                else if (data.getId() == 4)
                {
                    m_btnSign = guideW.m_btnFun;
                
                }

                ++idx;
                
            }
            
        }

        public void updateList()
        {
            foreach (GangTypeItemWrapper item in m_mySelectList)
            {
                item.updateState();
            }
        }


        public void resetScroll()
        {
           // Scrolls to the top, then deactivates grid items; m_mySelectList keeps its entries.
           m_ScrollWrapper.scrollToTop(true);
           m_MyGrid.deactiveItems();
        } 
	    public void reset( ){
		    resetScroll();
		 
		 
		 }

        public void updateMy()
        {
            int cont = AppCC.instance.myPlayerController.getRoleData().getNumAttriBy(kValueType.enmValueType_GangContribute);
            m_myContributeTxt.m_content.text = cont.ToString();
        }

        public void setDetails()
        {
            ClientGangDetailInfo info = AppCC.instance.gangController.MyGangInfo();
            // Without gang info every label keeps its previous text and updateList is skipped.
            if (info == null)
            {
                return ;
            }

            // myInfo and boatCfg are used below without null checks, so the player must be in the
            // member list and config 132 must have a record for the current boat level.
            ClientGangMemberInfo myInfo = AppCC.instance.gangController.getGangMember(GameCommonInfo.MY_UID);
            BoatLvConfigData boatCfg = ConfigDataManagerCenter.getInstance().getData(132, info.general_info.boat_level) as BoatLvConfigData;
            BoatLvConfigData boatNextCfg = ConfigDataManagerCenter.getInstance().getData(132, info.general_info.boat_level+1) as BoatLvConfigData;
			m_nameTxt.m_content.text = ConfigDataManagerCenter.getServerMergeGangName(info.general_info.gang_name,info.general_info.gang_id,-1);
            m_LvTxt.m_label.text = info.general_info.boat_level.ToString();
            // When config 132 has no record for boat_level + 1, the content part of the level
            // field is shown; otherwise it is hidden.
            if (boatNextCfg == null)
            {
                m_LvTxt.m_content.show();
            }
            else
            {
                m_LvTxt.m_content.hide();
            }
            m_myAttr30Txt.m_content.text = info.fund.ToString();
            updateMy();
            int curExp = info.general_info.gang_exp;
            // The bar is relative to the level's experience range; e.g. range 100..199 with
            // gang_exp 150 gives 150 - 100 = 50 of 199 - 100 + 1 = 100, labelled 50/100.
            KeyValueVO exp = boatCfg.getExpRange();
            int needExp = curExp - exp.m_key;
            int upExp = exp.m_value - exp.m_key + 1;
            m_expTxt.setValue(needExp, 0, upExp, false);
            m_expTxt.setLableText(StringUtils.combine(needExp.ToString(), "/", upExp.ToString()));
            // When both ends of the range are equal, the label is replaced by common string 165,
            // while the bar keeps the computed values.
            if (exp.m_key == exp.m_value)
            {
                m_expTxt.setLableText(LanguageConfig.instance.getCommonString(165));
            }
			m_IDTxt.m_content.text =  LanguageConfig.instance.getCommonString(839,info.general_info.gang_id);
            int max = boatCfg.getMemberCount();
            int count = info.member_list.Count;
            m_countTxt.m_label.text = LanguageConfig.instance.getCommonString(838,count,max);
            CabinJobDescConfigData cabinJobCfg = ConfigDataManagerCenter.getInstance().getData(153, (int)myInfo.job) as CabinJobDescConfigData;
            m_MyJobTxt.m_content.text =  myInfo.week_active.ToString();
            m_introTxt.m_content.text = info.general_info.invitation;
            int in_joinValue = AppCC.instance.gangController.getGangSetValue(kGangSetting.kGangSetting_PkPower);
            string in_joinStr = in_joinValue.ToString();
            // A setting value of zero or less shows common string 2245 instead of the number.
            if (in_joinValue <= 0)
            {
                in_joinStr = LanguageConfig.instance.getCommonString(2245);
            }
            m_introTxt.m_content2.text =  in_joinStr;
			// Only these two job types see the modify button; every other job hides it.
			if(myInfo.job == kGangJobType.GangJobType_Captain  ||  myInfo.job == kGangJobType.kGangJobTypeDeputyHeader ){
				m_btnModify.show();
			}else{
				m_btnModify.hide();
			}
          updateList();
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Buttons are matched against the four registered in onInitWrapper; any other wrapper
            // falls through with no action.
            if (wrapper.Equals(m_btnModify))
            {
                //修改仙盟公告
                ApplicationFacade.getInstance().SendNotification("OPEN_MYGANG_WINDOW", 1);
            }
            else if (wrapper.Equals(m_btnRank))
            {
                GameFunction.showMediator("GANG_MEDIATOR");
            }
            else if (wrapper.Equals(m_btnScene))
            {
                ApplicationFacade.getInstance().SendNotification("ENTER_GANG_SCENE");
            }
            else if (wrapper.Equals(m_btnWeek))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_GANG_WEEK_AWARD");
            }
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public GameObject getItemByIndex(int index, bool bScrollTo, bool findBtn)
        {
            // Returns null when the list is not built or index is at or past its end.
            if (m_mySelectList != null && index < m_mySelectList.Count)
            {
                if (bScrollTo)
                {
                    // The first item scrolls to the top, the last to the bottom, any other to
                    // index / count; e.g. index 2 of 5 scrolls to 0.4.
                    if (index <= 0)
                    {
                        m_ScrollWrapper.scrollToTop(true);
                    }
                    else if (index >= m_mySelectList.Count - 1)
                    {
                        m_ScrollWrapper.scrollToBottom(true);
                    }
                    else
                    {
                        m_ScrollWrapper.scrollTo(0, (float)index / m_mySelectList.Count, true);
                    }
                }
				// With findBtn the function button is preferred. Otherwise, or when it is null,
				// the icon sprite is used, and failing that the item's own GameObject.
				if(findBtn && m_mySelectList[index].m_btnFun != null){
				return m_mySelectList[index].m_btnFun.gameObject;
				}else if(m_mySelectList[index].m_iconSP != null){
                return m_mySelectList[index].m_iconSP.gameObject;
			    	}else{
					return m_mySelectList[index].gameObject;
				}

            }
            return null;
        }
    }
}
