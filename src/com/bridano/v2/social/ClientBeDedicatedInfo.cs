// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.ClientBeDedicatedInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Defines a protobuf-net record with a charid, name, time and dedicatetype, all required;
	/// MessageBeDedicatedListNoti carries a list of them.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientBeDedicatedInfo")]
	public class ClientBeDedicatedInfo : IExtensible
	{

		private int _charid;
		[ProtoMember(1, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		/// <summary>
		/// Starts as an empty string, so a fresh instance writes a zero-length name instead of
		/// leaving the required field null.
		/// </summary>
		private string _name = "";
		[ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		private int _time;
		/// <summary>
		/// Encoded as a signed 32-bit varint, so a negative value takes ten bytes on the wire while
		/// small positive values take one or two.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}

		private int _dedicatetype;
		[ProtoMember(4, IsRequired = true, Name=@"dedicatetype", DataFormat = DataFormat.TwosComplement)]
		public int dedicatetype
		{
			get { return _dedicatetype; }
			set { _dedicatetype = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
