/*
 * Declares MessageBuffDelRequest, which has the same two fields and field numbers as
 * MessageBuffDelNoti but a different default identifier, kMessageBuff_BuffDelRequest_C. Because
 * the field numbers and types match, bytes from either contract decode into the other. When id was
 * omitted, the receiving class supplies its own default identifier.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;

namespace com.bridano.v2.buff
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageBuffDelRequest")]
	public class MessageBuffDelRequest : global::ProtoBuf.IExtensible
	{
		
		public MessageBuffDelRequest()
		{
		}
		
		private kBuff? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public kBuff id
		{
			// This fallback is returned by the getter but written only if id is assigned or
			// idSpecified is set to true.
			get { return this._id ?? kBuff.kMessageBuff_BuffDelRequest_C; }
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
		/// Identifies the buff to act on. When field 2 is absent, it reads as 0.
		/// </summary>
		private int? _buffid;
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="buffid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int buffid
		{
			get { return this._buffid ?? default(int); }
			set { this._buffid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool buffidSpecified
		{
			get { return this._buffid != null; }
			set { if (value == (this._buffid == null)) this._buffid = value ? this.buffid : (int?)null; }
		}
		/// <summary>
		/// protobuf-net finds this method by its name and skips field 2 when it returns false.
		/// </summary>
		private bool ShouldSerializebuffid() { return buffidSpecified; }
		private void Resetbuffid() { buffidSpecified = false; }
		/// <summary>
		/// Keeps unrecognized wire fields, so a message relayed through this class does not lose
		/// them.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
