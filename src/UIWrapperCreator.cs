/*
 * Builds NGUI-based wrapper widgets as new children of a given parent GameObject, one factory
 * method per widget kind, reached through a lazily created shared instance. Each method follows
 * the same path: NGUITools.AddChild attaches a new child carrying the wrapper component, an
 * initialisation call (reset for the simple label, sprite and movie-clip wrappers, initImmediate
 * for most others) runs before any property is set, the caller's font, text, sprites, depth,
 * position and size are copied in, and most composite widgets finish with updateForce. Empty text
 * becomes "Label", and for many widgets a width or height of zero or less leaves the size
 * untouched. The factory keeps no state of its own between calls.
 */
using UnityEngine;

public class UIWrapperCreator {
	/// <summary>
	/// Backing field for the shared instance; stays null until the instance property is first read.
	/// </summary>
	private static UIWrapperCreator m_instance;
	
	/// <summary>
	/// The first read constructs the factory and later reads return that same object. The
	/// constructor is public as well, so separate instances can still be made; they behave the same
	/// because the class has no instance fields.
	/// </summary>
	public static UIWrapperCreator instance {
		get {
			if (m_instance == null) {
				m_instance = new UIWrapperCreator();
			}
			return m_instance;
		}
	}
	
	public UIWrapperCreator() {
		
	}
	
	/// <summary>
	/// Creates a plain text label. reset runs right after the child is added and before any
	/// property is set. setFont is called before fontSize and color are assigned. Position defaults
	/// to (0, 0) when x and y are omitted.
	/// </summary>
	public UILabelWrapper createUILabelWrapper(GameObject parent, string text, object font, int fontSize, Color32 fontColor, NGUIText.Alignment alignment, UILabel.Overflow overflow, UIWidget.Pivot pivot, int depth, float x = 0f, float y = 0f) {
		UILabelWrapper widgetWrapper = NGUITools.AddChild<UILabelWrapper>(parent);
		widgetWrapper.reset();
		widgetWrapper.setFont(font);
		widgetWrapper.fontSize = fontSize;
		widgetWrapper.color = fontColor;
		widgetWrapper.alignment = alignment;
		widgetWrapper.overflowMethod = overflow;
		
		// A null or empty text is swapped for the placeholder "Label", so a new label never starts
		// blank; for example, passing "" gives a label that reads "Label".
		if (string.IsNullOrEmpty(text)) {
			widgetWrapper.setText("Label");
		} else {
			widgetWrapper.setText(text);
		}
		// Pivot, depth and position are applied only after the text is set.
		widgetWrapper.pivot = pivot;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		return widgetWrapper;
	}
	
	/// <summary>
	/// Creates a single sprite from an atlas entry. The type, atlas, sprite name and pivot are all
	/// assigned before any sizing takes place.
	/// </summary>
	public UISpriteWrapper createUISpriteWrapper(GameObject parent, UIBasicSprite.Type type, UIAtlas atlas, string sprite, bool autoSize, UIWidget.Pivot pivot, int depth = 0, float x = 0f, float y = 0f) {
		UISpriteWrapper widgetWrapper = NGUITools.AddChild<UISpriteWrapper>(parent);
		widgetWrapper.reset();
		widgetWrapper.type = type;
		widgetWrapper.atlas = atlas;
		widgetWrapper.spriteName = sprite;
		widgetWrapper.pivot = pivot;
		// snap runs only when autoSize is true, and only after the atlas, sprite name and pivot
		// are set, so it acts on the sprite just chosen. With autoSize false, the size stays as it
		// was after reset.
		if (autoSize) widgetWrapper.snap();
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		return widgetWrapper;
	}
	
