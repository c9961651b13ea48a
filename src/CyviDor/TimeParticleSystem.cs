namespace CyviDor
{
	/// <summary>
	/// Emits eachCount particles every eachMs milliseconds until totalCount have been emitted.
	/// </summary>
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

		protected virtual void processDeadParticle(Particle particle)
		{
			this.m_deadParticleCount++;
		}

		public override void start()
		{
			base.start();
			this.m_deadParticleCount = 0;
			this.m_currentDeltaTime = 0f;
			this.m_currentCount = 0;
			// The first batch goes out on start, clamped so it never exceeds totalCount.
			int num = this.m_eachCount;
			if (this.m_currentCount + num > this.m_totalCount)
			{
				num = this.m_totalCount - this.m_currentCount;
			}
			this.m_currentCount += num;
			for (int i = 0; i < num; i++)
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

		/// <summary>
		/// Alive until exactly totalCount particles have died, so it relies on processDeadParticle
		/// being called once per emitted particle.
		/// </summary>
		public override bool isAlive()
		{
			return this.m_deadParticleCount != this.m_totalCount;
		}

		public override void update(float deltaTime)
		{
			// Time is kept in milliseconds; the leftover after whole intervals carries over to the
			// next frame.
			this.m_currentDeltaTime += deltaTime * 1000f;
			if (this.m_currentCount < this.m_totalCount)
			{
				// With eachMs 100 and 250 ms accumulated, two intervals have passed, so two
				// batches go out and 50 ms is kept.
				float num = this.m_currentDeltaTime / (float)this.m_eachMs;
				int num2 = (int)num;
				int i = num2 * this.m_eachCount;
				if (this.m_currentCount + i > this.m_totalCount)
				{
					i = this.m_totalCount - this.m_currentCount;
				}
				this.m_currentCount += i;
				// Outside a battle, particles are counted as dead instead of emitted so isAlive
				// can still reach totalCount.
				bool flag = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_NONE;
				for (int j = 0; j < i; j++)
				{
					if (flag)
					{
						this.processDeadParticle(null);
					}
					else
					{
						this.addParticleInner(this.m_emitter.emitParticle());
						this.m_isStart = true;
					}
				}
				if (i > 0)
				{
					this.m_currentDeltaTime -= (float)(num2 * this.m_eachMs);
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
