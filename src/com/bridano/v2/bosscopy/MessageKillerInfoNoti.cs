/*
 * Describes MessageKillerInfoNoti, a protobuf-net message that pairs a kBossCopy identifier in
 * field 1 with a ClientBCDamageRankInfo sub-message named killerinfo in field 2. The identifier
 * falls back to kMessageBossCopy_LastKillerNoti_S when unset, and killerinfo is left out of the
 * output whenever it is null.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;

namespace com.bridano.v2.bosscopy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageKillerInfoNoti")]
	public class MessageKillerInfoNoti : global::ProtoBuf.IExtensible
	{
		
		public MessageKillerInfoNoti()
		{
		}
		
		private kBossCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public kBossCopy id
		{
			get { return this._id ?? kBossCopy.kMessageBossCopy_LastKillerNoti_S; }
			set { this._id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			// Example: on a new instance, idSpecified = true stores
			// kMessageBossCopy_LastKillerNoti_S into _id. A second true then changes nothing,
			// because the condition no longer matches.
			set { if (value == (this._id == null)) this._id = value ? this.id : (kBossCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		private ClientBCDamageRankInfo _killerinfo = null;
		/// <summary>
		/// DataFormat.Default writes the sub-message as a length-prefixed embedded message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="killerinfo", DataFormat=global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public ClientBCDamageRankInfo killerinfo
		{
			get { return this._killerinfo; }
			set { this._killerinfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
