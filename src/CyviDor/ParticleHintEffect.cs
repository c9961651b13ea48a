/*
 * A timed hint effect. While effectId is positive, Update counts time down and hides the object
 * once time reaches zero or less. It pauses the main particle system while the global EffectState
 * flag is set. Unlike the other effects, it pauses whether or not it has a parent. The users list
 * records who holds the hint; this class only forwards add, remove, clear and query calls to it.
 */
using System;
using UnityEngine;

namespace CyviDor
{
    public class ParticleHintEffect : MonoBehaviour
    {
        public ParticleSystem mainParticle = null;
        public int effectId = 0;
        /// <summary>
        /// Seconds left before hiding. show does not reset it, so a caller must set it again before
        /// showing a hint that has already run out.
        /// </summary>
        public float time = 0.0f;
        public String key = String.Empty;
		
		private bool m_paused = false;
		public UserManager<System.Object> users = new UserManager<System.Object>();
		
        void Update()
        {
			// A non-positive effectId turns off both the countdown and the pause handling.
			if (effectId <= 0)
			{
				return;
			}
			
			if (m_paused)
			{
				if(EffectState.paused)
				{
					return;
				}
				else
				{
					resume();
				}
			}
			else
			{
				if(EffectState.paused)
				{
					pause();
					return;
				}
			}
			
            // Example: time 0.2 with 0.1-second frames reaches zero after two frames and hides on
            // the third.
            if (time>0)
            {
                time -= Time.deltaTime;
            }
            else
            {
                hide();
            }
        }

        public void setScale(Vector3 scale)
        {
            transform.localScale = scale;
        }
		
		public Vector3 getPosition()
		{
			return transform.position;
		}

        public void setPosition(Vector3 pos)
        {
            transform.position = pos;
        }

        public void addUser(System.Object user)
        {
            users.addUser(user);
        }

        public void removeUser(System.Object user)
        {
            users.removeUser(user);
        }

        public void clearUsers()
        {
            users.clearUsers();
        }

        public bool hasUser()
        {
            return users.hasUser();
        }

        public void show()
        {
            gameObject.SetActive(true);
        }

        public void hide()
        {
            gameObject.SetActive(false);
        }
		
		protected void pause()
		{
			if (m_paused)
			{
				return;
			}
			m_paused = true;
			
			if (mainParticle != null)
			{
				mainParticle.Pause();
			}
		}
		
		protected void resume()
		{
			if (!m_paused)
			{
				return;
			}
			m_paused = false;
			
			if (mainParticle != null)
			{
				mainParticle.Play();
			}
		}
    }
}
