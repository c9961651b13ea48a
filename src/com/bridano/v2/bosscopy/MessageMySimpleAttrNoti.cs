/*
 * Models MessageMySimpleAttrNoti, a protobuf-net message with a kBossCopy identifier and three
 * optional integers, inspirecount, resumecount and deadCdTime, in fields 2 to 4. Every field is
 * stored as a nullable, so presence is tracked apart from value. The public getters hide this by
 * returning a default, and the matching Specified properties and ShouldSerialize methods report or
 * change presence. A reader that must tell a sent 0 from a missing field should check the
 * Specified flag before reading the value.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;

namespace com.bridano.v2.bosscopy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageMySimpleAttrNoti")]
	public class MessageMySimpleAttrNoti : global::ProtoBuf.IExtensible
	{
		
		public MessageMySimpleAttrNoti()
		{
		}
		
		private kBossCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public kBossCopy id
		{
			get { return this._id ?? kBossCopy.kMessageBossCopy_MySimpleAttrNoti_S; }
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
		
		private int? _inspirecount;
		/// <summary>
		/// TwosComplement writes the int as a plain varint, so a negative count takes ten bytes on
		/// the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="inspirecount", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int inspirecount
		{
			get { return this._inspirecount ?? default(int); }
			set { this._inspirecount = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool inspirecountSpecified
		{
			get { return this._inspirecount != null; }
			// Setting true while unset records 0 explicitly, which makes the serializer emit
			// inspirecount = 0. Setting false drops any stored value.
			set { if (value == (this._inspirecount == null)) this._inspirecount = value ? this.inspirecount : (int?)null; }
		}
		private bool ShouldSerializeinspirecount() { return inspirecountSpecified; }
		/// <summary>
		/// Reset and ShouldSerialize share the Specified flag, so clearing it here also keeps field
		/// 2 out of the next write.
		/// </summary>
		private void Resetinspirecount() { inspirecountSpecified = false; }
		
		private int? _resumecount;
		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="resumecount", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int resumecount
		{
			// Like the other counts, resumecount reads as 0 when field 3 never arrived.
			get { return this._resumecount ?? default(int); }
			set { this._resumecount = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool resumecountSpecified
		{
			get { return this._resumecount != null; }
			set { if (value == (this._resumecount == null)) this._resumecount = value ? this.resumecount : (int?)null; }
		}
		private bool ShouldSerializeresumecount() { return resumecountSpecified; }
		private void Resetresumecount() { resumecountSpecified = false; }
		
		private int? _deadCdTime;
		/// <summary>
		/// Field 4 is spelled deadCdTime here, while MessagePlayerDeadNoti spells its field
		/// deadCDtime, so the two are separate names in code.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="deadCdTime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int deadCdTime
		{
			get { return this._deadCdTime ?? default(int); }
			set { this._deadCdTime = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool deadCdTimeSpecified
		{
			get { return this._deadCdTime != null; }
			set { if (value == (this._deadCdTime == null)) this._deadCdTime = value ? this.deadCdTime : (int?)null; }
		}
		private bool ShouldSerializedeadCdTime() { return deadCdTimeSpecified; }
		private void ResetdeadCdTime() { deadCdTimeSpecified = false; }
		/// <summary>
		/// Holds fields this contract does not know, so they are written back out unchanged when
		/// the message is serialized again.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