	/// <summary>
	/// Creates a frame-animation widget whose frames come from atlas sprites that share a name
	/// prefix. The type is forced to Simple whatever the atlas holds.
	/// </summary>
	public UIMovieClipWrapper createUIMovieClipWrapper(GameObject parent, UIAtlas atlas, string prefix, int startNumber, int fps, bool loop, UIWidget.Pivot pivot, int depth, float x, float y) {
		UIMovieClipWrapper widgetWrapper = NGUITools.AddChild<UIMovieClipWrapper>(parent);
		widgetWrapper.reset();
		widgetWrapper.type = UIBasicSprite.Type.Simple;
		widgetWrapper.atlas = atlas;
		// The frame list is filled only when both an atlas and a non-empty prefix are given.
		// startNumber is passed to UIWrapperHelper.getSpritesByPrefix along with them. Otherwise
		// spriteList is left as reset made it.
		if (atlas != null && !string.IsNullOrEmpty(prefix)) {
			widgetWrapper.spriteList = UIWrapperHelper.instance.getSpritesByPrefix(atlas, prefix, startNumber);
		}
		widgetWrapper.fps = fps;
		widgetWrapper.loop = loop;
		widgetWrapper.pivot = pivot;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		// Runs last, after fps, loop, pivot and position are set, so the clip starts parked on
		// frame 1. The argument is 1, not 0.
		widgetWrapper.gotoAndStop(1);
		return widgetWrapper;
	}
	
	/// <summary>
	/// Overload that builds a clip of blank frames, for frames to be supplied later, instead of
	/// reading sprites from an atlas. No atlas is assigned here.
	/// </summary>
	public UIMovieClipWrapper createUIMovieClipWrapper(GameObject parent, int frameCount, int fps, bool loop, UIWidget.Pivot pivot, int depth, float x, float y) {
		UIMovieClipWrapper widgetWrapper = NGUITools.AddChild<UIMovieClipWrapper>(parent);
		widgetWrapper.reset();
		widgetWrapper.type = UIBasicSprite.Type.Simple;

		// One empty sprite is added per frame. For example, frameCount 3 gives three blank frames,
		// while 0 or a negative count adds none.
		if (frameCount > 0) {
			for (int i=0; i<frameCount; i++) {
				widgetWrapper.addEmptySprite();
			}
		}
		
		widgetWrapper.fps = fps;
		widgetWrapper.loop = loop;
		widgetWrapper.pivot = pivot;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		widgetWrapper.gotoAndStop(1);
		return widgetWrapper;
	}
	
	/// <summary>
	/// Creates a label drawn over a sprite background. It uses initImmediate instead of reset.
	/// Width and height default to 0, which keeps the size that initialisation produced.
	/// </summary>
	public UIBackgroundLabelWrapper createUILabelWrapperWithBackground(
		GameObject parent,
		string text,
		object font,
		int fontSize,
		Color32 fontColor,
		UIWidget.Pivot labelPivot,
		UIWidget.Pivot textPivot,
		UIAtlas atlas,
		string background,
		UIBasicSprite.Type backgroundType,
		UIWidget.Pivot backgroundPivot,
		float labelPaddingX,
		float labelPaddingY,
		int depth,
		float x,
		float y,
		int width = 0,
		int height = 0) 
	{
		UIBackgroundLabelWrapper widgetWrapper = NGUITools.AddChild<UIBackgroundLabelWrapper>(parent);
		widgetWrapper.initImmediate();

		widgetWrapper.setFont(font);
		widgetWrapper.fontSize = fontSize;
		widgetWrapper.fontColor = fontColor;
		widgetWrapper.labelPivot = labelPivot;
		widgetWrapper.textPivot = textPivot;

		// As with the plain label, empty or null text becomes "Label". Here setText is called with
		// false as its second argument.
		if (string.IsNullOrEmpty(text)) {
			widgetWrapper.setText("Label", false);
		} else {
			widgetWrapper.setText(text, false);
		}
			
		// Background sprite settings and label padding are applied after the text, and all of them
		// come before the size and the final refresh.
		widgetWrapper.atlas = atlas;
		widgetWrapper.backgroundSprite = background;
		widgetWrapper.backgroundSpriteType = backgroundType;
		widgetWrapper.backgroundPivot = backgroundPivot;
		widgetWrapper.labelPaddingX = labelPaddingX;
		widgetWrapper.labelPaddingY = labelPaddingY;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		// Size is overridden only for positive values. For example, width 200 with height 0 sets
		// the width to 200 and keeps the current height.
		if (width > 0) {
			widgetWrapper.width = width;
		}
		if (height > 0) {
			widgetWrapper.height = height;
		}
		
		// A single forced update after every property is assigned, so the wrapper applies the full
		// set of values together.
		widgetWrapper.updateForce();
		
		return widgetWrapper;
	}
	
