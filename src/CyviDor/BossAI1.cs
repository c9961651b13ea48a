/*
 * A boss AI that reuses AIBase state handling without warning chase or search (states 6 and 8).
 * When the hero is in attack distance, it picks a skill and attacks with attack type 16.
 */
using UnityEngine;

namespace CyviDor
{
	public class BossAI1 : AIBase
	{
		public BossAI1() : base()
		{
		}

		public override void HandleState()
		{
			switch (this.nNowState)
			{
			case 1:
				this.HandleIdleState();
				break;
			case 2:
				this.HandlePatrolState();
				break;
			case 9:
				this.HandlePatrolSearchState();
				break;
			case 3:
				this.HandleChaseState();
				break;
			case 4:
				this.HandleAttackState();
				break;
			case 5:
				this.HandleAttackingState();
				break;
			case 7:
				this.HandleVoidWarning();
				break;
			case 10:
				this.HandleBeAttackingState();
				break;
			default:
				break;
			}
		}

		public override void HandleAttackDistance()
		{
			CheckChoseAttackSkill();
			DoAttack(16u);
		}
	}
}
