/*
 * Shows a skill's level text and a row of star sprites, then re-centres the row. The number of
 * stars comes from the skill's rank config. setDetails does all the work, and onDispose releases
 * the layout, the stars and the label.
 */
namespace CyviDor
{
using com.bridano.v2.skill;

internal class SkillToggleStarWrapper : UIWrapper
{
    public LayoutWrapper m_layout;

    public System.Collections.Generic.List<UISpriteWrapper> m_starList;

    public UILabelWrapper m_levelTxt;

    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

        UIWrapperHelper.instance.dispose(this.m_layout, false, destroy, true);
        this.m_layout = null;

        UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.m_starList, false, destroy, true);
        this.m_starList = null;

        UIWrapperHelper.instance.dispose(this.m_levelTxt, false, destroy, true);
        this.m_levelTxt = null;
    }

    protected override void onInitWrapper()
    {
        base.onInitWrapper();
    }

    public void setDetails(ClientSkillInfo skillInfo)
    {
        CharSkillRankConfigData skillRankConfig = ConfigDataManagerCenter.getSkillRankConfig(skillInfo.id, skillInfo.ranklevel);
        // Rank 1 shows no stars. For example, getRank() of 3 gives starCount 2, so stars 1 and 2
        // show and any further stars hide.
        int starCount = skillRankConfig.getRank() - 1;
        int level = skillInfo.level;
        CharSkillConfigData charSkillConfigData = ConfigDataManagerCenter.getInstance().getData(45, skillInfo.id) as CharSkillConfigData;
        // Skills of type TYPE_AOYI get an empty level label. Every other type has its level
        // formatted through common string 873.
        if (charSkillConfigData.getType() == CharSkillConfigData.TYPE_AOYI)
        {
            this.m_levelTxt.text = string.Empty;
        }
        else
        {
            this.m_levelTxt.text = LanguageConfig.instance.getCommonString(873, new object[]
            {
                skillInfo.level
            });
        }
        for (int i = 0; i < this.m_starList.Count; i++)
        {
            int starNumber = i + 1;
            UISpriteWrapper star = this.m_starList[i];
            if (starCount >= starNumber)
            {
                star.show();
            }
            else
            {
                star.hide();
            }
        }
        // This runs after the show and hide calls, so the row is re-centred for the new number of
        // visible stars.
        this.m_layout.relayoutByGapWidth(0f, UIWidget.Pivot.Center);
    }
}
}
