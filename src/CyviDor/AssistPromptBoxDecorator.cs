/*
 * Lays out a one-row prompt made of an optional icon and a text label over a background that is
 * sized to fit both. bindComplexBox takes the icon, background, label and offset container from a
 * ComplexPromptMessageBox and shows them, so it must run before updateContent, which reads those
 * references. updateContent expects a PromptIconMessageInfo and works in order: it fills the
 * label, resolves the icon, computes the total width, places the icon and label by their pivots,
 * sizes the background and finally moves the arrow. onDispose drops the widget references.
 */
using UnityEngine;

namespace CyviDor
{
	public class AssistPromptBoxDecorator : PromptBoxDecoratorBase
	{
		public int				iconBaseX = 0;
		public int				contentBaseX = 0;
		public int				contentPaddingY = 0;
		public int				iconContentGap = 0;
		public UIWidget.Pivot	labelPivot = UIWidget.Pivot.Left;
		public UISpriteWrapper	icon = null;
		public UISpriteWrapper	background = null;
		public UILabelWrapper	content = null;
		public Transform		container = null;

		public override void bindComplexBox(ComplexPromptMessageBox box)
		{
			base.bindComplexBox(box);
			icon = box.contentIcon;
			background = box.background;
			content = box.contentLabel;
			container = box.offsetContainer.transform;

			icon.show();
			background.show();
			content.show();
			container.gameObject.SetActive(true);
		}

		protected override void onDispose()
		{
			base.onDispose();
			icon = null;
			background = null;
			content = null;
			container = null;
		}

