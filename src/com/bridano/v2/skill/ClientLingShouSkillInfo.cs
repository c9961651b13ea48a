// Protocol class written from its callers (missing from the first commit): com.bridano.v2.skill.ClientLingShouSkillInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.skill	{
	/// <summary>
	/// lingshouid is required. The other three fields are optional, and each is paired with a
	/// Specified flag so that absence can be told apart from zero.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientLingShouSkillInfo")]
	public class ClientLingShouSkillInfo : IExtensible
	{

		private int _lingshouid;
		[ProtoMember(1, IsRequired = true, Name=@"lingshouid", DataFormat = DataFormat.TwosComplement)]
		public int lingshouid
		{
			get { return _lingshouid; }
			set { _lingshouid = value; }
		}

		/// <summary>
		/// Null means field 2 was not set or not received.
		/// </summary>
		private int? _level;
		[ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			// Returns 0 when unset, so a missing level and an explicit 0 read the same.
			// levelSpecified tells them apart.
			get { return _level ?? default(int); }
			set { _level = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool levelSpecified
		{
			get { return _level != null; }
			// Example: on a new instance, setting levelSpecified to true stores 0 and field 2 is
			// then written as 0. Setting it to false again nulls the field and it is omitted.
			set { if (value == (_level == null)) _level = value ? this.level : (int?)null; }
		}
		/// <summary>
		/// Picked up by protobuf-net by name: the field is written only while set, and Resetlevel
		/// clears it.
		/// </summary>
		private bool ShouldSerializelevel() { return levelSpecified; }
		private void Resetlevel() { levelSpecified = false; }

		/// <summary>
		/// Same optional pattern as level, under field 3. Assigning ranklevel, even 0, marks it as
		/// specified.
		/// </summary>
		private int? _ranklevel;
		[ProtoMember(3, IsRequired = false, Name=@"ranklevel", DataFormat = DataFormat.TwosComplement)]
		public int ranklevel
		{
			get { return _ranklevel ?? default(int); }
			set { _ranklevel = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool ranklevelSpecified
		{
			get { return _ranklevel != null; }
			set { if (value == (_ranklevel == null)) _ranklevel = value ? this.ranklevel : (int?)null; }
		}
		private bool ShouldSerializeranklevel() { return ranklevelSpecified; }
		private void Resetranklevel() { ranklevelSpecified = false; }

		/// <summary>
		/// Optional field 4. Reads as 0 until assigned, and is written only after an assignment or
		/// after skill_idSpecified is set to true.
		/// </summary>
		private int? _skill_id;
		[ProtoMember(4, IsRequired = false, Name=@"skill_id", DataFormat = DataFormat.TwosComplement)]
		public int skill_id
		{
			get { return _skill_id ?? default(int); }
			set { _skill_id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool skill_idSpecified
		{
			get { return _skill_id != null; }
			set { if (value == (_skill_id == null)) _skill_id = value ? this.skill_id : (int?)null; }
		}
		private bool ShouldSerializeskill_id() { return skill_idSpecified; }
		private void Resetskill_id() { skill_idSpecified = false; }

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
