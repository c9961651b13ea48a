/*
 * Template for a buff that creates a BattleBuffData for each attacker. Each instance copies the
 * template's stats and starts from the template's current remaining countdown.
 */
namespace CyviDor
{
	public class BattleBuffDataLibrary
	{
		public enum BuffType
		{
			None,
			Weapon,
			MagicSkill,
			All
		}

		public int buffId;
		public int attrKey;
		public int attrValue;
		public float lifeTime;
		public float lifeTimeCountDown;

		public WeaponBuffConfigData config;

		public BattleBuffDataLibrary.BuffType buffType = BattleBuffDataLibrary.BuffType.Weapon;

		public BattleBuffDataLibrary()
		{
		}

		public void kill()
		{
			this.lifeTimeCountDown = 0f;
		}

		public bool isAlive()
		{
			return this.lifeTimeCountDown > 0f;
		}

		public BattleBuffData createInstance(int uid)
		{
			// Once the countdown reaches zero or below, this returns null, so callers must check
			// the result.
			if (!this.isAlive())
			{
				return null;
			}
			// Both lifeTime and lifeTimeCountDown take the remaining countdown, so calling revive
			// on the instance restores only that amount. For example, a template with 3.5 left
			// gives an instance whose revive resets it to 3.5.
			return new BattleBuffData
			{
				buffType = this.buffType,
				attackerUId = uid,
				buffId = this.buffId,
				attrKey = this.attrKey,
				attrValue = this.attrValue,
				releaseInterval = ((this.config.getReleaseType() != 1) ? -1f : this.config.getReleaseInterval()),
				releaseIntervalCountDown = 0f,
				lifeTime = this.lifeTimeCountDown,
				lifeTimeCountDown = this.lifeTimeCountDown,
				config = this.config
			};
		}
	}
}
