/*
 * Holds a protobuf-net message with an optional kCopy tag, a required int copyid and a repeated
 * list of AttrKeyValue entries in field 3.
 */
using System.Collections.Generic;

using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using com.bridano.v2.character;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageWipeCopyEndNoti")]
	public class MessageWipeCopyEndNoti : IExtensible
	{

		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			get { return _id ?? kCopy.kMessageCopy_WipeCopyEndNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _copyid;
		[ProtoMember(2, IsRequired = true, Name=@"copyid", DataFormat = DataFormat.TwosComplement)]
		public int copyid
		{
			get { return  _copyid;}
			set { _copyid = value; }
		}

		/// <summary>
		/// Created with the object and never replaced, so vattr is never null. Because it has no
		/// setter, the library adds decoded entries to this list, and callers fill it through Add.
		/// </summary>
		private readonly List<com.bridano.v2.character.AttrKeyValue> _vattr = new List<com.bridano.v2.character.AttrKeyValue>();
		/// <summary>
		/// A repeated field has no Specified flag, so an empty list simply writes nothing for field
		/// 3.
		/// </summary>
		[ProtoMember(3, Name=@"vattr", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.character.AttrKeyValue> vattr
		{
			get { return _vattr; }
		}


		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}
