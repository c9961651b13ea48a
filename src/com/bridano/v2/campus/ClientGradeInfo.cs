// Protocol class written from its callers (missing from the first commit): com.bridano.v2.campus.ClientGradeInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.campus	{
	/// <summary>
	/// Used as the element type of MessageCampusInfoNoti.grades. It has no id field of its own.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientGradeInfo")]
	public class ClientGradeInfo : IExtensible
	{

		private int _grade;
		[ProtoMember(1, IsRequired = true, Name=@"grade", DataFormat = DataFormat.TwosComplement)]
		public int grade
		{
			get { return _grade; }
			set { _grade = value; }
		}

		/// <summary>
		/// Readonly with only a getter, so protobuf-net adds decoded entries to this existing list
		/// and callers fill it with Add. An empty list writes nothing at all.
		/// </summary>
		private readonly List<com.bridano.v2.character.AttrKeyValue> _entrances = new List<com.bridano.v2.character.AttrKeyValue>();
		/// <summary>
		/// Not packed, so each AttrKeyValue is written as its own length-prefixed entry under tag
		/// 2, in list order.
		/// </summary>
		[ProtoMember(2, Name=@"entrances", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.character.AttrKeyValue> entrances
		{
			get { return _entrances; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
