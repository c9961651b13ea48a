/*
 * Declares MessageGetBuffInfo, a protobuf-net message that holds only its kBuff identifier. It
 * serializes to an empty payload when id was never set.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;

namespace com.bridano.v2.buff
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageGetBuffInfo")]
	public class MessageGetBuffInfo : global::ProtoBuf.IExtensible
	{
		
		public MessageGetBuffInfo()
		{
		}
		
		private kBuff? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public kBuff id
		{
			// The fallback kMessageBuff_GetBuffInfo_C is returned but not written unless id is
			// assigned or idSpecified is set to true.
			get { return this._id ?? kBuff.kMessageBuff_GetBuffInfo_C; }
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
		/// <summary>
		/// Clearing the flag sets _id to null, so the getter reverts to the fallback and field 1 is
		/// omitted.
		/// </summary>
		private void Resetid() { idSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
