/*
 * Models MessageBuffDelNoti, a protobuf-net message with a kBuff identifier in field 1 and an
 * optional integer buffid in field 2. Unlike the required fields of ClientBuffInfo, both fields
 * here are nullable, so each is written only after it is set or marked specified.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;

namespace com.bridano.v2.buff
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageBuffDelNoti")]
	public class MessageBuffDelNoti : global::ProtoBuf.IExtensible
	{
		
		public MessageBuffDelNoti()
		{
		}
		
		private kBuff? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public kBuff id
		{
			// Falls back to kMessageBuff_BuffDelNoti_S while _id is null.
			get { return this._id ?? kBuff.kMessageBuff_BuffDelNoti_S; }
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
		
		private int? _buffid;
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="buffid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int buffid
		{
			// A missing buffid reads as 0, so use buffidSpecified to tell it apart from an
			// explicit buff id of 0.
			get { return this._buffid ?? default(int); }
			set { this._buffid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool buffidSpecified
		{
			get { return this._buffid != null; }
			// Example: with _buffid null, buffidSpecified = true stores 0, and field 2 is then
			// written as 0.
			set { if (value == (this._buffid == null)) this._buffid = value ? this.buffid : (int?)null; }
		}
		private bool ShouldSerializebuffid() { return buffidSpecified; }
		private void Resetbuffid() { buffidSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
