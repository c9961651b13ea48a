/*
 * Plays a one-shot effect built from particle systems and animators and times how long it lasts.
 * When that time runs out, it deactivates itself and detaches from its parent. OnEnable collects
 * components on first use and picks the duration: a stored total time, then the main particle
 * system's duration. When only animators exist, the first animator's state length is read later in
 * Update. Update counts down while playing and unpaused and follows the global EffectState pause
 * flag. LateUpdate copies the follow target's position. fStart is set to Time.time on enable and
 * to -1 by reset, and Pause, Play and reset do nothing while it is -1.
 */
using UnityEngine;

namespace CyviDor
{
    public class ParticleEffect : MonoBehaviour
    {
        protected Transform m_tFollowTarget = null;

        /// <summary>
        /// Main particle system whose duration sets the effect length; if left unassigned, the
        /// first ParticleSystem found under this object is used.
        /// </summary>
        public ParticleSystem partic = null;

        [SerializeField]
        protected ParticleSystem[] subPartics;
        protected int nSubCount = 0;

        [SerializeField]
        protected Animator[] subAnimators;
        protected int nAnimCount = 0;

        protected bool bNeedEndFun = false;

        [HideInInspector]
        public float fLastEndTime = -1;
        private float fEffectEnd = 0;
        private float fStart = -1;
        private bool bInit = false;

        /// <summary>
        /// Once above zero, this stays and is reused on every later enable, so the duration is
        /// measured only once per component.
        /// </summary>
        private float m_fTotalTime = 0;
        void OnEnable()
        {
            fStart = Time.time;
            m_bPlay = true;
            m_bPause = false;
            // The component searches run only on the first enable; later enables reuse the cached
            // arrays and counts.
            if (!bInit)
            {
                if (partic == null)
                {
                    partic = gameObject.GetComponentInChildren<ParticleSystem>();
                }
                if (subPartics == null)
                {
                    this.subPartics = gameObject.GetComponentsInChildren<ParticleSystem>();
                }
                this.nSubCount = this.subPartics.Length;
                if (subAnimators == null)
                {
                    this.subAnimators = gameObject.GetComponentsInChildren<Animator>();
                }
                this.nAnimCount = this.subAnimators.Length;
                bInit = true;
            }

            bNeedEndFun = false;
            // Precedence example: with no stored time and a main system lasting 2 seconds, both
            // m_fTotalTime and fEffectEnd become 2, and later enables reuse that 2.
            if (m_fTotalTime > 0)
            {
                fEffectEnd = m_fTotalTime;
            }
            else if (partic != null)
            {
                m_fTotalTime = partic.duration;
                fEffectEnd = m_fTotalTime;
            }
            else if (nAnimCount > 0)
            {
                // An animator's state length is not read here; Update polls it until it reports a
                // positive length.
                bNeedEndFun = true;
            }
        }

        void OnDisable()
        {
            // Deactivation from outside also stops the sub systems and drops the follow target
            // through reset.
            reset();
        }
        public Transform followTarget
        {
            set
            {
                m_tFollowTarget = value;
            }
        }

        private bool m_bPause = false;
        public void updateTargetPosition()
        {
            if (m_tFollowTarget != null)
            {
                transform.position = m_tFollowTarget.position;
            }
        }
        private bool m_bPlay = false;
        void Update()
        {
            if (bNeedEndFun)
            {
                if (partic == null)
                {
                    if (nAnimCount > 0)
                    {
                        // Reads layer 0 of the first animator only; the wait ends as soon as that
                        // state reports a length above zero.
                        AnimatorStateInfo info = subAnimators[0].GetCurrentAnimatorStateInfo(0);
                        if (info.length > 0)
                        {
                            this.m_fTotalTime = info.length;
                            this.fEffectEnd = this.m_fTotalTime;
                            bNeedEndFun = false;
                        }
                    }
                }
            }

            // Same global-pause rule as the other effects: only a parentless effect actually
            // pauses or resumes, but the countdown halts whenever the flag is set.
            if (m_bPause)
            {
                if (EffectState.paused)
                {
                    return;
                }
                else
                {
                    if (transform.parent == null)
                    {
                        Play();
                    }
                }
            }
            else
            {
                if (EffectState.paused)
                {
                    if (transform.parent == null)
                    {
                        Pause();
                    }
                    return;
                }
            }

            if (m_bPlay && !m_bPause)
            {
                // Example: fEffectEnd 2 with 0.5-second frames ends on the fourth counting frame.
                // With no duration source, fEffectEnd keeps its old value and ends on the first
                // counting frame when that value is zero or less.
                fEffectEnd -= Time.deltaTime;
                if (fEffectEnd <= 0)
                {
                    this.onPlayEnd();
                }
            }
        }

        void LateUpdate()
        {
            updateTargetPosition();
        }

        void onPlayEnd()
        {
            this.fLastEndTime = Time.time;
            EndPlay();
        }

        public void EndPlay()
        {
            Stop();
            // Stop deactivates the object, which calls reset again through OnDisable; the fStart
            // check makes that second reset return at once.
            gameObject.transform.parent = null;
        }

        void Stop()
        {
            reset();
            gameObject.SetActive(false);
        }

        void reset()
        {
            if (fStart == -1) return;
            this.fStart = -1;
            this.m_tFollowTarget = null;
            for (int i = 0; i < this.nSubCount; i++)
            {
                if (subPartics[i] == null) continue;
                subPartics[i].Stop();
            }
            m_bPlay = false;
            m_bPause = false;
        }

        public void Pause()
        {
            if (fStart == -1) return;
            if (partic != null) partic.Pause();
            for (int i = 0; i < this.nAnimCount; i++)
            {
                if (subAnimators[i] == null) continue;
                this.subAnimators[i].speed = 0;
            }
            // Overwrites fStart with the current time, which keeps it off -1 so a later Play is
            // not ignored.
            this.fStart = Time.time;
            m_bPause = true;
        }

        public void Play()
        {
            if (fStart == -1) return;
            m_bPause = false;
            if (partic != null) partic.Play();
            for (int i = 0; i < this.nAnimCount; i++)
            {
                if (subAnimators[i] == null) continue;
                this.subAnimators[i].speed = 1;
            }
        }

        public void Replay()
        {
            if (nAnimCount > 0)
            {
                AnimatorStateInfo stateInfo;
                for (int i = 0; i < this.nAnimCount; i++)
                {
                    if (subAnimators[i] == null) continue;
                    // Restarts each animator's current layer-0 state at normalized time 0. Speed
                    // returns to 1 only when unpaused, so a paused effect stays frozen at the
                    // start frame.
                    if (!m_bPause) subAnimators[i].speed = 1;
                    stateInfo = subAnimators[i].GetCurrentAnimatorStateInfo(0);
                    subAnimators[i].Play(stateInfo.nameHash, 0, 0f);
                }
            }
        }

        public bool isEffectActive
        {
            get
            {
                // reset sets fStart to -1, so an effect reads as inactive after it stops or is
                // disabled.
                return fStart > 0;
            }
        }
    }
}
