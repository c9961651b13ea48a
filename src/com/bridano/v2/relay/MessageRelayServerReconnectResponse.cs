// Protocol class written from its callers (missing from the first commit): com.bridano.v2.relay.MessageRelayServerReconnectResponse.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.relay	{
	/// <summary>
	/// Reconnect reply with the optional id and a required kRelayServerResultCode.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageRelayServerReconnectResponse")]
	public class MessageRelayServerReconnectResponse : IExtensible
	{

		private kRelay? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kRelay id
		{
			// Returns kMessageRelayServer_ReconnectResponse_S while unset, so the getter alone
			// cannot tell an explicit value from an absent one.
			get { return _id ?? kRelay.kMessageRelayServer_ReconnectResponse_S; }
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
		/// Compile-time copy of the id fallback as an int. If the fallback changes, this has to
		/// change with it.
		/// </summary>
		public const int msgIdentifity = (int)kRelay.kMessageRelayServer_ReconnectResponse_S;

		private kRelayServerResultCode _result;
		/// <summary>
		/// Enum written as a varint. Required, so even its zero member is sent.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public kRelayServerResultCode result
		{
			get { return _result; }
			set { _result = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
