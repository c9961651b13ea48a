/*
 * Switches a character's idle and walk particle effects and hides the effect container while the
 * RoleSpriteConfig on the parent reports bHideInDistance. onIdle and onWalk record the current
 * state even while hidden. When effects are shown again, the matching effect is replayed. Update
 * only runs the hide check.
 */
using UnityEngine;

public class RoleEffect800 : MonoBehaviour 
{
	public ParticleSystem m_idleEffect;
	public ParticleSystem m_walk1Effect;
	public ParticleSystem m_walk2Effect;
	public GameObject m_effectContainer;
	private bool	m_bWalk;
	private bool	m_bHide;
	private RoleSpriteConfig m_parentScript;
	// Use this for initialization
	void Start () 
	{
		getParent();
		if(m_walk1Effect != null)
		{
			m_walk1Particles = new ParticleSystem.Particle[m_walk1Effect.particleCount];
			
			m_walk1Effect.GetParticles(m_walk1Particles);
		}

    }
    void onIdle()
	{
		// Recorded before the hide check, so the correct effect can be restored once the parent
		// stops hiding.
		m_bWalk = false;
		if(m_bHide)
			return;
		if(null != m_idleEffect)
		{
			m_idleEffect.gameObject.SetActive(true);
            m_idleEffect.Play();
        }
		if(null != m_walk1Effect)
		{
			m_walk1Effect.Stop();
		}
		if(null != m_walk2Effect)
		{
			m_walk2Effect.Stop();
		}
	}
	void onWalk()
	{
		m_bWalk = true;
		if(m_bHide)
			return;

		if(null != m_idleEffect)
		{
			m_idleEffect.Stop();
		}
		if( null != m_walk1Effect)
		{
			m_walk1Effect.gameObject.SetActive(true);
            m_walk1Effect.Play();
		}
		if(null != m_walk2Effect)
		{
			m_walk2Effect.gameObject.SetActive(true);
            m_walk2Effect.Play();
		}
	}
	void getParent()
	{
		if(null != m_parentScript)
			return;
		// Requires a parent transform; the lookup is cached after the first success.
		m_parentScript = transform.parent.GetComponent<RoleSpriteConfig>();
	}
	bool checkPartentHide()
	{
		bOldHide = m_bHide;
		// Hides only on a call where m_bHide is false. m_bHide is cleared at the end of every
		// other call, so while the parent keeps hiding, this branch runs again every second frame
		// and the container stays off.
		if(null != m_parentScript && m_parentScript.bHideInDistance && !m_bHide)
		{
			m_bHide = true;
			if(m_effectContainer != null){
				m_effectContainer.SetActive (false);
			}
			return true;
		}
		
		if(bOldHide != m_bHide)
		{
			if(m_effectContainer != null){
				m_effectContainer.SetActive (!m_bHide);
			}
			if(!m_bHide)
			{
				if(m_bWalk)
				{
					onWalk();
				}
				else
				{
					onIdle();
				}
			}
		}
		else
		{
			// The container is off but the parent no longer hides, so it is switched back on and
			// the idle or walk effect restarts.
			if(!m_bHide &&
			   m_effectContainer != null &&
			   !m_effectContainer.activeSelf){
				m_effectContainer.SetActive(!m_bHide);
				if(m_bWalk)
				{
					onWalk();
				}
				else
				{
					onIdle();
				}
			}
		}
		m_bHide = false;
		return false;
	}
	ParticleSystem.Particle[]	m_walk1Particles;

	private bool bOldHide;
	// Update is called once per frame
	void Update () 
	{
		if(checkPartentHide())
			return;
	}
}
