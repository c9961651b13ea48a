/*
 * Holds one active buff tied to an attacker's uid. Its countdown runs down from lifeTime: revive
 * refills it, kill zeroes it, and isAlive reports whether any time is left.
 */
namespace CyviDor
{
	public class BattleBuffData
	{
		public int attackerUId;
		public int buffId;
		public int attrKey;
		public int attrValue;
		/// <summary>
		/// Set to -1 by BattleBuffDataLibrary.createInstance unless the config's release type is 1.
		/// </summary>
		public float releaseInterval;
		public float releaseIntervalCountDown;
		public float lifeTime;
		public float lifeTimeCountDown;

		public WeaponBuffConfigData config;

		public BattleBuffDataLibrary.BuffType buffType = BattleBuffDataLibrary.BuffType.Weapon;

		public BattleBuffData()
		{
		}

		public void revive()
		{
			this.lifeTimeCountDown = this.lifeTime;
		}

		public void kill()
		{
			this.lifeTimeCountDown = 0f;
		}

		public bool isAlive()
		{
			return this.lifeTimeCountDown > 0f;
		}
	}
}
