// FMOD stand-in (audio device that plays nothing): FMODUnity's RuntimeManager, RuntimeUtils and Settings as the game calls them.
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
	public class Settings
	{
		private static Settings m_instance;

		public string MasterBank = "Master Bank";

		public static Settings Instance
		{
			get
			{
				if (m_instance == null) m_instance = new Settings();
				return m_instance;
			}
		}
	}

	public static class RuntimeUtils
	{
		/// <summary>
		/// No native library is loaded, so there is no order to keep.
		/// </summary>
		public static void EnforceLibraryOrder()
		{
		}

		public static FMOD.VECTOR ToFMODVector(this Vector3 vec)
		{
			FMOD.VECTOR temp;
			temp.x = vec.x;
			temp.y = vec.y;
			temp.z = vec.z;
			return temp;
		}

		/// <summary>
		/// A point with no velocity, facing +Z with +Y up.
		/// </summary>
		public static FMOD.ATTRIBUTES_3D To3DAttributes(this Vector3 pos)
		{
			FMOD.ATTRIBUTES_3D attributes = new FMOD.ATTRIBUTES_3D();
			attributes.forward = Vector3.forward.ToFMODVector();
			attributes.up = Vector3.up.ToFMODVector();
			attributes.position = pos.ToFMODVector();
			return attributes;
		}

		public static FMOD.ATTRIBUTES_3D To3DAttributes(this Transform transform)
		{
			FMOD.ATTRIBUTES_3D attributes = new FMOD.ATTRIBUTES_3D();
			attributes.forward = transform.forward.ToFMODVector();
			attributes.up = transform.up.ToFMODVector();
			attributes.position = transform.position.ToFMODVector();
			return attributes;
		}
	}

	/// <summary>
	/// Keeps the loaded bank names, one EventDescription per event path and the listener
	/// position. Banks hold no data here, so any event path is found and its events play nothing.
	/// </summary>
	public static class RuntimeManager
	{
		private static readonly Dictionary<string, string> m_loadedBanks = new Dictionary<string, string>();
		private static readonly Dictionary<string, EventDescription> m_eventDescriptions = new Dictionary<string, EventDescription>();
		private static FMOD.ATTRIBUTES_3D m_listenerAttributes;

		public static bool HasListener { get; set; }

		/// <summary>
		/// Loading a bank already loaded keeps the first path.
		/// </summary>
		public static void LoadBankByPath(string bankName, string bankPath)
		{
			if (!m_loadedBanks.ContainsKey(bankName)) {
				m_loadedBanks.Add(bankName, bankPath);
			}
		}

		public static void UnloadBank(string bankName)
		{
			m_loadedBanks.Remove(bankName);
		}

		public static EventDescription GetEventDescription(string path)
		{
			EventDescription description;
			if (!m_eventDescriptions.TryGetValue(path, out description)) {
				description = new EventDescription(path);
				m_eventDescriptions.Add(path, description);
			}
			return description;
		}

		public static void SetListenerLocation(Transform transform)
		{
			m_listenerAttributes = transform.To3DAttributes();
		}
	}
}
