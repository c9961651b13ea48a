/*
 * Holds a protobuf-net message whose required inviterid is always written, while the kCopy tag and
 * the agree flag go on the wire only when set through their properties or Specified flags.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using com.bridano.v2.character;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageAnswerInvitePKRequest")]
	public class MessageAnswerInvitePKRequest : IExtensible
	{
		public const int msgIdentifity = (int)kCopy.kMessageCopy_Answer_Invite_PK_C;

		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			get { return _id ?? kCopy.kMessageCopy_Answer_Invite_PK_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _inviterid;
		/// <summary>
		/// IsRequired makes the library write this field even when it holds 0, and as a plain int
		/// it has no unset state to test.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"inviterid", DataFormat = DataFormat.TwosComplement)]
		public int inviterid
		{
			get { return  _inviterid;}
			set { _inviterid = value; }
		}

		private bool? _agree;
		[ProtoMember(3, IsRequired = false, Name=@"agree", DataFormat = DataFormat.Default)]
		public bool agree
		{
			// Reading false cannot tell a sent false from an absent field, so check agreeSpecified
			// for that.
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
		/// <summary>
		/// Extensible.GetExtensionObject creates the store for unknown fields only when
		/// createIfMissing is true, so a message without such fields carries none.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}
