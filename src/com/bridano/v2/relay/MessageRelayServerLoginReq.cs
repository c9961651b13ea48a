// Protocol class written from its callers (missing from the first commit): com.bridano.v2.relay.MessageRelayServerLoginReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.relay	{
	/// <summary>
	/// Login message with a raceid and a char_id. Unlike the response classes, it declares no
	/// msgIdentifity constant.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageRelayServerLoginReq")]
	public class MessageRelayServerLoginReq : IExtensible
	{

		private kRelay? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kRelay id
		{
			// A new instance reports kMessageRelayServer_LoginRequest_C here without ever writing
			// it. Assign id, or set idSpecified to true, to put field 1 on the wire.
			get { return _id ?? kRelay.kMessageRelayServer_LoginRequest_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Example: on a new instance, setting true reads the default through this.id and
			// stores it. A second true does nothing because the state already matches.
			set { if (value == (_id == null)) _id = value ? this.id : (kRelay?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _raceid;
		/// <summary>
		/// raceid and char_id are both required, so a receiver always gets values for them, with
		/// zero sent explicitly.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"raceid", DataFormat = DataFormat.TwosComplement)]
		public int raceid
		{
			get { return _raceid; }
			set { _raceid = value; }
		}

		private int _char_id;
		[ProtoMember(3, IsRequired = true, Name=@"char_id", DataFormat = DataFormat.TwosComplement)]
		public int char_id
		{
			get { return _char_id; }
			set { _char_id = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