	/// <summary>
	/// Creates a text entry field with a background sprite, a character limit, an input type and a
	/// label alignment.
	/// </summary>
	public UITextInputWrapper createUITextInputWrapper(
		GameObject parent,
		int width,
		int height,
		object font,
		int fontSize,
		Color32 fontColor,
		UIAtlas atlas,
		string background,
		UIBasicSprite.Type backgroundSpriteType,
		UIWidget.Pivot backgroundPivot,
		float labelPaddingX,
		float labelPaddingY,
		UIWrapper.UIHorizonAlign labelAlign,
		int characterLimit,
		UIInput.InputType inputType,
		int depth,
		float x,
		float y) 
	{
		UITextInputWrapper widgetWrapper = NGUITools.AddChild<UITextInputWrapper>(parent);
		widgetWrapper.initImmediate();
		
		widgetWrapper.setFont(font);
		widgetWrapper.fontSize = fontSize;
		widgetWrapper.fontColor = fontColor;

		widgetWrapper.atlas = atlas;
		widgetWrapper.backgroundSprite = background;
		widgetWrapper.backgroundSpriteType = backgroundSpriteType;
		widgetWrapper.backgroundPivot = backgroundPivot;
		widgetWrapper.labelPaddingX = labelPaddingX;
		widgetWrapper.labelPaddingY = labelPaddingY;
		widgetWrapper.labelAlign = labelAlign;
		widgetWrapper.characterLimit = characterLimit;
		widgetWrapper.inputType = inputType;
		// Unlike most other creators, width and height are assigned with no positive check, so a 0
		// passed here is written through as 0.
		widgetWrapper.width = width;
		widgetWrapper.height = height;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		
		widgetWrapper.updateForce();

		return widgetWrapper;
	}
	
	/// <summary>
	/// Creates a text-only button. Its text goes through the text property instead of setText, and
	/// gets the same "Label" placeholder when null or empty.
	/// </summary>
	public UITextButtonWrapper createUITextButtonWrapper(GameObject parent, object font, int fontSize, Color32 fontColor, string text, int depth, float x, float y) {
		UITextButtonWrapper widgetWrapper = NGUITools.AddChild<UITextButtonWrapper>(parent);
		widgetWrapper.initImmediate();
		widgetWrapper.setFont(font);
		widgetWrapper.fontSize = fontSize;
		widgetWrapper.fontColor = fontColor;
		
		if (string.IsNullOrEmpty(text)) {
			widgetWrapper.text = "Label";
		} else {
			widgetWrapper.text = text;
		}
		
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		
		widgetWrapper.updateForce();

		return widgetWrapper;
	}

	/// <summary>
	/// Creates an image button with separate normal, pressed and disabled sprites from one atlas.
	/// Every argument after disabledSpt is optional; with the defaults, the sprite type is Simple,
	/// depth and position are 0, and the size is left as initialised.
	/// </summary>
	public UIImageButtonWrapper createUIImageButtonWrapper(GameObject parent, UIAtlas atlas, string normalSpt, string pressedSpt, string disabledSpt, UIBasicSprite.Type spriteType = UIBasicSprite.Type.Simple, int depth = 0, float x = 0f, float y = 0f, int width = 0, int height = 0) {
		UIImageButtonWrapper widgetWrapper = NGUITools.AddChild<UIImageButtonWrapper>(parent);
		widgetWrapper.initImmediate();
		widgetWrapper.atlas = atlas;
		widgetWrapper.normalSprite = normalSpt;
		widgetWrapper.pressedSprite = pressedSpt;
		widgetWrapper.disabledSprite = disabledSpt;
		widgetWrapper.spriteType = spriteType;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		if (width > 0) {
			widgetWrapper.width = width;
		}
		if (height > 0) {
			widgetWrapper.height = height;
		}
		
		widgetWrapper.updateForce();
		
		return widgetWrapper;
	}
	
