/*
 * Full-screen loading view whose visible parts depend on a LoaderStyle. The need* predicates map
 * each style to the parts it shows. The updateContentsOn* methods then toggle those parts in three
 * phases: start hides everything and may begin loading a random background picture, progress turns
 * on tips, progress bars, the picture or the logo, and end hides them again. The ...By variants
 * take the style as an argument, while the others use the one stored by setLoaderStyle.
 * useImageBackground switches between two layouts. When it is true, text updates from the base
 * class and the detail label are suppressed and tips go to m_outTipsLabel. When it is false, tips
 * go to the tips panel and the detail widgets are shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/*
 * 整屏Loading进度条
 * */

namespace CyviDor
{
	public class FullScreenLoaderView : NormalLoaderView
	{
        /*
         * 提示文本，比如“动动你的左手食指”
         * */
        public FullScreenLoadTips tips;

        /*
         * 背景图，灰色（一般为LoaderStyle.Normal、LoaderStyle.Black、LoaderStyle.Cloud使用）
         * */
        public UISpriteWrapper backgroundSpt;

        /*
         * 动画背景图，一般为游戏Logo
         * */
        public UIShaderWrapper mainUITexture;

        /*
         * 动画背景图，特效部分，比如漩涡特效
         * */
        public UIDrawingShaderWrapper drawingUITexture;

        /* 
         * 特效组件，配合LoaderStyle.Whirlpool使用
         * **/
        public UIWhirlpool comWhirlpool;

        /* 
         * 特效组件
         * **/
        public UIBlocks comBlocks;

        /*
         * 特效组件，配合LoaderStyle.Glasses使用
         * */
        public UIGlasses comGlasses;

        /*
         * 特效组件，配合LoaderStyle.Absorb使用
         * */
        public UIAbsorb comAbsorb;

        /*
         * 纯UI云动画，对应LoaderStyle.Cloud
         * */
        public UIClouds comClouds;

        /*
         * 怪物云动画触发器，当主镜头过了某个位置时，Loading界面淡出
         * */
        public SceneCameraTriggerPoint comCloudsTrigger;

        /*
         * 提示背景图
         * */
        public UISpriteWrapper contentBackgroundSpt;

        // -------------------------------------------------

        /*
         * 下载流量进度
         * */
        public UILabelWrapper m_detailLabel;

        /*
         * 下载进度进度条
         * */
        public UIProgressBarWrapper m_detailProgress;

        /*
         * 图片背景容器
         * */
        public GameObject m_imageBackgroundContainer;

        /*
         * 图片背景
         * */
        public UITextureWrapper m_imageBackground;

        /// <summary>
        /// Tip label used instead of the tips panel when useImageBackground is true.
        /// </summary>
        public UILabelWrapper m_outTipsLabel;

        /*
         * Logo背景容器
         * */
        public GameObject m_logoBackgroundContainer;

        /*
         * Logo背景
         * */
        public UISpriteWrapper m_logoBackgroundSpt;

        /*     
         * Logo信息
         * */
        public UILabelWrapper m_logoLabel;

        /// <summary>
        /// Hidden in the progress phase for the Cloud style, while the logo label shows a random
        /// tip.
        /// </summary>
        public UISpriteWrapper m_logoIconSpt;
        /// <summary>
        /// When true, the base label and count text and the detail label are never updated, tips go
        /// to m_outTipsLabel, and the Normal style shows a random picture background.
        /// </summary>
        public bool useImageBackground = true;

        // -------------------------------------------------

        public enum LoaderStyle
        {
            /*
             * 上半部分灰度、下半部分暗色，含提示条、动态背景图，比如新手村
             * */
            Normal,

            /*
             * 云动画，比如怪物太古神树
             * */
            Cloud,

            /*
             * 灰色背景，比如刷咕叽果
             * */
            Black,

            /*
             * 无过度，比如传送门
             * */
            Empty,

            /*
             * 动态背景图+旋涡动画
             * */
            Whirlpool,

            /*
             * 只有碎花镜子动画
             * */
            Glasses,

            /*
             * 吸收特效
             * */
            Absorb
        }

        /// <summary>
        /// Starts as Normal, the first enum value, so calling setLoaderStyle(Normal) on a fresh
        /// view returns early without a reset.
        /// </summary>
        private LoaderStyle m_loaderStyle;

