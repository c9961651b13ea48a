// Protocol class written from its callers (missing from the first commit): com.bridano.v2.skill.MessageSendOpenSkillListNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.skill	{
	/// <summary>
	/// Defines a protobuf-net notification carrying a list of skill ids, tagged by an optional id
	/// field that falls back to kMessageSkill_SendOpenSkillList_S.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageSendOpenSkillListNoti")]
	public class MessageSendOpenSkillListNoti : IExtensible
	{

		private kSkill? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSkill id
		{
			get { return _id ?? kSkill.kMessageSkill_SendOpenSkillList_S; }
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

		public const int msgIdentifity = (int)kSkill.kMessageSkill_SendOpenSkillList_S;

		/// <summary>
		/// Created with the instance and never replaced, so decoding appends into it and callers
		/// fill it with Add. Without packing, each element goes out under its own field-2 tag, so
		/// {3, 7} writes two entries and an empty list writes nothing.
		/// </summary>
		private readonly List<int> _vskilllist = new List<int>();
		[ProtoMember(2, Name=@"vskilllist", DataFormat = DataFormat.TwosComplement)]
		public List<int> vskilllist
		{
			get { return _vskilllist; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
