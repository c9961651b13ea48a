// Protocol class written from its callers (missing from the first commit): com.bridano.v2.quest.MessageTalkNPC.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.quest	{
	/// <summary>
	/// Holds an optional kQuest code and two required ints, entityid and tasktargetid.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageTalkNPC")]
	public class MessageTalkNPC : IExtensible
	{

		private kQuest? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kQuest id
		{
			// Returns kMessageQuest_TalkNPC_C when _id is null.
			get { return _id ?? kQuest.kMessageQuest_TalkNPC_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kQuest?)null; }
		}
		/// <summary>
		/// protobuf-net calls this before writing field 1. It is false until id or idSpecified has
		/// been set.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Required with no nullable wrapper, so it is always encoded, as 0 when unassigned.
		/// </summary>
		private int _entityid;
		[ProtoMember(2, IsRequired = true, Name=@"entityid", DataFormat = DataFormat.TwosComplement)]
		public int entityid
		{
			get { return _entityid; }
			set { _entityid = value; }
		}

		/// <summary>
		/// Independent of entityid, as the class does not link the two. It is also written on every
		/// encode.
		/// </summary>
		private int _tasktargetid;
		[ProtoMember(3, IsRequired = true, Name=@"tasktargetid", DataFormat = DataFormat.TwosComplement)]
		public int tasktargetid
		{
			get { return _tasktargetid; }
			set { _tasktargetid = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
