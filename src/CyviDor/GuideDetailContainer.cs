/*
 * Loads guide atlases on demand, assigns them to grouped sprite lists and later releases them.
 * updateDetails runs once until disposeDetails or onDispose clears the init flag. Each run loads
 * the common atlas, the role atlas, the id-specific detail atlas and one background atlas per
 * usable entry of backgroundIds. disposeDetails only clears the sprites' atlas references, while
 * onDispose disposes the sprite wrappers and nulls the lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class GuideDetailContainer : UIWrapper
    {
        public const string DETAIL_COMMON_ATLAS = "guide_details";
        public const string ROLE_ATLAS = "guide_role";
        /// <summary>
        /// The {0} placeholder takes a background id or a detail id through string.Format; for
        /// example, detail id 3 gives guide_details_3.
        /// </summary>
        public const string BACKGROUND_ATLAS = "guide_bg_{0}";
        public const string DETAIL_ATLAS_PREFIX = "guide_details_{0}";

        /// <summary>
        /// Set by updateDetails so that repeated calls are ignored; cleared by disposeDetails and
        /// onDispose.
        /// </summary>
        private bool init;
		public List<UISpriteWrapper> detailSprites = new List<UISpriteWrapper>();
        public List<UISpriteWrapper> roleSprites = new List<UISpriteWrapper>();
        public List<UISpriteWrapper> commonSprites = new List<UISpriteWrapper>();

        /// <summary>
        /// Matched to backgrounds by index: backgroundIds[i] selects the atlas for backgrounds[i].
        /// </summary>
        public List<int> backgroundIds = new List<int>();
        public List<UISpriteWrapper> backgrounds = new List<UISpriteWrapper>();
		
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            init = false;
            // Each list is nulled after disposal, so neither updateDetails nor disposeDetails may
            // run on this object afterwards.
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(detailSprites, false, destroy, true);
            detailSprites = null;
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(roleSprites, false, destroy, true);
            roleSprites = null;
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(commonSprites, false, destroy, true);
            commonSprites = null;
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(backgrounds, false, destroy, true);
            backgrounds = null;
        }
		public void updateDetails(int id)
		{
            if (init)
            {
                return;
            }
            init = true;

            updateSprites(DETAIL_COMMON_ATLAS, commonSprites);
            updateSprites(ROLE_ATLAS, roleSprites);
            updateSprites(string.Format(DETAIL_ATLAS_PREFIX, id), detailSprites);

            if (backgrounds.Count > 0)
            {
                var count = backgrounds.Count;
                var atlasName = string.Empty;
                var path = string.Empty;
                UIAtlas atlas = null;

                // The loop runs over backgrounds but stops at the end of backgroundIds, so extra
                // sprites keep their atlas, and a negative id skips that slot. For example, ids
                // [2, -1] with three sprites load guide_bg_2 into the first sprite only.
                for (int i = 0; i < count; i++)
                {
                    if (i >= backgroundIds.Count)
                    {
                        break;
                    }
                    if (backgroundIds[i] < 0)
                    {
                        continue;
                    }
                    atlasName = string.Format(BACKGROUND_ATLAS, backgroundIds[i]);
                    path = ResourcePath.getUIGuidePath(atlasName);

                    atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, path, atlasName, false, false, false);
                    // A null load result leaves the sprite's current atlas unchanged.
                    if (atlas != null)
                    {
                        backgrounds[i].atlas = atlas;
                    }
                }
            }

        }

        /// <summary>
        /// Loads the named atlas once and assigns it to every sprite in the list. An empty list
        /// skips loading, and an empty name or a failed load leaves the sprites untouched.
        /// </summary>
        protected void updateSprites(string atlasName, List<UISpriteWrapper> sprites)
        {
            if (sprites.Count > 0)
            {
                UIAtlas atlas = null;
                if (!string.IsNullOrEmpty(atlasName))
                {
                    var path = ResourcePath.getUIGuidePath(atlasName);
                    atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, path, atlasName, false, false, false);
                }
                if (atlas != null)
                {
                    var count = sprites.Count;
                    for (int i = 0; i < count; i++)
                    {
                        sprites[i].atlas = atlas;
                    }
                }
            }
        }

        public void disposeDetails()
        {
            init = false;
            disposeSprites(detailSprites);
            disposeSprites(roleSprites);
            disposeSprites(commonSprites);
            disposeSprites(backgrounds);
        }
        /// <summary>
        /// Drops only the atlas references and keeps the wrappers, so a later updateDetails can
        /// reassign them.
        /// </summary>
        protected void disposeSprites(List<UISpriteWrapper> sprites)
        {
            if (sprites.Count > 0)
            {
                var count = sprites.Count;
                for (int i = 0; i < count; i++)
                {
                    sprites[i].atlas = null;
                }
            }
        }
    }
}
