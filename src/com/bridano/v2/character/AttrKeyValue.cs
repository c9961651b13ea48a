// Protocol class written from its callers (missing from the first commit): com.bridano.v2.character.AttrKeyValue.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.character	{
	/// <summary>
	/// A plain pair with no id, used as list elements in ClientGradeInfo.entrances and
	/// MessageCampusSetStartNoti.deadlife.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"AttrKeyValue")]
	public class AttrKeyValue : IExtensible
	{

		private int _key;
		/// <summary>
		/// Required. A pair with key 0 and value 0 still encodes as four bytes: 0x08 0x00 0x10
		/// 0x00.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = DataFormat.TwosComplement)]
		public int key
		{
			get { return _key; }
			set { _key = value; }
		}

		private int _value;
		[ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = DataFormat.TwosComplement)]
		public int value
		{
			get { return _value; }
			// Inside the setter, value names the implicit parameter rather than this property, so
			// this line stores the incoming value.
			set { _value = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
