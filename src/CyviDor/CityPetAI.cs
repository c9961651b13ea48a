/*
 * Pet variant of the follow AI: it counts the seconds since its last move and resets that count on
 * each move; the other overrides forward to CityFollowAI.
 */
using UnityEngine;

namespace CyviDor
{
	public class CityPetAI : CityFollowAI
	{
		private float m_idleTime = 0f;
		
		/// <summary>
		/// Example: 9.95 + 0.1 reaches 10.05, so the count resets to 0 and the extra 0.05 is
		/// dropped.
		/// </summary>
		protected override void updateInner(float deltaTime)
		{
			m_idleTime += deltaTime;
			if(m_idleTime >= 10)
			{
				m_idleTime = 0f;
			}
		}
		protected override void doMove(Vector3 position, uint state)
		{
			m_idleTime = 0f;
			base.doMove(position, state);
		}
		
		public override void StartAI()
		{
			base.StartAI();
		}
		public override void StopAI()
		{
			base.StopAI();
		}
		
		protected override void onPlayerPositionChangedDirectlyInner(IPlayer player, Vector3 position)
		{
		    base.onPlayerPositionChangedDirectlyInner(player, position);
		}
		protected override void onPlayerPositionChangeInner(IPlayer player, Vector3 position, Vector3 offset)
		{
			base.onPlayerPositionChangeInner(player, position, offset);
		}
	}
}
