// Protocol class written from its callers (missing from the first commit): com.bridano.v2.skill.ClientSkillInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.skill	{
	/// <summary>
	/// id is required. realSkillID, level and ranklevel are optional and read as 0 when absent.
	/// Each optional field has a Specified flag that decides whether it is written.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientSkillInfo")]
	public class ClientSkillInfo : IExtensible
	{

		private int _id;
		[ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// Null until assigned or read from the wire, and in that state field 2 is omitted.
		/// </summary>
		private int? _realSkillID;
		[ProtoMember(2, IsRequired = false, Name=@"realSkillID", DataFormat = DataFormat.TwosComplement)]
		public int realSkillID
		{
			// Returns 0 for an absent value, so compare realSkillIDSpecified rather than the value
			// when presence matters.
			get { return _realSkillID ?? default(int); }
			set { _realSkillID = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool realSkillIDSpecified
		{
			get { return _realSkillID != null; }
			// Changes _realSkillID only when the requested state differs: true pins the current
			// value (0 if it was null), and false clears it.
			set { if (value == (_realSkillID == null)) _realSkillID = value ? this.realSkillID : (int?)null; }
		}
		private bool ShouldSerializerealSkillID() { return realSkillIDSpecified; }
		private void ResetrealSkillID() { realSkillIDSpecified = false; }

		/// <summary>
		/// Optional field 3, with the same null-means-absent rule. Assigning any value, including
		/// 0, makes it specified.
		/// </summary>
		private int? _level;
		[ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level ?? default(int); }
			set { _level = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool levelSpecified
		{
			get { return _level != null; }
			set { if (value == (_level == null)) _level = value ? this.level : (int?)null; }
		}
		private bool ShouldSerializelevel() { return levelSpecified; }
		private void Resetlevel() { levelSpecified = false; }

		/// <summary>
		/// Optional field 4. Resetranklevel, which protobuf-net calls by name, sets it back to
		/// null.
		/// </summary>
		private int? _ranklevel;
		[ProtoMember(4, IsRequired = false, Name=@"ranklevel", DataFormat = DataFormat.TwosComplement)]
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

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
