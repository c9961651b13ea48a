/*
 * Defines protobuf-net message contracts for game-center info and rank lists, likes on a
 * power-rank entry, and opening a pay panel, each with an id field of the kGeneral enum. Every
 * optional scalar or string lives in a nullable backing field. The public getter substitutes a
 * default when that field is null, while the matching Specified property, ShouldSerialize method
 * and Reset method report or clear presence so that only set fields are written. Repeated fields
 * are read-only lists created with the object and filled in place. Each class keeps an extension
 * object so fields it does not declare can be held across a read and a write.
 */
namespace com.bridano.v2.general
{
	/// <summary>
	/// Pairs a message id with a list of ClientGameCenterInfo entries, as field numbers 1 and 2 on
	/// the wire.
	/// </summary>
	[System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetGameCenterInfoNoti")]
	public class MessageGetGameCenterInfoNoti : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Null means the id was never set or was cleared; the getter below hides that by returning
		/// this notification's own constant.
		/// </summary>
		private com.bridano.v2.general.kGeneral? _id;
		/// <summary>
		/// Readonly and created here, so gameinfos is never null; an empty list writes nothing for
		/// field 2, since a repeated field with no items has nothing to encode.
		/// </summary>
		private readonly global::System.Collections.Generic.List<com.bridano.v2.general.ClientGameCenterInfo> _gameinfos = new global::System.Collections.Generic.List<com.bridano.v2.general.ClientGameCenterInfo>();
		/// <summary>
		/// Holds wire fields that have no member in this class; GetExtensionObject creates it only
		/// when asked to.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		public MessageGetGameCenterInfoNoti() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.general.kGeneral id
		{
			// Reading id on a fresh instance yields kMessageGeneral_GameCenterInfoNoti_S even
			// though idSpecified is false, so an omitted id and one explicitly set to this
			// constant look the same unless idSpecified is checked.
			get { return _id ?? com.bridano.v2.general.kGeneral.kMessageGeneral_GameCenterInfoNoti_S; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				// Acts only when the requested state differs from the current one. On a fresh
				// object, setting true finds true == (null == null) and stores the getter's
				// default constant, making the id present. Setting false on a set id stores null.
				// Setting true on an id that is already set changes nothing, so its value is kept.
				if(value == (_id == null))
					_id = value ? (this.id) : (kGeneral?)null;
			}
		}

		/// <summary>
		/// protobuf-net finds this method by its name and skips field 1 when it returns false, so
		/// an unset id is left out of the output.
		/// </summary>
		private bool ShouldSerializeid()
		{
			return idSpecified;
		}

		/// <summary>
		/// Clearing goes through idSpecified rather than writing _id directly, so the same presence
		/// rule applies.
		/// </summary>
		private void Resetid()
		{
			idSpecified = false;
		}

		/// <summary>
		/// Each item is written as a nested ClientGameCenterInfo message under field 2, once per
		/// element and in list order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"gameinfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientGameCenterInfo> gameinfos
		{
			// There is no setter: callers and the deserializer add to this same list instead of
			// replacing it, so merging data into an existing instance appends to the entries it
			// already holds.
			get { return _gameinfos; }
		}

		/// <summary>
		/// Explicit interface implementation, reachable only through an IExtensible reference; with
		/// createIfMissing false it passes back the current extension field, which may still be
		/// null.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// One rank row holding a character id, a name, a rank and a score, all optional, as field
	/// numbers 1 to 4.
	/// </summary>
	[System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGameCenterRankInfo")]
	public class ClientGameCenterRankInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// All four backing fields start null, so a freshly constructed row serializes to no fields
		/// at all.
		/// </summary>
		private int? _charid;
		private string _charname;
		private int? _rank;
		private int? _score;
		private global::ProtoBuf.IExtension extensionObject;

		public ClientGameCenterRankInfo() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int charid
		{
			// An absent charid reads as 0, the same as a charid explicitly set to 0; only
			// charidSpecified separates the two cases.
			get { return _charid ?? default(int); }
			set { _charid = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool charidSpecified
		{
			get { return _charid != null; }
			set
			{
				if(value == (_charid == null))
					_charid = value ? (this.charid) : (int?)null;
			}
		}

		private bool ShouldSerializecharid()
		{
			return charidSpecified;
		}

		private void Resetcharid()
		{
			charidSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string charname
		{
			// A null name reads as an empty string. Assigning "" is not the same as leaving it
			// unset: "" makes charnameSpecified true, and the empty string is then written as
			// field 2.
			get { return _charname ?? string.Empty; }
			set { _charname = value; }
		}
		/// <summary>
		/// Uses the same toggle as the int fields: setting true on a null name stores string.Empty
		/// through the getter, and setting false stores null.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool charnameSpecified { get { return _charname != null; } set { if(value == (_charname==null)) _charname = value ? charname : null; } }
		private bool ShouldSerializecharname() { return charnameSpecified; }
		private void Resetcharname() { charnameSpecified = false; }

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rank
		{
			// An unset rank reads as 0 and is omitted on write, while an explicit 0 is written.
			get { return _rank ?? default(int); }
			set { _rank = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool rankSpecified
		{
			get { return _rank != null; }
			set
			{
				if(value == (_rank == null))
					_rank = value ? (this.rank) : (int?)null;
			}
		}

		private bool ShouldSerializerank()
		{
			return rankSpecified;
		}

		private void Resetrank()
		{
			rankSpecified = false;
		}

		/// <summary>
		/// TwosComplement writes the value as a plain varint, so a negative score takes ten bytes
		/// on the wire while small positive ones take one or two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int score
		{
			get { return _score ?? default(int); }
			set { _score = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool scoreSpecified
		{
			get { return _score != null; }
			set
			{
				if(value == (_score == null))
					_score = value ? (this.score) : (int?)null;
			}
		}

		private bool ShouldSerializescore()
		{
			return scoreSpecified;
		}

		private void Resetscore()
		{
			scoreSpecified = false;
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Client request naming the game type and rank type to fetch, using the same field numbers 2
	/// and 3 for them as MessageGetGameCenterRankNoti.
	/// </summary>
	[System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetGameCenterRankRequest")]
	public class MessageGetGameCenterRankRequest : global::ProtoBuf.IExtensible
	{
		private com.bridano.v2.general.kGeneral? _id;
		private int? _gametype;
		private int? _ranktype;
		private global::ProtoBuf.IExtension extensionObject;

		public MessageGetGameCenterRankRequest() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.general.kGeneral id
		{
			// An unset id here defaults to a _C constant, where the notifications in this file
			// default to _S constants.
			get { return _id ?? kGeneral.kMessageGeneral_GetGameCenterRankRequest_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if(value == (_id == null))
					_id = value ? (this.id) : (kGeneral?)null;
			}
		}

		private bool ShouldSerializeid()
		{
			return idSpecified;
		}

		private void Resetid()
		{
			idSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gametype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int gametype
		{
			// gametype and ranktype read as 0 when unset; callers that must tell a type of 0 apart
			// from a type that was never sent have to check gametypeSpecified or
			// ranktypeSpecified.
			get { return _gametype ?? default(int); }
			set { _gametype = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool gametypeSpecified
		{
			get { return _gametype != null; }
			set
			{
				if(value == (_gametype == null))
					_gametype = value ? (this.gametype) : (int?)null;
			}
		}

		private bool ShouldSerializegametype()
		{
			return gametypeSpecified;
		}

		private void Resetgametype()
		{
			gametypeSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ranktype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ranktype
		{
			get { return _ranktype ?? default(int); }
			set { _ranktype = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool ranktypeSpecified
		{
			get { return _ranktype != null; }
			set
			{
				if(value == (_ranktype == null))
					_ranktype = value ? (this.ranktype) : (int?)null;
			}
		}

		private bool ShouldSerializeranktype()
		{
			return ranktypeSpecified;
		}

		private void Resetranktype()
		{
			ranktypeSpecified = false;
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries the rank rows for one gametype and ranktype pair, with the rows in field 4.
	/// </summary>
	[System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetGameCenterRankNoti")]
	public class MessageGetGameCenterRankNoti : global::ProtoBuf.IExtensible
	{
		private com.bridano.v2.general.kGeneral? _id;
		private int? _gametype;
		private int? _ranktype;
		/// <summary>
		/// Rows keep the order in which they were added or read; nothing in this class sorts them
		/// by rank or score.
		/// </summary>
		private readonly global::System.Collections.Generic.List<com.bridano.v2.general.ClientGameCenterRankInfo> _ranks = new global::System.Collections.Generic.List<com.bridano.v2.general.ClientGameCenterRankInfo>();
		private global::ProtoBuf.IExtension extensionObject;

		public MessageGetGameCenterRankNoti() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.general.kGeneral id
		{
			get { return _id ?? com.bridano.v2.general.kGeneral.kMessageGeneral_GameCenterRankNoti_S; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if(value == (_id == null))
					_id = value ? (this.id) : (kGeneral?)null;
			}
		}

		private bool ShouldSerializeid()
		{
			return idSpecified;
		}

		private void Resetid()
		{
			idSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gametype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int gametype
		{
			get { return _gametype ?? default(int); }
			set { _gametype = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool gametypeSpecified
		{
			get { return _gametype != null; }
			set
			{
				if(value == (_gametype == null))
					_gametype = value ? (this.gametype) : (int?)null;
			}
		}

		private bool ShouldSerializegametype()
		{
			return gametypeSpecified;
		}

		private void Resetgametype()
		{
			gametypeSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ranktype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ranktype
		{
			get { return _ranktype ?? default(int); }
			set { _ranktype = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool ranktypeSpecified
		{
			get { return _ranktype != null; }
			set
			{
				if(value == (_ranktype == null))
					_ranktype = value ? (this.ranktype) : (int?)null;
			}
		}

		private bool ShouldSerializeranktype()
		{
			return ranktypeSpecified;
		}

		private void Resetranktype()
		{
			ranktypeSpecified = false;
		}

		/// <summary>
		/// Each ClientGameCenterRankInfo goes out as a separate nested message under field 4, in
		/// list order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, Name=@"ranks", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ClientGameCenterRankInfo> ranks
		{
			get { return _ranks; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Request naming a role by charid (field 2) and rolename (field 3); both are optional, so
	/// either may be left out.
	/// </summary>
	[System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageLikeRoleInPowerRankRequest")]
	public class MessageLikeRoleInPowerRankRequest : global::ProtoBuf.IExtensible
	{
		private com.bridano.v2.general.kGeneral? _id;
		private int? _charid;
		private string _rolename;
		private global::ProtoBuf.IExtension extensionObject;

		public MessageLikeRoleInPowerRankRequest() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.general.kGeneral id
		{
			get { return _id ?? kGeneral.kMessageGeneral_LikeRoleInPowerRankRequest_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if(value == (_id == null))
					_id = value ? (this.id) : (kGeneral?)null;
			}
		}

		private bool ShouldSerializeid()
		{
			return idSpecified;
		}

		private void Resetid()
		{
			idSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
			set
			{
				if(value == (_charid == null))
					_charid = value ? (this.charid) : (int?)null;
			}
		}

		private bool ShouldSerializecharid()
		{
			return charidSpecified;
		}

		private void Resetcharid()
		{
			charidSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rolename", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string rolename
		{
			// As with charname, a null rolename reads as "" and is omitted, while an explicit ""
			// is sent.
			get { return _rolename ?? string.Empty; }
			set { _rolename = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool rolenameSpecified { get { return _rolename != null; } set { if(value == (_rolename==null)) _rolename = value ? rolename : null; } }
		private bool ShouldSerializerolename() { return rolenameSpecified; }
		private void Resetrolename() { rolenameSpecified = false; }

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Reply giving a charid and a fansnum, both optional ints that read as 0 when unset.
	/// </summary>
	[System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageLikeRoleInPowerRankNoti")]
	public class MessageLikeRoleInPowerRankNoti : global::ProtoBuf.IExtensible
	{
		private com.bridano.v2.general.kGeneral? _id;
		private int? _charid;
		private int? _fansnum;
		private global::ProtoBuf.IExtension extensionObject;

		public MessageLikeRoleInPowerRankNoti() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.general.kGeneral id
		{
			get { return _id ?? com.bridano.v2.general.kGeneral.kMessageGeneral_LikeRoleInPowerRankNoti_S; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if(value == (_id == null))
					_id = value ? (this.id) : (kGeneral?)null;
			}
		}

		private bool ShouldSerializeid()
		{
			return idSpecified;
		}

		private void Resetid()
		{
			idSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
			set
			{
				if(value == (_charid == null))
					_charid = value ? (this.charid) : (int?)null;
			}
		}

		private bool ShouldSerializecharid()
		{
			return charidSpecified;
		}

		private void Resetcharid()
		{
			charidSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"fansnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int fansnum
		{
			get { return _fansnum ?? default(int); }
			set { _fansnum = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool fansnumSpecified
		{
			get { return _fansnum != null; }
			set
			{
				if(value == (_fansnum == null))
					_fansnum = value ? (this.fansnum) : (int?)null;
			}
		}

		private bool ShouldSerializefansnum()
		{
			return fansnumSpecified;
		}

		private void Resetfansnum()
		{
			fansnumSpecified = false;
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Has no data fields, so the id alone distinguishes this message.
	/// </summary>
	[System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageOpenPayPanelNoti")]
	public class MessageOpenPayPanelNoti : global::ProtoBuf.IExtensible
	{
		private com.bridano.v2.general.kGeneral? _id;
		private global::ProtoBuf.IExtension extensionObject;

		public MessageOpenPayPanelNoti() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public com.bridano.v2.general.kGeneral id
		{
			// Among the notifications in this file, this is the only default id that is a _C
			// constant.
			get { return _id ?? kGeneral.kMessageGeneral_OpenPayPanelNoti_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				if(value == (_id == null))
					_id = value ? (this.id) : (kGeneral?)null;
			}
		}

		private bool ShouldSerializeid()
		{
			return idSpecified;
		}

		private void Resetid()
		{
			idSpecified = false;
		}

		/// <summary>
		/// Kept even without data fields, so extension fields received on the wire still survive a
		/// read and a write.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
