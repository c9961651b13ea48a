// Protocol class written from its callers (missing from the first commit): com.bridano.v2.quest.MessageSendActiveInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.quest	{
	/// <summary>
	/// Holds an optional kQuest code, a required int named active and a repeated int list named
	/// drawnlist.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageSendActiveInfoNoti")]
	public class MessageSendActiveInfoNoti : IExtensible
	{

		private kQuest? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kQuest id
		{
			// An unset id reads as kMessageQuest_SendActiveInfo_S.
			get { return _id ?? kQuest.kMessageQuest_SendActiveInfo_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kQuest?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Always written because of IsRequired, and 0 is sent when it was never assigned.
		/// </summary>
		private int _active;
		[ProtoMember(2, IsRequired = true, Name=@"active", DataFormat = DataFormat.TwosComplement)]
		public int active
		{
			get { return _active; }
			set { _active = value; }
		}

		/// <summary>
		/// Readonly, never null and appended to when decoding. Nothing here stops duplicates or
		/// ties entries to active, and each unpacked entry carries its own tag.
		/// </summary>
		private readonly List<int> _drawnlist = new List<int>();
		[ProtoMember(3, Name=@"drawnlist", DataFormat = DataFormat.TwosComplement)]
		public List<int> drawnlist
		{
			get { return _drawnlist; }
		}

		/// <summary>
		/// Created lazily to hold wire fields that are not declared here.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
