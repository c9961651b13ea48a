// Protocol class written from its callers (missing from the first commit): com.bridano.v2.skill.MessageSkillInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.skill	{
	/// <summary>
	/// Defines a protobuf-net notification that bundles several skill groups: lingshou skills,
	/// magic skills, equipped magic skill ids and general skill entries. Fields 2, 4 and 6 are
	/// required update_ ints, each followed by a list at 3, 5 and 7; field 8, vskillinfo, has no
	/// such int. All lists are created with the instance and filled in place on decode, and the
	/// optional id falls back to kMessageSkill_SkillInfoNoti_S.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageSkillInfoNoti")]
	public class MessageSkillInfoNoti : IExtensible
	{

		private kSkill? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSkill id
		{
			get { return _id ?? kSkill.kMessageSkill_SkillInfoNoti_S; }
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

		public const int msgIdentifity = (int)kSkill.kMessageSkill_SkillInfoNoti_S;

		private int _update_lingshouskill;
		/// <summary>
		/// Required, so a 0 is still written. Nothing in this class ties its value to the contents
		/// of lingshouskills.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"update_lingshouskill", DataFormat = DataFormat.TwosComplement)]
		public int update_lingshouskill
		{
			get { return _update_lingshouskill; }
			set { _update_lingshouskill = value; }
		}

		private readonly List<ClientLingShouSkillInfo> _lingshouskills = new List<ClientLingShouSkillInfo>();
		/// <summary>
		/// DataFormat.Default makes each ClientLingShouSkillInfo a length-delimited nested message
		/// under tag 3, one per element.
		/// </summary>
		[ProtoMember(3, Name=@"lingshouskills", DataFormat = DataFormat.Default)]
		public List<ClientLingShouSkillInfo> lingshouskills
		{
			get { return _lingshouskills; }
		}

		private int _update_magicskill;
		[ProtoMember(4, IsRequired = true, Name=@"update_magicskill", DataFormat = DataFormat.TwosComplement)]
		public int update_magicskill
		{
			get { return _update_magicskill; }
			set { _update_magicskill = value; }
		}

		private readonly List<ClientSkillInfo> _vmagicskillinfo = new List<ClientSkillInfo>();
		/// <summary>
		/// Holds the same element type as vskillinfo but travels under field 5, so the two lists
		/// never mix on decode.
		/// </summary>
		[ProtoMember(5, Name=@"vmagicskillinfo", DataFormat = DataFormat.Default)]
		public List<ClientSkillInfo> vmagicskillinfo
		{
			get { return _vmagicskillinfo; }
		}

		private int _update_equipmskill;
		[ProtoMember(6, IsRequired = true, Name=@"update_equipmskill", DataFormat = DataFormat.TwosComplement)]
		public int update_equipmskill
		{
			get { return _update_equipmskill; }
			set { _update_equipmskill = value; }
		}

		private readonly List<int> _equip_magicskills = new List<int>();
		/// <summary>
		/// Plain int ids rather than nested messages, written as one tag-7 varint per element.
		/// </summary>
		[ProtoMember(7, Name=@"equip_magicskills", DataFormat = DataFormat.TwosComplement)]
		public List<int> equip_magicskills
		{
			get { return _equip_magicskills; }
		}

		private readonly List<ClientSkillInfo> _vskillinfo = new List<ClientSkillInfo>();
		/// <summary>
		/// Last field. A receiver sees an empty list both when the sender added no entries and when
		/// the field was absent.
		/// </summary>
		[ProtoMember(8, Name=@"vskillinfo", DataFormat = DataFormat.Default)]
		public List<ClientSkillInfo> vskillinfo
		{
			get { return _vskillinfo; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
