/*
 * Shows one floating prompt at a time: an item (icon and label on `background`), an attribute
 * change (sprite and signed value on `background2`) or a text message (label on `background`).
 * `setData` fills the widgets and picks the sound. `play` then runs the position and alpha tweens
 * and hooks `onTweenAlphaComplete` to the alpha tween's finish, which fires the one-shot callback
 * and clears the content. `m_playCount` lets that finish tell whether the callback started a new
 * play. `moveTo` slides the view vertically on its own tween, and `height` reports whichever
 * background is in use.
 */
using UnityEngine;

namespace CyviDor
{
	public class FloatPromptView : UIWrapper
	{
		public float minWidth;
		public float horizonPadding;
		public float gap;
		public UISpriteWrapper background;
		public UISpriteWrapper background2;
		public UIHookWrapper icon;
		public UILabelWrapper label;
		public UISpriteWrapper image;
		public UISpriteLabelWrapper imageLabel;
		public TweenPosition m_tweenPosition;
		public TweenAlpha m_tweenAlpha;
		public TweenPosition m_moveTween;

		/// <summary>
		/// Sound id used by `play`, but only after an item prompt has been set, because the other
		/// branches of `setData` empty `m_currentAudio`.
		/// </summary>
		public string audioId_itemFloatUP = string.Empty;

		private string m_currentAudio = string.Empty;

		/// <summary>
		/// Set by `play` and emptied before it is invoked, so each play reports completion at most
		/// once; `clear` drops it.
		/// </summary>
		private UIStatic.UIDelegate<FloatPromptView> m_completeCallback;

		/// <summary>
		/// Raised on every `play`; `onTweenAlphaComplete` compares it before and after the callback
		/// to detect a replay.
		/// </summary>
		private int m_playCount;

		public FloatPromptView()
		{
		}

		protected override void onDispose( bool destroy )
		{
			base.onDispose( destroy );

			UIWrapperHelper.instance.dispose( background, false, destroy );
			background = null;
			UIWrapperHelper.instance.dispose( background2, false, destroy );
			background2 = null;
			UIWrapperHelper.instance.dispose( icon, false, destroy );
			icon = null;
			UIWrapperHelper.instance.dispose( label, false, destroy );
			label = null;
			UIWrapperHelper.instance.dispose( image, false, destroy );
			image = null;
			UIWrapperHelper.instance.dispose( imageLabel, false, destroy );
			imageLabel = null;
			UIWrapperHelper.instance.dispose( m_tweenPosition, false, destroy );
			m_tweenPosition = null;
			UIWrapperHelper.instance.dispose( m_tweenAlpha, false, destroy );
			m_tweenAlpha = null;
			UIWrapperHelper.instance.dispose( m_moveTween, false, destroy );
			m_moveTween = null;

			m_completeCallback = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();

			// The tweens stay idle until `play` or `moveTo` restarts them.
			m_tweenPosition.enabled = false;
			m_tweenAlpha.enabled = false;
			m_moveTween.enabled = false;

			clearContent();
		}

		public void moveTo(float vy)
		{
			// Starts from the current local position, so a move begun mid-tween continues from
			// where the view is; x is always set to 0.
			m_moveTween.from = transform.localPosition;
			m_moveTween.to = new Vector3( 0.0f, vy, 0.0f );
            m_moveTween.ResetToBeginning();
			m_moveTween.PlayForward();
		}

