namespace CyviDor
{
	/// <summary>
	/// Receives particle emissions so that gameplay code can react to each particle.
	/// </summary>
	public interface IBaseAppParticleSystemEventListener
	{
		void EmitParticleFunction(Particle particle);
	}
}
