// Protocol class written from its callers (missing from the first commit): com.bridano.v2.relay.MessageRelayServerPlayerInputNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.relay	{
	/// <summary>
	/// Batch message. Field 2 holds FrameData entries, each with its own PlayerInput list, so a
	/// single message can carry inputs for many frames.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageRelayServerPlayerInputNoti")]
	public class MessageRelayServerPlayerInputNoti : IExtensible
	{

		private kRelay? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kRelay id
		{
			get { return _id ?? kRelay.kMessageRelayServer_PlayerInputNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kRelay?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Readonly and never null. If a second payload is merged into the same instance,
		/// protobuf-net appends the new frames after the existing ones rather than replacing them.
		/// </summary>
		private readonly List<FrameData> _frames = new List<FrameData>();
		[ProtoMember(2, Name=@"frames", DataFormat = DataFormat.Default)]
		public List<FrameData> frames
		{
			get { return _frames; }
		}

		/// <summary>
		/// A const does not take part in serialization, so its place between the members has no
		/// effect on field numbers or wire layout.
		/// </summary>
		public const int msgIdentifity = (int)kRelay.kMessageRelayServer_PlayerInputNoti_S;

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