	/// <summary>
	/// Creates a button that has both a background image and a text label. labelOffsetX and
	/// labelOffsetY shift the label relative to the button. Font settings are applied before the
	/// text, and the text before the sprites.
	/// </summary>
	public UIButtonWrapper createUIButtonWrapper(GameObject parent, object font, int fontSize, Color32 fontColor, string text, UIAtlas atlas, string normalSpt, string pressedSpt, string disabledSpt, UIBasicSprite.Type spriteType, float labelOffsetX, float labelOffsetY, int depth, float x, float y, int width, int height) {
		UIButtonWrapper widgetWrapper = NGUITools.AddChild<UIButtonWrapper>(parent);
		widgetWrapper.initImmediate();
		
		widgetWrapper.setFont(font);
		widgetWrapper.fontSize = fontSize;
		widgetWrapper.fontColor = fontColor;
		
		if (string.IsNullOrEmpty(text)) {
			widgetWrapper.text = "Label";
		} else {
			widgetWrapper.text = text;
		}

		widgetWrapper.atlas = atlas;
		widgetWrapper.normalSprite = normalSpt;
		widgetWrapper.pressedSprite = pressedSpt;
		widgetWrapper.disabledSprite = disabledSpt;
		widgetWrapper.spriteType = spriteType;
		widgetWrapper.labelOffsetX = labelOffsetX;
		widgetWrapper.labelOffsetY = labelOffsetY;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		if (width > 0) {
			widgetWrapper.width = width;
		}
		if (height > 0) {
			widgetWrapper.height = height;
		}
		
		widgetWrapper.updateForce();
		
		return widgetWrapper;
	}
	
	/// <summary>
	/// Creates an image toggle button that takes six sprites: normal, pressed and disabled for the
	/// unselected state, and a matching three for the selected state. All six come from the same
	/// atlas.
	/// </summary>
	public UIToggleImageButtonWrapper createUIToggleImageButtonWrapper(GameObject parent, UIAtlas atlas, string normalSpt, string pressedSpt, string disabledSpt, string selectedNormalSpt, string selectedPressedSpt, string selectedDisabledSpt, UIBasicSprite.Type spriteType, int depth, float x, float y, int width, int height) {
		UIToggleImageButtonWrapper widgetWrapper = NGUITools.AddChild<UIToggleImageButtonWrapper>(parent);
		widgetWrapper.initImmediate();

		widgetWrapper.atlas = atlas;
		widgetWrapper.normalSprite = normalSpt;
		widgetWrapper.pressedSprite = pressedSpt;
		widgetWrapper.disabledSprite = disabledSpt;
		widgetWrapper.selectedNormalSprite = selectedNormalSpt;
		widgetWrapper.selectedPressedSprite = selectedPressedSpt;
		widgetWrapper.selectedDisabledSprite = selectedDisabledSpt;
		widgetWrapper.spriteType = spriteType;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		if (width > 0) {
			widgetWrapper.width = width;
		}
		if (height > 0) {
			widgetWrapper.height = height;
		}

		widgetWrapper.updateForce();
		
		return widgetWrapper;
	}
	