        /// <summary>
        /// Filled lazily from common string 858 split on '|', then cached; it is rebuilt only while
        /// it is null or empty.
        /// </summary>
        private List<string> m_randomStrList;

        private Vector3 m_progressPos = Vector3.zero;

        public override void reset()
        {
            // The base state is cleared first, then the download detail widgets are cleared and
            // their bar is set to 0 on a 0..100 scale.
            base.reset();

            if (m_detailLabel != null)
            {
                m_detailLabel.clearText();
            }

            if (m_detailProgress != null)
            {
                m_detailProgress.setValue(0, 0, 100, false);
            }
        }

        public override void setCountLabel(string label)
        {
            // In image-background mode the count text is left unchanged; setLabel and updateText
            // below follow the same rule.
            if(useImageBackground)
            {
                return;
            }
            base.setCountLabel(label);
        }

        public override void setLabel(string label, string countLabel)
        {
            if(useImageBackground)
            {
                return;
            }
            base.setLabel(label, countLabel);
        }

        protected override void updateText()
        {
            if(useImageBackground)
            {
                return;
            }

            base.updateText();
        }

        /*
         * 设置下载进度
         * */
        public void setDetailProgress(float progress)
        {
            if (m_detailProgress == null)
            {
                return;
            }

            // Converts a 0..1 fraction to a whole percent by truncation. Example: 0.456 becomes
            // 45.
            m_detailProgress.setValue((int)(progress * 100), 0, 100, false);
        }

        /*
         * 设置下载进度文本
         * */
        public void setDetailLabel(string label)
        {
            if (useImageBackground)
            {
                return;
            }
            if (m_detailLabel == null)
            {
                return;
            }

            m_detailLabel.setText(label);
        }

        /*
         * 显示提示文本
         * */
        public void showTips(string tipStr)
        {
            // Tips go to exactly one target, chosen by the layout mode.
            if (useImageBackground)
            {
                m_outTipsLabel.setText(tipStr);
            }
            else
            {
                tips.setContent(tipStr);
            }

        }

        //-------------------------------------------------------------------

        protected bool needMainTexture(LoaderStyle style)
        {
            // Main texture: Normal, Black and Whirlpool.
            if (style == LoaderStyle.Normal)
            {
                return true;
            }

            if (style == LoaderStyle.Black)
            {
                return true;
            }

            if (style == LoaderStyle.Whirlpool)
            {
                return true;
            }

            return false;
        }

        protected bool needDrawingTexture(LoaderStyle style)
        {
            // Drawing texture: Whirlpool, Glasses, Absorb and Cloud.
            if (style == LoaderStyle.Whirlpool)
            {
                return true;
            }

            if (style == LoaderStyle.Glasses)
            {
                return true;
            }

            if (style == LoaderStyle.Absorb)
            {
                return true;
            }

            if (style == LoaderStyle.Cloud)
            {
                return true;
            }

            return false;
        }

        protected bool needSetProgress(LoaderStyle style)
        {
            // Progress: every style except Black and Empty; setProgress also drops updates for
            // those two.
            if (style == LoaderStyle.Normal)
            {
                return true;
            }

            if (style == LoaderStyle.Whirlpool)
            {
                return true;
            }

            if (style == LoaderStyle.Glasses)
            {
                return true;
            }

            if (style == LoaderStyle.Absorb)
            {
                return true;
            }

            if (style == LoaderStyle.Cloud)
            {
                return true;
            }

            return false;
        }

        protected bool needShowTips(LoaderStyle style)
        {
            // Tips: Normal only.
            if (style == LoaderStyle.Normal)
            {
                return true;
            }

            return false;
        }

        protected bool needShowImageBackgrounds(LoaderStyle style)
        {
            // Picture background: Normal only, and only in image-background mode.
            if (useImageBackground && style == LoaderStyle.Normal)
            {
                return true;
            }

            return false;
        }

        protected bool needShowLogo(LoaderStyle style)
        {
            // Logo: Cloud only.
            if (style == LoaderStyle.Cloud)
            {
                return true;
            }

            return false;
        }

        //-------------------------------------------------------------------

