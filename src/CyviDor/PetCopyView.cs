/*
 * Holds references to one window's widgets: single labels, buttons, sprites, hooks and containers,
 * plus lists of repeated widgets. The class's one method, onDispose, tears them down. It disposes
 * the base window first, then passes each wrapper or wrapper list to the shared helper and sets
 * the field to null. The fields are the only shared state. The list fields start as empty lists,
 * so they are non-null until dispose runs and null after it. The two plain values, an int and a
 * Vector4, are not changed by disposal.
 */
namespace CyviDor
{
    using com.bridano.v2.character;
    using com.bridano.v2.copy;
    using com.bridano.v2.item;
    using LitJson;
    using PureMVC.Interfaces;
    using System.Collections.Generic;
    using UnityEngine;

    public class PetCopyView : UIWindowWrapper
    {
        /// <summary>
        /// This holds label wrappers, not the text itself. After onDispose the field is null, so
        /// reading Count after dispose throws a NullReferenceException instead of returning 0.
        /// </summary>
        public List<UILabelWrapper> fightCountLabels = new List<UILabelWrapper>();
        public UIWrapper mainContainer;
        public UIImageButtonWrapper closeButton;
        public UILabelWrapper titleLabel;
        public UILabelWrapper fightCDLabel;
        public UILabelWrapper difficultyLabel;
        /// <summary>
        /// The lemma entries are plain button wrappers, while the tips, shrink and extend controls
        /// below are image buttons. Both kinds are released through the same helper, one list call
        /// for the entries and one call per control.
        /// </summary>
        public List<UIButtonWrapper> lemmas = new List<UIButtonWrapper>();
        public UIImageButtonWrapper lemmaTipsButton;
        public UIImageButtonWrapper lemmaShrinkButton;
        public UIImageButtonWrapper lemmaExtendButton;
        public UISpriteWrapper lemmaExtendBackground;
        public List<UISpriteWrapper> lemmaExtendLines = new List<UISpriteWrapper>();
        /// <summary>
        /// This is a plain count, not a widget, with the int default of 0. onDispose never touches
        /// it, so it keeps whatever value it had after the window is disposed.
        /// </summary>
        public int lemmaShowCount;
        /// <summary>
        /// These are four floats that start at (0, 0, 0, 0). As a Vector4 struct it holds no
        /// wrapper reference, so onDispose has nothing to release here and leaves it unchanged.
        /// </summary>
        public Vector4 lemmaExtendPaddings = Vector4.zero;
        public UIWrapper copyIconContainer;
        /// <summary>
        /// Item hooks and effect hooks are kept in two separate lists of different wrapper types.
        /// Each list is disposed by its own generic call and nulled only after that call returns.
        /// </summary>
        public List<UIHookWrapper> petItemHooks = new List<UIHookWrapper>();
        public List<UIEffectHookWrapper> petItemEffects = new List<UIEffectHookWrapper>();
        public UIToggleButtonWrapperGroup petItemGroup;
        public UIButtonWrapper fightButton;
        /// <summary>
        /// The refresh area uses separate fields for the free and gold cases and for the no-refresh
        /// label. Each is its own field and is disposed on its own, so any one of them can be shown
        /// or hidden independently.
        /// </summary>
        public UIImageButtonWrapper refreshButton;
        public UIWrapper freeRefreshContainer;
        public UILabelWrapper freeRefreshLabel;
        public UIWrapper goldRefreshContainer;
        public UISpriteWrapper goldRefreshIcon;
        public UILabelWrapper goldRefreshLabel;
        public UILabelWrapper noRefreshLabel;
        public UILabelWrapper noFightCountLabel;
        public UILabelWrapper petNameLabel;
        public UILabelWrapper petDescLabel;
        public UIWrapper petGainContainer;
        public UIWrapper pieceInfoContainer;
        public UISpriteWrapper pieceTypeIcon;
        public UILabelWrapper pieceTypeLabel;
        public UISpriteWrapper pieceQualityIcon;
        public UILabelWrapper pieceQualityLabel;
        /// <summary>
        /// Attribute rows are stored as four separate lists (rows, icons, names and values) rather
        /// than as one row type. Each list is released as a whole by a single dispose call.
        /// </summary>
        public List<UIWrapper> pieceAttrItems = new List<UIWrapper>();
        public List<UISpriteWrapper> pieceAttrItemIcons = new List<UISpriteWrapper>();
        public List<UILabelWrapper> pieceAttrItemNames = new List<UILabelWrapper>();
        public List<UILabelWrapper> pieceAttrItemValues = new List<UILabelWrapper>();
        public UIHookWrapper composeItemHook;
        public UILabelWrapper composeTitleLabel;
        public UIProgressBarWrapper composeProgressBar;
        /// <summary>
        /// The compose area holds one list of value labels next to a single progress bar, hook,
        /// title and button. onDispose releases the list with the generic overload and the rest one
        /// field at a time.
        /// </summary>
        public List<UILabelWrapper> composeValueLabels = new List<UILabelWrapper>();
        public UIButtonWrapper composeButton;
        public UIWrapper petInfoContainer;
        public UISpriteWrapper petQualityIcon;
        public UILabelWrapper petQualityLabel;
        /// <summary>
        /// The pet attributes use the same four-list layout as the piece attributes above, with the
        /// same wrapper type in each position: rows, sprite icons, name labels and value labels.
        /// </summary>
        public List<UIWrapper> petAttrItems = new List<UIWrapper>();
        public List<UISpriteWrapper> petAttrItemIcons = new List<UISpriteWrapper>();
        public List<UILabelWrapper> petAttrItemNames = new List<UILabelWrapper>();
        public List<UILabelWrapper> petAttrItemValues = new List<UILabelWrapper>();
        /// <summary>
        /// The rank widgets are a list of star sprites, one item hook, a list of value labels and
        /// two containers. They are all released in one run just before petInfoContainer.
        /// </summary>
        public List<UISpriteWrapper> rankStarIcons = new List<UISpriteWrapper>();
        public UIHookWrapper rankItemHook;
        public List<UILabelWrapper> rankValueLabels = new List<UILabelWrapper>();
        public UIWrapper rankValueContainer;
        public UIWrapper rankFullContainer;
        /// <summary>
        /// This is the only render hook field. onDispose releases it after petInfoContainer, apart
        /// from the pet info group.
        /// </summary>
        public UIRenderHookWrapper petRender;

