// Protocol class written from its callers (missing from the first commit): com.bridano.v2.copy.MessagePlayerTeamInviteRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessagePlayerTeamInviteRequest")]
	public class MessagePlayerTeamInviteRequest : IExtensible
	{
		/// <summary>
		/// Integer form of the value the id getter falls back to. Being declared before the fields
		/// does not change wire order, which follows the ProtoMember numbers.
		/// </summary>
		public const int msgIdentifity = (int)kCopy.kMessageCopy_PlayerTeamInviteRequest_C;

		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			// Falls back to kMessageCopy_PlayerTeamInviteRequest_C when _id is null.
			get { return _id ?? kCopy.kMessageCopy_PlayerTeamInviteRequest_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// True on a null _id copies the default in so it is sent. False on a set _id clears
			// it. Any other call is a no-op.
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Required, so charid is written even when it is 0.
		/// </summary>
		private int _charid;
		[ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		/// <summary>
		/// Starts as an empty string, so a new request has a non-null msg.
		/// </summary>
		private string _msg = "";
		/// <summary>
		/// protobuf-net writes the string as length-prefixed UTF-8 under field 3, and as required
		/// it goes out even when empty.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"msg", DataFormat = DataFormat.Default)]
		public string msg
		{
			get { return _msg; }
			set { _msg = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
