/*
 * Emits particles in timed batches. start emits one batch of m_eachCount, then update adds a batch
 * for every full m_eachMs milliseconds until m_totalCount particles are due. The system stays
 * alive until processDeadParticle has been called m_totalCount times. Outside a battle, due
 * particles are counted as dead without being emitted, which still advances the count toward the
 * total.
 */
namespace CyviDor
{
	public class TimeParticleSystem : BaseAppParticleSystem
	{
		private int m_eachCount;

		private int m_eachMs;

		private int m_totalCount;

		private int m_currentCount;

		private int m_deadParticleCount;

		private float m_currentDeltaTime;

		public TimeParticleSystem()
		{
			this.m_eachCount = 0;
			this.m_eachMs = 0;
			this.m_totalCount = 0;
			this.m_currentCount = 0;
			this.m_deadParticleCount = 0;
			this.m_currentDeltaTime = 0f;
		}

		/// <summary>
		/// Called with null for particles skipped outside a battle.
		/// </summary>
		protected virtual void processDeadParticle(Particle particle)
		{
			this.m_deadParticleCount++;
		}

		/// <summary>
		/// Counters are cleared after base.start, and the first batch is clamped to the total, so
		/// an eachCount of 5 with a total of 3 emits 3.
		/// </summary>
		public override void start()
		{
			base.start();
			this.m_deadParticleCount = 0;
			this.m_currentDeltaTime = 0f;
			this.m_currentCount = 0;
			int batchCount = this.m_eachCount;
			if (this.m_currentCount + batchCount > this.m_totalCount)
			{
				batchCount = this.m_totalCount - this.m_currentCount;
			}
			this.m_currentCount += batchCount;
			for (int i = 0; i < batchCount; i++)
			{
				this.addParticleInner(this.m_emitter.emitParticle());
				this.m_isStart = true;
			}
		}

		public override void reset()
		{
			base.reset();
			this.m_currentCount = 0;
			this.m_deadParticleCount = 0;
			this.m_currentDeltaTime = 0f;
		}

		public override bool isAlive()
		{
			return this.m_deadParticleCount != this.m_totalCount;
		}

		public override void update(float deltaTime)
		{
			// Time accumulates in milliseconds.
			this.m_currentDeltaTime += deltaTime * 1000f;
			if (this.m_currentCount < this.m_totalCount)
			{
				// Example: eachCount 2, eachMs 100 and total 5, with 2 emitted at start and 250 ms
				// accumulated. Two intervals give 4, clamped to 3, so current becomes 5 and 200 ms
				// are subtracted, leaving 50.
				float intervalRatio = this.m_currentDeltaTime / (float)this.m_eachMs;
				int intervals = (int)intervalRatio;
				int batchCount = intervals * this.m_eachCount;
				if (this.m_currentCount + batchCount > this.m_totalCount)
				{
					batchCount = this.m_totalCount - this.m_currentCount;
				}
				this.m_currentCount += batchCount;
				bool isOutOfBattle = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_NONE;
				for (int j = 0; j < batchCount; j++)
				{
					if (isOutOfBattle)
					{
						this.processDeadParticle(null);
					}
					else
					{
						this.addParticleInner(this.m_emitter.emitParticle());
						this.m_isStart = true;
					}
				}
				// Accumulated time is consumed only when something was emitted, so it keeps
				// growing while no full interval has passed.
				if (batchCount > 0)
				{
					this.m_currentDeltaTime -= intervals * this.m_eachMs;
				}
			}
			base.update(deltaTime);
		}

		public void setInfos(int eachCount, int eachMs, int totalCount)
		{
			this.m_eachCount = eachCount;
			this.m_eachMs = eachMs;
			this.m_totalCount = totalCount;
		}
	}
}
