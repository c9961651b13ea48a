/*
 * Extends the base particle system with a facing direction, an optional listener told about added
 * particles, and a sync mode that mutes internal emission. Turns are passed on to the emitter and
 * generator when they implement ITurnTwoSideAbility. Each particle that is actually added goes to
 * the listener through callEmit.
 */
using UnityEngine;

namespace CyviDor
{
	public class BaseAppParticleSystem : No4ParticleSystem
	{
		/// <summary>
		/// May stay null; callEmit then notifies no one.
		/// </summary>
		private IBaseAppParticleSystemEventListener m_pListener;
		private bool m_faceRight;
		private bool m_syncMode;

		public BaseAppParticleSystem()
		{
			this.m_faceRight = true;
			this.m_syncMode = false;
		}

		public void setBaseAppParticleSystemEventListener(IBaseAppParticleSystemEventListener pListener)
		{
			this.m_pListener = pListener;
		}

		public virtual void emitParticles()
		{
			this.start();
		}

		public void clean()
		{
			this.stop();
			this.reset();
		}

		/// <summary>
		/// Records the facing and passes the turn on; an emitter or generator without
		/// ITurnTwoSideAbility keeps its current orientation.
		/// </summary>
		public void turnLeft()
		{
			this.m_faceRight = false;
			ITurnTwoSideAbility emitterTurner = this.m_emitter as ITurnTwoSideAbility;
			ITurnTwoSideAbility generatorTurner = this.m_generator as ITurnTwoSideAbility;
			if (emitterTurner != null)
			{
				emitterTurner.turnLeft();
			}
			if (generatorTurner != null)
			{
				generatorTurner.turnLeft();
			}
		}

		public void turnRight()
		{
			this.m_faceRight = true;
			ITurnTwoSideAbility emitterTurner = this.m_emitter as ITurnTwoSideAbility;
			ITurnTwoSideAbility generatorTurner = this.m_generator as ITurnTwoSideAbility;
			if (emitterTurner != null)
			{
				emitterTurner.turnRight();
			}
			if (generatorTurner != null)
			{
				generatorTurner.turnRight();
			}
		}

		/// <summary>
		/// While sync mode is on, the particle is dropped and the listener is not told.
		/// </summary>
		public void addParticleInner(Particle particle)
		{
			if (!this.m_syncMode)
			{
				base.addParticleInner(particle);
				this.callEmit(particle);
			}
		}

		/// <summary>
		/// Unlike addParticleInner, this ignores sync mode, so the particle is always added and
		/// reported.
		/// </summary>
		public void addParticle(Particle particle)
		{
			base.addParticleInner(particle);
			this.callEmit(particle);
		}

		public void callEmit(Particle particle)
		{
			if (this.m_pListener != null)
			{
				this.m_pListener.EmitParticleFunction(particle);
			}
		}

		public void setSyncMode(bool open)
		{
			this.m_syncMode = open;
		}
	}
}
