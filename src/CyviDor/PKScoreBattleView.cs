/*
 * Holds the widgets of the score-match battle screen: name, power and level widgets for the left
 * and right sides, a time display, and lists of member head icons, names and HP bars. The lists
 * run in parallel, so entry i of each belongs to the same member slot. The mediator indexes names
 * and bars by the head-icon count, so they need at least that many entries. On dispose every
 * widget and each list is released through the shared helper and the reference is nulled.
 */
using System.Collections.Generic;

using UnityEngine;

namespace CyviDor
{
    public class PKScoreBattleView : UIWrapper
    {

        public UILabelWrapper leftNameLabel;
        public UISpriteLabelWrapper leftPowerLabel;
        public UISpriteWrapper leftLevelSpt;//picture
        public UILabelWrapper rightNameLabel;
        public UISpriteLabelWrapper rightPowerLabel;
        public UISpriteWrapper rightLevelSpt;//picture

        public BattleTime timeView;

        public List<UISpriteWrapper> memberHeadIcons = new List<UISpriteWrapper>();
        public List<UILabelWrapper> memberNames = new List<UILabelWrapper>();
        public List<UIProgressBarWrapper> memberHPBars = new List<UIProgressBarWrapper>();

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(leftNameLabel, false, destroy, true);
            leftNameLabel = null;
            UIWrapperHelper.instance.dispose(leftPowerLabel, false, destroy, true);
            leftPowerLabel = null;
            UIWrapperHelper.instance.dispose(leftLevelSpt, false, destroy, true);
            leftLevelSpt = null;
            UIWrapperHelper.instance.dispose(rightNameLabel, false, destroy, true);
            rightNameLabel = null;
            UIWrapperHelper.instance.dispose(rightPowerLabel, false, destroy, true);
            rightPowerLabel = null;
            UIWrapperHelper.instance.dispose(rightLevelSpt, false, destroy, true);
            rightLevelSpt = null;

            UIWrapperHelper.instance.dispose(memberHeadIcons, false, destroy, true);
            memberHeadIcons = null;
            UIWrapperHelper.instance.dispose(memberNames, false, destroy, true);
            memberNames = null;
            UIWrapperHelper.instance.dispose(memberHPBars, false, destroy, true);
            memberHPBars = null;

            UIWrapperHelper.instance.dispose(timeView, false, destroy, true);
            timeView = null;
        }
    }
}