	/// <summary>
	/// Text-and-image toggle button. It combines the six-sprite set of the image toggle with the
	/// font, text and label offsets of the plain button. Empty text again becomes "Label".
	/// </summary>
	public UIToggleButtonWrapper createUIToggleButtonWrapper(GameObject parent, object font, int fontSize, Color32 fontColor, string text, UIAtlas atlas, string normalSpt, string pressedSpt, string disabledSpt, string selectedNormalSpt, string selectedPressedSpt, string selectedDisabledSpt, UIBasicSprite.Type spriteType, float labelOffsetX, float labelOffsetY, int depth, float x, float y, int width, int height) {
		UIToggleButtonWrapper widgetWrapper = NGUITools.AddChild<UIToggleButtonWrapper>(parent);
		widgetWrapper.initImmediate();
		widgetWrapper.setFont(font);
		widgetWrapper.fontSize = fontSize;
		widgetWrapper.fontColor = fontColor;
		
		if (string.IsNullOrEmpty(text)) {
			widgetWrapper.text = "Label";
		} else {
			widgetWrapper.text = text;
		}

		widgetWrapper.atlas = atlas;
		widgetWrapper.normalSprite = normalSpt;
		widgetWrapper.pressedSprite = pressedSpt;
		widgetWrapper.disabledSprite = disabledSpt;
		widgetWrapper.selectedNormalSprite = selectedNormalSpt;
		widgetWrapper.selectedPressedSprite = selectedPressedSpt;
		widgetWrapper.selectedDisabledSprite = selectedDisabledSpt;
		widgetWrapper.spriteType = spriteType;
		widgetWrapper.labelOffsetX = labelOffsetX;
		widgetWrapper.labelOffsetY = labelOffsetY;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		if (width > 0) {
			widgetWrapper.width = width;
		}
		if (height > 0) {
			widgetWrapper.height = height;
		}
		
		widgetWrapper.updateForce();
		
		return widgetWrapper;
	}
	
	/// <summary>
	/// Creates a check button from a background sprite and a foreground sprite taken from one
	/// atlas. This overload never calls initLabel, so the button has no text label.
	/// </summary>
	public UICheckButtonWrapper createUICheckButtonWrapper(GameObject parent, UIAtlas atlas, string background, string foreground, int depth, float x, float y, int width, int height) {
		UICheckButtonWrapper widgetWrapper = NGUITools.AddChild<UICheckButtonWrapper>(parent);
		widgetWrapper.initImmediate();
		widgetWrapper.atlas = atlas;
		widgetWrapper.backgroundSprite = background;
		widgetWrapper.foregroundSprite = foreground;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		if (width > 0) {
			widgetWrapper.width = width;
		}
		if (height > 0) {
			widgetWrapper.height = height;
		}

		widgetWrapper.updateForce();
		
		return widgetWrapper;
	}
	
	/// <summary>
	/// Labelled check button. initLabel runs after initImmediate and before any font or text
	/// setter. This is the only check-button path that creates the label.
	/// </summary>
	public UICheckButtonWrapper createUICheckButtonWrapper(GameObject parent, object font, int fontSize, Color32 fontColor, string text, UIAtlas atlas, string background, string foreground, float labelOffsetX, float labelOffsetY, int depth, float x, float y, int width, int height) {
		UICheckButtonWrapper widgetWrapper = NGUITools.AddChild<UICheckButtonWrapper>(parent);
		widgetWrapper.initImmediate();
		widgetWrapper.initLabel();

		widgetWrapper.setFont(font);
		widgetWrapper.fontSize = fontSize;
		widgetWrapper.fontColor = fontColor;
		
		if (string.IsNullOrEmpty(text)) {
			widgetWrapper.text = "Label";
		} else {
			widgetWrapper.text = text;
		}
		
		widgetWrapper.atlas = atlas;
		widgetWrapper.backgroundSprite = background;
		widgetWrapper.foregroundSprite = foreground;
		widgetWrapper.labelOffsetX = labelOffsetX;
		widgetWrapper.labelOffsetY = labelOffsetY;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		if (width > 0) {
			widgetWrapper.width = width;
		}
		if (height > 0) {
			widgetWrapper.height = height;
		}
		
		widgetWrapper.updateForce();
		
		return widgetWrapper;
	}
	
