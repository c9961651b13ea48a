/*
 * Holds the guide dialogue's widgets and forwards clicks on its own object to maskClickCallback,
 * which the mediator sets. It also swaps career-specific sprites and refreshes detail containers
 * by index. onDispose releases each wrapper through UIWrapperHelper and nulls the fields, callback
 * included, so later clicks reach nothing.
 */
using System.Collections.Generic;

namespace CyviDor
{
	public class GuideTalkView : UIWindowWrapper
	{
		public UISpriteWrapper talkBackground;
		public UITalkLabelWrapper talkLabel;
		public UISpriteWrapper talkArrow;

		public UIWrapper talkImgContainer;
		public UISpriteWrapper talkImgBackground;

		//region details
		public EventDelegate.Callback maskClickCallback;

		/// <summary>
		/// These format patterns take the career number, so career 2 gives "c_back_2" or "c_run_2".
		/// </summary>
		public const string CAREER_BACK_PREFIX = "c_back_{0}";
		public const string CAREER_RUN_PREFIX = "c_run_{0}";

		public List<UnityEngine.Transform> guideContentList;

		public List<GuideDetailContainer> guideDetailList;

		public UISpriteWrapper talkCareerSprite;

		public UISpriteWrapper moveCareerSprite;

		public UISpriteWrapper minimapCareerSprite;

		public UISpriteWrapper magicCareerSprite;

		public UISpriteWrapper riskTaskCareerSprite;


		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(talkBackground, false, destroy);
			talkBackground = null;

			UIWrapperHelper.instance.dispose(talkLabel, false, destroy);
			talkLabel = null;

			UIWrapperHelper.instance.dispose(talkArrow, false, destroy);
			talkArrow = null;

			UIWrapperHelper.instance.dispose(talkImgContainer, false, destroy);
			talkImgContainer = null;

			UIWrapperHelper.instance.dispose(talkImgBackground, false, destroy);
			talkImgBackground = null;

			UIWrapperHelper.instance.dispose(guideDetailList, false, destroy);
			guideDetailList = null;

			UIWrapperHelper.instance.dispose(talkCareerSprite, false, destroy);
			talkCareerSprite = null;

			UIWrapperHelper.instance.dispose(moveCareerSprite, false, destroy);
			moveCareerSprite = null;

			UIWrapperHelper.instance.dispose(minimapCareerSprite, false, destroy);
			minimapCareerSprite = null;

			UIWrapperHelper.instance.dispose(magicCareerSprite, false, destroy);
			magicCareerSprite = null;

			UIWrapperHelper.instance.dispose(riskTaskCareerSprite, false, destroy);
			riskTaskCareerSprite = null;

			maskClickCallback = null;
		}

		/// <summary>
		/// The null check keeps clicks harmless after removeEvent or onDispose has cleared the
		/// callback.
		/// </summary>
		private void OnClick()
		{
			if (maskClickCallback != null)
			{
				maskClickCallback();
			}
		}

		/// <summary>
		/// Deactivates every content transform, so each show starts with all guide content hidden.
		/// </summary>
		public void initGuideContent()
		{
			int len = guideContentList.Count;
			for (int i = 0; i < len; i++)
			{
				guideContentList[i].gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Each sprite is optional. The talk, magic and risk task sprites use the back pattern,
		/// while the move and minimap sprites use the run pattern. localScale is saved before snap
		/// and restored after it, so the name change does not alter the sprite's scale.
		/// </summary>
		public void setCareer(int career)
		{
			UnityEngine.Vector3 size;
			if (null != talkCareerSprite)
			{
				size = talkCareerSprite.transform.localScale;
				talkCareerSprite.spriteName = string.Format(CAREER_BACK_PREFIX, career);
				talkCareerSprite.snap();
				talkCareerSprite.transform.localScale = size;
			}
			if (null != moveCareerSprite)
			{
				size = moveCareerSprite.transform.localScale;
				moveCareerSprite.spriteName = string.Format(CAREER_RUN_PREFIX, career);
				moveCareerSprite.snap();
				moveCareerSprite.transform.localScale = size;
			}
			if (null != minimapCareerSprite)
			{
				size = minimapCareerSprite.transform.localScale;
				minimapCareerSprite.spriteName = string.Format(CAREER_RUN_PREFIX, career);
				minimapCareerSprite.snap();
				minimapCareerSprite.transform.localScale = size;
			}
			if (null != magicCareerSprite)
			{
				size = magicCareerSprite.transform.localScale;
				magicCareerSprite.spriteName = string.Format(CAREER_BACK_PREFIX, career);
				magicCareerSprite.snap();
				magicCareerSprite.transform.localScale = size;
			}
			if (null != riskTaskCareerSprite)
			{
				size = riskTaskCareerSprite.transform.localScale;
				riskTaskCareerSprite.spriteName = string.Format(CAREER_BACK_PREFIX, career);
				riskTaskCareerSprite.snap();
				riskTaskCareerSprite.transform.localScale = size;
			}
		}


		public void updateDetails(int id)
		{
			// Ids outside the list are ignored; for example, id 1 with a single-element list
			// returns without doing anything.
			if (id < 0 || id >= guideDetailList.Count)
			{
				return;
			}

			guideDetailList[id].updateDetails(id);
		}
	}
}
