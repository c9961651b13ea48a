/*
 * Holds one guild member log entry that protobuf-net reads and writes. The four required fields
 * keep plain backing fields, while each of the twelve optional fields keeps a nullable backing
 * field (or a string that may be null) where null means "not sent". For every optional field, the
 * value property reads through a default, and assigning any value marks it sent. Its Specified
 * property reports and toggles that presence, and a private ShouldSerialize/Reset pair, found by
 * protobuf-net by name, decides from the same null check whether the field is written or cleared.
 * Unrecognised fields go to extensionObject so they round-trip.
 */
namespace com.bridano.v2.gang
{
	/// <summary>
	/// Protobuf message "GangMemberLog". Only fields 1-4 (roleid, charname, type, time) are
	/// required. Which optional fields carry data presumably depends on type, but that cannot be
	/// seen here, so check each Specified flag rather than trusting 0 or "".
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "GangMemberLog")]
	public class GangMemberLog : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Not nullable, so a new instance already holds 0 and writes 0 for this required field
		/// unless assigned.
		/// </summary>
		private int _roleid;

		/// <summary>
		/// Required on the wire, but nothing here stops a null from being assigned; the serializer,
		/// not this class, decides what happens then.
		/// </summary>
		private string _charname;

		/// <summary>
		/// Until assigned this holds the enum's underlying 0, which need not be one of
		/// kGangLogType's named members.
		/// </summary>
		private global::com.bridano.v2.gang.kGangLogType _type;

		/// <summary>
		/// Stored and written as given, with no range or ordering check.
		/// </summary>
		private int _time;

		/// <summary>
		/// Null until the property setter or target_roleidSpecified = true stores a value; every
		/// int? field below follows the same rule.
		/// </summary>
		private int? _target_roleid;

		/// <summary>
		/// Unlike the int fields, the setter stores the value as given. Assigning null therefore
		/// unsets the field, the same as target_charnameSpecified = false.
		/// </summary>
		private string _target_charname;

		private int? _contribution;

		/// <summary>
		/// An unset value reads as GangJobType_None. A job that really is None can only be told
		/// apart from "not sent" through newjobSpecified.
		/// </summary>
		private global::com.bridano.v2.gang.kGangJobType? _newjob;

		private int? _foodid;

		private int? _ranktype;

		private int? _rank;

		private int? _weaponid;

		private int? _housetype;

		private int? _houselevel;

		/// <summary>
		/// The meaning of this generic value is not defined here; it reads 0 when unset.
		/// </summary>
		private int? _param1;

		private int? _gang_gold;

		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// TwosComplement writes a plain varint, so a negative roleid costs ten bytes on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int roleid
		{
			get
			{
				return this._roleid;
			}
			set
			{
				this._roleid = value;
			}
		}

		/// <summary>
		/// Written as a length-prefixed UTF-8 string.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string charname
		{
			get
			{
				return this._charname;
			}
			set
			{
				this._charname = value;
			}
		}

		/// <summary>
		/// The enum goes on the wire as its integer value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::com.bridano.v2.gang.kGangLogType type
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;
			}
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int time
		{
			get
			{
				return this._time;
			}
			set
			{
				this._time = value;
			}
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "target_roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int target_roleid
		{
			get
			{
				// A caller reading this cannot tell "not sent" from a real 0; only
				// target_roleidSpecified can.
				return this._target_roleid ?? 0;
			}
			set
			{
				// Any assignment, 0 included, marks the field as sent, so writing 0 puts an
				// explicit 0 on the wire.
				this._target_roleid = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool target_roleidSpecified
		{
			get
			{
				return this._target_roleid != null;
			}
			set
			{
				// True only when the request would change presence: turning on an unset field
				// (true == true) or turning off a set one (false == false). With _target_roleid =
				// 7, setting true leaves 7 and setting false makes it null.
				bool presenceChanges = value == (this._target_roleid == null);
				if (presenceChanges)
				{
					// When turning on, the field was null, so target_roleid reads the fallback 0
					// and the field becomes sent with 0.
					this._target_roleid = (value ? new int?(this.target_roleid) : null);
				}
			}
		}

		/// <summary>
		/// Returning false makes protobuf-net leave field 5 out of the output entirely.
		/// </summary>
		private bool ShouldSerializetarget_roleid()
		{
			return this.target_roleidSpecified;
		}

		/// <summary>
		/// Sets the backing field to null through the Specified setter, so the getter falls back to
		/// 0 again.
		/// </summary>
		private void Resettarget_roleid()
		{
			this.target_roleidSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "target_charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string target_charname
		{
			get
			{
				// Unset reads as an empty string, never null.
				return this._target_charname ?? "";
			}
			set
			{
				this._target_charname = value;
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool target_charnameSpecified
		{
			get
			{
				return this._target_charname != null;
			}
			set
			{
				bool presenceChanges = value == (this._target_charname == null);
				// Setting true on an unset name stores "" (the getter's fallback), which marks the
				// field as sent with an empty value.
				if (presenceChanges)
				{
					// When value is false this stores null, which target_charnameSpecified and
					// ShouldSerializetarget_charname then read as "not sent".
					this._target_charname = (value ? this.target_charname : null);
				}
			}
		}

		private bool ShouldSerializetarget_charname()
		{
			return this.target_charnameSpecified;
		}

		private void Resettarget_charname()
		{
			this.target_charnameSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "contribution", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int contribution
		{
			get
			{
				return this._contribution ?? 0;
			}
			set
			{
				// Same presence rule as target_roleid: storing 0 still marks contribution as sent.
				this._contribution = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool contributionSpecified
		{
			get
			{
				return this._contribution != null;
			}
			set
			{
				bool presenceChanges = value == (this._contribution == null);
				if (presenceChanges)
				{
					this._contribution = (value ? new int?(this.contribution) : null);
				}
			}
		}

		private bool ShouldSerializecontribution()
		{
			return this.contributionSpecified;
		}

		private void Resetcontribution()
		{
			this.contributionSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "newjob", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::com.bridano.v2.gang.kGangJobType newjob
		{
			get
			{
				return this._newjob ?? global::com.bridano.v2.gang.kGangJobType.GangJobType_None;
			}
			set
			{
				// No check that value is a defined kGangJobType member; any integer cast to the
				// enum is kept and written.
				this._newjob = new global::com.bridano.v2.gang.kGangJobType?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool newjobSpecified
		{
			get
			{
				return this._newjob != null;
			}
			set
			{
				bool presenceChanges = value == (this._newjob == null);
				if (presenceChanges)
				{
					// Turning presence on for an unset job stores GangJobType_None through the
					// getter's fallback.
					this._newjob = (value ? new global::com.bridano.v2.gang.kGangJobType?(this.newjob) : null);
				}
			}
		}

		/// <summary>
		/// Presence comes only from the nullable backing field, so an explicit GangJobType_None is
		/// still written.
		/// </summary>
		private bool ShouldSerializenewjob()
		{
			return this.newjobSpecified;
		}

		private void Resetnewjob()
		{
			this.newjobSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "foodid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int foodid
		{
			get
			{
				return this._foodid ?? 0;
			}
			set
			{
				// Same rule as target_roleid: any assignment, 0 included, marks foodid as sent.
				this._foodid = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool foodidSpecified
		{
			get
			{
				return this._foodid != null;
			}
			set
			{
				bool presenceChanges = value == (this._foodid == null);
				if (presenceChanges)
				{
					this._foodid = (value ? new int?(this.foodid) : null);
				}
			}
		}

		private bool ShouldSerializefoodid()
		{
			return this.foodidSpecified;
		}

		private void Resetfoodid()
		{
			this.foodidSpecified = false;
		}

		/// <summary>
		/// Kept separate from rank; each has its own presence flag, so one can be sent without the
		/// other.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "ranktype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ranktype
		{
			get
			{
				return this._ranktype ?? 0;
			}
			set
			{
				this._ranktype = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool ranktypeSpecified
		{
			get
			{
				return this._ranktype != null;
			}
			set
			{
				bool presenceChanges = value == (this._ranktype == null);
				if (presenceChanges)
				{
					this._ranktype = (value ? new int?(this.ranktype) : null);
				}
			}
		}

		private bool ShouldSerializeranktype()
		{
			return this.ranktypeSpecified;
		}

		private void Resetranktype()
		{
			this.ranktypeSpecified = false;
		}

		/// <summary>
		/// Unset reads as 0, the same as an explicit 0; check rankSpecified before treating 0 as a
		/// real rank.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = "rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rank
		{
			get
			{
				return this._rank ?? 0;
			}
			set
			{
				this._rank = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool rankSpecified
		{
			get
			{
				return this._rank != null;
			}
			set
			{
				bool presenceChanges = value == (this._rank == null);
				if (presenceChanges)
				{
					this._rank = (value ? new int?(this.rank) : null);
				}
			}
		}

		private bool ShouldSerializerank()
		{
			return this.rankSpecified;
		}

		private void Resetrank()
		{
			this.rankSpecified = false;
		}

		/// <summary>
		/// Same nullable-with-0-fallback pattern as foodid.
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = "weaponid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int weaponid
		{
			get
			{
				return this._weaponid ?? 0;
			}
			set
			{
				this._weaponid = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool weaponidSpecified
		{
			get
			{
				return this._weaponid != null;
			}
			set
			{
				bool presenceChanges = value == (this._weaponid == null);
				if (presenceChanges)
				{
					this._weaponid = (value ? new int?(this.weaponid) : null);
				}
			}
		}

		private bool ShouldSerializeweaponid()
		{
			return this.weaponidSpecified;
		}

		private void Resetweaponid()
		{
			this.weaponidSpecified = false;
		}

		/// <summary>
		/// Kept separate from houselevel; each has its own presence flag, so either can be sent
		/// alone.
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = "housetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int housetype
		{
			get
			{
				return this._housetype ?? 0;
			}
			set
			{
				this._housetype = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool housetypeSpecified
		{
			get
			{
				return this._housetype != null;
			}
			set
			{
				bool presenceChanges = value == (this._housetype == null);
				if (presenceChanges)
				{
					this._housetype = (value ? new int?(this.housetype) : null);
				}
			}
		}

		private bool ShouldSerializehousetype()
		{
			return this.housetypeSpecified;
		}

		private void Resethousetype()
		{
			this.housetypeSpecified = false;
		}

		/// <summary>
		/// Unset reads as 0; houselevelSpecified tells an absent level from a real level of 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = "houselevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int houselevel
		{
			get
			{
				return this._houselevel ?? 0;
			}
			set
			{
				this._houselevel = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool houselevelSpecified
		{
			get
			{
				return this._houselevel != null;
			}
			set
			{
				bool presenceChanges = value == (this._houselevel == null);
				if (presenceChanges)
				{
					this._houselevel = (value ? new int?(this.houselevel) : null);
				}
			}
		}

		private bool ShouldSerializehouselevel()
		{
			return this.houselevelSpecified;
		}

		private void Resethouselevel()
		{
			this.houselevelSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = "param1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int param1
		{
			get
			{
				return this._param1 ?? 0;
			}
			set
			{
				// Any assignment, 0 included, marks param1 as sent.
				this._param1 = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool param1Specified
		{
			get
			{
				return this._param1 != null;
			}
			set
			{
				bool presenceChanges = value == (this._param1 == null);
				if (presenceChanges)
				{
					this._param1 = (value ? new int?(this.param1) : null);
				}
			}
		}

		private bool ShouldSerializeparam1()
		{
			return this.param1Specified;
		}

		private void Resetparam1()
		{
			this.param1Specified = false;
		}

		/// <summary>
		/// Field number 16 and above takes a two-byte tag on the wire instead of one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = "gang_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int gang_gold
		{
			get
			{
				return this._gang_gold ?? 0;
			}
			set
			{
				this._gang_gold = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool gang_goldSpecified
		{
			get
			{
				return this._gang_gold != null;
			}
			set
			{
				bool presenceChanges = value == (this._gang_gold == null);
				if (presenceChanges)
				{
					// Turning presence on for an unset value stores 0; turning it on again later
					// keeps whatever value is already held.
					this._gang_gold = (value ? new int?(this.gang_gold) : null);
				}
			}
		}

		/// <summary>
		/// Returning false makes protobuf-net leave field 16 out of the output entirely.
		/// </summary>
		private bool ShouldSerializegang_gold()
		{
			return this.gang_goldSpecified;
		}

		/// <summary>
		/// Clears field 16 back to "not sent", after which gang_gold reads 0.
		/// </summary>
		private void Resetgang_gold()
		{
			this.gang_goldSpecified = false;
		}

		/// <summary>
		/// Holds any unrecognised fields so they are not lost when the message is written again.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			// extensionObject is passed by ref so the helper can create and store an extension
			// instance when createIfMissing is true and none exists yet.
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
