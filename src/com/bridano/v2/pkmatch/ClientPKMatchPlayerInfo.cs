// Protocol class written from its callers (missing from the first commit): com.bridano.v2.pkmatch.ClientPKMatchPlayerInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.pkmatch	{
	/// <summary>
	/// Fields 1, 2, 7 and 8 are required and written on every serialize; the other scalars are
	/// optional, held in nullable backing fields, and written only once assigned, while avatarids
	/// goes out as repeated field 13.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientPKMatchPlayerInfo")]
	public class ClientPKMatchPlayerInfo : IExtensible
	{

		private int _rank;
		[ProtoMember(1, IsRequired = true, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}

		private int _playerid;
		[ProtoMember(2, IsRequired = true, Name=@"playerid", DataFormat = DataFormat.TwosComplement)]
		public int playerid
		{
			get { return _playerid; }
			set { _playerid = value; }
		}

		/// <summary>
		/// Null means career was neither received nor set; the getter then returns 0, so check
		/// careerSpecified to tell a real 0 from an absent value.
		/// </summary>
		private int? _career;
		[ProtoMember(3, IsRequired = false, Name=@"career", DataFormat = DataFormat.TwosComplement)]
		public int career
		{
			get { return _career ?? default(int); }
			set { _career = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool careerSpecified
		{
			get { return _career != null; }
			// With _career null, setting careerSpecified true stores 0 and marks it present; with
			// _career 5, setting false resets it to null; true on 5 or false on null leave it
			// untouched.
			set { if (value == (_career == null)) _career = value ? this.career : (int?)null; }
		}
		/// <summary>
		/// protobuf-net finds these ShouldSerialize and Reset methods by their names; the first
		/// decides whether field 3 is written, the second clears the value.
		/// </summary>
		private bool ShouldSerializecareer() { return careerSpecified; }
		private void Resetcareer() { careerSpecified = false; }

		/// <summary>
		/// Unlike the required strings elsewhere in this namespace, _name starts null, so a new
		/// instance reports nameSpecified false and omits field 4, while the getter still hands out
		/// an empty string.
		/// </summary>
		private string _name;
		[ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name ?? ""; }
			set { _name = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool nameSpecified
		{
			get { return _name != null; }
			// Turning nameSpecified on for an unset name stores an empty string, which is then
			// written as a zero-length field 4.
			set { if (value == (_name == null)) _name = value ? this.name : (string)null; }
		}
		private bool ShouldSerializename() { return nameSpecified; }
		private void Resetname() { nameSpecified = false; }

		private int? _level;
		[ProtoMember(5, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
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

		private int? _power;
		[ProtoMember(6, IsRequired = false, Name=@"power", DataFormat = DataFormat.TwosComplement)]
		public int power
		{
			get { return _power ?? default(int); }
			set { _power = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool powerSpecified
		{
			get { return _power != null; }
			set { if (value == (_power == null)) _power = value ? this.power : (int?)null; }
		}
		private bool ShouldSerializepower() { return powerSpecified; }
		private void Resetpower() { powerSpecified = false; }

		/// <summary>
		/// Required members have no Specified flag; an unassigned playertype is still written, as
		/// 0.
		/// </summary>
		private int _playertype;
		[ProtoMember(7, IsRequired = true, Name=@"playertype", DataFormat = DataFormat.TwosComplement)]
		public int playertype
		{
			get { return _playertype; }
			set { _playertype = value; }
		}

		private int _conwincount;
		[ProtoMember(8, IsRequired = true, Name=@"conwincount", DataFormat = DataFormat.TwosComplement)]
		public int conwincount
		{
			get { return _conwincount; }
			set { _conwincount = value; }
		}

		private int? _viplevel;
		[ProtoMember(9, IsRequired = false, Name=@"viplevel", DataFormat = DataFormat.TwosComplement)]
		public int viplevel
		{
			get { return _viplevel ?? default(int); }
			set { _viplevel = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool viplevelSpecified
		{
			get { return _viplevel != null; }
			set { if (value == (_viplevel == null)) _viplevel = value ? this.viplevel : (int?)null; }
		}
		private bool ShouldSerializeviplevel() { return viplevelSpecified; }
		private void Resetviplevel() { viplevelSpecified = false; }

		private int? _histscore;
		[ProtoMember(10, IsRequired = false, Name=@"histscore", DataFormat = DataFormat.TwosComplement)]
		public int histscore
		{
			// Like the other optional ints, histscore reads 0 when absent; assigning 0 directly
			// differs from leaving it unset, because the assignment makes histscoreSpecified true
			// and puts the field on the wire.
			get { return _histscore ?? default(int); }
			set { _histscore = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool histscoreSpecified
		{
			get { return _histscore != null; }
			set { if (value == (_histscore == null)) _histscore = value ? this.histscore : (int?)null; }
		}
		private bool ShouldSerializehistscore() { return histscoreSpecified; }
		private void Resethistscore() { histscoreSpecified = false; }

		private int? _petid;
		[ProtoMember(11, IsRequired = false, Name=@"petid", DataFormat = DataFormat.TwosComplement)]
		public int petid
		{
			get { return _petid ?? default(int); }
			set { _petid = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool petidSpecified
		{
			get { return _petid != null; }
			set { if (value == (_petid == null)) _petid = value ? this.petid : (int?)null; }
		}
		private bool ShouldSerializepetid() { return petidSpecified; }
		private void Resetpetid() { petidSpecified = false; }

		private int? _weaponid;
		[ProtoMember(12, IsRequired = false, Name=@"weaponid", DataFormat = DataFormat.TwosComplement)]
		public int weaponid
		{
			get { return _weaponid ?? default(int); }
			set { _weaponid = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool weaponidSpecified
		{
			get { return _weaponid != null; }
			set { if (value == (_weaponid == null)) _weaponid = value ? this.weaponid : (int?)null; }
		}
		private bool ShouldSerializeweaponid() { return weaponidSpecified; }
		private void Resetweaponid() { weaponidSpecified = false; }

		/// <summary>
		/// No IsPacked flag, so each id is written with its own field-13 tag: three ids give three
		/// tag and varint pairs. The list is readonly and never null; deserializing appends to
		/// whatever it already holds.
		/// </summary>
		private readonly List<int> _avatarids = new List<int>();
		[ProtoMember(13, Name=@"avatarids", DataFormat = DataFormat.TwosComplement)]
		public List<int> avatarids
		{
			get { return _avatarids; }
		}

		/// <summary>
		/// Holds fields with numbers this class does not declare, letting them pass through a read
		/// and rewrite; created only when GetExtensionObject is asked with createIfMissing true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
