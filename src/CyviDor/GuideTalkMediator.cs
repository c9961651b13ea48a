/*
 * Drives a guide dialogue window that steps through a GuideBag's configured steps. Each step types
 * its text out, plays its talk audio and, optionally, a tween queue. A GUIDE_TALK_START
 * notification sets the bag and step and shows the window; once the view exists, updateGuide
 * starts the step. Mask clicks and a global timer move the flow forward. A click first speeds up
 * typing and then advances, while timer ticks feed the typing and auto-advance after a step's time
 * has elapsed. Past the last step the window hides, and doHideWindowInner then reports
 * GUIDE_TALK_COMPLETE.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class GuideTalkMediator : BaseFullScreenApplicationViewMediator
		, IGlobalTimerLocalListener
	{
		
		private GuideTalkView m_view = null;

		private string m_cachedTxt = string.Empty;

		/// <summary>
		/// Index into m_currentGuideBag.steps, copied from the bag's currentStep when
		/// GUIDE_TALK_START arrives and incremented by nextGuide.
		/// </summary>
		private int m_currentStep = -1;

		/// <summary>
		/// Holds a detail id (0 or 1) that arrived while the view did not exist yet; doInitUIs
		/// applies it and puts back -1.
		/// </summary>
		private int m_cachedDetail = -1;
		/// <summary>
		/// Both talk intervals are in seconds; the common speed is used when typing starts, and the
		/// fast speed replaces it once the mask is clicked.
		/// </summary>
		private float m_commonSpeed = 0f;
		private float m_fastSpeed = 0f;

		/// <summary>
		/// Tracks whether this mediator is registered with GlobalTimer, so add and remove are each
		/// done at most once.
		/// </summary>
		private bool m_listening = false;
		private GuideBag m_currentGuideBag = null;
		/// <summary>
		/// The step's auto-advance time, plus the time counted so far toward it.
		/// </summary>
		private float m_currentStepTime = 0f;
		private float m_currentStepTimeCount = 0f;

		/// <summary>
		/// Set only by completeGuide, so that only a hide caused by running out of steps sends
		/// GUIDE_TALK_COMPLETE.
		/// </summary>
		private bool m_hideNoti = false;
		/// <summary>
		/// Audio id of the current step, left empty when the step's audio is "__word__".
		/// Auto-advance timing waits on this audio.
		/// </summary>
		private string m_currentAudio = string.Empty;


		public GuideTalkMediator() : base("GUIDE_TALK_MEDIATOR", "GuideTalkPF", CommonEnumDefine.WindowLayerIndex.Navigation, -1, false)
		{

		}

		#region Mediator


		protected override void doInitUIs(GameObject view)
		{
			// Const config 23 supplies both speeds scaled by 0.001, so a stored value of 50
			// becomes 0.05. Without that entry, the defaults 0.05 and 0.02 are used.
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

			m_view = view.GetComponent<GuideTalkView>();

			m_view.talkLabel.talkInterval = m_commonSpeed;

			// Makes the arrow bob: the tween ping-pongs from its current local position to 10
			// units lower over 0.6 seconds, and a TweenPosition is added if the arrow lacks one.
			TweenPosition tween = m_view.talkArrow.GetComponent<TweenPosition>();
			if(tween == null){
				tween = m_view.talkArrow.gameObject.AddComponent<TweenPosition>();
			}
			tween.from = m_view.talkArrow.transform.localPosition;
			tween.to = tween.from + new UnityEngine.Vector3(0f, -10f, 0f);
			tween.duration = 0.6f;
			tween.style = UITweener.Style.PingPong;

			// Applies a detail notification that arrived before the view was created.
			if (m_cachedDetail >= 0)
			{
				m_view.updateDetails(m_cachedDetail);
				m_cachedDetail = -1;
			}
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			if (roleData != null){
				int career = roleData.getCareer();
				m_view.setCareer(career);
				updateGuide();
			}
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.GUIDE_TALK_START);
			listInnerNotifies.Add(ApplicationNotificationCenter.GUIDE_DETAIL_0_PREPARE);
			listInnerNotifies.Add(ApplicationNotificationCenter.GUIDE_DETAIL_1_PREPARE);
		}


		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
		{
			if (notification.Name.Equals(ApplicationNotificationCenter.GUIDE_TALK_START))
			{
				// Body is cast with as, so a missing or non-GuideBag body takes the else branch
				// and hides the window.
				m_currentGuideBag = notification.Body as GuideBag;

				if (m_currentGuideBag != null)
				{
					m_currentStep = m_currentGuideBag.currentStep;
					if (m_view != null)
					{
						updateGuide();
					}

					// When the window is already visible, the updateGuide call above restarts the
					// step in place without showing it again.
					if (!this.isWindowVisibled())
					{
						GameFunction.showMediator("GUIDE_TALK_MEDIATOR");
					}
					else 
					{ 
						
					}
				}
				else
				{
					GameFunction.hideMediator("GUIDE_TALK_MEDIATOR");
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.GUIDE_DETAIL_0_PREPARE))
			{
				if (m_view == null)
				{
					m_cachedDetail = 0;
				}
				else
				{
					m_view.updateDetails(0);
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.GUIDE_DETAIL_1_PREPARE))
			{
				if (m_view == null)
				{
					m_cachedDetail = 1;
				}
				else
				{
					m_view.updateDetails(1);
				}
			}
		}

		/// <summary>
		/// Resets the audio and timing state before reading the step, so an out-of-range index
		/// completes with nothing left over.
		/// </summary>
		protected void updateGuide()
		{
			m_currentAudio = string.Empty;
			m_currentStepTime = 0f;
			m_currentStepTimeCount = 0f;

			if (m_currentStep < m_currentGuideBag.steps.Count)
			{
				GuideStepConfigData stepData = m_currentGuideBag.steps[m_currentStep];

				// A step whose audio is "__word__" counts as having no audio for timing. The raw
				// id is still passed to playTalkAudio below.
				m_currentAudio = "__word__".Equals(stepData.getAudio()) ? string.Empty : stepData.getAudio();

				m_currentStepTime = stepData.getTime();
				m_currentStepTimeCount = 0f;
				m_view.talkLabel.talkInterval = m_commonSpeed;
				
				// Config text stores line breaks as the two characters backslash and n; they are
				// turned into real newlines here.
				m_view.talkLabel.setText(stepData.getText().Replace("\\n", "\n"));
				m_view.talkLabel.startTalk();

				ApplicationControllerCenter.getInstance().audioApplicationController().playTalkAudio(stepData.getAudio(), true);

				playCurrentGuideTween();

				// Registration is idempotent, so calling this again on every step adds no
				// duplicate listener.
				addGlobalListener();

			}
			else
			{
				completeGuide();
			}
		}

		protected void playCurrentGuideTween()
		{
			GuideStepConfigData stepData = m_currentGuideBag.steps[m_currentStep];
			int tweenId = stepData.getPlayID();
			// A negative play id means the step has no tween. Otherwise the queue is played under
			// this mediator's m_tweenKey.
			if (tweenId >= 0)
			{
				UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, tweenId, null);
			}
		}

		protected void nextGuide()
		{
			// GUIDE_TALK_NEXT is sent only when another step remains; moving past the last step
			// goes through completeGuide instead.
			m_currentStep++;
			if (m_currentStep >= m_currentGuideBag.steps.Count)
			{
				completeGuide();
			}
			else
			{
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(GuideNotifications.GUIDE_TALK_NEXT);

				updateGuide();
			}
		}

		protected void completeGuide()
		{
			// Typing, audio and the timer are stopped before hiding. m_hideNoti is set first so
			// that doHideWindowInner reports completion.
			m_view.talkLabel.stopTalk();
			ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(string.Empty, true);

			removeGlobalListener();

			m_hideNoti = true;

			GameFunction.hideMediator("GUIDE_TALK_MEDIATOR");
		}


		#endregion


		#region WindowMediator


		protected override void doShowWindowInner()
		{
			m_view.initGuideContent();

			if (DebugInfo.DEBUG)
			{
				Debug.Log("on guide talk view shown");
			}
		}

		/// <summary>
		/// Clearing m_view makes later GUIDE_DETAIL notifications cache their id instead of
		/// touching a destroyed view.
		/// </summary>
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();

			removeGlobalListener();

			m_view = null;
			m_currentGuideBag = null;
		}

		protected override void addEvent()
		{
			m_view.maskClickCallback = onMaskClick;
		}

		protected override void removeEvent()
		{
			m_view.maskClickCallback = null;
		}


		/// <summary>
		/// Every hide stops talk audio and the timer; only a hide flagged by completeGuide also
		/// sends GUIDE_TALK_COMPLETE.
		/// </summary>
		protected override void doHideWindowInner()
		{
			if (m_hideNoti)
			{
				m_hideNoti = false;

				ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(GuideNotifications.GUIDE_TALK_COMPLETE);
			}

			m_currentAudio = string.Empty;
			m_currentStepTime = 0f;
			m_currentStepTimeCount = 0f;
			ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio(string.Empty, true);

			removeGlobalListener();
		}

		#endregion

		/// <summary>
		/// A click works in two stages: while text is still typing it only switches to the fast
		/// interval, and once typing is done it advances a step.
		/// </summary>
		protected void onMaskClick()
		{
			if (m_view.talkLabel.isTalking)
			{
				m_view.talkLabel.talkInterval = m_fastSpeed;
			}
			else
			{
				nextGuide();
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

		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			// While the skip-guide global state is set, each tick forces the current text to
			// finish and then runs the click logic.
			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.SKIP_CURRENT_GUIDE))
			{
				if (m_view != null && m_view.talkLabel.isTalking)
				{
					m_view.talkLabel.completeTalk(false);
				}

				onMaskClick();

				return false;
			}

			if (m_view != null && m_view.talkLabel != null)
			{
				m_view.talkLabel.updateTalkText(param.deltaTime);

				if (m_view.talkLabel.isTalking)
				{

				}
				else
				{
					// Once typing has finished, talk audio is stopped with the id "__word__" on
					// every tick.
					ApplicationControllerCenter.getInstance().audioApplicationController().stopTalkAudio("__word__", false);
				}


				// Auto-advance applies only to steps with a positive time, and counting pauses
				// while the step's own audio is playing. For example, with a time of 3, no audio
				// and a deltaTime of 0.5, the step advances on the sixth counting tick.
				if (m_currentStepTime > 0f)
				{
					if (string.IsNullOrEmpty(m_currentAudio) || !ApplicationControllerCenter.getInstance().audioApplicationController().isTalkAudioPlaying(m_currentAudio))
					{
						m_currentStepTimeCount += param.deltaTime;

						if (m_currentStepTimeCount >= m_currentStepTime)
						{
							onMaskClick();
						}
					}
				}
			}
			else 
			{
				// Without a view or label there is nothing to update, so the mediator detaches
				// from the timer.
				removeGlobalListener();
			}


			return false;
		}
		#endregion
	}
}
