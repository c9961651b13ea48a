// Protocol class written from its callers (missing from the first commit): com.bridano.v2.skill.MessageActiveMagicSkillRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.skill	{
	/// <summary>
	/// Request with a single required skill_id and the optional message id.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageActiveMagicSkillRequest")]
	public class MessageActiveMagicSkillRequest : IExtensible
	{

		private kSkill? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSkill id
		{
			// Fallback kMessageSkill_ActiveMagicSkills_C, returned while _id is null, so the
			// getter never yields null.
			get { return _id ?? kSkill.kMessageSkill_ActiveMagicSkills_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Pins or clears _id only when the requested state differs from the current one.
			// Otherwise the call is a no-op.
			set { if (value == (_id == null)) _id = value ? this.id : (kSkill?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _skill_id;
		/// <summary>
		/// Required, so skill_id is sent even when it is zero.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"skill_id", DataFormat = DataFormat.TwosComplement)]
		public int skill_id
		{
			get { return _skill_id; }
			set { _skill_id = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
