/*
 * Defines the protobuf-net wire contracts for social messages: one invite-log record, two id-only
 * requests, and three notifications that carry social-log or invite-log entries. Every optional
 * scalar or string is kept in a nullable backing field where null means "absent". Its public
 * getter falls back to 0, false, "" or a fixed kSocial constant. A matching Specified flag and
 * private ShouldSerialize/Reset pair expose and control that presence. Lists are created with the
 * object and filled in place. Each class keeps an extension store that holds fields it does not
 * declare.
 */
namespace com.bridano.v2.social
{
	
	/// <summary>
	/// One invite-log entry. Tags 1 and 2 are required and kept in non-nullable fields. Tags 3 to
	/// 19 are optional and each follows the same nullable, Specified, ShouldSerialize and Reset
	/// pattern, so a change to one field's handling should be repeated for the others.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientInviteLog")]
	public class ClientInviteLog : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Not nullable, so these two fields have no Specified flag. A new ClientInviteLog holds
		/// invite_id 0 and the kInviteLogType value with underlying 0, and both are written because
		/// they are marked required.
		/// </summary>
		private int _invite_id;
		private kInviteLogType _type;
		/// <summary>
		/// Null here means the field was never set or was cleared. The getters hide this by
		/// returning default values, so presence can only be read through the Specified properties.
		/// </summary>
		private int? _time = null;
		private int? _target_charid = null;
		private string _target_charname = null;
		private int? _target_charcareer = null;
		private int? _target_charlevel = null;
		private int? _target_power = null;
		private int? _target_campusgrade = null;
		private int? _battle_id = null;
		private int? _copy_id = null;
		private bool? _has_accept = null;
		private int? _gangid = null;
		private string _gangname = null;
		private int? _ganglevel = null;
		private int? _systemid = null;
		private string _desc = null;
		private string _param = null;
		private int? _teamid = null;
		/// <summary>
		/// Holds the bytes of any field whose tag this contract does not declare. It is created
		/// lazily through the explicit IExtensible implementation at the end of the class.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// Tag numbers, not property names, identify fields on the wire, so renumbering breaks
		/// compatibility with peers. TwosComplement uses the plain protobuf varint, so a negative
		/// id is encoded in ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"invite_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int invite_id
		{
			get { return _invite_id; }
			set { _invite_id = value; }
		}
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kInviteLogType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Reading time on an instance where it was never set returns 0, the same as an explicit 0.
		/// Code that must tell the two apart has to check timeSpecified.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int time
		{
			get { return _time ?? default(int); }
			set { _time = value; }
		}
		/// <summary>
		/// XmlIgnore and Browsable(false) hide the presence flag from XmlSerializer and property
		/// grids. It stays visible to protobuf-net and to ordinary code.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool timeSpecified
		{
			get { return _time != null; }
			set
			{
				// Acts only when the requested state differs from the current one. For example,
				// setting true while _time is null stores this.time, which is 0, so the field
				// becomes present with value 0. Setting false while a value is held resets it to
				// null. Setting true on a field that is already present keeps the stored value.
				if (value == (_time == null))
					_time = value ? this.time : default(int?);
			}
		}
		/// <summary>
		/// protobuf-net finds these private members by their name pattern, so renaming them would
		/// change what is written. ShouldSerialize makes an unset field be left out of the output.
		/// Reset clears it through the Specified setter.
		/// </summary>
		private bool ShouldSerializetime() { return timeSpecified; }
		private void Resettime() { timeSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"target_charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int target_charid
		{
			get { return _target_charid ?? default(int); }
			// Any assignment through the property marks the field present, even assigning 0. To
			// make it absent again, set target_charidSpecified to false.
			set { _target_charid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool target_charidSpecified
		{
			get { return _target_charid != null; }
			set
			{
				if (value == (_target_charid == null))
					_target_charid = value ? this.target_charid : default(int?);
			}
		}
		private bool ShouldSerializetarget_charid() { return target_charidSpecified; }
		private void Resettarget_charid() { target_charidSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"target_charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string target_charname
		{
			// Returns "" when the name was never sent. Assigning null through the setter clears
			// presence, the same as setting target_charnameSpecified to false. Assigning "" keeps
			// the field present and writes an empty string.
			get { return _target_charname ?? ""; }
			set { _target_charname = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool target_charnameSpecified
		{
			get { return _target_charname != null; }
			set
			{
				if (value == (_target_charname == null))
					_target_charname = value ? this.target_charname : default(string);
			}
		}
		private bool ShouldSerializetarget_charname() { return target_charnameSpecified; }
		private void Resettarget_charname() { target_charnameSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"target_charcareer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int target_charcareer
		{
			get { return _target_charcareer ?? default(int); }
			set { _target_charcareer = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool target_charcareerSpecified
		{
			get { return _target_charcareer != null; }
			set
			{
				if (value == (_target_charcareer == null))
					_target_charcareer = value ? this.target_charcareer : default(int?);
			}
		}
		private bool ShouldSerializetarget_charcareer() { return target_charcareerSpecified; }
		private void Resettarget_charcareer() { target_charcareerSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"target_charlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int target_charlevel
		{
			get { return _target_charlevel ?? default(int); }
			set { _target_charlevel = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool target_charlevelSpecified
		{
			get { return _target_charlevel != null; }
			set
			{
				if (value == (_target_charlevel == null))
					_target_charlevel = value ? this.target_charlevel : default(int?);
			}
		}
		private bool ShouldSerializetarget_charlevel() { return target_charlevelSpecified; }
		private void Resettarget_charlevel() { target_charlevelSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"target_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int target_power
		{
			get { return _target_power ?? default(int); }
			set { _target_power = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool target_powerSpecified
		{
			get { return _target_power != null; }
			set
			{
				if (value == (_target_power == null))
					_target_power = value ? this.target_power : default(int?);
			}
		}
		private bool ShouldSerializetarget_power() { return target_powerSpecified; }
		private void Resettarget_power() { target_powerSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"target_campusgrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int target_campusgrade
		{
			get { return _target_campusgrade ?? default(int); }
			set { _target_campusgrade = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool target_campusgradeSpecified
		{
			get { return _target_campusgrade != null; }
			set
			{
				if (value == (_target_campusgrade == null))
					_target_campusgrade = value ? this.target_campusgrade : default(int?);
			}
		}
		private bool ShouldSerializetarget_campusgrade() { return target_campusgradeSpecified; }
		private void Resettarget_campusgrade() { target_campusgradeSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int battle_id
		{
			get { return _battle_id ?? default(int); }
			set { _battle_id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool battle_idSpecified
		{
			get { return _battle_id != null; }
			set
			{
				if (value == (_battle_id == null))
					_battle_id = value ? this.battle_id : default(int?);
			}
		}
		private bool ShouldSerializebattle_id() { return battle_idSpecified; }
		private void Resetbattle_id() { battle_idSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"copy_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int copy_id
		{
			get { return _copy_id ?? default(int); }
			set { _copy_id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool copy_idSpecified
		{
			get { return _copy_id != null; }
			set
			{
				if (value == (_copy_id == null))
					_copy_id = value ? this.copy_id : default(int?);
			}
		}
		private bool ShouldSerializecopy_id() { return copy_idSpecified; }
		private void Resetcopy_id() { copy_idSpecified = false; }
		
		/// <summary>
		/// A bool with Default format is sent as a varint 0 or 1. Turning has_acceptSpecified on
		/// with no prior value stores false, which is still written because presence, not value,
		/// decides serialization.
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"has_accept", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool has_accept
		{
			get { return _has_accept ?? default(bool); }
			set { _has_accept = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool has_acceptSpecified
		{
			get { return _has_accept != null; }
			set
			{
				if (value == (_has_accept == null))
					_has_accept = value ? this.has_accept : default(bool?);
			}
		}
		private bool ShouldSerializehas_accept() { return has_acceptSpecified; }
		private void Resethas_accept() { has_acceptSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"gangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int gangid
		{
			get { return _gangid ?? default(int); }
			set { _gangid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool gangidSpecified
		{
			get { return _gangid != null; }
			set
			{
				if (value == (_gangid == null))
					_gangid = value ? this.gangid : default(int?);
			}
		}
		private bool ShouldSerializegangid() { return gangidSpecified; }
		private void Resetgangid() { gangidSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"gangname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string gangname
		{
			// As with the other strings, a missing gang name reads as "" rather than null. Callers
			// that need to know whether a name was sent must use gangnameSpecified.
			get { return _gangname ?? ""; }
			set { _gangname = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool gangnameSpecified
		{
			get { return _gangname != null; }
			set
			{
				if (value == (_gangname == null))
					_gangname = value ? this.gangname : default(string);
			}
		}
		private bool ShouldSerializegangname() { return gangnameSpecified; }
		private void Resetgangname() { gangnameSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"ganglevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ganglevel
		{
			get { return _ganglevel ?? default(int); }
			set { _ganglevel = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool ganglevelSpecified
		{
			get { return _ganglevel != null; }
			set
			{
				if (value == (_ganglevel == null))
					_ganglevel = value ? this.ganglevel : default(int?);
			}
		}
		private bool ShouldSerializeganglevel() { return ganglevelSpecified; }
		private void Resetganglevel() { ganglevelSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"systemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int systemid
		{
			get { return _systemid ?? default(int); }
			set { _systemid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool systemidSpecified
		{
			get { return _systemid != null; }
			set
			{
				if (value == (_systemid == null))
					_systemid = value ? this.systemid : default(int?);
			}
		}
		private bool ShouldSerializesystemid() { return systemidSpecified; }
		private void Resetsystemid() { systemidSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string desc
		{
			// desc and param are free strings whose contents this class does not check or parse.
			// Null and empty differ only in presence: null omits the field, while "" writes a
			// zero-length value.
			get { return _desc ?? ""; }
			set { _desc = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool descSpecified
		{
			get { return _desc != null; }
			set
			{
				if (value == (_desc == null))
					_desc = value ? this.desc : default(string);
			}
		}
		private bool ShouldSerializedesc() { return descSpecified; }
		private void Resetdesc() { descSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string param
		{
			get { return _param ?? ""; }
			set { _param = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool paramSpecified
		{
			get { return _param != null; }
			set
			{
				if (value == (_param == null))
					_param = value ? this.param : default(string);
			}
		}
		private bool ShouldSerializeparam() { return paramSpecified; }
		private void Resetparam() { paramSpecified = false; }
		
		/// <summary>
		/// Highest tag in this contract. A new field needs a tag number not used here, and an
		/// existing tag must keep its type so that older peers still decode it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
			set
			{
				if (value == (_teamid == null))
					_teamid = value ? this.teamid : default(int?);
			}
		}
		private bool ShouldSerializeteamid() { return teamidSpecified; }
		private void Resetteamid() { teamidSpecified = false; }

		/// <summary>
		/// The explicit interface keeps this method off the public surface. The ref argument lets
		/// Extensible assign extensionObject the first time it is needed, and only when
		/// createIfMissing is true; otherwise the field can stay null.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Request that carries only a message id in tag 1.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetSocialLogRequet")]
	public class MessageGetSocialLogRequet : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// While null, id reads as kMessageSocial_Get_SocialLog_C but ShouldSerializeid returns
		/// false. A freshly built request therefore sends no id field unless id is assigned or
		/// idSpecified is set to true.
		/// </summary>
		private kSocial? _id = null;
		private global::ProtoBuf.IExtension extensionObject;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kSocial id
		{
			get { return _id ?? kSocial.kMessageSocial_Get_SocialLog_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				// Setting idSpecified true on an empty request stores the fallback constant, so
				// the id is then written explicitly.
				if (value == (_id == null))
					_id = value ? this.id : default(kSocial?);
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Notification with an id, a has_new flag and any number of ClientSocialLog entries.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageSendSocialLogNoti")]
	public class MessageSendSocialLogNoti : global::ProtoBuf.IExtensible
	{
		private kSocial? _id = null;
		private bool? _has_new = null;
		/// <summary>
		/// Readonly and created with the object, so logs is never null. protobuf-net adds decoded
		/// entries to this same instance, and callers fill or clear it in place instead of
		/// replacing it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ClientSocialLog> _logs = new global::System.Collections.Generic.List<ClientSocialLog>();
		private global::ProtoBuf.IExtension extensionObject;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kSocial id
		{
			// Falls back to kMessageSocial_Send_SocialLog_S, which is distinct from the request's
			// constant. Each class reports its own message id without the sender setting one.
			get { return _id ?? kSocial.kMessageSocial_Send_SocialLog_S; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if (value == (_id == null))
					_id = value ? this.id : default(kSocial?);
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"has_new", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool has_new
		{
			// Reads false both when has_new was sent as false and when it was not sent at all.
			// Only has_newSpecified separates those cases.
			get { return _has_new ?? default(bool); }
			set { _has_new = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool has_newSpecified
		{
			get { return _has_new != null; }
			set
			{
				if (value == (_has_new == null))
					_has_new = value ? this.has_new : default(bool?);
			}
		}
		private bool ShouldSerializehas_new() { return has_newSpecified; }
		private void Resethas_new() { has_newSpecified = false; }
		
		/// <summary>
		/// A repeated field has no IsRequired flag and no Specified pair; its presence is just the
		/// element count. An empty list writes nothing, and decoding a message without tag 3 leaves
		/// the list empty.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"logs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientSocialLog> logs
		{
			get { return _logs; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries at most one ClientSocialLog in tag 2, although the member is named logs.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageSendSocialLogSingleNoti")]
	public class MessageSendSocialLogSingleNoti : global::ProtoBuf.IExtensible
	{
		private kSocial? _id = null;
		/// <summary>
		/// Null means no entry was sent. DefaultValue(null) marks null as the default, and the
		/// getter returns null as-is, so readers must check it before use.
		/// </summary>
		private ClientSocialLog _logs = null;
		private global::ProtoBuf.IExtension extensionObject;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kSocial id
		{
			get { return _id ?? kSocial.kMessageSocial_Send_SocialLog_Single_S; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if (value == (_id == null))
					_id = value ? this.id : default(kSocial?);
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"logs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public ClientSocialLog logs
		{
			// Unlike the strings in ClientInviteLog, this getter has no fallback, so absence shows
			// up directly as null.
			get { return _logs; }
			set { _logs = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Request that carries only a message id, the invite-log counterpart of
	/// MessageGetSocialLogRequet.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetInviteLogRequet")]
	public class MessageGetInviteLogRequet : global::ProtoBuf.IExtensible
	{
		private kSocial? _id = null;
		private global::ProtoBuf.IExtension extensionObject;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kSocial id
		{
			// Defaults to kMessageSocial_Get_InviteLog_C when unset. As with the other id fields,
			// that default is only written once id is assigned or idSpecified is set to true.
			get { return _id ?? kSocial.kMessageSocial_Get_InviteLog_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if (value == (_id == null))
					_id = value ? this.id : default(kSocial?);
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Notification with an id and a list of ClientInviteLog entries, each written as a nested
	/// message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageSendInviteLogNoti")]
	public class MessageSendInviteLogNoti : global::ProtoBuf.IExtensible
	{
		private kSocial? _id = null;
		/// <summary>
		/// Same ownership as in MessageSendSocialLogNoti: the list is never null, is filled in
		/// place during decoding, and has no setter. Each ClientInviteLog in it must still carry
		/// its required invite_id and type.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ClientInviteLog> _logs = new global::System.Collections.Generic.List<ClientInviteLog>();
		private global::ProtoBuf.IExtension extensionObject;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public kSocial id
		{
			get { return _id ?? kSocial.kMessageSocial_Send_InviteLog_S; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if (value == (_id == null))
					_id = value ? this.id : default(kSocial?);
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		/// <summary>
		/// Tag 2 here, where the social-log notification uses tag 3 for its list. Tag numbers are
		/// per message and cannot be shared between the two classes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"logs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientInviteLog> logs
		{
			get { return _logs; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
