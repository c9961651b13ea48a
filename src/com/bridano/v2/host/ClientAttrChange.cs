// Protocol class written from its callers (missing from the first commit): com.bridano.v2.host.ClientAttrChange.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.host	{
	/// <summary>
	/// Pairs an attrtype with a value; MessageAttrChange carries lists of these for pkattrs, values
	/// and talents.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientAttrChange")]
	public class ClientAttrChange : IExtensible
	{

		private int _attrtype;
		[ProtoMember(1, IsRequired = true, Name=@"attrtype", DataFormat = DataFormat.TwosComplement)]
		public int attrtype
		{
			get { return _attrtype; }
			set { _attrtype = value; }
		}

		/// <summary>
		/// TwosComplement is plain varint encoding: 1 takes one byte, but a negative value such as
		/// -1 takes ten bytes on the wire.
		/// </summary>
		private int _value;
		[ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = DataFormat.TwosComplement)]
		public int value
		{
			get { return _value; }
			set { _value = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
