/*
 * Shows a career-specific big-skill splash: a career portrait and background, a speed line, and
 * left and right line strips, all clipped by a mask panel. Every public method except initView
 * does nothing unless bUse is set. setCareer loads the mask texture and three atlases on demand,
 * keeps them in fields, and points each sprite at its atlas and sprite name. clear blanks only the
 * portrait and background, while dispose() drops all atlas and texture references and blanks every
 * sprite. onDispose is the wrapper teardown that releases the child widgets themselves.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class BattleBigSkill : UIWrapper
    {
        public bool bUse;//检测是否使用
        public const string BIG_SKILL_ATLAS = "bigskill";
        public const string BIG_SKILL_IMAGE_ATLAS = "bigskill_{0}";
        public const string BIG_SKILL_BG_ATLAS = "bigskill_{0}bg";
        public const string BIG_SKILL_CAREER_IMG = "bigskill_{0}";
        public const string BIG_SKILL_CAREER_BG = "bigskill_{0}_bg";
        public const string BIG_SKILL_SPEED_LINE = "suduxian";
        /// <summary>
        /// The two placeholders are the side (1 left, 2 right) and the 1-based line position, so
        /// the third right line is bigskill_bulinbulin-2-3.
        /// </summary>
        public const string BIG_SKILL_LINE = "bigskill_bulinbulin-{0}-{1}";
        public const string BIG_SKILL_MASK = "bigskill_mask";
        public UIAtlas bigSkillAtlas;
        public UIAtlas bigSkillImageAtlas;
        public UIAtlas bigSkillBgAtlas;
        public Texture2D bigSkillMask;
        public UIPanel maskPanel;
        public UISpriteWrapper careerImage;
        public UISpriteWrapper careerBg;
        public UISpriteWrapper speedLine;
        public List<UISpriteWrapper> leftLines = new List<UISpriteWrapper>();
        public List<UISpriteWrapper> rightLines = new List<UISpriteWrapper>();

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            // Each child widget, both line lists and the mask texture are released through the
            // helper; the three atlases are only unreferenced.
            UIWrapperHelper.instance.dispose(careerImage, false, destroy, true);
            careerImage = null;
            UIWrapperHelper.instance.dispose(careerBg, false, destroy, true);
            careerBg = null;
            UIWrapperHelper.instance.dispose(speedLine, false, destroy, true);
            speedLine = null;
            UIWrapperHelper.instance.dispose< UISpriteWrapper >(leftLines, false, destroy, true);
            leftLines = null;
            UIWrapperHelper.instance.dispose< UISpriteWrapper >(rightLines, false, destroy, true);
            rightLines = null;
            UIWrapperHelper.instance.dispose(maskPanel, false, destroy, true);
            maskPanel = null;
            UIWrapperHelper.instance.dispose(bigSkillMask, false, destroy, true);
            bigSkillMask = null;
            bigSkillAtlas = null;
            bigSkillImageAtlas = null;
            bigSkillBgAtlas = null;
        }

        public void initView()
        {
            // Blanks the portrait first, then hides the whole wrapper until a skill is shown.
            clear();
            hide();
        }

        public void setCareer(int career)
        {
            if (!bUse)
            {
                return;
            }
            // Each asset is loaded synchronously only while its field is null, so repeated calls
            // reuse the cached one; dispose() nulls the fields, so the next call loads again.
            if (bigSkillMask == null)
            {
                string tPath = string.Format(ResourcePath.getUIIconPathWithExtendsion("Icon/bigskill/{0}", "png"), BIG_SKILL_MASK);
                bigSkillMask = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<Texture>(LoadApplicationController.LoadAssetType.Texture, tPath, tPath, false, false, false) as Texture2D;
            }
            // The mask is set on the panel on every call, including after dispose() cleared it.
            maskPanel.clipTexture = bigSkillMask;
            if (bigSkillAtlas == null)
            {
                string path = string.Format(ResourcePath.BIG_SKILL_ATLAS_PATH, BIG_SKILL_ATLAS);
                bigSkillAtlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, path, path, false, false, false);
            }
            if (bigSkillImageAtlas == null)
            {
                // For career 3 the portrait atlas is bigskill_3 and the background atlas is
                // bigskill_3bg, both formatted into the shared atlas path.
                string path = string.Format(ResourcePath.BIG_SKILL_ATLAS_PATH, string.Format(BIG_SKILL_IMAGE_ATLAS, career));
                bigSkillImageAtlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, path, path, false, false, false);
            }
            if (bigSkillBgAtlas == null)
            {
                string path = string.Format(ResourcePath.BIG_SKILL_ATLAS_PATH, string.Format(BIG_SKILL_BG_ATLAS, career));
                bigSkillBgAtlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, path, path, false, false, false);
            }

            careerImage.atlas = bigSkillImageAtlas;
            // The sprite names inside those atlases for career 3 are bigskill_3 and bigskill_3_bg.
            careerImage.spriteName = string.Format(BIG_SKILL_CAREER_IMG, career);
            careerBg.atlas = bigSkillBgAtlas;
            careerBg.spriteName = string.Format(BIG_SKILL_CAREER_BG, career);
            speedLine.atlas = bigSkillAtlas;
            speedLine.spriteName = BIG_SKILL_SPEED_LINE;
            
            int total = 0;
            int index = 0;
            total = leftLines.Count;
            // Line sprites are named by list position, so the order of leftLines and rightLines
            // must match the numbering of the atlas frames.
            for (index = 0; index < total; index++)
            {
                leftLines[index].atlas = bigSkillAtlas;
                leftLines[index].spriteName = string.Format(BIG_SKILL_LINE, 1, (index + 1));
            }
            total = rightLines.Count;
            for (index = 0; index < total; index++)
            {
                rightLines[index].atlas = bigSkillAtlas;
                rightLines[index].spriteName = string.Format(BIG_SKILL_LINE, 2, (index + 1));
            }
        }

        public void clear()
        {
            if (!bUse)
            {
                return;
            }
            // Only the sprite names are blanked; atlases, the speed line and the lines keep their
            // references.
            careerImage.spriteName = string.Empty;
            careerBg.spriteName = string.Empty;
        }

        public void dispose()
        {
            if (!bUse)
            {
                return;
            }
            // Drops references rather than disposing anything; unlike onDispose, the widgets
            // themselves are kept for reuse.
            careerImage.atlas = null;
            careerImage.spriteName = string.Empty;
            careerBg.atlas = null;
            careerBg.spriteName = string.Empty;
            speedLine.atlas = null;
            speedLine.spriteName = string.Empty;
            maskPanel.clipTexture = null;
            bigSkillAtlas = null;
            bigSkillImageAtlas = null;
            bigSkillBgAtlas = null;
            bigSkillMask = null;
            if (leftLines.Count > 0)
            {
                int total = leftLines.Count;
                for (int idx = 0; idx < total; idx++)
                {
                    leftLines[idx].atlas = null;
                    leftLines[idx].spriteName = string.Empty;
                }
            }
            if (rightLines.Count > 0)
            {
                int total = rightLines.Count;
                for (int idx = 0; idx < total; idx++)
                {
                    rightLines[idx].atlas = null;
                    rightLines[idx].spriteName = string.Empty;
                }
            }
        }
    }
}
