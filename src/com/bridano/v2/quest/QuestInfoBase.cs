// Protocol class written from its callers (missing from the first commit): com.bridano.v2.quest.QuestInfoBase.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.quest	{
	/// <summary>
	/// Quest state as carried by protobuf-net: questid and status are marked required, so both are
	/// written even when zero, and progress can hold any number of target entries.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"QuestInfoBase")]
	public class QuestInfoBase : IExtensible
	{

		private int _questid;
		[ProtoMember(1, IsRequired = true, Name=@"questid", DataFormat = DataFormat.TwosComplement)]
		public int questid
		{
			get { return _questid; }
			set { _questid = value; }
		}

		private int _status;
		[ProtoMember(2, IsRequired = true, Name=@"status", DataFormat = DataFormat.TwosComplement)]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}

		/// <summary>
		/// Getter-only and created with the object, so progress is never null. Callers add entries
		/// to it rather than assign a new list, and an empty list writes nothing for field 3.
		/// </summary>
		private readonly List<QuestTargetBase> _progress = new List<QuestTargetBase>();
		[ProtoMember(3, Name=@"progress", DataFormat = DataFormat.Default)]
		public List<QuestTargetBase> progress
		{
			get { return _progress; }
		}

		private IExtension extensionObject;
		/// <summary>
		/// Keeps fields from the stream that this contract does not declare, so they survive a read
		/// and rewrite. The holder is created only when createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
