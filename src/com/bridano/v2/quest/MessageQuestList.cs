// Protocol class written from its callers (missing from the first commit): com.bridano.v2.quest.MessageQuestList.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.quest	{
	/// <summary>
	/// Holds an optional kQuest code and a repeated QuestInfoBase list in field 2. Fields 3 to 5
	/// are three repeated int lists.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageQuestList")]
	public class MessageQuestList : IExtensible
	{

		private kQuest? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kQuest id
		{
			// An unset id reads as kMessageQuest_QuestList_S.
			get { return _id ?? kQuest.kMessageQuest_QuestList_S; }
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
		/// Readonly and never null. Decoding appends to it, so a reused instance keeps its old
		/// entries unless the list is cleared.
		/// </summary>
		private readonly List<QuestInfoBase> _doings = new List<QuestInfoBase>();
		[ProtoMember(2, Name=@"doings", DataFormat = DataFormat.Default)]
		public List<QuestInfoBase> doings
		{
			get { return _doings; }
		}

		/// <summary>
		/// Fields 3 to 5 are independent lists. Nothing here stops an id from appearing in more
		/// than one of them, or twice in the same one.
		/// </summary>
		private readonly List<int> _showids = new List<int>();
		[ProtoMember(3, Name=@"showids", DataFormat = DataFormat.TwosComplement)]
		public List<int> showids
		{
			get { return _showids; }
		}

		private readonly List<int> _acceptids = new List<int>();
		[ProtoMember(4, Name=@"acceptids", DataFormat = DataFormat.TwosComplement)]
		public List<int> acceptids
		{
			get { return _acceptids; }
		}

		/// <summary>
		/// Not packed, so each id is sent with its own tag byte. For example, ids 5 and 200 in
		/// field 5 cost 2 and 3 bytes.
		/// </summary>
		private readonly List<int> _finishids = new List<int>();
		[ProtoMember(5, Name=@"finishids", DataFormat = DataFormat.TwosComplement)]
		public List<int> finishids
		{
			get { return _finishids; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
