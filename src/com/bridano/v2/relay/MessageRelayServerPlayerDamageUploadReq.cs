// Protocol class written from its callers (missing from the first commit): com.bridano.v2.relay.MessageRelayServerPlayerDamageUploadReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.relay	{
	/// <summary>
	/// Carries one damage value, hurt, for one charid. Both are required ints, and the message id
	/// is optional.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageRelayServerPlayerDamageUploadReq")]
	public class MessageRelayServerPlayerDamageUploadReq : IExtensible
	{

		private kRelay? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kRelay id
		{
			// The fallback is kMessageRelayServer_PlayerDamageUploadRequest_C, returned whenever
			// _id is null, including right after construction.
			get { return _id ?? kRelay.kMessageRelayServer_PlayerDamageUploadRequest_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Only a change of state has any effect: true on null pins the fallback, false on a
			// value clears it, and any other call is a no-op.
			set { if (value == (_id == null)) _id = value ? this.id : (kRelay?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _charid;
		/// <summary>
		/// Required, so charid is written even when it is zero.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		private int _hurt;
		/// <summary>
		/// hurt is a signed int. The code places no range on it, and a negative value is valid on
		/// the wire but costs ten bytes under TwosComplement.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"hurt", DataFormat = DataFormat.TwosComplement)]
		public int hurt
		{
			get { return _hurt; }
			set { _hurt = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
