/*
 * Defines MessageBuffInfoNoti, a protobuf-net message that carries a kBuff identifier and a
 * repeated list of ClientBuffInfo entries in field 2. The list is created along with the object
 * and exposed only through a getter, so callers fill it with Add rather than replacing it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;

namespace com.bridano.v2.buff
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageBuffInfoNoti")]
	public class MessageBuffInfoNoti : global::ProtoBuf.IExtensible
	{
		
		public MessageBuffInfoNoti()
		{
		}
		
		private kBuff? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public kBuff id
		{
			// Default identifier while unset is kMessageBuff_BuffInfoNoti_S.
			get { return this._id ?? kBuff.kMessageBuff_BuffInfoNoti_S; }
			set { this._id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kBuff?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		/// <summary>
		/// Readonly and never null. protobuf-net appends decoded entries to this list, so
		/// deserializing into an instance that already holds items adds to them. An empty list
		/// writes nothing for field 2.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ClientBuffInfo> _vbuffinfo = new global::System.Collections.Generic.List<ClientBuffInfo>();
		[global::ProtoBuf.ProtoMember(2, Name="vbuffinfo", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientBuffInfo> vbuffinfo
		{
			get { return _vbuffinfo; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
