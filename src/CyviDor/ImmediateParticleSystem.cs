/*
 * Emits m_emitCount particles all at once when emission starts, and stays alive while any of them
 * lives. A count of zero or less starts the system without emitting anything.
 */
namespace CyviDor
{
	public class ImmediateParticleSystem : BaseAppParticleSystem
	{
		private int m_emitCount;

		public ImmediateParticleSystem()
		{
			this.m_emitCount = 0;
		}

		public virtual void setEmitCount(int count)
		{
			this.m_emitCount = count;
		}

		public override bool isAlive()
		{
			return this.getAliveParticleCount() > 0;
		}

		public override void emitParticles()
		{
			base.emitParticles();
			for (int i = this.m_emitCount; i > 0; i--)
			{
				this.addParticleInner(this.m_emitter.emitParticle());
			}
		}
	}
}
