// Protocol class written from its callers (missing from the first commit): com.bridano.v2.campus.MessageCampusSetStartNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.campus	{
	/// <summary>
	/// Combines one required int, two repeated fields and two optional ints. The optional ints
	/// follow the same nullable-plus-Specified pattern as id.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageCampusSetStartNoti")]
	public class MessageCampusSetStartNoti : IExtensible
	{

		private kCampus? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCampus id
		{
			get { return _id ?? kCampus.kMessageCampus_CampusSetStartNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCampus?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// In C#, set is a contextual keyword, so it works as a property name here. The field is
		/// required and always written.
		/// </summary>
		private int _set;
		[ProtoMember(2, IsRequired = true, Name=@"set", DataFormat = DataFormat.TwosComplement)]
		public int set
		{
			get { return _set; }
			set { _set = value; }
		}

		/// <summary>
		/// Example: with randomarray holding 1 and 2, the non-packed encoding writes the tag byte
		/// 0x18 before each value, giving 0x18 0x01 0x18 0x02. An empty list writes nothing.
		/// </summary>
		private readonly List<int> _randomarray = new List<int>();
		[ProtoMember(3, Name=@"randomarray", DataFormat = DataFormat.TwosComplement)]
		public List<int> randomarray
		{
			get { return _randomarray; }
		}

		/// <summary>
		/// The same AttrKeyValue pairs as ClientGradeInfo.entrances, nested under tag 4. With only
		/// a getter, the reader appends into this instance's list.
		/// </summary>
		private readonly List<com.bridano.v2.character.AttrKeyValue> _deadlife = new List<com.bridano.v2.character.AttrKeyValue>();
		[ProtoMember(4, Name=@"deadlife", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.character.AttrKeyValue> deadlife
		{
			get { return _deadlife; }
		}

		/// <summary>
		/// An absent value and 0 both read as 0 through the getter. Only winsetsSpecified tells
		/// them apart.
		/// </summary>
		private int? _winsets;
		[ProtoMember(5, IsRequired = false, Name=@"winsets", DataFormat = DataFormat.TwosComplement)]
		public int winsets
		{
			get { return _winsets ?? default(int); }
			set { _winsets = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool winsetsSpecified
		{
			get { return _winsets != null; }
			// Example: on a new instance, setting this to true stores 0 and makes tag 5 serialize
			// as 0. Setting it back to false removes the field again.
			set { if (value == (_winsets == null)) _winsets = value ? this.winsets : (int?)null; }
		}
		private bool ShouldSerializewinsets() { return winsetsSpecified; }
		private void Resetwinsets() { winsetsSpecified = false; }

		/// <summary>
		/// Same optional pattern on tag 6. MessageEndGameNoti has a field of the same name on tag
		/// 3, so the tag numbers differ between the two messages.
		/// </summary>
		private int? _winset_count;
		[ProtoMember(6, IsRequired = false, Name=@"winset_count", DataFormat = DataFormat.TwosComplement)]
		public int winset_count
		{
			get { return _winset_count ?? default(int); }
			set { _winset_count = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool winset_countSpecified
		{
			get { return _winset_count != null; }
			set { if (value == (_winset_count == null)) _winset_count = value ? this.winset_count : (int?)null; }
		}
		private bool ShouldSerializewinset_count() { return winset_countSpecified; }
		private void Resetwinset_count() { winset_countSpecified = false; }

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