        public void updateContentsOnStartBy(LoaderStyle style)
        {
            // The picture container is hidden before a new picture is requested. The load can
            // finish early, but the picture only becomes visible once the progress phase shows the
            // container.
            if (m_imageBackgroundContainer != null)
            {
                m_imageBackgroundContainer.SetActive(false);
            }

            if (needShowImageBackgrounds(style))
            {
                randomImageBackground();
            }

            if (m_logoBackgroundContainer != null)
            {
                m_logoBackgroundContainer.SetActive(false);
            }

            if (m_outTipsLabel != null)
            {
                m_outTipsLabel.gameObject.SetActive(false);
            }

            if (tips != null)
            {
                tips.gameObject.SetActive(false);
            }

            if (m_detailLabel != null)
            {
                m_detailLabel.gameObject.SetActive(false);
            }

            if (m_detailProgress != null)
            {
                m_detailProgress.gameObject.SetActive(false);
            }

            if (m_label != null)
            {
                m_label.gameObject.SetActive(false);
            }

            if (m_progress != null)
            {
                m_progress.gameObject.SetActive(false);
            }

            // Unlike the widgets above, the textures are set to the style's needs rather than
            // always hidden.
            if (mainUITexture != null)
            {
                mainUITexture.gameObject.SetActive(needMainTexture(style));
            }

            if (drawingUITexture != null)
            {
                drawingUITexture.gameObject.SetActive(needDrawingTexture(style));
            }

            // Empty never activates the view, but it does not deactivate it either, so the view
            // keeps its current active state.
            if (style != LoaderStyle.Empty)
            {
                gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Same as the start phase except that no new picture background is requested.
        /// </summary>
        public void updateContentsOnEndBy(LoaderStyle style)
        {
            if (m_outTipsLabel != null)
            {
                m_outTipsLabel.gameObject.SetActive(false);
            }

            if (m_imageBackgroundContainer != null)
            {
                m_imageBackgroundContainer.SetActive(false);
            }

            if (m_logoBackgroundContainer != null)
            {
                m_logoBackgroundContainer.SetActive(false);
            }

            if (tips != null)
            {
                tips.gameObject.SetActive(false);
            }

            if (m_detailLabel != null)
            {
                m_detailLabel.gameObject.SetActive(false);
            }

            if (m_detailProgress != null)
            {
                m_detailProgress.gameObject.SetActive(false);
            }

            if (m_label != null)
            {
                m_label.gameObject.SetActive(false);
            }

            if (m_progress != null)
            {
                m_progress.gameObject.SetActive(false);
            }

            if (mainUITexture != null)
            {
                mainUITexture.gameObject.SetActive(needMainTexture(style));
            }

            if (drawingUITexture != null)
            {
                drawingUITexture.gameObject.SetActive(needDrawingTexture(style));
            }

            if(style != LoaderStyle.Empty)
            {
                gameObject.SetActive(true);
            }
        }


        /// <summary>
        /// Start phase driven by the stored m_loaderStyle instead of an argument.
        /// </summary>
        public void updateContentsOnStart()
        {
            if (m_imageBackgroundContainer != null)
            {
                m_imageBackgroundContainer.SetActive(false);
            }

            if (needShowImageBackgrounds(m_loaderStyle))
            {
                randomImageBackground();
            }

            if (m_logoBackgroundContainer != null)
            {
                m_logoBackgroundContainer.SetActive(false);
            }

            if (m_outTipsLabel != null)
            {
                m_outTipsLabel.gameObject.SetActive(false);
            }

            if (tips != null)
            {
                tips.gameObject.SetActive(false);
            }

            if (m_detailLabel != null)
            {
                m_detailLabel.gameObject.SetActive(false);
            }

            if (m_detailProgress != null)
            {
                m_detailProgress.gameObject.SetActive(false);
            }

            if (m_label != null)
            {
                m_label.gameObject.SetActive(false);
            }

            if (m_progress != null)
            {
                m_progress.gameObject.SetActive(false);
            }

            if (mainUITexture != null)
            {
                mainUITexture.gameObject.SetActive(needMainTexture(m_loaderStyle));
            }

            if (drawingUITexture != null)
            {
                drawingUITexture.gameObject.SetActive(needDrawingTexture(m_loaderStyle));
            }

            if(m_loaderStyle != LoaderStyle.Empty)
            {
                gameObject.SetActive(true);
            }
        }

        public void randomTips()
        {
            // Builds the list only on first use or after it ends up empty.
            if (m_randomStrList == null || m_randomStrList.Count == 0)
            {
                m_randomStrList = new List<string>();
                string tipStr = LanguageConfig.instance.getCommonString(858);
                ConfigDataUtility.split(tipStr, '|', ref m_randomStrList);
            }

            // Picks an index using bounds 0 and Count - 1 and shows that entry through showTips.
            int index = UtilityFunction.rangeInt(0, m_randomStrList.Count - 1);
            if (index <= m_randomStrList.Count)
            {
                string tip = m_randomStrList[index];
                showTips(tip);
            }
            else
            {
                showTips(string.Empty);
            }
        }

        /// <summary>
        /// Same selection as randomTips, but returns the text instead of showing it; the logo label
        /// uses it.
        /// </summary>
        public string randomTipsContent()
        {
            if (m_randomStrList == null || m_randomStrList.Count == 0)
            {
                m_randomStrList = new List<string>();
                string tipStr = LanguageConfig.instance.getCommonString(858);
                ConfigDataUtility.split(tipStr, '|', ref m_randomStrList);
            }

            int index = UtilityFunction.rangeInt(0, m_randomStrList.Count - 1);
            if (index <= m_randomStrList.Count)
            {
                return m_randomStrList[index];
            }

            return string.Empty;
        }

        public void randomImageBackground()
        {
            if (m_imageBackground == null)
            {
                return;
            }

            // With no picture URLs there is nothing to load, and the current picture stays
            // unchanged.
            if (LoadMediator.loadingBgs.Count <= 0)
            {
                return;
            }

            int bgIndex = UtilityFunction.rangeInt(0, 100);
            // Maps a random 0..100 value onto the URL list. Example: 58 with 3 URLs gives 58 % 3 =
            // 1. The clamps below keep the index inside the list.
            bgIndex %= LoadMediator.loadingBgs.Count;
            if (bgIndex < 0)
            {
                bgIndex = 0;
            }
            else if (bgIndex >= LoadMediator.loadingBgs.Count)
            {
                bgIndex = LoadMediator.loadingBgs.Count - 1;
            }
            string url = LoadMediator.loadingBgs[bgIndex];

            // The picture stays hidden until the new texture arrives, so the old one is not shown
            // in the meantime.
            m_imageBackground.gameObject.SetActive(false);
            updater.GetInstance().LoadDynamicTexture(url, onImageBackgroundLoadComplete);
        }

        protected void onImageBackgroundLoadComplete(Texture tex)
        {
            m_imageBackground.setTexture(tex);
            // Stretches the picture to the protected UI width before showing it.
            UIWrapperLayout.instance.stretchSpriteByWidth(m_imageBackground, GameCommonInfo.GAME_UI_WIDTH_PROTECT);
            m_imageBackground.gameObject.SetActive(true);
        }

        public void updateContentsOnProgress()
        {
            // Tips are shown in the progress phase, each time with a fresh random tip, in
            // whichever target the layout mode selects.
            if (needShowTips(m_loaderStyle))
            {
                if(useImageBackground)
                {
                    if (m_outTipsLabel != null)
                    {
                        m_outTipsLabel.gameObject.SetActive(true);
                        randomTips();
                    }
                }
                else
                {
                    if (tips != null)
                    {
                        tips.gameObject.SetActive(true);
                        randomTips();
                    }
                }
            }

            if (needSetProgress(m_loaderStyle))
            {
                // Detail download text and bar only appear in the tips-panel layout; the base
                // label and progress bar appear in both layouts.
                if (! useImageBackground)
                {
                    if (m_detailLabel != null)
                    {
                        m_detailLabel.gameObject.SetActive(true);
                    }

                    if (m_detailProgress != null)
                    {
                        m_detailProgress.gameObject.SetActive(true);
                    }
                }
                

                if (m_label != null)
                {
                    m_label.gameObject.SetActive(true);
                }

                if (m_progress != null)
                {
                    m_progress.gameObject.SetActive(true);
                }
            }

            if (needShowImageBackgrounds(m_loaderStyle))
            {
                if (m_imageBackgroundContainer != null)
                {
                    m_imageBackgroundContainer.SetActive(true);
                }
            }

            // In the Cloud style the logo icon is hidden, the logo label shows random tip text,
            // and the logo container is shown.
            if (needShowLogo(m_loaderStyle))
            {
                if (m_logoIconSpt != null)
                {
                    m_logoIconSpt.gameObject.SetActive(false);
                }

                if (m_logoLabel != null)
                {
                    m_logoLabel.setText(randomTipsContent());
                }
                
                if (m_logoBackgroundContainer != null)
                {
                    m_logoBackgroundContainer.SetActive(true);
                }
            }
        }

        /// <summary>
        /// End phase driven by the stored m_loaderStyle, matching updateContentsOnEndBy.
        /// </summary>
        public void updateContentsOnEnd()
        {
            if (m_outTipsLabel != null)
            {
                m_outTipsLabel.gameObject.SetActive(false);
            }

            if (m_imageBackgroundContainer != null)
            {
                m_imageBackgroundContainer.SetActive(false);
            }

            if (m_logoBackgroundContainer != null)
            {
                m_logoBackgroundContainer.SetActive(false);
            }
            
            if (tips != null)
            {
                tips.gameObject.SetActive(false);
            }
            
            if (m_detailLabel != null)
            {
                m_detailLabel.gameObject.SetActive(false);
            }
            
            if (m_detailProgress != null)
            {
                m_detailProgress.gameObject.SetActive(false);
            }
            
            if (m_label != null)
            {
                m_label.gameObject.SetActive(false);
            }
            
            if (m_progress != null)
            {
                m_progress.gameObject.SetActive(false);
            }
            
            if (mainUITexture != null)
            {
                mainUITexture.gameObject.SetActive(needMainTexture(m_loaderStyle));
            }
            
            if (drawingUITexture != null)
            {
                drawingUITexture.gameObject.SetActive(needDrawingTexture(m_loaderStyle));
            }
            
            if(m_loaderStyle != LoaderStyle.Empty)
            {
                gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Unlike the end phase, this also hides both textures and never changes the view's own
        /// active state.
        /// </summary>
        public void hideAll()
        {
            if (m_outTipsLabel != null)
            {
                m_outTipsLabel.gameObject.SetActive(false);
            }

            if (m_imageBackgroundContainer != null)
            {
                m_imageBackgroundContainer.SetActive(false);
            }

            if (m_logoBackgroundContainer != null)
            {
                m_logoBackgroundContainer.SetActive(false);
            }

            if (tips != null)
            {
                tips.gameObject.SetActive(false);
            }

            if (m_detailLabel != null)
            {
                m_detailLabel.gameObject.SetActive(false);
            }

            if (m_detailProgress != null)
            {
                m_detailProgress.gameObject.SetActive(false);
            }

            if (m_label != null)
            {
                m_label.gameObject.SetActive(false);
            }

            if (m_progress != null)
            {
                m_progress.gameObject.SetActive(false);
            }

            if (mainUITexture != null)
            {
                mainUITexture.gameObject.SetActive(false);
            }

            if (drawingUITexture != null)
            {
                drawingUITexture.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Resets only on an actual change, which clears the detail widgets and the base loader
        /// state.
        /// </summary>
        public void setLoaderStyle(LoaderStyle style)
        {
            if (m_loaderStyle == style)
            {
                return;
            }

            m_loaderStyle = style;
            reset();
        }

        /// <summary>
        /// Updates for Black and Empty are dropped, so their progress widgets keep their last
        /// values.
        /// </summary>
        public override void setProgress(float progress)
        {
            if (needSetProgress(m_loaderStyle))
            {
                base.setProgress(progress);
            }
        }

        public override void onScreenResize()
        {
            // mainUITexture and drawingUITexture are resized without a null check, so both must be
            // assigned when a resize happens.
            mainUITexture.width = GameCommonInfo.GAME_UI_WIDTH_PROTECT;
            mainUITexture.height = GameCommonInfo.GAME_UI_HEIGHT_PROTECT;

            drawingUITexture.width = GameCommonInfo.GAME_UI_WIDTH_PROTECT;
            drawingUITexture.height = GameCommonInfo.GAME_UI_HEIGHT_PROTECT;

            if (backgroundSpt != null)
            {
                // The sprite takes int sizes, so the protected size is truncated.
                backgroundSpt.width = (int)GameCommonInfo.GAME_UI_WIDTH_PROTECT;
                backgroundSpt.height = (int)GameCommonInfo.GAME_UI_HEIGHT_PROTECT;
            }
            if (contentBackgroundSpt != null)
            {
                contentBackgroundSpt.updateLayouts();
            }
            if (m_logoBackgroundSpt != null)
            {
                m_logoBackgroundSpt.updateLayouts();
            }

            base.onScreenResize();
        }
	}
}
