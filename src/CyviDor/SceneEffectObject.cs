/*
 * Drives a scene effect made of particle systems, Animators and legacy Animation components found
 * under its GameObject, plus an optional sound. The component lists are filled ahead of time by
 * doInitCache or else in Start, and play, stop and isComplete all walk those same lists. play
 * marks the effect as playing. Each Update then polls isComplete; on completion it stops audio if
 * asked, hides the object if asked and fires the stored callback once. While the effect is still
 * playing, Update can also pin the object to a follow target at an offset.
 */
using System;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 场景的通用类 挂在普通特效上就可以了
	/// </summary>
	public class SceneEffectObject : MonoBehaviour
	{
		/// <summary>
		/// 是否是2d的声音
		/// </summary>
		public bool uiAudio;
		/// <summary>
		/// 声音是否循环
		/// </summary>
		public bool audioLoop;
		/// <summary>
		/// 声音类型
		/// </summary>
		public SoundLocation.Type audioLocType;
		/// <summary>
		/// 完成时是否停止
		/// </summary>
		public bool stopAudioOnComplete;
		/// <summary>
		/// animator 是否循环
		/// </summary>
		public bool aniLoop;
		/// <summary>
		/// 声音ID
		/// </summary>
		public string audioId_self = string.Empty;
		/// <summary>
		/// 声音播放方式
		/// </summary>
		public AudioPlayer.StartMode audioStartMode = AudioPlayer.StartMode.Immediate;
		/// <summary>
		/// 声音播放停止方式
		/// </summary>
		public AudioPlayer.StopMode audioStopMode = AudioPlayer.StopMode.Immediate;
		/// <summary>
		/// 声音播放风格
		/// </summary>
		public SoundTrack.PlayStyle audioPlayStyle = SoundTrack.PlayStyle.Common;

		[SerializeField]
		private Transform m_cachedTransform;
		[SerializeField]
		private bool m_playBack;
		[SerializeField]
		private bool m_playOnStart;
		[SerializeField]
		private bool m_hideOnStart;
		protected UIStatic.UIDelegate<SceneEffectObject> m_completeCallback;
		[SerializeField]
		private System.Collections.Generic.List<UnityEngine.ParticleSystem> m_particles = new System.Collections.Generic.List<UnityEngine.ParticleSystem>();
		[SerializeField]
		private System.Collections.Generic.List<UnityEngine.Animator> m_animators = new System.Collections.Generic.List<UnityEngine.Animator>();
		[SerializeField]
		private System.Collections.Generic.List<UnityEngine.Animation> m_animationComps = new System.Collections.Generic.List<UnityEngine.Animation>();
		[SerializeField]
		private bool m_hideOnComplete = true;
		protected SoundLocation m_soundLoc;
		private bool m_playing;
		private float m_customDuration;
		private object m_param;
		/// <summary>
		/// Serialized, so a cache built by doInitCache before saving survives and lets Start skip
		/// collecting the components again.
		/// </summary>
		[SerializeField]
		private bool m_alreadyCached;
		/// <summary>
		/// 设置自己跟随
		/// </summary>
		public bool followSomeone;
		/// <summary>
		/// 跟随的对象
		/// </summary>
		public Transform followTarget;
		/// <summary>
		/// 跟随的偏移
		/// </summary>
		public Vector3 followOffset = Vector3.zero;
		private void Awake()
		{
		}

		/// <summary>
		/// Rebuilds all three component lists from this object and its children, passing true to
		/// the helper for each, and marks the cache as built so Start does not redo it.
		/// </summary>
		public void doInitCache()
		{
			m_alreadyCached = true;
			m_cachedTransform = transform;
			
			m_particles.Clear();
			m_animators.Clear();
			m_animationComps.Clear();
			UIWrapperHelper.instance.getComponentsInChildren(gameObject, true, m_particles);
			UIWrapperHelper.instance.getComponentsInChildren(gameObject, true, m_animators);
			UIWrapperHelper.instance.getComponentsInChildren(gameObject, true, m_animationComps);
		}

		private void Start()
		{
			if(m_cachedTransform == null)
			{
				m_cachedTransform = transform;
			}
			// Without a prebuilt cache the lists are collected here, before play can run from
			// m_playOnStart just below.
			if(!m_alreadyCached)
			{
				m_particles.Clear();
				m_animators.Clear();
				m_animationComps.Clear();
				UIWrapperHelper.instance.getComponentsInChildren(gameObject, true, m_particles);
				UIWrapperHelper.instance.getComponentsInChildren(gameObject, true, m_animators);
				UIWrapperHelper.instance.getComponentsInChildren(gameObject, true, m_animationComps);
			}
			// Hiding wins over autoplay when both flags are set.
			if(m_hideOnStart)
			{
				hide();
			}
			else if(m_playOnStart)
			{
				play();
			}
		}

		private void OnDestroy()
		{
			// Drops the callback, the parameter and the component references when the object is
			// destroyed.
			m_param = null;
			m_completeCallback = null;
			m_animationComps.Clear();
			m_animators.Clear();
			m_particles.Clear();
		}

		/// <summary>
		/// 显示/开始
		/// </summary>
		public void show()
		{
			gameObject.SetActive(true);
		}

		/// <summary>
		/// 隐藏/结束
		/// </summary>
		public void hide()
		{
			gameObject.SetActive(false);
		}
		
		public void setParam(object value)
		{
			m_param = value;
		}
		
		public object getParam()
		{
			return m_param;
		}
		
		/// <summary>
		/// A boxed bool is returned as is, and a boxed int counts as true only when it equals 1;
		/// anything else, including null, gives false.
		/// </summary>
		public bool getParamBool()
		{
			if (m_param is bool)
			{
				return (bool)m_param;
			}
			if (m_param is int)
			{
				return (int)m_param == 1;
			}
			return false;
		}
		
		public int getParamInt()
		{
			if (m_param is int)
			{
				return (int)m_param;
			}
			return 0;
		}
		
		/// <summary>
		/// Only a boxed float matches, so a stored int such as 3 returns 0f, not 3f.
		/// </summary>
		public float getParamFloat()
		{
			if (m_param is float)
			{
				return (float)m_param;
			}
			return 0f;
		}
		
		public string getParamString()
		{
			if (m_param is string)
			{
				return (string)m_param;
			}
			return string.Empty;
		}

		public void play(UIStatic.UIDelegate<SceneEffectObject> callback = null, float customDuration = 0f)
		{
			// A call made while already playing is ignored, so its callback and custom duration
			// are dropped and the running ones are kept.
			if(m_playing)
			{
				return;
			}
			m_completeCallback = callback;
			m_customDuration = customDuration;
			m_playing = true;
			show();
			if(m_particles.Count > 0)
			{
				for(int index = m_particles.Count, i = 0; i < index; ++i)
				{
					m_particles[i].Play(false);
				}
			}
			if(m_animators.Count > 0)
			{
				int index = m_animators.Count;
				for(int i = 0; i < index; ++i)
				{
					// Reverse playback runs the Animator at speed -1 from normalized time 1,
					// restarting whatever state layer 0 is currently in.
					m_animators[i].speed = m_playBack ? -1f : 1f;
					AnimatorStateInfo state = m_animators[i].GetCurrentAnimatorStateInfo(0);
					m_animators[i].Play(state.nameHash, 0, m_playBack ? 1f : 0f);
				}
			}
			if(m_animationComps.Count > 0)
			{
				for(int index = m_animationComps.Count, i = 0; i < index; ++i)
				{
					m_animationComps[i].Play();
				}
			}
			playAudio();
		}

		public void stop()
		{
			if(!m_playing)
			{
				return;
			}
			// stop neither hides the object nor invokes the completion callback; the stored
			// callback stays until the next play replaces it.
			m_playing = false;

			if(m_particles.Count > 0)
			{
				for(int index = m_particles.Count, i = 0; i < index; ++i)
				{
					m_particles[i].Stop(false);
				}
			}
			if(m_animators.Count > 0)
			{
				for(int index = m_animators.Count, i = 0; i < index; ++i)
				{
					m_animators[i].speed = 0f;
					m_animators[i].StopPlayback();
				}
			}
			if(m_animationComps.Count > 0)
			{
				for(int index = m_animationComps.Count, i = 0; i < index; ++i)
				{
					m_animationComps[i].Stop();
				}
			}
			stopAudio();
		}

		private void Update()
		{
			if(m_playing)
			{
				if(isComplete())
				{
					if(stopAudioOnComplete)
					{
						stopAudio();
					}
					// Playing is cleared before hiding and before the callback, so the callback
					// may call play again; the callback is also cleared before it runs, so it
					// fires only once.
					m_playing = false;
					if(m_hideOnComplete)
					{
						hide();
					}
					if(m_completeCallback != null)
					{
						UIStatic.UIDelegate<SceneEffectObject> callback = m_completeCallback;
						m_completeCallback = null;
						callback(this);
					}
				}
				else if(followSomeone && followTarget != null)
				{
					// Following is applied only on frames where the effect is still playing and
					// has not just completed.
					m_cachedTransform.position = followTarget.transform.position + followOffset;
				}
			}
		}

		protected bool isComplete()
		{
			bool isDone = true;
			// The custom duration is an upper bound counted down each frame: 2 seconds with
			// 0.5-second frames forces completion on the fourth call, but if every component
			// finishes sooner the effect completes sooner.
			if(m_customDuration > 0f)
			{
				m_customDuration -= Time.deltaTime;
				if(m_customDuration <= 0f)
				{
					return true;
				}
			}
			if(m_particles.Count > 0)
			{
				for(int index = m_particles.Count, i = 0; i < index; ++i)
				{
					if(m_particles[i].IsAlive(false))
					{
						isDone = false;
						break;
					}
				}
			}
			if(m_animators.Count > 0)
			{
				// With aniLoop set, any Animator or Animation component keeps the effect running
				// whatever the particles do, so only a custom duration can end it.
				if(aniLoop)
				{
					return false;
				}
				int index = m_animators.Count;
				for(int i = 0; i < index; ++i)
				{
					AnimatorStateInfo info = m_animators[i].GetCurrentAnimatorStateInfo(0);
					// Backward playback is done once normalized time reaches 0, and forward
					// playback once it reaches 1.
					if(m_playBack)
					{
						if(info.normalizedTime > 0f)
						{
							isDone = false;
							break;
						}
					}
					else if(info.normalizedTime < 1f)
					{
						isDone = false;
						break;
					}
				}
			}
			if(m_animationComps.Count > 0)
			{
				if(aniLoop)
				{
					return false;
				}
				for(int index = m_animationComps.Count, i = 0; i < index; ++i)
				{
					if(m_animationComps[i].isPlaying)
					{
						isDone = false;
						break;
					}
				}
			}
			// Nothing cached leaves isDone true, so the effect completes on the first Update after
			// play.
			return isDone;
		}

		public void playAudio()
		{
			if(!string.IsNullOrEmpty(audioId_self))
			{
				if(uiAudio)
				{
					ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(audioId_self);
				}
				else
				{
					// Sound type None plays with no location; Location passes the world position
					// taken at this call, so the sound does not follow later movement; any other
					// type passes a SoundLocation built on this transform, created once and
					// reused.
					if(audioLocType == SoundLocation.Type.None)
					{
						// The loop argument is 0 when audioLoop is set and 1 otherwise, in all
						// three calls.
						ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(audioId_self, string.Empty, audioLocType, null, audioPlayStyle, 0f, 0f, audioLoop ? 0 : 1, 1f, 1f, audioStartMode);
					}
					else if(audioLocType == SoundLocation.Type.Location)
					{
						ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(audioId_self, string.Empty, audioLocType, transform.position, audioPlayStyle, 0f, 0f, audioLoop ? 0 : 1, 1f, 1f, audioStartMode);
					}
					else
					{
						if(m_soundLoc == null)
						{
							m_soundLoc = new SoundLocation(transform);
						}
						ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(audioId_self, string.Empty, audioLocType, m_soundLoc, audioPlayStyle, 0f, 0f, audioLoop ? 0 : 1, 1f, 1f, audioStartMode);
					}
				}
			}
		}

		public void stopAudio()
		{
			if(!string.IsNullOrEmpty(audioId_self))
			{
				if(uiAudio)
				{
					ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(audioId_self);
				}
				else
				{
					// Environment sounds are stopped by id using audioStopMode, with no location.
					ApplicationControllerCenter.getInstance().audioApplicationController().stopEnvironmentSound(audioId_self, string.Empty, audioStopMode);
				}
			}
		}
		
		public void setFollow(GameObject go, Vector3 offset)
		{
			// A null target turns following off rather than leaving the old target in place.
			if(go == null)
			{
				resetFollow();
				return;
			}
			followSomeone = true;
			followTarget = go.transform;
			followOffset = offset;
		}

		public void resetFollow()
		{
			followSomeone = false;
			followTarget = null;
			followOffset = Vector3.zero;
			// Clearing the follow state also discards the stored parameter.
			m_param = null;
		}

		/// <summary>
		/// 重置该对象
		/// </summary>
		public void reset()
		{
			resetFollow();
		}
	}
}
