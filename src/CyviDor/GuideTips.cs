/*
 * Shows guide tip panels whose labels type text out and whose images load atlases when set. init
 * reads the typing speeds from const config 23 and hides every tip. setDisplayText chooses a label
 * by index, restarts its typing and joins the global timer, whose ticks advance that typing. A
 * click speeds typing up, or after typing, when setNeedClick(true) was called, reports
 * GUIDE_STEP_NEXT to the guide controller. Tween ids per location come from fixed lookups.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class GuideTips : MonoBehaviour
		, IGlobalTimerLocalListener
	{
		public List<GameObject> tips = new List<GameObject>();

		public List<UITalkLabelWrapper> tipLabels = new List<UITalkLabelWrapper>();

		public List<UISpriteWrapper> tipImages = new List<UISpriteWrapper>();

		public string audioId_show = string.Empty;


		public GameObject leftClickContinue;

		public GameObject rightClickContinue;

		public GameObject centerClickContinue;


		private bool m_listening = false;
		private UITalkLabelWrapper m_currentLabel = null;
		private UISpriteWrapper m_currentImage = null;

		private bool m_initialize = false;
		private float m_commonSpeed = 0f;
		private float m_fastSpeed = 0f;

		private bool m_needClick = false;
		private bool m_needContinue = false;


		/// <summary>
		/// Guarded by m_initialize, so later calls keep the speeds and do not re-hide tips.
		/// </summary>
		public void init()
		{
			if (m_initialize)
			{
				return;
			}

			m_initialize = true;

			ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(23);
			if (constData != null)
			{
				m_commonSpeed = constData.getFirstIntValue() * 0.001f;
				m_fastSpeed = constData.getSecondIntValue() * 0.001f;
			}
			else
			{
				m_commonSpeed = 0.05f;
				m_fastSpeed = 0.02f;
			}

			//刚開始都隱藏
			if (tips.Count > 0)
			{
				for (int i = 0, count = tips.Count; i < count; i++)
				{
					tips[i].SetActive(false);
				}
			}
		}


		public bool visible
		{
			get { return this.gameObject.activeSelf; }
		}


		/// <summary>
		/// This returns early when the object is already active, so the continue markers are
		/// switched on only when the object goes from hidden to shown.
		/// </summary>
		public void show()
		{
			if (this.gameObject.activeSelf)
			{
				return;
			}

			this.gameObject.SetActive(true);

			setNeedContinue(true);
		}

		public void setNeedContinue(bool show)
		{
			// Each marker is optional; Unity's implicit bool is false for a missing or destroyed
			// object.
			if (leftClickContinue)
			{
				leftClickContinue.gameObject.SetActive(show);
			}
			if (rightClickContinue)
			{
				rightClickContinue.gameObject.SetActive(show);
			}
			if (centerClickContinue)
			{
				centerClickContinue.gameObject.SetActive(show);
			}
		}

		public void showWith(int tweenId)
		{
			show();
		}


		public void hide()
		{

			if (!this.gameObject.activeSelf)
			{
				return;
			}

			this.gameObject.SetActive(false);

		}

		/// <summary>
		/// A location outside the tips list reports false rather than throwing.
		/// </summary>
		public bool isTipShown(int loc)
		{
			if (loc < 0 || loc >= tips.Count)
			{
				return false;
			}

			return  tips[loc].gameObject.activeSelf;
		}



		/// <summary>
		/// Locations 0, 1 and 2 each map to a fixed id and return true. Any other location returns
		/// false and leaves tweenId unchanged.
		/// </summary>
		public bool getShowTweenIdByLoc(int loc, ref int tweenId)
		{
			if (loc == 0)
			{
				tweenId = 2;
				return true;
			}
			else if (loc == 1)
			{
				tweenId = 3;
				return true;
			}
			else if (loc == 2)
			{
				tweenId = 9;
				return true;
			}

			return false;
		}


		/// <summary>
		/// Every valid location shares the same hide id.
		/// </summary>
		public bool getHideTweenIdByLoc(int loc, ref int tweenId)
		{
			if (loc == 0)
			{
				tweenId = 6;
				return true;
			}
			else if (loc == 1)
			{
				tweenId = 6;
				return true;
			}
			else if (loc == 2)
			{
				tweenId = 6;
				return true;
			}

			return false;
		}


		public void setNeedClick(bool value)
		{
			m_needClick = value;
		}

		public void setDisplayText(string txt, int index)
		{
			// An index past tipLabels clears the current label and leaves the timer, so no label
			// keeps typing. Otherwise stopTalk runs before setText so the new text types from the
			// start.
			if (index < tipLabels.Count)
			{
				m_currentLabel = tipLabels[index];
				m_currentLabel.stopTalk();

				m_currentLabel.setText(txt.Replace("\\n", "\n"));

				addGlobalListener();
				m_currentLabel.startTalk();
			}
			else
			{
				m_currentLabel = null;
				removeGlobalListener();
			}
		}


		public void setDisplayImage(string atlas, string sprite, int index)
		{
			if (index < tipImages.Count)
			{
				m_currentImage = tipImages[index];

				// An empty atlas or sprite clears the image. Otherwise the atlas is loaded from
				// the UI icon path, with that path passed as both arguments.
				if (string.IsNullOrEmpty(atlas) || string.IsNullOrEmpty(sprite))
				{
					m_currentImage.atlas = null;
					m_currentImage.spriteName = string.Empty;
				}
				else
				{
					string atlasUrl = ResourcePath.getUIIconPath(atlas);
					m_currentImage.atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, atlasUrl, atlasUrl);
					m_currentImage.spriteName = sprite;
				}
			}
			else
			{
				m_currentImage = null;
			}
		}

		public void playShowAudio()
		{
			if (!string.IsNullOrEmpty(audioId_show))
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(audioId_show, false, false);
			}
		}

		/// <summary>
		/// A click while text is typing only switches to the fast interval; clicks after typing do
		/// nothing unless setNeedClick(true) was called.
		/// </summary>
		private void OnClick()
		{
			if (m_currentLabel != null && m_currentLabel.isTalking)
			{
				m_currentLabel.talkInterval = m_fastSpeed;
			}
			else
			{
				if (m_needClick)
				{
					ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(GuideNotifications.GUIDE_STEP_NEXT);
				}
			}
		}


		protected void addGlobalListener()
		{
			if (m_listening == true)
			{
				return;
			}

			m_listening = true;
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
		}

		protected void removeGlobalListener()
		{
			if (m_listening == false)
			{
				return;
			}

			m_listening = false;
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}


		#region IGlobalTimerLocalListener

		/// <summary>
		/// Ticks only advance the current label's typing; step advancing happens solely through
		/// OnClick.
		/// </summary>
		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			if (m_currentLabel != null)
			{
				m_currentLabel.updateTalkText(param.deltaTime);
			}

			return false;
		}

		#endregion
	}
}
