// Protocol class written from its callers (missing from the first commit): com.bridano.v2.copy.MessageTeamCopyStartNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageTeamCopyStartNoti")]
	public class MessageTeamCopyStartNoti : IExtensible
	{

		/// <summary>
		/// Null until set, and then field 1 is not written.
		/// </summary>
		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			// Reads fall back to kMessageCopy_TeamCopyStartNoti_S.
			get { return _id ?? kCopy.kMessageCopy_TeamCopyStartNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// True copies the default into an empty _id, and false empties a set one.
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		/// <summary>
		/// This class has no other fields, so with idSpecified false an encoded instance is zero
		/// bytes and the receiver relies on the getter default.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Integer form of the same default id.
		/// </summary>
		public const int msgIdentifity = (int)kCopy.kMessageCopy_TeamCopyStartNoti_S;

		private IExtension extensionObject;
		/// <summary>
		/// Any unknown fields found when decoding are kept here.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
