// Protocol class written from its callers (missing from the first commit): com.bridano.v2.campus.MessageStartGameNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.campus	{
	/// <summary>
	/// Two required ints: gameid on tag 2 and grade on tag 3.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageStartGameNoti")]
	public class MessageStartGameNoti : IExtensible
	{

		private kCampus? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCampus id
		{
			// Fallback for a missing id.
			get { return _id ?? kCampus.kMessageCampus_StartGameNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Only a change of state alters _id, so repeated calls with the same value are
			// harmless.
			set { if (value == (_id == null)) _id = value ? this.id : (kCampus?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _gameid;
		/// <summary>
		/// Required; written as a varint even when it is 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"gameid", DataFormat = DataFormat.TwosComplement)]
		public int gameid
		{
			get { return _gameid; }
			set { _gameid = value; }
		}

		private int _grade;
		/// <summary>
		/// The same tag number that grade uses in MessageRandomEntranceOpenRequest, though on other
		/// messages grade sits on tag 2 or tag 4.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"grade", DataFormat = DataFormat.TwosComplement)]
		public int grade
		{
			get { return _grade; }
			set { _grade = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
