/*
 * Holds one boolean switch that is off unless the constructor says otherwise, flipped by turnOn
 * and turnOff and read through isOn or isOff.
 */
using UnityEngine;

namespace CyviDor
{
	public class SignalSwitcher
	{
		protected bool m_state;

		public SignalSwitcher(bool on = false)
		{
			m_state = on;
		}
		public void turnOn()
		{
			m_state = true;
		}

		public void turnOff()
		{
			m_state = false;
		}

		public bool isOn()
		{
			return m_state;
		}
		public bool isOff()
		{
			return !m_state;
		}
	}
}
