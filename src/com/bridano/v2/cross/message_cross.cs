/*
 * Declares protobuf-net message contracts for cross-server exchanges: changing a team role,
 * starting matches, gang contest updates and queries, ending a team, and loading progress. Each
 * class only holds data, and protobuf-net serializes it through its ProtoContract and ProtoMember
 * attributes, where tag numbers, not property names, identify fields on the wire. Optional scalars
 * keep a nullable backing field so that "never set" differs from "set to the default". The
 * matching Specified property and the ShouldSerialize and Reset methods expose that difference to
 * the serializer and to designers. Each message has an id whose getter falls back to a fixed
 * kCross value, and an extension object that keeps unknown fields across a read and a write.
 */
namespace com.bridano.v2.cross
{
	/// <summary>
	/// Request with four optional fields. A freshly constructed instance writes no fields at all
	/// until a property is assigned, because each ShouldSerialize method returns false while its
	/// backing field is null.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageCrossChangeMyTeamRoleRequest")]
	public class MessageCrossChangeMyTeamRoleRequest : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Null means the field is absent. The getter below never returns null, so id alone cannot
		/// tell absence from presence; check idSpecified for that.
		/// </summary>
		private kCross? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kCross id
		{
			// An unset id reads as kCross.kMessageCross_ChangeMyTeamRole_SR, so a received message
			// without tag 1 still reports this class's own id.
			get { return _id ?? kCross.kMessageCross_ChangeMyTeamRole_SR; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Acts only when the flag would change. Setting true on an unset field stores the
			// current getter value, the fallback kCross value, so it becomes explicit and gets
			// written. Setting false on a set field clears it back to null. Setting true again
			// keeps what is stored, so an id assigned earlier is not overwritten.
			set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
		}
		/// <summary>
		/// protobuf-net finds ShouldSerializeid and Resetid by naming convention. Omitting the
		/// field while it is unspecified is what keeps an untouched message empty on the wire.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// charid reads 0 when unset. Assigning 0 explicitly still marks it specified, so a
		/// receiver sees tag 2 with value 0 rather than no tag 2.
		/// </summary>
		private int? _charid;
		/// <summary>
		/// TwosComplement writes the int as a standard varint: small non-negative ids take one or
		/// two bytes, while any negative value takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid ?? default(int); }
			set { _charid = value; }
		}
		/// <summary>
		/// XmlIgnore keeps this flag from being written as its own XML element, and
		/// Browsable(false) hides it from property grids; neither attribute changes protobuf
		/// output.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
		}
		private bool ShouldSerializecharid() { return charidSpecified; }
		private void Resetcharid() { charidSpecified = false; }

		private int? _teamid;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int teamid
		{
			get { return _teamid ?? default(int); }
			set { _teamid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool teamidSpecified
		{
			get { return _teamid != null; }
			set { if (value == (_teamid == null)) _teamid = value ? this.teamid : (int?)null; }
		}
		private bool ShouldSerializeteamid() { return teamidSpecified; }
		private void Resetteamid() { teamidSpecified = false; }

		/// <summary>
		/// Follows the same optional-int pattern as charid and teamid, stored under tag 4.
		/// </summary>
		private int? _select_roleid;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="select_roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int select_roleid
		{
			get { return _select_roleid ?? default(int); }
			set { _select_roleid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool select_roleidSpecified
		{
			get { return _select_roleid != null; }
			set { if (value == (_select_roleid == null)) _select_roleid = value ? this.select_roleid : (int?)null; }
		}
		private bool ShouldSerializeselect_roleid() { return select_roleidSpecified; }
		private void Resetselect_roleid() { select_roleidSpecified = false; }
		/// <summary>
		/// Holds fields read from the wire whose tags this class does not declare, so they are
		/// written back out when the object is reserialized. It stays null until protobuf-net asks
		/// for it with createIfMissing true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
namespace com.bridano.v2.cross
{
	/// <summary>
	/// Same shape as the team role request, except that tag 4 is a bool. The id falls back to
	/// kCross.kMessageCross_StartCrossMPVPMatchRequest_SR when unset.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageCrossStartMPVPMatchRequest")]
	public class MessageCrossStartMPVPMatchRequest : global::ProtoBuf.IExtensible
	{
		private kCross? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kCross id
		{
			get { return _id ?? kCross.kMessageCross_StartCrossMPVPMatchRequest_SR; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int? _charid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid ?? default(int); }
			set { _charid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
		}
		private bool ShouldSerializecharid() { return charidSpecified; }
		private void Resetcharid() { charidSpecified = false; }

		private int? _teamid;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int teamid
		{
			get { return _teamid ?? default(int); }
			set { _teamid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool teamidSpecified
		{
			get { return _teamid != null; }
			set { if (value == (_teamid == null)) _teamid = value ? this.teamid : (int?)null; }
		}
		private bool ShouldSerializeteamid() { return teamidSpecified; }
		private void Resetteamid() { teamidSpecified = false; }

		/// <summary>
		/// Three states: unset, explicit false and explicit true. doit reads false both when unset
		/// and when explicitly false, so use doitSpecified to tell them apart.
		/// </summary>
		private bool? _doit;
		/// <summary>
		/// DataFormat.Default for a bool writes a one-byte varint, 0 or 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="doit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool doit
		{
			get { return _doit ?? default(bool); }
			set { _doit = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool doitSpecified
		{
			get { return _doit != null; }
			// Setting true on an unset flag stores false explicitly, which then goes on the wire
			// as tag 4 with value 0.
			set { if (value == (_doit == null)) _doit = value ? this.doit : (bool?)null; }
		}
		private bool ShouldSerializedoit() { return doitSpecified; }
		private void Resetdoit() { doitSpecified = false; }
		/// <summary>
		/// Each instance keeps its own extension store; instances do not share it.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
namespace com.bridano.v2.cross
{
	#region Messages
	/// <summary>
	/// Unlike the requests above, this message mixes an optional enum with a nested message and two
	/// repeated fields, and none of those three uses the Specified pattern.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageUpdateCrossContestGangInfo")]
	public class MessageUpdateCrossContestGangInfo : global::ProtoBuf.IExtensible
	{
		private kCross? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kCross id
		{
			get { return _id ?? kCross.kMessageCross_UpdateCrossContestGangInfo_SR; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Nested message under tag 2. Null means the field is omitted, and DefaultValue(null)
		/// declares the same default for component tooling.
		/// </summary>
		private com.bridano.v2.gang.ClientGangGeneralInfo _general_info = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="general_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public com.bridano.v2.gang.ClientGangGeneralInfo general_info
		{
			get { return _general_info; }
			set { _general_info = value; }
		}
		/// <summary>
		/// Read-only with a getter only, so protobuf-net fills this existing list on read by
		/// appending to it. Deserializing into an instance that already holds entries adds to them
		/// instead of replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _contest_score = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
		/// <summary>
		/// As a repeated field, an empty list writes nothing and reads back as an empty list, never
		/// null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name="contest_score", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> contest_score
		{
			get { return _contest_score; }
		}

		/// <summary>
		/// Repeated ints under tag 4. Nothing in this class ties the length or order of this list
		/// to contest_score; any pairing between the two lists is up to the code that fills them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _update_time = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// No IsPacked option is set, so each int is written as its own tag 4 entry.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, Name="update_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> update_time
		{
			get { return _update_time; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
namespace com.bridano.v2.cross
{
	/// <summary>
	/// Notification carrying a player, a list of contest entries and a required contest_id.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageGetCrossContestSingleInfoNoti")]
	public class MessageGetCrossContestSingleInfoNoti : global::ProtoBuf.IExtensible
	{
		private kCross? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kCross id
		{
			get { return _id ?? kCross.kMessageCross_GetCrossContestSingleInfoNoti_SR; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private com.bridano.v2.character.CharInfo _player = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="player", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public com.bridano.v2.character.CharInfo player
		{
			get { return _player; }
			set { _player = value; }
		}

		/// <summary>
		/// Declared before contest_id but uses tag 4. Tag numbers, not declaration order, decide
		/// which field is which on the wire.
		/// </summary>
		private readonly global::System.Collections.Generic.List<com.bridano.v2.copy.ClientContestSingleInfo> _infos = new global::System.Collections.Generic.List<com.bridano.v2.copy.ClientContestSingleInfo>();
		[global::ProtoBuf.ProtoMember(4, Name="infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<com.bridano.v2.copy.ClientContestSingleInfo> infos
		{
			get { return _infos; }
		}
		/// <summary>
		/// A plain int with no nullable backing field, so there is no contest_idSpecified and the
		/// value always counts as present.
		/// </summary>
		private int _contest_id;
		/// <summary>
		/// IsRequired = true makes protobuf-net write tag 3 even when the value is 0, so an
		/// untouched instance still sends contest_id 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="contest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int contest_id
		{
			get { return _contest_id; }
			set { _contest_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
namespace com.bridano.v2.cross
{
	/// <summary>
	/// Six optional members. Here contest_id is optional under tag 2, unlike the required tag 3
	/// contest_id in MessageGetCrossContestSingleInfoNoti.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageStartCrossGangContestPKMatch")]
	public class MessageStartCrossGangContestPKMatch : global::ProtoBuf.IExtensible
	{
		private kCross? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kCross id
		{
			get { return _id ?? kCross.kMessageCross_StartCrossGangContestPKMatch_SR; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int? _contest_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="contest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int contest_id
		{
			get { return _contest_id ?? default(int); }
			set { _contest_id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool contest_idSpecified
		{
			get { return _contest_id != null; }
			// As with the other optional ints, contest_idSpecified = true on an unset field stores
			// 0 explicitly, and 0 is then written under tag 2.
			set { if (value == (_contest_id == null)) _contest_id = value ? this.contest_id : (int?)null; }
		}
		private bool ShouldSerializecontest_id() { return contest_idSpecified; }
		private void Resetcontest_id() { contest_idSpecified = false; }

		/// <summary>
		/// Tags 3 to 5 hold nested messages. Each is omitted when null and reads back null when
		/// absent on the wire.
		/// </summary>
		private com.bridano.v2.character.CharInfo _player = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="player", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public com.bridano.v2.character.CharInfo player
		{
			get { return _player; }
			set { _player = value; }
		}

		/// <summary>
		/// PlayerFullInfo and PlayerGangContestPKInfo are referenced without a namespace prefix, so
		/// they resolve from com.bridano.v2.cross.
		/// </summary>
		private PlayerFullInfo _fullinfo = null;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="fullinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PlayerFullInfo fullinfo
		{
			get { return _fullinfo; }
			set { _fullinfo = value; }
		}

		private PlayerGangContestPKInfo _pkinfo = null;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="pkinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PlayerGangContestPKInfo pkinfo
		{
			get { return _pkinfo; }
			set { _pkinfo = value; }
		}

		/// <summary>
		/// Same three-state bool as in the match start request, here under tag 6.
		/// </summary>
		private bool? _doit;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="doit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool doit
		{
			get { return _doit ?? default(bool); }
			set { _doit = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool doitSpecified
		{
			get { return _doit != null; }
			set { if (value == (_doit == null)) _doit = value ? this.doit : (bool?)null; }
		}
		private bool ShouldSerializedoit() { return doitSpecified; }
		private void Resetdoit() { doitSpecified = false; }
		/// <summary>
		/// Keeps unknown tags for this message, separate from the other classes' stores.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
namespace com.bridano.v2.cross
{
	/// <summary>
	/// Only an id and an optional charid; the id falls back to
	/// kCross.kMessageCross_EndCrossTeamRequest_SR.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageEndCrossTeamRequest")]
	public class MessageEndCrossTeamRequest : global::ProtoBuf.IExtensible
	{
		private kCross? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kCross id
		{
			get { return _id ?? kCross.kMessageCross_EndCrossTeamRequest_SR; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// An unset charid reads 0, so check charidSpecified before treating 0 as a real character
		/// id.
		/// </summary>
		private int? _charid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid ?? default(int); }
			set { _charid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
		}
		private bool ShouldSerializecharid() { return charidSpecified; }
		private void Resetcharid() { charidSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
namespace com.bridano.v2.cross
{
	/// <summary>
	/// Notification with charid and progress. Its id fallback,
	/// kCross.kMessageCross_CrossLoadingProgressNoti_SRS, is the only one in these classes that
	/// ends in _SRS rather than _SR.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageCrossLoadingProgressNoti")]
	public class MessageCrossLoadingProgressNoti : global::ProtoBuf.IExtensible
	{
		private kCross? _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kCross id
		{
			get { return _id ?? kCross.kMessageCross_CrossLoadingProgressNoti_SRS; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int? _charid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid ?? default(int); }
			set { _charid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
		}
		private bool ShouldSerializecharid() { return charidSpecified; }
		private void Resetcharid() { charidSpecified = false; }

		/// <summary>
		/// progress is an unconstrained int: no range is enforced here. Unset reads as 0, the same
		/// as an explicit 0, unless progressSpecified is checked.
		/// </summary>
		private int? _progress;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int progress
		{
			get { return _progress ?? default(int); }
			set { _progress = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool progressSpecified
		{
			get { return _progress != null; }
			// Setting progressSpecified to true on an unset field stores 0 explicitly, so tag 3 is
			// then written with value 0.
			set { if (value == (_progress == null)) _progress = value ? this.progress : (int?)null; }
		}
		private bool ShouldSerializeprogress() { return progressSpecified; }
		private void Resetprogress() { progressSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	#endregion
}