        /// <summary>
        /// Releases every wrapper this window holds and clears each field, so a disposed window
        /// keeps no references to its widgets. The base class is disposed first, then the children;
        /// each call passes the caller's destroy flag through unchanged.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            // The shop button and score text are declared at the end of the class but are released
            // first. Each dispose call is independent, so this order does not matter.
            UIWrapperHelper.instance.dispose(this.m_btnShop, false, destroy, true);
            this.m_btnShop = null;
            UIWrapperHelper.instance.dispose(this.m_myScoreTxt, false, destroy, true);
            this.m_myScoreTxt = null;
            // Each single wrapper follows the same two steps: dispose through the shared helper,
            // then null the field. Without the second step, the field would still be set after its
            // widget was disposed.
            UIWrapperHelper.instance.dispose(this.closeButton, false, destroy, true);
            this.closeButton = null;
            UIWrapperHelper.instance.dispose(this.titleLabel, false, destroy, true);
            this.titleLabel = null;
            // List fields are released through the generic overload, which takes the whole list.
            // The list field is then set to null, so nothing may read these lists after dispose.
            UIWrapperHelper.instance.dispose<UILabelWrapper>(this.fightCountLabels, false, destroy, true);
            this.fightCountLabels = null;
            UIWrapperHelper.instance.dispose(this.fightCDLabel, false, destroy, true);
            this.fightCDLabel = null;
            UIWrapperHelper.instance.dispose(this.difficultyLabel, false, destroy, true);
            this.difficultyLabel = null;
            UIWrapperHelper.instance.dispose<UIButtonWrapper>(this.lemmas, false, destroy, true);
            this.lemmas = null;
            UIWrapperHelper.instance.dispose(this.lemmaTipsButton, false, destroy, true);
            this.lemmaTipsButton = null;
            UIWrapperHelper.instance.dispose(this.lemmaShrinkButton, false, destroy, true);
            this.lemmaShrinkButton = null;
            UIWrapperHelper.instance.dispose(this.lemmaExtendButton, false, destroy, true);
            this.lemmaExtendButton = null;
            UIWrapperHelper.instance.dispose(this.lemmaExtendBackground, false, destroy, true);
            this.lemmaExtendBackground = null;
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.lemmaExtendLines, false, destroy, true);
            this.lemmaExtendLines = null;
            UIWrapperHelper.instance.dispose(this.copyIconContainer, false, destroy, true);
            this.copyIconContainer = null;
            // The effect hooks are released before the item hooks they appear beside, and the
            // toggle group that groups the items is released after both.
            UIWrapperHelper.instance.dispose<UIEffectHookWrapper>(this.petItemEffects, false, destroy, true);
            this.petItemEffects = null;
            UIWrapperHelper.instance.dispose<UIHookWrapper>(this.petItemHooks, false, destroy, true);
            this.petItemHooks = null;
            UIWrapperHelper.instance.dispose(this.petItemGroup, false, destroy, true);
            this.petItemGroup = null;
            // The fight button, refresh widgets, no-count labels and pet name, description and
            // gain container are released in the same order they are declared.
            UIWrapperHelper.instance.dispose(this.fightButton, false, destroy, true);
            this.fightButton = null;
            UIWrapperHelper.instance.dispose(this.refreshButton, false, destroy, true);
            this.refreshButton = null;
            // Each refresh container is released just before the label, and for gold the icon,
            // named after it. Here the container goes first, the reverse of the leaf-first order
            // used for the piece and pet info below.
            UIWrapperHelper.instance.dispose(this.freeRefreshContainer, false, destroy, true);
            this.freeRefreshContainer = null;
            UIWrapperHelper.instance.dispose(this.freeRefreshLabel, false, destroy, true);
            this.freeRefreshLabel = null;
            UIWrapperHelper.instance.dispose(this.goldRefreshContainer, false, destroy, true);
            this.goldRefreshContainer = null;
            UIWrapperHelper.instance.dispose(this.goldRefreshIcon, false, destroy, true);
            this.goldRefreshIcon = null;
            UIWrapperHelper.instance.dispose(this.goldRefreshLabel, false, destroy, true);
            this.goldRefreshLabel = null;
            UIWrapperHelper.instance.dispose(this.noRefreshLabel, false, destroy, true);
            this.noRefreshLabel = null;
            UIWrapperHelper.instance.dispose(this.noFightCountLabel, false, destroy, true);
            this.noFightCountLabel = null;
            UIWrapperHelper.instance.dispose(this.petNameLabel, false, destroy, true);
            this.petNameLabel = null;
            UIWrapperHelper.instance.dispose(this.petDescLabel, false, destroy, true);
            this.petDescLabel = null;
            UIWrapperHelper.instance.dispose(this.petGainContainer, false, destroy, true);
            this.petGainContainer = null;
            // Piece details are released leaf first: icons, labels and the attribute lists, then
            // the compose widgets, and only then pieceInfoContainer, the container that holds
            // them.
            UIWrapperHelper.instance.dispose(this.pieceTypeIcon, false, destroy, true);
            this.pieceTypeIcon = null;
            UIWrapperHelper.instance.dispose(this.pieceTypeLabel, false, destroy, true);
            this.pieceTypeLabel = null;
            UIWrapperHelper.instance.dispose(this.pieceQualityIcon, false, destroy, true);
            this.pieceQualityIcon = null;
            UIWrapperHelper.instance.dispose(this.pieceQualityLabel, false, destroy, true);
            this.pieceQualityLabel = null;
            // For each attribute row, the names, values and icons are released before the row
            // wrappers in pieceAttrItems. The same leaf-first order is used for the pet attributes
            // below.
            UIWrapperHelper.instance.dispose<UILabelWrapper>(this.pieceAttrItemNames, false, destroy, true);
            this.pieceAttrItemNames = null;
            UIWrapperHelper.instance.dispose<UILabelWrapper>(this.pieceAttrItemValues, false, destroy, true);
            this.pieceAttrItemValues = null;
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.pieceAttrItemIcons, false, destroy, true);
            this.pieceAttrItemIcons = null;
            UIWrapperHelper.instance.dispose<UIWrapper>(this.pieceAttrItems, false, destroy, true);
            this.pieceAttrItems = null;
            UIWrapperHelper.instance.dispose(this.composeItemHook, false, destroy, true);
            this.composeItemHook = null;
            UIWrapperHelper.instance.dispose(this.composeTitleLabel, false, destroy, true);
            this.composeTitleLabel = null;
            UIWrapperHelper.instance.dispose(this.composeProgressBar, false, destroy, true);
            this.composeProgressBar = null;
            UIWrapperHelper.instance.dispose<UILabelWrapper>(this.composeValueLabels, false, destroy, true);
            this.composeValueLabels = null;
            UIWrapperHelper.instance.dispose(this.composeButton, false, destroy, true);
            this.composeButton = null;
            UIWrapperHelper.instance.dispose(this.pieceInfoContainer, false, destroy, true);
            this.pieceInfoContainer = null;
            // The pet quality, attribute and rank widgets are all released before
            // petInfoContainer, which is disposed last in this group.
            UIWrapperHelper.instance.dispose(this.petQualityIcon, false, destroy, true);
            this.petQualityIcon = null;
            UIWrapperHelper.instance.dispose(this.petQualityLabel, false, destroy, true);
            this.petQualityLabel = null;
            UIWrapperHelper.instance.dispose<UILabelWrapper>(this.petAttrItemNames, false, destroy, true);
            this.petAttrItemNames = null;
            UIWrapperHelper.instance.dispose<UILabelWrapper>(this.petAttrItemValues, false, destroy, true);
            this.petAttrItemValues = null;
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.petAttrItemIcons, false, destroy, true);
            this.petAttrItemIcons = null;
            UIWrapperHelper.instance.dispose<UIWrapper>(this.petAttrItems, false, destroy, true);
            this.petAttrItems = null;
            // The star list and value label list use the generic list overload. The hook and both
            // rank containers use the single-wrapper form.
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.rankStarIcons, false, destroy, true);
            this.rankStarIcons = null;
            UIWrapperHelper.instance.dispose(this.rankItemHook, false, destroy, true);
            this.rankItemHook = null;
            UIWrapperHelper.instance.dispose<UILabelWrapper>(this.rankValueLabels, false, destroy, true);
            this.rankValueLabels = null;
            UIWrapperHelper.instance.dispose(this.rankValueContainer, false, destroy, true);
            this.rankValueContainer = null;
            UIWrapperHelper.instance.dispose(this.rankFullContainer, false, destroy, true);
            this.rankFullContainer = null;
            UIWrapperHelper.instance.dispose(this.petInfoContainer, false, destroy, true);
            this.petInfoContainer = null;
            // petRender comes after petInfoContainer, so it is outside the leaf-first pet info
            // group. It is still released before mainContainer.
            UIWrapperHelper.instance.dispose(this.petRender, false, destroy, true);
            this.petRender = null;
            // mainContainer is released last, after every widget inside it has been cleared.
            UIWrapperHelper.instance.dispose(this.mainContainer, false, destroy, true);
            this.mainContainer = null;
        }
        /// <summary>
        /// These two fields are declared after onDispose. In C# member order has no effect, so they
        /// belong to the instance like every other field and are nulled by onDispose along with the
        /// rest.
        /// </summary>
        public TextFieldWrapper m_myScoreTxt;
        public UIImageButtonWrapper m_btnShop;
    }
}
