/*
 * Defines the protobuf-net message MessagePlayerDeadNoti, with a kBossCopy identifier in field 1
 * and an optional integer deadCDtime in field 2. Both fields use nullable backing stores, so an
 * instance created with new and left untouched serializes with neither field present.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;

namespace com.bridano.v2.bosscopy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessagePlayerDeadNoti")]
	public class MessagePlayerDeadNoti : global::ProtoBuf.IExtensible
	{
		
		public MessagePlayerDeadNoti()
		{
		}
		
		private kBossCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public kBossCopy id
		{
			// The fallback while unset is kMessageBossCopy_PlayerDeadNoti_S, a different kBossCopy
			// member from the ones the other kBossCopy messages report.
			get { return this._id ?? kBossCopy.kMessageBossCopy_PlayerDeadNoti_S; }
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
		
		private int? _deadCDtime;
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="deadCDtime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int deadCDtime
		{
			// Returns 0 when field 2 was absent. Assigning any value, including 0, marks the field
			// specified.
			get { return this._deadCDtime ?? default(int); }
			set { this._deadCDtime = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool deadCDtimeSpecified
		{
			get { return this._deadCDtime != null; }
			// Turning the flag off sets _deadCDtime to null, so a later read returns 0 again and
			// field 2 is not written.
			set { if (value == (this._deadCDtime == null)) this._deadCDtime = value ? this.deadCDtime : (int?)null; }
		}
		private bool ShouldSerializedeadCDtime() { return deadCDtimeSpecified; }
		private void ResetdeadCDtime() { deadCDtimeSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
