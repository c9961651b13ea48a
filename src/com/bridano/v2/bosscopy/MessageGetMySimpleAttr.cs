/*
 * Declares MessageGetMySimpleAttr, a protobuf-net message whose sole field is its kBossCopy
 * identifier. An instance serializes to an empty payload unless id was assigned or idSpecified was
 * set to true.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;

namespace com.bridano.v2.bosscopy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageGetMySimpleAttr")]
	public class MessageGetMySimpleAttr : global::ProtoBuf.IExtensible
	{
		
		public MessageGetMySimpleAttr()
		{
		}
		
		private kBossCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public kBossCopy id
		{
			// The fallback kMessageBossCopy_GetMySimpleAttr_C is only reported by the getter.
			// Assigning id, even to this same value, marks the field specified.
			get { return this._id ?? kBossCopy.kMessageBossCopy_GetMySimpleAttr_C; }
			set { this._id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kBossCopy?)null; }
		}
		/// <summary>
		/// protobuf-net finds this method by its name and calls it to decide whether field 1 is
		/// written.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