		public override void updateContent(PromptInfo info)
		{
			PromptIconMessageInfo data = info as PromptIconMessageInfo;
			// The data's offset moves the whole group, so every x computed below is relative to
			// this container, with the box centred on 0.
			container.transform.localPosition = data.offset;
			setLabelContent(content, data.content);
			float contentWidth = 0;
			float iconWidth = 0;
			// A custom icon loads its atlas synchronously by name. If the atlas is missing or the
			// sprite name is empty, the icon takes no width and only the label counts.
			if (GameCommonRes.IconType.Custom == data.iconType) {
				icon.atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, data.atlas, data.atlas);
				icon.spriteName = data.sprite;
				if (null == icon.atlas || string.IsNullOrEmpty(icon.spriteName)) {
					contentWidth = content.width;
				} else {
					iconWidth = icon.width;
					contentWidth = icon.width + iconContentGap + content.width;
				}
			} else {
				// For built-in icon types, setIcon reports success. On failure the icon is blanked
				// so that no stale sprite from the previous prompt stays visible.
				if (GameCommonRes.instance.setIcon(data.iconType, icon)) {
					iconWidth = icon.width;
					contentWidth = icon.width + iconContentGap + content.width;
				} else {
					icon.atlas = null;
					icon.spriteName = string.Empty;
					contentWidth = content.width;
				}
			}
			// Padding x and z are added as the left and right insets, then the width is clamped to
			// m_minWidth. Example: icon 40 + gap 10 + label 200 + padding 20 + 20 gives 290, which
			// a minimum of 300 raises to 300.
			contentWidth += (padding.x + padding.z);
			contentWidth = Mathf.Max(m_minWidth, contentWidth);
			// The box's left edge is at -contentWidth/2, and each branch offsets by the icon's
			// pivot so that its left edge sits at the left padding. Example: width 300, padding
			// 20, icon 40 and a centre pivot give -150 + 20 + 20 = -110.
			if (UIWidget.Pivot.Center == icon.pivot
				|| UIWidget.Pivot.Top == icon.pivot
				|| UIWidget.Pivot.Bottom == icon.pivot) {
				icon.x = -contentWidth * 0.5f + iconWidth * 0.5f + padding.x;
			} else if (UIWidget.Pivot.Left == icon.pivot
				|| UIWidget.Pivot.BottomLeft == icon.pivot
				|| UIWidget.Pivot.TopLeft == icon.pivot) {
				icon.x = -contentWidth * 0.5f + padding.x;
			} else {
				icon.x = -contentWidth * 0.5f + iconWidth + padding.x;
			}
			// With no icon, labelPivot is ignored and the label is placed so that its middle sits
			// at the box centre, whatever the label's own pivot is.
			if (iconWidth <= 0) {
				if (UIWidget.Pivot.Center == content.pivot
					|| UIWidget.Pivot.Top == content.pivot
					|| UIWidget.Pivot.Bottom == content.pivot) {
					content.x = 0;
				} else if (UIWidget.Pivot.Left == content.pivot
					|| UIWidget.Pivot.BottomLeft == content.pivot
					|| UIWidget.Pivot.TopLeft == content.pivot) {
					content.x = -content.width * 0.5f;
				} else {
					content.x = content.width * 0.5f;
				}
			} else {
				float gridMinX = 0f;
				float gridWidth = 0f;
				// Text space runs from just right of the icon and gap to the right padding;
				// gridWidth is the width of that space, from gridMinX to the right edge.
				gridMinX = -contentWidth * 0.5f + iconWidth + padding.x + iconContentGap;
				// Example: width 300, icon 40, padding 20 and 20, gap 10 give gridMinX = -80 and
				// gridWidth = 150 - 20 + 80 = 210.
				gridWidth = contentWidth * 0.5f - padding.z - gridMinX;
				// labelPivot chooses the alignment inside the text space (Left, Center, or right
				// for any other value). The inner checks convert that edge into the x that matches
				// the label's own pivot.
				if (labelPivot == UIWidget.Pivot.Left) {
					if (UIWidget.Pivot.Center == content.pivot
						|| UIWidget.Pivot.Top == content.pivot
						|| UIWidget.Pivot.Bottom == content.pivot) {
						content.x = gridMinX + content.width * 0.5f;
					} else if (UIWidget.Pivot.Left == content.pivot
						|| UIWidget.Pivot.BottomLeft == content.pivot
						|| UIWidget.Pivot.TopLeft == content.pivot) {
						content.x = gridMinX;
					} else {
						content.x = gridMinX + content.width;
					}
				} else if (labelPivot == UIWidget.Pivot.Center) {
					if (UIWidget.Pivot.Center == content.pivot
						|| UIWidget.Pivot.Top == content.pivot
						|| UIWidget.Pivot.Bottom == content.pivot) {
						content.x = gridMinX + gridWidth * 0.5f;
					} else if (UIWidget.Pivot.Left == content.pivot
						|| UIWidget.Pivot.BottomLeft == content.pivot
						|| UIWidget.Pivot.TopLeft == content.pivot) {
						content.x = gridMinX;
					} else {
						content.x = gridMinX + gridWidth;
					}
				} else {
					if (UIWidget.Pivot.Center == content.pivot
						|| UIWidget.Pivot.Top == content.pivot
						|| UIWidget.Pivot.Bottom == content.pivot) {
						content.x = gridMinX + gridWidth - content.width * 0.5f;
					} else if (UIWidget.Pivot.Left == content.pivot
						|| UIWidget.Pivot.BottomLeft == content.pivot
						|| UIWidget.Pivot.TopLeft == content.pivot) {
						content.x = gridMinX + gridWidth - content.width;
					} else {
						content.x = gridMinX + gridWidth;
					}
				}
			}

			// The float width is truncated to int. The height is the label plus contentPaddingY
			// above and below, so the label's height drives the box height.
			background.width = (int)contentWidth;
			background.height = content.height + contentPaddingY * 2;

			// The arrow is anchored at half the background width and at the point half its height
			// below its y, which is its bottom edge when the background is centre-pivoted.
			updateArrowPosition(background.width * 0.5f, background.y - background.height * 0.5f);
		}
	}
}
