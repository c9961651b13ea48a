// FMOD stand-in (audio device that plays nothing): FMOD.Studio's EventDescription, EventInstance and ParameterInstance; every call answers OK and keeps the state set on it.
using System.Collections.Generic;

namespace FMOD.Studio
{
	/// <summary>
	/// An event of a bank. The stand-in has no bank data: every event has length 0 and is not a
	/// one-shot.
	/// </summary>
	public class EventDescription
	{
		private readonly string m_path;
		private readonly List<EventInstance> m_instances = new List<EventInstance>();

		public EventDescription(string path)
		{
			m_path = path;
		}

		public RESULT getPath(out string path)
		{
			path = m_path;
			return RESULT.OK;
		}

		/// <summary>Length in milliseconds.</summary>
		public RESULT getLength(out int length)
		{
			length = 0;
			return RESULT.OK;
		}

		public RESULT isOneshot(out bool oneshot)
		{
			oneshot = false;
			return RESULT.OK;
		}

		public RESULT createInstance(out EventInstance instance)
		{
			instance = new EventInstance(this);
			m_instances.Add(instance);
			return RESULT.OK;
		}

		public RESULT releaseAllInstances()
		{
			EventInstance[] instances = m_instances.ToArray();
			for (int i = 0; i < instances.Length; i++) {
				instances[i].release();
			}
			return RESULT.OK;
		}

		internal void onInstanceReleased(EventInstance instance)
		{
			m_instances.Remove(instance);
		}
	}

	/// <summary>
	/// A playing copy of an event. start makes it PLAYING, stop STOPPED; volume, pitch, pause,
	/// timeline position, 3D attributes and parameter values are kept as set.
	/// </summary>
	public class EventInstance
	{
		private EventDescription m_description;
		private PLAYBACK_STATE m_state = PLAYBACK_STATE.STOPPED;
		private bool m_paused;
		private float m_volume = 1f;
		private float m_pitch = 1f;
		private int m_timelinePosition;
		private ATTRIBUTES_3D m_attributes;
		private readonly Dictionary<string, ParameterInstance> m_parameters = new Dictionary<string, ParameterInstance>();

		internal EventInstance(EventDescription description)
		{
			m_description = description;
		}

		public RESULT start()
		{
			m_state = PLAYBACK_STATE.PLAYING;
			m_timelinePosition = 0;
			return RESULT.OK;
		}

		public RESULT stop(STOP_MODE mode)
		{
			m_state = PLAYBACK_STATE.STOPPED;
			return RESULT.OK;
		}

		public RESULT getPlaybackState(out PLAYBACK_STATE state)
		{
			state = m_state;
			return RESULT.OK;
		}

		public RESULT setPaused(bool paused)
		{
			m_paused = paused;
			return RESULT.OK;
		}

		public RESULT getPaused(out bool paused)
		{
			paused = m_paused;
			return RESULT.OK;
		}

		public RESULT setVolume(float volume)
		{
			m_volume = volume;
			return RESULT.OK;
		}

		public RESULT getVolume(out float volume)
		{
			volume = m_volume;
			return RESULT.OK;
		}

		public RESULT setPitch(float pitch)
		{
			m_pitch = pitch;
			return RESULT.OK;
		}

		public RESULT setTimelinePosition(int position)
		{
			m_timelinePosition = position;
			return RESULT.OK;
		}

		public RESULT getTimelinePosition(out int position)
		{
			position = m_timelinePosition;
			return RESULT.OK;
		}

		public RESULT set3DAttributes(ATTRIBUTES_3D attributes)
		{
			m_attributes = attributes;
			return RESULT.OK;
		}

		/// <summary>
		/// A parameter is made on first use with value 0.
		/// </summary>
		public RESULT getParameter(string name, out ParameterInstance instance)
		{
			if (!m_parameters.TryGetValue(name, out instance)) {
				instance = new ParameterInstance(name);
				m_parameters[name] = instance;
			}
			return RESULT.OK;
		}

		public RESULT setParameterValue(string name, float value)
		{
			ParameterInstance parameter;
			getParameter(name, out parameter);
			return parameter.setValue(value);
		}

		public RESULT getParameterValue(string name, out float value)
		{
			ParameterInstance parameter;
			getParameter(name, out parameter);
			return parameter.getValue(out value);
		}

		/// <summary>
		/// Nothing plays, so a cue has nothing to move past.
		/// </summary>
		public RESULT triggerCue()
		{
			return RESULT.OK;
		}

		public RESULT release()
		{
			if (m_description != null) {
				m_description.onInstanceReleased(this);
				m_description = null;
			}
			return RESULT.OK;
		}
	}

	public class ParameterInstance
	{
		private readonly string m_name;
		private float m_value;

		internal ParameterInstance(string name)
		{
			m_name = name;
		}

		public RESULT getValue(out float value)
		{
			value = m_value;
			return RESULT.OK;
		}

		public RESULT setValue(float value)
		{
			m_value = value;
			return RESULT.OK;
		}
	}
}
