/*
 * Declares a protobuf-net message with an optional kCopy tag, a required int inviteo_id and an
 * optional agree flag. Optional values sit in nullable backing fields. The paired Specified and
 * ShouldSerialize members let the library write each one only when it was set, while the getters
 * still return a fallback.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using com.bridano.v2.character;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageAnswerInvitePKNoti")]
	public class MessageAnswerInvitePKNoti : IExtensible
	{
		public const int msgIdentifity = (int)kCopy.kMessageCopy_Answer_Invite_PK_S;

		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			// A fresh message, or a decoded one with no field 1, still reads as its own kind here,
			// but nothing is written until id is assigned.
			get { return _id ?? kCopy.kMessageCopy_Answer_Invite_PK_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Acts only on a change of state: true on an unset field stores the getter's fallback
			// so it becomes explicit, false clears it to null, and repeating the current state
			// does nothing.
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _inviteo_id;
		[ProtoMember(2, IsRequired = true, Name=@"inviteo_id", DataFormat = DataFormat.TwosComplement)]
		public int inviteo_id
		{
			get { return  _inviteo_id;}
			set { _inviteo_id = value; }
		}

		private bool? _agree;
		[ProtoMember(3, IsRequired = false, Name=@"agree", DataFormat = DataFormat.Default)]
		public bool agree
		{
			get { return _agree ?? default(bool); }
			set { _agree = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool agreeSpecified
		{
			get { return _agree != null; }
			set { if (value == (_agree == null)) _agree = value ? this.agree : (bool?)null; }
		}
		private bool ShouldSerializeagree() { return agreeSpecified; }
		private void Resetagree() { agreeSpecified = false; }
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}
