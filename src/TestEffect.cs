/*
 * Draws a button that plays the player's attack01 animation and the particle effect together.
 */
using UnityEngine;

class TestEffect : MonoBehaviour
{
	public GameObject	m_player;
	public ParticleSystem m_effect;
	void OnGUI()
	{
		if(GUI.Button(new Rect(300,350,100,50),"播放"))
		{
			m_player.animation.Play("attack01");
			m_effect.Play();
		}
	}
}
