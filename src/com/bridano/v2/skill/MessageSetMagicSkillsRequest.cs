// Protocol class written from its callers (missing from the first commit): com.bridano.v2.skill.MessageSetMagicSkillsRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.skill	{
	/// <summary>
	/// Defines a protobuf-net request carrying a list of magicskillids, tagged by an optional id
	/// field whose getter falls back to kMessageSkill_SetMagicSkills_C.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageSetMagicSkillsRequest")]
	public class MessageSetMagicSkillsRequest : IExtensible
	{

		private kSkill? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSkill id
		{
			get { return _id ?? kSkill.kMessageSkill_SetMagicSkills_C; }
			// Any assignment, including one of the fallback member itself, marks id as specified
			// and so causes it to be serialized.
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kSkill?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Repeated int field 2, read and filled in place. Values are signed varints, so a negative
		/// id costs ten bytes on the wire.
		/// </summary>
		private readonly List<int> _magicskillids = new List<int>();
		[ProtoMember(2, Name=@"magicskillids", DataFormat = DataFormat.TwosComplement)]
		public List<int> magicskillids
		{
			get { return _magicskillids; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