		public void setData(PromptInfo info)
		{
			// 一次一个icon的提示对话框
			background2.hide();

			// Only the first item is shown; with an empty list the icon and label keep their
			// cleared content.
			if( info is PromptItemInfo )
			{
				background.show();

				m_currentAudio = audioId_itemFloatUP;

				if( (info as PromptItemInfo).items.Count > 0 )
				{
					ItemPromptBoxDecorator.setItemData( icon, label, (info as PromptItemInfo).items[0], null );
				}

				// Width example: icon 40, gap 8, label 100, padding 12 gives 172, raised to
				// `minWidth` if smaller, then truncated to int.
				float w = icon.width + gap + label.width + horizonPadding * 2.0f;
				if( w < minWidth )
				{
					w = minWidth;
				}
				background.width = ( int )w;

				// With w 172 and padding 12, the icon sits at x -74 and the label at -74 + 40 + 8
				// = -26.
				icon.x = -w * 0.5f + horizonPadding;
				label.x = icon.x + icon.width + gap;
			}
			else if( info is PromptAttrInfo )
			{
				// 一次一个属性的提示对话框
				background.hide();
				background2.show();

				m_currentAudio = string.Empty;


				string ui_name   = ResourcePath.ATTR_NAME_IMAGE_ATLAS_PATH;
				// The attribute atlas is loaded synchronously on every attribute prompt; the
				// sprite is "attr_" plus the key.
				UIAtlas atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>( LoadApplicationController.LoadAssetType.Atlas,ui_name ,ui_name );


				image.atlas = atlas;
				image.spriteName = "attr_" + ( info as PromptAttrInfo ).attr.m_key.ToString();
				image.snap();

				string v = string.Empty;
				// Only positive values get a sign: 5 gives "+5", 0 gives "0", -3 gives "-3";
				// percent keys then add "%", as in "+5%".
				if( ( info as PromptAttrInfo ).attr.m_value > 0 )
				{
					v = "+" + ( info as PromptAttrInfo ).attr.m_value.ToString();
				}
				else
				{
					v = ( info as PromptAttrInfo ).attr.m_value.ToString();
				}

				if( ConfigDataUtility.isPercentShowAttr( (info as PromptAttrInfo).attr.m_key ) )
				{
					v += "%";
				}

				imageLabel.text = v;
			}
			else if( info is PromptMessageInfo )
			{
				// 一次一个message的提示对话框
				m_currentAudio = string.Empty;

				background.show();

				label.text = ( info as PromptMessageInfo ).content;

				// Same width rule as items, without the icon and gap; only the label is
				// repositioned.
				float w = label.width + horizonPadding * 2.0f;
				if( w < minWidth )
				{
					w = minWidth;
				}
				background.width = ( int )w;

				label.x = -w * 0.5f + horizonPadding;
			}
		}

		public void play(UIStatic.UIDelegate<FloatPromptView> callback)
		{
			// A second `play` before the fade ends replaces the callback, so the earlier one never
			// fires.
			m_completeCallback = callback;
			m_playCount++;

			// The handler removes itself when it runs, so each `play` registers it again.
			EventDelegate.Add( m_tweenAlpha.onFinished, onTweenAlphaComplete );
			m_tweenPosition.ResetToBeginning();
			m_tweenAlpha.ResetToBeginning();
			m_tweenPosition.PlayForward();
			m_tweenAlpha.PlayForward();

			if( !string.IsNullOrEmpty( m_currentAudio ) )
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().playUISound( m_currentAudio, SoundTrack.PlayStyle.New );
			}
		}

		protected void onTweenAlphaComplete()
		{
			// Unhooked first so later finishes of the alpha tween do not run this again.
			EventDelegate.Remove( m_tweenAlpha.onFinished, onTweenAlphaComplete );

			// Snapshot taken before the callback, which may call `play` on this same view.
			int playCount = m_playCount;
			if( m_completeCallback != null )
			{
				UIStatic.UIDelegate<FloatPromptView> callback = m_completeCallback;
				m_completeCallback = null;
				callback( this );
			}

			// Content is cleared after the callback, so the callback still sees the shown data;
			// it is kept when the callback started a new play.
			if( playCount == m_playCount )
			{
				clearContent();
			}
		}

		/// <summary>
		/// Resets every content widget, whichever branch was used; background visibility and width
		/// are left as they are.
		/// </summary>
		protected void clearContent()
		{
			icon.clearHookData();
			label.clearText();

			image.atlas = null;
			image.spriteName = string.Empty;

			imageLabel.text = string.Empty;
		}

		public void clear()
		{
			// Tweens stop where they are without resetting, and the pending callback is dropped,
			// so no completion is reported.
			m_tweenPosition.enabled = false;
			m_tweenAlpha.enabled = false;
			m_moveTween.enabled = false;
			clearContent();
			m_completeCallback = null;
		}

		public override int height
		{
			// The attribute prompt is measured by its image, because `background2` only shows for
			// attributes.
			get { return background2.visible ? image.height : background.height; }
			set { base.height = value; }
		}
	}
}
