// Protocol class written from its callers (missing from the first commit): com.bridano.v2.quest.MessageDeleteQuestProgressNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.quest	{
	/// <summary>
	/// Carries an optional kQuest code and a repeated list of quest numbers.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageDeleteQuestProgressNoti")]
	public class MessageDeleteQuestProgressNoti : IExtensible
	{

		private kQuest? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kQuest id
		{
			// Falls back to kMessageQuest_DeleteQuestProgress_S when unset.
			get { return _id ?? kQuest.kMessageQuest_DeleteQuestProgress_S; }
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
		/// Readonly and never null, and decoding appends to it. Duplicates are kept as given, and
		/// without IsPacked each element gets its own tag, so three ids below 128 take six bytes.
		/// </summary>
		private readonly List<int> _questids = new List<int>();
		[ProtoMember(2, Name=@"questids", DataFormat = DataFormat.TwosComplement)]
		public List<int> questids
		{
			get { return _questids; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
