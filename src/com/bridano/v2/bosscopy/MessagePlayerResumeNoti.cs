/*
 * Declares MessagePlayerResumeNoti, a protobuf-net message whose only content is its kBossCopy
 * identifier, which defaults to kMessageBossCopy_PlayerResumeNoti_S.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;

namespace com.bridano.v2.bosscopy
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessagePlayerResumeNoti")]
	public class MessagePlayerResumeNoti : global::ProtoBuf.IExtensible
	{
		
		public MessagePlayerResumeNoti()
		{
		}
		
		private kBossCopy? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="id", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public kBossCopy id
		{
			get { return this._id ?? kBossCopy.kMessageBossCopy_PlayerResumeNoti_S; }
			set { this._id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			// Has no effect when the flag already matches the request. Otherwise true stores the
			// fallback value and false clears it.
			set { if (value == (this._id == null)) this._id = value ? this.id : (kBossCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		/// <summary>
		/// Any fields on the wire other than field 1 end up here instead of being dropped.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