	/// <summary>
	/// Creates a progress bar without a text label. The reverse flag is passed straight through to
	/// the wrapper.
	/// </summary>
	public UIProgressBarWrapper createUIProgressBarWrapper(GameObject parent, UIWrapper.UILayout layout, bool reverse, UIAtlas atlas, string background, string foreground, int depth, float x, float y, int width, int height) {
		UIProgressBarWrapper widgetWrapper = null;
		// Only Horizon selects the horizontal subclass, and every other layout value falls through
		// to the vertical one. The variable is typed as the shared base class, so the setters that
		// follow are the same for both directions.
		if (layout == UIWrapper.UILayout.Horizon) {
			widgetWrapper = NGUITools.AddChild<UIHorizonProgressBarWrapper>(parent);
		} else {
			widgetWrapper = NGUITools.AddChild<UIVerticalProgressBarWrapper>(parent);
		}
		widgetWrapper.initImmediate();

		widgetWrapper.atlas = atlas;
		widgetWrapper.backgroundSprite = background;
		widgetWrapper.foregroundSprite = foreground;
		widgetWrapper.reverse = reverse;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		if (width > 0) {
			widgetWrapper.width = width;
		}
		if (height > 0) {
			widgetWrapper.height = height;
		}
		
		widgetWrapper.updateForce();

		return widgetWrapper;
	}
	
	/// <summary>
	/// Progress bar with a text label. initLabel runs before the font, label style and label pivot
	/// are assigned. It chooses the horizontal or vertical subclass by the same layout rule as
	/// above.
	/// </summary>
	public UIProgressBarWrapper createUIProgressBarWrapper(GameObject parent, UIWrapper.UILayout layout, bool reverse, UIAtlas atlas, string background, string foreground, object font, int fontSize, Color32 fontColor, UIProgressBarWrapper.LabelStyle labelStyle, UIWidget.Pivot labelPivot, int depth, float x, float y, int width, int height) {
		UIProgressBarWrapper widgetWrapper = null;
		if (layout == UIWrapper.UILayout.Horizon) {
			widgetWrapper = NGUITools.AddChild<UIHorizonProgressBarWrapper>(parent);
		} else {
			widgetWrapper = NGUITools.AddChild<UIVerticalProgressBarWrapper>(parent);
		}
		
		widgetWrapper.initImmediate();
		widgetWrapper.initLabel();
		
		widgetWrapper.atlas = atlas;
		widgetWrapper.backgroundSprite = background;
		widgetWrapper.foregroundSprite = foreground;
		widgetWrapper.setFont(font);
		widgetWrapper.fontSize = fontSize;
		widgetWrapper.fontColor = fontColor;
		widgetWrapper.labelStyle = labelStyle;
		widgetWrapper.labelPivot = labelPivot;
		widgetWrapper.reverse = reverse;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		if (width > 0) {
			widgetWrapper.width = width;
		}
		if (height > 0) {
			widgetWrapper.height = height;
		}
		
		widgetWrapper.updateForce();
		
		return widgetWrapper;
	}

	/// <summary>
	/// Creates a plain scroll bar that has no end buttons, choosing the horizontal or vertical
	/// subclass by layout.
	/// </summary>
	public UIScrollBarWrapper createUIScrollBarWrapper(GameObject parent, UIWrapper.UILayout layout, UIAtlas atlas, string background, string foreground, int depth, float x, float y, int width, int height) {
		UIScrollBarWrapper widgetWrapper = null;
		if (layout == UIWrapper.UILayout.Horizon) {
			widgetWrapper = NGUITools.AddChild<UIHorizonScrollBarWrapper>(parent);
		} else {
			widgetWrapper = NGUITools.AddChild<UIVerticalScrollBarWrapper>(parent);
		}
		
		widgetWrapper.initImmediate();
		widgetWrapper.atlas = atlas;
		widgetWrapper.backgroundSprite = background;
		widgetWrapper.foregroundSprite = foreground;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		if (width > 0) {
			widgetWrapper.width = width;
		}
		if (height > 0) {
			widgetWrapper.height = height;
		}
		
		widgetWrapper.updateForce();
		
		return widgetWrapper;
	}
	
