/*
 * A base for out-of-battle player AI that MonoBehaviour enable and disable turn on and off. Update
 * calls the onUpdate hook on every fifth frame and disables itself once the player is in a copy.
 * setPlayer swaps the controlled player and runs the unset and set hooks in that order.
 */
using UnityEngine;

namespace CyviDor
{
	public class CityAI : MonoBehaviour , IPlayerMoveEventListener, IAIBase
	{
		protected IPlayer m_player = null;
		
		protected virtual void OnDestroy()
		{
		}

		public void StartAI()
		{
			enabled = true;
		}
		public void StopAI()
		{
			enabled = false;
			// Stopping also halts any movement that is in progress.
			if(m_player != null)
			{
				m_player.getFighter().stopMove();
			}
		}
		public void ResetAI()
		{
		}
		
		public void ResetAIState()
		{
		}
		

		protected void Update()
		{
			if(m_player == null)
			{
				return;
			}
			// The component turns itself off, so it does not resume until StartAI is called again.
			if(m_player.isInCopy())
			{
				this.enabled = false;
				return;
			}
			// onUpdate runs only on frames divisible by 5.
			if(Time.frameCount % 5 != 0)
			{
				return;
			}
			onUpdate();
		}
		protected virtual void onUpdate()
		{
		}

		public void setPlayer(IPlayer player)
		{
			// Setting the same player again runs no hooks; setting null runs only onUnsetPlayer
			// for the old player.
			if(m_player == player)
			{
				return;
			}
			if(m_player != null)
			{
				onUnsetPlayer(m_player);
			}
			m_player = player;
			if(m_player != null)
			{
				onSetPlayer(m_player);
			}
		}

		protected virtual void onSetPlayer(IPlayer player)
		{
		}

		protected virtual void onUnsetPlayer(IPlayer player)
		{
		}

		public virtual void onMoveCompleted(IPlayer player, Vector3 position)
		{
		}
	}
}
