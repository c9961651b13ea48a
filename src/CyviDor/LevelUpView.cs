/*
 * Builds the level-up panel. On init, each attribute field takes its attribute id from its name
 * and stores it as its param and as its movie-clip frame. reset hides every attribute field and
 * the level hook, and fills the header with the role's name and career head. setDetails then
 * shows, for each field, the role's current real attribute value and the growth difference between
 * the old level and the current level. It also shows the current level and a titled label.
 * setDetails casts each field's param, so onInitWrapper has to have run first.
 */
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// Shows old and new level attributes. Each attribute field's name ends in its attribute id
    /// after the "attri_" prefix.
    /// </summary>
    public class LevelUpView : UIWrapper
    {
        public UILabelWrapper m_label;

        public TextFieldWrapper m_headInfoTxt;

        public AnimationNumberWrapper m_nextLvHook;

	    /// <summary>
	    /// Each field's GameObject name must follow the "attri_" pattern, since onInitWrapper
	    /// parses its id from there.
	    /// </summary>
	    public List<TextFieldWrapper> m_attrList;
        

    	/// <summary>
    	/// Click target for the whole panel; LevelUpMediator attaches its close handler to this
    	/// sprite's GameObject.
    	/// </summary>
    	public UISpriteWrapper m_clickMask;

        protected override void onDispose(bool destroy = false)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_label, false, destroy, true);
            this.m_label = null;
            UIWrapperHelper.instance.dispose(this.m_headInfoTxt, false, destroy, true);
            this.m_headInfoTxt = null;
            UIWrapperHelper.instance.dispose(this.m_nextLvHook, false, destroy, true);
            this.m_nextLvHook = null;
            // The list overload disposes each field in m_attrList before the list reference is
            // dropped.
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_attrList, false, destroy, true);
            this.m_attrList = null;
            UIWrapperHelper.instance.dispose(this.m_clickMask, false, destroy, true);
            this.m_clickMask = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            for (int i = 0; i < m_attrList.Count; ++i)
            {
                TextFieldWrapper wrapper = m_attrList[i];
                // A field named "attri_5" gives attribute 5; a suffix that is not a number makes
                // int.Parse throw.
                string attrStr = wrapper.name.Substring("attri_".Length);
                int attr = int.Parse(attrStr);
                // The attribute id is used as the frame number, so each field shows the icon for
                // its own attribute.
                wrapper.m_MovieClip.gotoAndStop(attr);
                // Stored so setDetails can read the id back through getParam without parsing the
                // name again.
                wrapper.setParam(attr);
            }
        }

        public void reset()
        {
            foreach (TextFieldWrapper wrapper in this.m_attrList)
            {
                wrapper.hide();
            }
            this.m_nextLvHook.hide();

            this.m_headInfoTxt.m_label.text = AppCC.instance.myPlayerController.getRoleData().getName();
            this.m_headInfoTxt.m_bgSP.spriteName = RoleData.getCareerHeadStr(AppCC.instance.myPlayerController.getRoleData().getCareer());
            // Left empty until setDetails writes the old-level line into it.
            this.m_headInfoTxt.m_content.text = string.Empty;
        }

        /// <summary>
        /// oldLv is the level before the gain; the shown gain is growth at the current level minus
        /// growth at oldLv.
        /// </summary>
        public void setDetails(int oldLv)
        {
            int roleLevel = AppCC.instance.myPlayerController.getRoleData().getLevel();
            RoleData mydata = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            // The growth id comes from the rank config (table 26) for the role's rank, chosen by
            // the role's config id.
            int curRank = mydata.getRoleRankLevel();

            RoleRankConfigData rankdata = ConfigDataManagerCenter.getInstance().getData(26, curRank) as RoleRankConfigData;
            int nCurGrow = rankdata.getGrowIdBy(mydata.getConfigID());

            // Both tables use the same growth id, so the difference reflects only the level
            // change.
            System.Collections.Generic.Dictionary<int, int> oldGrowAttrs = RoleUtility.getGrowAttriList(oldLv, nCurGrow);
            System.Collections.Generic.Dictionary<int, int> newGrowAttrs = RoleUtility.getGrowAttriList(roleLevel, nCurGrow);

            this.m_headInfoTxt.m_content.text = LanguageConfig.instance.getCommonString(873, oldLv);
            this.m_nextLvHook.show();
            this.m_nextLvHook.setNum(roleLevel, roleLevel);
            foreach (TextFieldWrapper wrapper in this.m_attrList)
            {
                // Reads the id stored in onInitWrapper; the cast relies on that param being an
                // int.
                int attr = (int)wrapper.getParam();
                // The label shows the full current attribute, while the content below shows only
                // the growth gained.
                int value = mydata.getRealPkAttr((com.bridano.v2.enm.kPKAttr)attr);
                wrapper.m_label.text = value.ToString();
                int oldValue = 0;
                if (oldGrowAttrs.ContainsKey(attr))
                {
                    oldValue = oldGrowAttrs[attr];
                }
                int newValue = 0;
                if (newGrowAttrs.ContainsKey(attr))
                {
                    newValue = newGrowAttrs[attr];
                }
                // Attributes missing from a growth table count as 0. Example: 40 at the old level
                // and 52 now show 12.
                int increase = newValue - oldValue;
                wrapper.m_content.text = increase.ToString();

                wrapper.show();
            }            

            string playerName = AppCC.instance.myPlayerController.getRoleData().getName();
            // The title is built from the role's name and its current level, not from oldLv.
            this.m_label.text = LanguageConfig.instance.getCommonString(291, playerName, roleLevel);
        }
    }
}