	/// <summary>
	/// Scroll bar with a button at each end. initButtons must run before topButton and bottomButton
	/// are read, because the next lines write straight into them.
	/// </summary>
	public UIScrollBarWrapper createUIScrollBarWrapper(GameObject parent, UIWrapper.UILayout layout, UIAtlas atlas, string background, string foreground, string topNormalSpt, string topPressedSpt, string topDisabledSpt, string bottomNormalSpt, string bottomPressedSpt, string bottomDisabledSpt, int depth, float x, float y, int width, int height) {
		UIScrollBarWrapper widgetWrapper = null;
		if (layout == UIWrapper.UILayout.Horizon) {
			widgetWrapper = NGUITools.AddChild<UIHorizonScrollBarWrapper>(parent);
		} else {
			widgetWrapper = NGUITools.AddChild<UIVerticalScrollBarWrapper>(parent);
		}

		widgetWrapper.initImmediate();
		widgetWrapper.initButtons();

		widgetWrapper.atlas = atlas;
		widgetWrapper.backgroundSprite = background;
		widgetWrapper.foregroundSprite = foreground;

		// Both end buttons reuse the bar's atlas, and each takes its own three-state sprite set.
		widgetWrapper.topButton.atlas = atlas;
		widgetWrapper.topButton.normalSprite = topNormalSpt;
		widgetWrapper.topButton.pressedSprite = topPressedSpt;
		widgetWrapper.topButton.disabledSprite = topDisabledSpt;

		widgetWrapper.bottomButton.atlas = atlas;
		widgetWrapper.bottomButton.normalSprite = bottomNormalSpt;
		widgetWrapper.bottomButton.pressedSprite = bottomPressedSpt;
		widgetWrapper.bottomButton.disabledSprite = bottomDisabledSpt;

		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		if (width > 0) {
			widgetWrapper.width = width;
		}
		if (height > 0) {
			widgetWrapper.height = height;
		}

		widgetWrapper.updateForce();
		
		return widgetWrapper;
	}
	
	/// <summary>
	/// Creates a scroll view with no scroll bars. Width and height are always assigned, without the
	/// positive check the other widgets use.
	/// </summary>
	public UIScrollViewWrapper createUIScrollViewWrapper(GameObject parent, UIScrollView.Movement movement, int width, int height, int depth, float x, float y) {
		UIScrollViewWrapper widgetWrapper = NGUITools.AddChild<UIScrollViewWrapper>(parent);
		widgetWrapper.initImmediate();
		widgetWrapper.movement = movement;
		widgetWrapper.width = width;
		widgetWrapper.height = height;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		
		widgetWrapper.updateForce();
		
		return widgetWrapper;
	}
	
