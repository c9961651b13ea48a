// Protocol class written from its callers (missing from the first commit): com.bridano.v2.quest.QuestTargetBase.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.quest	{
	/// <summary>
	/// One entry of QuestInfoBase.progress, pairing an id with a count. Both fields are required,
	/// so zero values are still sent.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"QuestTargetBase")]
	public class QuestTargetBase : IExtensible
	{

		private int _id;
		/// <summary>
		/// TwosComplement is the plain varint form, so small non-negative values take one or two
		/// bytes while any negative value takes ten.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		private int _count;
		[ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = DataFormat.TwosComplement)]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
