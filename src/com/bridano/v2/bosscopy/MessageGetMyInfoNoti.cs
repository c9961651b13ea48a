/*
 * Carries the protobuf-net message MessageGetMyInfoNoti, made of an optional kBossCopy identifier
 * in field 1 and an optional ClientBCDamageRankInfo sub-message named myinfo in field 2. The
 * identifier tracks presence through a nullable, while myinfo is a plain reference.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;

namespace com.bridano.v2.bosscopy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageGetMyInfoNoti")]
	public class MessageGetMyInfoNoti : global::ProtoBuf.IExtensible
	{
		
		public MessageGetMyInfoNoti()
		{
		}
		
		private kBossCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public kBossCopy id
		{
			get { return this._id ?? kBossCopy.kMessageBossCopy_MyInfoNoti_S; }
			set { this._id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kBossCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		/// <summary>
		/// Null means the field is absent: nothing is written for it, and it stays null when the
		/// field is missing on input.
		/// </summary>
		private ClientBCDamageRankInfo _myinfo = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="myinfo", DataFormat=global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public ClientBCDamageRankInfo myinfo
		{
			get { return this._myinfo; }
			set { this._myinfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Unknown fields met during deserialization are kept in extensionObject so they survive a
		/// re-serialize. The library creates this store only when createIfMissing is true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