	/// <summary>
	/// Scroll view with attached scroll bars. Movement is set before initScrollBars runs, and the
	/// view's width and height are assigned before the bars are configured.
	/// </summary>
	public UIScrollViewWrapper createUIScrollViewWrapper(GameObject parent, UIScrollView.Movement movement, int width, int height, UIAtlas atlas, string scrollHorizonBackground, string scrollHorizonForeground, int scrollHorizonHeight, string scrollVerticalBackground, string scrollVerticalForeground, int scrollVerticalWidth, int depth, float x, float y) {
		UIScrollViewWrapper widgetWrapper = NGUITools.AddChild<UIScrollViewWrapper>(parent);
		widgetWrapper.initImmediate();
		widgetWrapper.movement = movement;
		widgetWrapper.initScrollBars();
		widgetWrapper.atlas = atlas;
		widgetWrapper.width = width;
		widgetWrapper.height = height;
		// Either bar may be null after initScrollBars, so each one is configured only if it
		// exists. The horizontal bar's width and foreWidth both take the view width; for example,
		// a view 300 wide gets a bar 300 wide. Its height changes only when scrollHorizonHeight is
		// positive.
		if (widgetWrapper.horizonScrollBar != null) {
			widgetWrapper.horizonScrollBar.atlas = atlas;
			widgetWrapper.horizonScrollBar.backgroundSprite = scrollHorizonBackground;
			widgetWrapper.horizonScrollBar.foregroundSprite = scrollHorizonForeground;
			widgetWrapper.horizonScrollBar.foreWidth = width;
			widgetWrapper.horizonScrollBar.width = width;
			if (scrollHorizonHeight > 0) {
				widgetWrapper.horizonScrollBar.height = scrollHorizonHeight;
			}
		}
		// The vertical bar mirrors this: its height and foreHeight take the view height, and its
		// width changes only when scrollVerticalWidth is positive.
		if (widgetWrapper.verticalScrollBar != null) {
			widgetWrapper.verticalScrollBar.atlas = atlas;
			widgetWrapper.verticalScrollBar.backgroundSprite = scrollVerticalBackground;
			widgetWrapper.verticalScrollBar.foregroundSprite = scrollVerticalForeground;
			widgetWrapper.verticalScrollBar.foreHeight = height;
			widgetWrapper.verticalScrollBar.height = height;
			if (scrollVerticalWidth > 0) {
				widgetWrapper.verticalScrollBar.width = scrollVerticalWidth;
			}
		}
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		
		widgetWrapper.updateForce();
		
		return widgetWrapper;
	}
	
	/// <summary>
	/// Creates a toggle-button group component. The only setting applied is selectionCanBeNone; no
	/// initImmediate or updateForce call is made.
	/// </summary>
	public UIToggleButtonWrapperGroup createUIToggleButtonWrapperGroup(GameObject parent, bool selectionCanBeNone, int depth, float x, float y) {
		UIToggleButtonWrapperGroup widgetWrapper = NGUITools.AddChild<UIToggleButtonWrapperGroup>(parent);
		widgetWrapper.selectionCanBeNone = selectionCanBeNone;

		return widgetWrapper;
	}
	
	/// <summary>
	/// Same pattern for check-button groups: the component is added and selectionCanBeNone is set,
	/// with nothing further applied.
	/// </summary>
	public UICheckButtonWrapperGroup createUICheckButtonWrapperGroup(GameObject parent, bool selectionCanBeNone, int depth, float x, float y) {
		UICheckButtonWrapperGroup widgetWrapper = NGUITools.AddChild<UICheckButtonWrapperGroup>(parent);
		widgetWrapper.selectionCanBeNone = selectionCanBeNone;
		
		return widgetWrapper;
	}

	/// <summary>
	/// Creates a hook widget with only depth, position and an optional size applied. Size is set
	/// only for positive values, and no updateForce call follows.
	/// </summary>
	public UIHookWrapper createUIHookWrapper(GameObject parent, UIWidget.Pivot labelPivot, int depth, float x, float y, int width, int height) {
		UIHookWrapper widgetWrapper = NGUITools.AddChild<UIHookWrapper>(parent);
		widgetWrapper.initImmediate();
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		if (width > 0) {
			widgetWrapper.width = width;
		}
		if (height > 0) {
			widgetWrapper.height = height;
		}

		return widgetWrapper;
	}

	/// <summary>
	/// Hook with a background. initBackground runs before backgroundSprite is assigned, and no
	/// atlas is set here.
	/// </summary>
	public UIHookWrapper createUIHookWrapper(GameObject parent, UIWidget.Pivot labelPivot, string background, int depth, float x, float y, int width, int height) {
		UIHookWrapper widgetWrapper = NGUITools.AddChild<UIHookWrapper>(parent);
		widgetWrapper.initImmediate();
		widgetWrapper.initBackground();
		widgetWrapper.backgroundSprite = background;
		widgetWrapper.localDepth = depth;
		widgetWrapper.x = x;
		widgetWrapper.y = y;
		if (width > 0) {
			widgetWrapper.width = width;
		}
		if (height > 0) {
			widgetWrapper.height = height;
		}
		
		return widgetWrapper;
	}
}
