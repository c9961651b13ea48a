/*
 * Declares the protobuf-net message contracts for scene traffic. MessageCityRegionNoti and
 * MessageLandingIsland each carry a message id plus a few required integers. ScenePlayerInfo and
 * SceneNpcInfo are entity snapshots holding position, stats and nested item, character and skill
 * data. Every optional scalar is kept in a nullable backing field, so an absent field can be told
 * apart from one set to zero; the getter hides the null behind a default, and the Specified flag
 * with its ShouldSerialize/Reset pair exposes and clears that state. Repeated fields are readonly
 * lists that the serializer fills in place, and each class keeps an extension object for fields it
 * does not declare.
 */
using com.bridano.v2.skill;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.scene
{
	/// <summary>
	/// Notification carrying a character id, an opt value and a region type, all required, behind
	/// an optional message id.
	/// </summary>
	[Serializable, ProtoContract(Name="MessageCityRegionNoti")]
	public class MessageCityRegionNoti : IExtensible
	{
		/// <summary>
		/// Equals what id returns while _id is null, so comparing id with this constant gives the
		/// same answer whether or not id was ever assigned.
		/// </summary>
		public const int msgIdentifity = (int)kScene.kMessageScene_CityRegionNoti_S;
		/// <summary>
		/// Null means field 1 is absent and nothing is written for it; any assigned value, even the
		/// default, makes it present.
		/// </summary>
		private kScene? _id;

		private int _charid;

		private int _opt;

		private int _regiontype;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = false, Name="id", DataFormat=DataFormat.TwosComplement)]
		public kScene id
		{
			// Never yields null: an unset id reads as the class default, so use idSpecified to
			// learn whether the field was actually present.
			get
			{
				kScene? id = this._id;
				return (!id.HasValue) ? kScene.kMessageScene_CityRegionNoti_S : id.GetValueOrDefault();
			}
			set
			{
				this._id = new kScene?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool idSpecified
		{
			get
			{
				return this._id != null;
			}
			set
			{
				// Acts only when the requested state differs from the current one: true with _id
				// null stores the getter default, false with _id set clears it, and the other two
				// cases leave the field as it is.
				if (value == (this._id == null))
				{
					// Turning the flag on materialises this.id, which is still the getter default
					// at this point, so the field then serialises the constant explicitly.
					this._id = ((!value) ? null : new kScene?(this.id));
				}
			}
		}

		/// <summary>
		/// protobuf-net finds this private ShouldSerialize method by name and skips field 1
		/// whenever it returns false.
		/// </summary>
		private bool ShouldSerializeid()
		{
			return this.idSpecified;
		}

		/// <summary>
		/// Returns id to the unset state; after this the getter reports the class default and
		/// nothing is written.
		/// </summary>
		private void Resetid()
		{
			this.idSpecified = false;
		}

		/// <summary>
		/// Required, so charid is written even when it is 0; the same holds for opt and regiontype.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name="charid", DataFormat=DataFormat.TwosComplement)]
		public int charid
		{
			get
			{
				return this._charid;
			}
			set
			{
				this._charid = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name="opt", DataFormat=DataFormat.TwosComplement)]
		public int opt
		{
			get
			{
				return this._opt;
			}
			set
			{
				this._opt = value;
			}
		}

		[ProtoMember(4, IsRequired = true, Name="regiontype", DataFormat=DataFormat.TwosComplement)]
		public int regiontype
		{
			get
			{
				return this._regiontype;
			}
			set
			{
				this._regiontype = value;
			}
		}

		/// <summary>
		/// Delegates to protobuf-net, which keeps unknown fields here and only allocates the store
		/// when createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Request carrying a character id and a landing id; its message id follows the same nullable
	/// pattern as above but has no matching constant.
	/// </summary>
	[Serializable, ProtoContract(Name="MessageLandingIsland")]
	public class MessageLandingIsland : IExtensible
	{
		private kScene? _id;

		private int _charid;

		private int _landingid;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = false, Name="id", DataFormat=DataFormat.TwosComplement)]
		public kScene id
		{
			get
			{
				kScene? id = this._id;
				// Unset id reads as kMessageScene_LandingIsland_C, not as the enum's zero value.
				return (!id.HasValue) ? kScene.kMessageScene_LandingIsland_C : id.GetValueOrDefault();
			}
			set
			{
				this._id = new kScene?(value);
			}
		}

		[XmlIgnore, Browsable(false)]
		public bool idSpecified
		{
			get
			{
				return this._id != null;
			}
			set
			{
				// Same toggle rule as the other Specified setters: only a change of state touches
				// _id.
				if (value == (this._id == null))
				{
					this._id = ((!value) ? null : new kScene?(this.id));
				}
			}
		}

		private bool ShouldSerializeid()
		{
			return this.idSpecified;
		}

		private void Resetid()
		{
			this.idSpecified = false;
		}

		[ProtoMember(2, IsRequired = true, Name="charid", DataFormat=DataFormat.TwosComplement)]
		public int charid
		{
			get
			{
				return this._charid;
			}
			set
			{
				this._charid = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name="landingid", DataFormat=DataFormat.TwosComplement)]
		public int landingid
		{
			get
			{
				return this._landingid;
			}
			set
			{
				this._landingid = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Snapshot of one player in a scene: optional id and coordinates, optional nested public info
	/// and weapon, repeated equipment and skill lists, and an optional landing id.
	/// </summary>
	[Serializable, ProtoContract(Name="ScenePlayerInfo")]
	public class ScenePlayerInfo : IExtensible
	{
		/// <summary>
		/// Each nullable int here is absent until assigned; the getter reports 0 while it is null.
		/// </summary>
		private int? _char_id;

		private int? _origin_x;

		private int? _origin_y;

		private int? _origin_z;

		/// <summary>
		/// Reference fields need no Specified flag: a null value is simply not written and reads
		/// back as null.
		/// </summary>
		private character.ClientCharPublicInfo _publicinfo = null;

		private item.ClientWeapon _weapon = null;

		private int? _landingid;

		private IExtension extensionObject;

		/// <summary>
		/// The list fields have no setter, so the serializer adds items to the existing instance;
		/// deserialising into a reused object appends to whatever is already there.
		/// </summary>
		private readonly List<item.ClientEquip> _equips = new List<item.ClientEquip>();

		private readonly List<ClientSkillInfo> _skills = new List<ClientSkillInfo>();

		private readonly List<ClientLingShouSkillInfo> _lingshou_skills = new List<ClientLingShouSkillInfo>();

		private readonly List<ClientSkillInfo> _equip_mskills = new List<ClientSkillInfo>();

		/// <summary>
		/// Not marked packed, so each int is written as its own tagged varint.
		/// </summary>
		private readonly List<int> _custom_param = new List<int>();

		[ProtoMember(1, IsRequired = false, Name="char_id", DataFormat=DataFormat.TwosComplement)]
		public int char_id
		{
			get
			{
				int? char_id = this._char_id;
				// A stored 0 and a missing field both read as 0 here; only char_idSpecified
				// separates them.
				return (!char_id.HasValue) ? 0 : char_id.GetValueOrDefault();
			}
			set
			{
				this._char_id = new int?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool char_idSpecified
		{
			get
			{
				return this._char_id != null;
			}
			set
			{
				// Example: with _char_id null, setting char_idSpecified to true stores 0 and the
				// field is then sent as 0; setting it back to false drops the value.
				if (value == (this._char_id == null))
				{
					this._char_id = ((!value) ? null : new int?(this.char_id));
				}
			}
		}

		private bool ShouldSerializechar_id()
		{
			return this.char_idSpecified;
		}

		private void Resetchar_id()
		{
			this.char_idSpecified = false;
		}

		[ProtoMember(2, IsRequired = false, Name="origin_x", DataFormat=DataFormat.TwosComplement)]
		public int origin_x
		{
			get
			{
				int? origin_x = this._origin_x;
				// Coordinates are plain ints in TwosComplement format, so a negative value costs a
				// full ten-byte varint on the wire.
				return (!origin_x.HasValue) ? 0 : origin_x.GetValueOrDefault();
			}
			set
			{
				this._origin_x = new int?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool origin_xSpecified
		{
			get
			{
				return this._origin_x != null;
			}
			set
			{
				if (value == (this._origin_x == null))
				{
					this._origin_x = ((!value) ? null : new int?(this.origin_x));
				}
			}
		}

		private bool ShouldSerializeorigin_x()
		{
			return this.origin_xSpecified;
		}

		private void Resetorigin_x()
		{
			this.origin_xSpecified = false;
		}

		[ProtoMember(3, IsRequired = false, Name="origin_y", DataFormat=DataFormat.TwosComplement)]
		public int origin_y
		{
			get
			{
				int? origin_y = this._origin_y;
				return (!origin_y.HasValue) ? 0 : origin_y.GetValueOrDefault();
			}
			set
			{
				this._origin_y = new int?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool origin_ySpecified
		{
			get
			{
				return this._origin_y != null;
			}
			set
			{
				if (value == (this._origin_y == null))
				{
					this._origin_y = ((!value) ? null : new int?(this.origin_y));
				}
			}
		}

		private bool ShouldSerializeorigin_y()
		{
			return this.origin_ySpecified;
		}

		private void Resetorigin_y()
		{
			this.origin_ySpecified = false;
		}

		[ProtoMember(4, IsRequired = false, Name="origin_z", DataFormat=DataFormat.TwosComplement)]
		public int origin_z
		{
			get
			{
				int? origin_z = this._origin_z;
				return (!origin_z.HasValue) ? 0 : origin_z.GetValueOrDefault();
			}
			set
			{
				this._origin_z = new int?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool origin_zSpecified
		{
			get
			{
				return this._origin_z != null;
			}
			set
			{
				if (value == (this._origin_z == null))
				{
					this._origin_z = ((!value) ? null : new int?(this.origin_z));
				}
			}
		}

		private bool ShouldSerializeorigin_z()
		{
			return this.origin_zSpecified;
		}

		private void Resetorigin_z()
		{
			this.origin_zSpecified = false;
		}

		/// <summary>
		/// Nested message, field 5; DefaultValue(null) marks null as the state in which the field
		/// is left out.
		/// </summary>
		[ProtoMember(5, IsRequired = false, Name="publicinfo", DataFormat=DataFormat.Default), DefaultValue(null)]
		public character.ClientCharPublicInfo publicinfo
		{
			get
			{
				return this._publicinfo;
			}
			set
			{
				this._publicinfo = value;
			}
		}

		[ProtoMember(6, IsRequired = false, Name="weapon", DataFormat=DataFormat.Default), DefaultValue(null)]
		public item.ClientWeapon weapon
		{
			get
			{
				return this._weapon;
			}
			set
			{
				this._weapon = value;
			}
		}

		/// <summary>
		/// Equips, skills, lingshou_skills and equip_mskills are repeated nested messages, written
		/// once per element in list order.
		/// </summary>
		[ProtoMember(7, Name="equips", DataFormat=DataFormat.Default)]
		public List<item.ClientEquip> equips
		{
			get
			{
				return this._equips;
			}
		}

		[ProtoMember(8, Name="skills", DataFormat=DataFormat.Default)]
		public List<ClientSkillInfo> skills
		{
			get
			{
				return this._skills;
			}
		}

		/// <summary>
		/// Tag 9 sits between the list tags; the wire uses these tag numbers, so renumbering breaks
		/// compatibility with existing peers.
		/// </summary>
		[ProtoMember(9, IsRequired = false, Name="landingid", DataFormat=DataFormat.TwosComplement)]
		public int landingid
		{
			get
			{
				int? landingid = this._landingid;
				return (!landingid.HasValue) ? 0 : landingid.GetValueOrDefault();
			}
			set
			{
				this._landingid = new int?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool landingidSpecified
		{
			get
			{
				return this._landingid != null;
			}
			set
			{
				if (value == (this._landingid == null))
				{
					this._landingid = ((!value) ? null : new int?(this.landingid));
				}
			}
		}

		private bool ShouldSerializelandingid()
		{
			return this.landingidSpecified;
		}

		private void Resetlandingid()
		{
			this.landingidSpecified = false;
		}

		[ProtoMember(10, Name="lingshou_skills", DataFormat=DataFormat.Default)]
		public List<ClientLingShouSkillInfo> lingshou_skills
		{
			get
			{
				return this._lingshou_skills;
			}
		}

		[ProtoMember(11, Name="equip_mskills", DataFormat=DataFormat.Default)]
		public List<ClientSkillInfo> equip_mskills
		{
			get
			{
				return this._equip_mskills;
			}
		}

		[ProtoMember(12, Name="custom_param", DataFormat=DataFormat.TwosComplement)]
		public List<int> custom_param
		{
			get
			{
				return this._custom_param;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Snapshot of one NPC in a scene: optional ids, position, subtype, hp, showtime, copyid and
	/// energy level, each with the nullable/Specified pattern, plus a repeated attribute list.
	/// </summary>
	[Serializable, ProtoContract(Name="SceneNpcInfo")]
	public class SceneNpcInfo : IExtensible
	{
		/// <summary>
		/// npc_id and npc_base_id are separate tags 1 and 2; each can be present without the other.
		/// </summary>
		private int? _npc_id;

		private int? _npc_base_id;

		private int? _origin_x;

		private int? _origin_y;

		private int? _origin_z;

		private int? _subtype;

		private int? _hp;

		private int? _showtime;

		private int? _copyid;

		private int? _energy_level;

		private IExtension extensionObject;

		private readonly List<character.AttrKeyValue> _attrs = new List<character.AttrKeyValue>();

		[ProtoMember(1, IsRequired = false, Name="npc_id", DataFormat=DataFormat.TwosComplement)]
		public int npc_id
		{
			get
			{
				int? npc_id = this._npc_id;
				return (!npc_id.HasValue) ? 0 : npc_id.GetValueOrDefault();
			}
			set
			{
				this._npc_id = new int?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool npc_idSpecified
		{
			get
			{
				return this._npc_id != null;
			}
			set
			{
				if (value == (this._npc_id == null))
				{
					this._npc_id = ((!value) ? null : new int?(this.npc_id));
				}
			}
		}

		private bool ShouldSerializenpc_id()
		{
			return this.npc_idSpecified;
		}

		private void Resetnpc_id()
		{
			this.npc_idSpecified = false;
		}

		[ProtoMember(2, IsRequired = false, Name="npc_base_id", DataFormat=DataFormat.TwosComplement)]
		public int npc_base_id
		{
			get
			{
				int? npc_base_id = this._npc_base_id;
				return (!npc_base_id.HasValue) ? 0 : npc_base_id.GetValueOrDefault();
			}
			set
			{
				this._npc_base_id = new int?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool npc_base_idSpecified
		{
			get
			{
				return this._npc_base_id != null;
			}
			set
			{
				if (value == (this._npc_base_id == null))
				{
					this._npc_base_id = ((!value) ? null : new int?(this.npc_base_id));
				}
			}
		}

		private bool ShouldSerializenpc_base_id()
		{
			return this.npc_base_idSpecified;
		}

		private void Resetnpc_base_id()
		{
			this.npc_base_idSpecified = false;
		}

		[ProtoMember(3, IsRequired = false, Name="origin_x", DataFormat=DataFormat.TwosComplement)]
		public int origin_x
		{
			get
			{
				int? origin_x = this._origin_x;
				return (!origin_x.HasValue) ? 0 : origin_x.GetValueOrDefault();
			}
			set
			{
				this._origin_x = new int?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool origin_xSpecified
		{
			get
			{
				return this._origin_x != null;
			}
			set
			{
				if (value == (this._origin_x == null))
				{
					this._origin_x = ((!value) ? null : new int?(this.origin_x));
				}
			}
		}

		private bool ShouldSerializeorigin_x()
		{
			return this.origin_xSpecified;
		}

		private void Resetorigin_x()
		{
			this.origin_xSpecified = false;
		}

		[ProtoMember(4, IsRequired = false, Name="origin_y", DataFormat=DataFormat.TwosComplement)]
		public int origin_y
		{
			get
			{
				int? origin_y = this._origin_y;
				return (!origin_y.HasValue) ? 0 : origin_y.GetValueOrDefault();
			}
			set
			{
				this._origin_y = new int?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool origin_ySpecified
		{
			get
			{
				return this._origin_y != null;
			}
			set
			{
				if (value == (this._origin_y == null))
				{
					this._origin_y = ((!value) ? null : new int?(this.origin_y));
				}
			}
		}

		private bool ShouldSerializeorigin_y()
		{
			return this.origin_ySpecified;
		}

		private void Resetorigin_y()
		{
			this.origin_ySpecified = false;
		}

		[ProtoMember(5, IsRequired = false, Name="origin_z", DataFormat=DataFormat.TwosComplement)]
		public int origin_z
		{
			get
			{
				int? origin_z = this._origin_z;
				return (!origin_z.HasValue) ? 0 : origin_z.GetValueOrDefault();
			}
			set
			{
				this._origin_z = new int?(value);
			}
		}

		[XmlIgnore, Browsable(false)]
		public bool origin_zSpecified
		{
			get
			{
				return this._origin_z != null;
			}
			set
			{
				if (value == (this._origin_z == null))
				{
					this._origin_z = ((!value) ? null : new int?(this.origin_z));
				}
			}
		}

		private bool ShouldSerializeorigin_z()
		{
			return this.origin_zSpecified;
		}

		private void Resetorigin_z()
		{
			this.origin_zSpecified = false;
		}

		[ProtoMember(6, IsRequired = false, Name="subtype", DataFormat=DataFormat.TwosComplement)]
		public int subtype
		{
			get
			{
				int? subtype = this._subtype;
				return (!subtype.HasValue) ? 0 : subtype.GetValueOrDefault();
			}
			set
			{
				this._subtype = new int?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool subtypeSpecified
		{
			get
			{
				return this._subtype != null;
			}
			set
			{
				if (value == (this._subtype == null))
				{
					this._subtype = ((!value) ? null : new int?(this.subtype));
				}
			}
		}

		private bool ShouldSerializesubtype()
		{
			return this.subtypeSpecified;
		}

		private void Resetsubtype()
		{
			this.subtypeSpecified = false;
		}

		[ProtoMember(7, IsRequired = false, Name="hp", DataFormat=DataFormat.TwosComplement)]
		public int hp
		{
			get
			{
				int? hp = this._hp;
				// An NPC whose hp field was never sent reads as 0 hp; check hpSpecified before
				// treating that as a real value.
				return (!hp.HasValue) ? 0 : hp.GetValueOrDefault();
			}
			set
			{
				this._hp = new int?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool hpSpecified
		{
			get
			{
				return this._hp != null;
			}
			set
			{
				// Only a change of state touches _hp; asking for the state it already has is a
				// no-op.
				if (value == (this._hp == null))
				{
					this._hp = ((!value) ? null : new int?(this.hp));
				}
			}
		}

		private bool ShouldSerializehp()
		{
			return this.hpSpecified;
		}

		private void Resethp()
		{
			this.hpSpecified = false;
		}

		[ProtoMember(8, IsRequired = false, Name="showtime", DataFormat=DataFormat.TwosComplement)]
		public int showtime
		{
			get
			{
				int? showtime = this._showtime;
				return (!showtime.HasValue) ? 0 : showtime.GetValueOrDefault();
			}
			set
			{
				this._showtime = new int?(value);
			}
		}

		[XmlIgnore, Browsable(false)]
		public bool showtimeSpecified
		{
			get
			{
				return this._showtime != null;
			}
			set
			{
				if (value == (this._showtime == null))
				{
					this._showtime = ((!value) ? null : new int?(this.showtime));
				}
			}
		}

		private bool ShouldSerializeshowtime()
		{
			return this.showtimeSpecified;
		}

		private void Resetshowtime()
		{
			this.showtimeSpecified = false;
		}

		[ProtoMember(9, IsRequired = false, Name="copyid", DataFormat=DataFormat.TwosComplement)]
		public int copyid
		{
			get
			{
				int? copyid = this._copyid;
				return (!copyid.HasValue) ? 0 : copyid.GetValueOrDefault();
			}
			set
			{
				this._copyid = new int?(value);
			}
		}

		[XmlIgnore, Browsable(false)]
		public bool copyidSpecified
		{
			get
			{
				return this._copyid != null;
			}
			set
			{
				if (value == (this._copyid == null))
				{
					this._copyid = ((!value) ? null : new int?(this.copyid));
				}
			}
		}

		private bool ShouldSerializecopyid()
		{
			return this.copyidSpecified;
		}

		private void Resetcopyid()
		{
			this.copyidSpecified = false;
		}

		/// <summary>
		/// Tag 10, the last optional scalar; like the others it is written only after being
		/// assigned or flagged as specified.
		/// </summary>
		[ProtoMember(10, IsRequired = false, Name="energy_level", DataFormat=DataFormat.TwosComplement)]
		public int energy_level
		{
			get
			{
				int? energy_level = this._energy_level;
				return (!energy_level.HasValue) ? 0 : energy_level.GetValueOrDefault();
			}
			set
			{
				this._energy_level = new int?(value);
			}
		}

		[Browsable(false), XmlIgnore]
		public bool energy_levelSpecified
		{
			get
			{
				return this._energy_level != null;
			}
			set
			{
				if (value == (this._energy_level == null))
				{
					this._energy_level = ((!value) ? null : new int?(this.energy_level));
				}
			}
		}

		private bool ShouldSerializeenergy_level()
		{
			return this.energy_levelSpecified;
		}

		private void Resetenergy_level()
		{
			this.energy_levelSpecified = false;
		}

		/// <summary>
		/// Repeated attribute pairs with no setter; clear or add to this list in place rather than
		/// replacing it.
		/// </summary>
		[ProtoMember(11, Name="attrs", DataFormat=DataFormat.Default)]
		public List<character.AttrKeyValue> attrs
		{
			get
			{
				return this._attrs;
			}
		}

		/// <summary>
		/// Unknown fields read from the wire are kept in extensionObject, created only when asked
		/// for.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
