// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.MessageOpenBottleNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Mixes optional scalars, each backed by a nullable field with its own Specified flag, with a
	/// required bottleID and a repeated vitem of AttrKeyValue entries.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageOpenBottleNoti")]
	public class MessageOpenBottleNoti : IExtensible
	{

		private kSocial? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSocial id
		{
			// Falls back to kMessageSocial_OpenBottleNoti_S when field 1 was not sent.
			get { return _id ?? kSocial.kMessageSocial_OpenBottleNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kSocial?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Null until set or read; the getter then yields 0, so test bottle_typeSpecified to tell a
		/// sent 0 from an absent field.
		/// </summary>
		private int? _bottle_type;
		[ProtoMember(2, IsRequired = false, Name=@"bottle_type", DataFormat = DataFormat.TwosComplement)]
		public int bottle_type
		{
			get { return _bottle_type ?? default(int); }
			set { _bottle_type = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool bottle_typeSpecified
		{
			get { return _bottle_type != null; }
			// Same toggle rule as idSpecified: true on an unset field stores 0 so that it is
			// written, and false drops the value.
			set { if (value == (_bottle_type == null)) _bottle_type = value ? this.bottle_type : (int?)null; }
		}
		private bool ShouldSerializebottle_type() { return bottle_typeSpecified; }
		private void Resetbottle_type() { bottle_typeSpecified = false; }

		/// <summary>
		/// Left null rather than "" so absence stays distinguishable, even though the rolename
		/// getter never returns null.
		/// </summary>
		private string _rolename;
		[ProtoMember(3, IsRequired = false, Name=@"rolename", DataFormat = DataFormat.Default)]
		public string rolename
		{
			get { return _rolename ?? ""; }
			// Assigning null here also makes rolenameSpecified false, so field 3 is skipped on
			// serialization.
			set { _rolename = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool rolenameSpecified
		{
			get { return _rolename != null; }
			// Example: with _rolename null, rolenameSpecified = true stores "", which is then
			// written as an empty string in field 3.
			set { if (value == (_rolename == null)) _rolename = value ? this.rolename : (string)null; }
		}
		private bool ShouldSerializerolename() { return rolenameSpecified; }
		private void Resetrolename() { rolenameSpecified = false; }

		/// <summary>
		/// Optional here, unlike charid in MessageVIPBonusInfoNoti, where it is required and always
		/// written.
		/// </summary>
		private int? _charid;
		[ProtoMember(4, IsRequired = false, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid ?? default(int); }
			set { _charid = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
		}
		private bool ShouldSerializecharid() { return charidSpecified; }
		private void Resetcharid() { charidSpecified = false; }

		private int? _level;
		[ProtoMember(5, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			// Reads as 0 when field 5 was not received; levelSpecified reports whether it was.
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
		/// Same optional pattern as level: 0 when absent, written only once assigned or marked
		/// specified.
		/// </summary>
		private int? _modelid;
		[ProtoMember(6, IsRequired = false, Name=@"modelid", DataFormat = DataFormat.TwosComplement)]
		public int modelid
		{
			get { return _modelid ?? default(int); }
			set { _modelid = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool modelidSpecified
		{
			get { return _modelid != null; }
			set { if (value == (_modelid == null)) _modelid = value ? this.modelid : (int?)null; }
		}
		private bool ShouldSerializemodelid() { return modelidSpecified; }
		private void Resetmodelid() { modelidSpecified = false; }

		/// <summary>
		/// Required, so it is serialized on every write; a zero bottleID is sent as 0, not omitted.
		/// </summary>
		private int _bottleID;
		[ProtoMember(7, IsRequired = true, Name=@"bottleID", DataFormat = DataFormat.TwosComplement)]
		public int bottleID
		{
			get { return _bottleID; }
			set { _bottleID = value; }
		}

		/// <summary>
		/// Filled in place on deserialization, with no setter; each AttrKeyValue is written as a
		/// nested message under field 8, and an empty list writes nothing.
		/// </summary>
		private readonly List<com.bridano.v2.character.AttrKeyValue> _vitem = new List<com.bridano.v2.character.AttrKeyValue>();
		[ProtoMember(8, Name=@"vitem", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.character.AttrKeyValue> vitem
		{
			get { return _vitem; }
		}

		private IExtension extensionObject;
		/// <summary>
		/// Holds unrecognised fields from a newer sender so a re-serialized message keeps them.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
