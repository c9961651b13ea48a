/*
 * Runs a list of particles through updaters and cleaners on each update while started. The first
 * pass sends every live particle through every updater. The second pass offers each live particle
 * to the cleaners in order until one reports it dead, then counts survivors; when none survive,
 * the system stops itself. Emitter and generator are linked no matter which is set first, since
 * each setter attaches the generator when an emitter exists. useBackups and unuseBackups pass the
 * active and backup lists to UtilityFunction.swapList. A flag guards them, so repeated calls in a
 * row do nothing. reset clears the particles and resets the pending hit state of both cleaner
 * sets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class No4ParticleSystem
	{
		protected IParticleEmitter			m_emitter;
		protected IParticleGenerator 		m_generator;
		protected List<Particle>			m_particles;
		protected List<IParticleCleaner>	m_cleaners;
		protected List<IParticleUpdater>	m_updaters;
		
		protected bool 						m_isStart;
		
		/// <summary>
		/// Recomputed in the second pass of update; reset sets it to 0.
		/// </summary>
		protected int						m_aliveParticleCount;
		
		// 备用
		protected bool						m_usingBackups = false;
		protected List<IParticleCleaner>	m_backupCleaners;
		protected List<IParticleUpdater>	m_backupUpdaters;
		
		public No4ParticleSystem()
		{
			m_isStart = false;
			
			m_particles = new List<Particle>();
			m_updaters = new List<IParticleUpdater>();
			m_cleaners = new List<IParticleCleaner>();
			
			// reset is virtual and runs from this constructor, so a subclass override runs before
			// that subclass's constructor body.
			reset();
		}
		
		public virtual bool isAlive()
		{
			return m_isStart;
		}
		
		public virtual int	getAliveParticleCount()
		{
			return m_aliveParticleCount;
		}
		
		public virtual void	reset()
		{
			m_particles.Clear();
			m_aliveParticleCount = 0;
			
			// generator无需reset			
			int cleanerSz = m_cleaners.Count;
			// Cleaners keep hit flags between calls, so they are reset along with the particles.
			for (int i = 0; i < cleanerSz; ++i)
			{
				m_cleaners[i].reset();
			}
			
			if (m_backupCleaners != null && m_backupCleaners.Count > 0)
			{
				cleanerSz = m_backupCleaners.Count;
				for (int i = 0; i < cleanerSz; ++i)
				{
					m_backupCleaners[i].reset();
				}
			}
		}
		
		public void	useBackups()
		{
			// Repeated calls do nothing, so a second call cannot undo the first.
			if (m_usingBackups)
			{
				return;
			}
			m_usingBackups = true;
			
			if (m_backupCleaners == null)
			{
				m_backupCleaners = new List<IParticleCleaner>();
			}
			if (m_backupUpdaters == null)
			{
				m_backupUpdaters = new List<IParticleUpdater>();
			}
			
			UtilityFunction.swapList<IParticleCleaner>(m_cleaners, m_backupCleaners);			
			UtilityFunction.swapList<IParticleUpdater>(m_updaters, m_backupUpdaters);
		}
		
		public void	unuseBackups()
		{
			if (!m_usingBackups)
			{
				return;
			}
			m_usingBackups = false;
			
			if (m_backupCleaners != null)
			{
				UtilityFunction.swapList<IParticleCleaner>(m_cleaners, m_backupCleaners);
			}
			if (m_backupUpdaters != null)
			{
				UtilityFunction.swapList<IParticleUpdater>(m_updaters, m_backupUpdaters);
			}
		}
		
		public virtual void setParticleEmitter(IParticleEmitter emitter)
		{
			m_emitter = emitter;
			// The emitter must not be null; the current generator, possibly still null, is
			// attached at once.
			m_emitter.attachGenerator(m_generator);
		}
		
		public virtual void setParticleGenerator(IParticleGenerator generator)
		{
			m_generator = generator;
			// Before any emitter exists the generator is only stored, and setParticleEmitter
			// attaches it later.
			if (m_emitter != null)
			{
				m_emitter.attachGenerator(m_generator);
			}
		}
		
		public virtual void addParticleCleaner(IParticleCleaner cleaner)
		{
			m_cleaners.Add(cleaner);
		}
		
		public virtual void removeParticleCleaner(IParticleCleaner cleaner)
		{
			if (m_cleaners.Contains(cleaner))
			{
				// If the same cleaner was added twice, only its first entry is removed.
				m_cleaners.Remove(cleaner);
			}
		}
		
		public void addBackupParticleCleaner(IParticleCleaner cleaner)
		{
			if (m_backupCleaners == null)
			{
				m_backupCleaners = new List<IParticleCleaner>();
			}
			
			m_backupCleaners.Add(cleaner);
		}
		
		public virtual void addParticleUpdater(IParticleUpdater updater)
		{
			m_updaters.Add(updater);
		}
		
		public virtual void removeParticleUpdater(IParticleUpdater updater)
		{
			if (m_updaters.Contains(updater))
			{
				m_updaters.Remove(updater);
			}
		}
		
		public void addBackupParticleUpdater(IParticleUpdater updater)
		{
			if (m_backupUpdaters == null)
			{
				m_backupUpdaters = new List<IParticleUpdater>();
			}
			
			m_backupUpdaters.Add(updater);
		}
		
		public List<IParticleUpdater> getParticleUpdaters()
		{
			// Returns the live list, so changes by callers change what update iterates.
			return m_updaters;
		}
		
		public List<IParticleCleaner> getParticleCleaners()
		{
			return m_cleaners;
		}
		
		public List<IParticleUpdater> getBackupParticleUpdaters()
		{
			return m_backupUpdaters;
		}
		
		public List<IParticleCleaner> getBackupParticleCleaners()
		{
			return m_backupCleaners;
		}
		
		public virtual void start()
		{
			m_isStart = true;
		}
		
		public virtual void stop()
		{
			m_isStart = false;
		}
		
		public virtual void setPosition(Vector3 position)
		{
			m_emitter.setPosition(position);
		}
		
		public virtual void	setTargetPosition(Vector3 position)
		{
			m_emitter.setTargetPosition(position);
		}
		
		public virtual void setLookAt(Vector3 forward, float angle)
		{
			m_emitter.setLookAt(forward, angle);
		}
		
		public bool needTargetPosition() 
		{
			// True for any emitter base type other than BasedOnSelf.
			return m_emitter.getBasedOnType() != OffsetBasedOnDefine.BasedOnSelf;
		}
		
		public virtual void update(float deltaTime)
		{
			// A stopped system does nothing: no updating, cleaning or counting.
			if (!m_isStart)
			{
				return;
			}
			
			Particle particle;
			IParticleCleaner cleaner;
			IParticleUpdater updater;
			int updaterSz;
			int cleanerSz;
			
			// All updaters run on all particles before any cleaning, so cleaners see each particle
			// after this frame's updates.
			int length = m_particles.Count;
			for (int i = 0; i < length; ++i)
			{			
				particle = m_particles[i];
				if (particle == null)
				{
					continue;
				}
				
				if (particle.isAlive)
				{
					updaterSz = m_updaters.Count;
					for (int j = 0; j < updaterSz; ++j)
					{
						updater = m_updaters[j];
						if (updater == null)
						{
							continue;
						}
						
						updater.updateParticle(deltaTime, particle);
					}
				}
			}
			
			m_aliveParticleCount = 0;
			length = m_particles.Count;
			for (int i = 0; i < length; ++i)
			{			
				particle = m_particles[i];
				if (particle == null)
				{
					continue;
				}
				
				if (particle.isAlive)
				{
					cleanerSz = m_cleaners.Count;
					for (int j = 0; j < cleanerSz; ++j)
					{
						cleaner = m_cleaners[j];
						if (cleaner == null)
						{
							continue;
						}
						
						// The first cleaner that returns true ends the check for this particle.
						// For example, with an age cleaner before a box cleaner, a particle past
						// its age is never offered to the box cleaner that frame.
						if (cleaner.cleanParticle(particle))
						{
							processDeadParticle(particle);
							break;
						}
					}
				}
				
				// Particles that were already dead before this pass are not cleaned again and not
				// counted.
				if (particle.isAlive)
				{
					++m_aliveParticleCount;
				}
			}
			
			// Also true when there are no particles at all, so updating a started but empty system
			// stops it at once.
			if (m_aliveParticleCount == 0)
			{
				stop();
			}
		}
		
		protected void addParticleInner(Particle particle)
		{
			m_particles.Add(particle);
		}
		
		/// <summary>
		/// Runs in the same update in which a cleaner reports the particle dead.
		/// </summary>
		protected void processDeadParticle(Particle particle)
		{
		}
	}
}
