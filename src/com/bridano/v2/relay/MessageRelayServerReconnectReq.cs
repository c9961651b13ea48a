// Protocol class written from its callers (missing from the first commit): com.bridano.v2.relay.MessageRelayServerReconnectReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.relay	{
	/// <summary>
	/// Reconnect request carrying a raceid and a last_frame, both required, along with the optional
	/// message id.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageRelayServerReconnectReq")]
	public class MessageRelayServerReconnectReq : IExtensible
	{

		private kRelay? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kRelay id
		{
			get { return _id ?? kRelay.kMessageRelayServer_ReconnectRequest_C; }
			// Fallback id kMessageRelayServer_ReconnectRequest_C, used whenever _id is null.
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Example: after id is assigned, setting this to false nulls _id, so field 1 is
			// omitted and the getter returns the fallback again.
			set { if (value == (_id == null)) _id = value ? this.id : (kRelay?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _raceid;
		[ProtoMember(2, IsRequired = true, Name=@"raceid", DataFormat = DataFormat.TwosComplement)]
		public int raceid
		{
			get { return _raceid; }
			set { _raceid = value; }
		}

		private int _last_frame;
		/// <summary>
		/// Written even when zero because it is required. Nothing in this class checks it against
		/// any FrameData.frame value.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"last_frame", DataFormat = DataFormat.TwosComplement)]
		public int last_frame
		{
			get { return _last_frame; }
			set { _last_frame = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
