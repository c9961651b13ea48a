/*
 * Defines a protobuf-net message contract that carries one record as 22 numbered wire fields: a
 * cargo id and a character id that are always sent, plus twenty optional numbers and strings. Each
 * optional field sits in a nullable backing field, so "never set" can be told apart from zero or
 * an empty string. Its public getter hides that difference by returning 0 or string.Empty. A
 * companion Specified property, with private ShouldSerialize and Reset methods, exposes and clears
 * presence, so only fields that were assigned are written. Unknown fields met while reading are
 * kept in an extension object and are not dropped.
 */
namespace com.bridano.v2.social
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ClientCargoInfo")]
	public class ClientCargoInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Plain int rather than int?, because field 1 is required: it always has a value (0 on a
		/// fresh object) and has no Specified or ShouldSerialize companion.
		/// </summary>
		private int _cargoid;

		/// <summary>
		/// A null here means field 2 is absent; the serializer skips it and lefttime reads as 0,
		/// while a stored 0 is still written.
		/// </summary>
		private int? _lefttime;

		private int? _foodstype;

		private int? _transportid;

		private int? _state;

		/// <summary>
		/// Backing store for required field 6; like _cargoid, it is not nullable and is always
		/// serialized.
		/// </summary>
		private int _charid;

		/// <summary>
		/// Unlike the int fields, this string has no separate presence flag: null is "absent", and
		/// any non-null value, even "", counts as present.
		/// </summary>
		private string _charname;

		private int? _charlevel;

		private int? _power;

		private int? _modelid;

		private int? _xz_charid;

		private string _xz_charname;

		private int? _xz_charlevel;

		private int? _xz_power;

		private int? _xz_modelid;

		private int? _robcount;

		private string _gangname;

		private int? _gangid;

		private int? _start_shipping_role_level;

		private int? _gang_lv;

		private int? _cargo_type;

		private int? _left_travel;

		/// <summary>
		/// Holds wire data for field numbers this contract does not declare, so a read-then-write
		/// round trip can carry them through; it stays null until GetExtensionObject asks for
		/// creation.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// IsRequired=true makes the serializer emit this field even when it is 0, unlike the
		/// optional fields below, which are emitted only when present.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="cargoid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int cargoid
		{
			get
			{
				return this._cargoid;
			}
			set
			{
				this._cargoid = value;
			}
		}

		/// <summary>
		/// TwosComplement writes the value as a standard protobuf varint, so a negative value costs
		/// the maximum ten bytes on the wire. The getter's 0 fallback means a reader cannot tell
		/// "unset" from "zero" without lefttimeSpecified.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="lefttime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int lefttime
		{
			get
			{
				return this._lefttime ?? 0;
			}
			set
			{
				// Any assignment, including 0, marks the field present, so it will be serialized
				// afterwards.
				this._lefttime = new int?(value);
			}
		}

		/// <summary>
		/// XmlIgnore and Browsable(false) keep this presence flag out of XML serialization and
		/// property grids, so only the value property shows there.
		/// </summary>
		[global::System.ComponentModel.Browsable(false), global::System.Xml.Serialization.XmlIgnore]
		public bool lefttimeSpecified
		{
			get
			{
				return this._lefttime != null;
			}
			set
			{
				// The body runs only when the request changes presence. Example: with _lefttime
				// null, setting true gives true == true, so it stores new int?(lefttime), which is
				// 0. With _lefttime already 5, setting true gives true == false, so nothing runs
				// and 5 is kept.
				if (value == (this._lefttime == null))
				{
					// Turning presence on reuses the getter, so the field becomes an explicit 0.
					// Turning it off discards the stored value, and a later read returns 0.
					this._lefttime = (value ? new int?(this.lefttime) : null);
				}
			}
		}

		/// <summary>
		/// protobuf-net and the component model find this private method by its ShouldSerialize
		/// name pattern and consult it before writing field 2. Renaming either part breaks that
		/// link, and the field would then be written whenever it is non-null.
		/// </summary>
		private bool ShouldSerializelefttime()
		{
			return this.lefttimeSpecified;
		}

		/// <summary>
		/// Found by the Reset name pattern; clearing presence through the Specified setter keeps a
		/// single code path for un-setting.
		/// </summary>
		private void Resetlefttime()
		{
			this.lefttimeSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="foodstype", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int foodstype
		{
			get
			{
				return this._foodstype ?? 0;
			}
			set
			{
				this._foodstype = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool foodstypeSpecified
		{
			get
			{
				return this._foodstype != null;
			}
			set
			{
				if (value == (this._foodstype == null))
				{
					this._foodstype = (value ? new int?(this.foodstype) : null);
				}
			}
		}

		private bool ShouldSerializefoodstype()
		{
			return this.foodstypeSpecified;
		}

		private void Resetfoodstype()
		{
			this.foodstypeSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="transportid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int transportid
		{
			get
			{
				return this._transportid ?? 0;
			}
			set
			{
				this._transportid = new int?(value);
			}
		}

		[global::System.ComponentModel.Browsable(false), global::System.Xml.Serialization.XmlIgnore]
		public bool transportidSpecified
		{
			get
			{
				return this._transportid != null;
			}
			set
			{
				if (value == (this._transportid == null))
				{
					this._transportid = (value ? new int?(this.transportid) : null);
				}
			}
		}

		private bool ShouldSerializetransportid()
		{
			return this.transportidSpecified;
		}

		private void Resettransportid()
		{
			this.transportidSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="state", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int state
		{
			get
			{
				return this._state ?? 0;
			}
			set
			{
				this._state = new int?(value);
			}
		}

		[global::System.ComponentModel.Browsable(false), global::System.Xml.Serialization.XmlIgnore]
		public bool stateSpecified
		{
			get
			{
				return this._state != null;
			}
			set
			{
				if (value == (this._state == null))
				{
					this._state = (value ? new int?(this.state) : null);
				}
			}
		}

		private bool ShouldSerializestate()
		{
			return this.stateSpecified;
		}

		private void Resetstate()
		{
			this.stateSpecified = false;
		}

		/// <summary>
		/// Required like cargoid: written on every serialization, with 0 for an object that never
		/// had it assigned.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired=true, Name="charid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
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

		/// <summary>
		/// DataFormat.Default for a string means UTF-8 length-prefixed bytes. The getter maps a
		/// missing name to string.Empty, so callers never receive null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired=false, Name="charname", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string charname
		{
			get
			{
				return this._charname ?? string.Empty;
			}
			set
			{
				// The value is stored as given, so assigning null here is the same as clearing
				// presence, whereas the int setters can only mark a field present.
				this._charname = value;
			}
		}

		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool charnameSpecified
		{
			get
			{
				return this._charname != null;
			}
			set
			{
				// Same toggle rule as the int fields. Turning it on when absent stores charname's
				// fallback, string.Empty, so an empty string is then written on the wire.
				if (value == (this._charname == null))
				{
					this._charname = (value ? this.charname : null);
				}
			}
		}

		/// <summary>
		/// Because presence is just "non-null", an explicitly assigned empty string still passes
		/// this check and is serialized.
		/// </summary>
		private bool ShouldSerializecharname()
		{
			return this.charnameSpecified;
		}

		private void Resetcharname()
		{
			this.charnameSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(8, IsRequired=false, Name="charlevel", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int charlevel
		{
			get
			{
				return this._charlevel ?? 0;
			}
			set
			{
				this._charlevel = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool charlevelSpecified
		{
			get
			{
				return this._charlevel != null;
			}
			set
			{
				if (value == (this._charlevel == null))
				{
					this._charlevel = (value ? new int?(this.charlevel) : null);
				}
			}
		}

		private bool ShouldSerializecharlevel()
		{
			return this.charlevelSpecified;
		}

		private void Resetcharlevel()
		{
			this.charlevelSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(9, IsRequired=false, Name="power", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int power
		{
			get
			{
				return this._power ?? 0;
			}
			set
			{
				this._power = new int?(value);
			}
		}

		[global::System.ComponentModel.Browsable(false), global::System.Xml.Serialization.XmlIgnore]
		public bool powerSpecified
		{
			get
			{
				return this._power != null;
			}
			set
			{
				if (value == (this._power == null))
				{
					this._power = (value ? new int?(this.power) : null);
				}
			}
		}

		private bool ShouldSerializepower()
		{
			return this.powerSpecified;
		}

		private void Resetpower()
		{
			this.powerSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(10, IsRequired=false, Name="modelid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int modelid
		{
			get
			{
				return this._modelid ?? 0;
			}
			set
			{
				this._modelid = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool modelidSpecified
		{
			get
			{
				return this._modelid != null;
			}
			set
			{
				if (value == (this._modelid == null))
				{
					this._modelid = (value ? new int?(this.modelid) : null);
				}
			}
		}

		private bool ShouldSerializemodelid()
		{
			return this.modelidSpecified;
		}

		private void Resetmodelid()
		{
			this.modelidSpecified = false;
		}

		/// <summary>
		/// Field 11 follows the same optional-int pattern as fields 2 to 5 and 8 to 10: nullable
		/// storage, a 0 fallback, and presence set by any assignment.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired=false, Name="xz_charid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int xz_charid
		{
			get
			{
				return this._xz_charid ?? 0;
			}
			set
			{
				this._xz_charid = new int?(value);
			}
		}

		[global::System.ComponentModel.Browsable(false), global::System.Xml.Serialization.XmlIgnore]
		public bool xz_charidSpecified
		{
			get
			{
				return this._xz_charid != null;
			}
			set
			{
				if (value == (this._xz_charid == null))
				{
					this._xz_charid = (value ? new int?(this.xz_charid) : null);
				}
			}
		}

		private bool ShouldSerializexz_charid()
		{
			return this.xz_charidSpecified;
		}

		private void Resetxz_charid()
		{
			this.xz_charidSpecified = false;
		}

		/// <summary>
		/// Field 12 mirrors charname: a null means absent, the getter returns string.Empty, and
		/// assigning null clears presence.
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired=false, Name="xz_charname", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string xz_charname
		{
			get
			{
				return this._xz_charname ?? string.Empty;
			}
			set
			{
				this._xz_charname = value;
			}
		}

		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool xz_charnameSpecified
		{
			get
			{
				return this._xz_charname != null;
			}
			set
			{
				if (value == (this._xz_charname == null))
				{
					// When made present from absent, it stores string.Empty through the getter, as
					// in the charname toggle.
					this._xz_charname = (value ? this.xz_charname : null);
				}
			}
		}

		private bool ShouldSerializexz_charname()
		{
			return this.xz_charnameSpecified;
		}

		private void Resetxz_charname()
		{
			this.xz_charnameSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(13, IsRequired=false, Name="xz_charlevel", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int xz_charlevel
		{
			get
			{
				return this._xz_charlevel ?? 0;
			}
			set
			{
				this._xz_charlevel = new int?(value);
			}
		}

		[global::System.ComponentModel.Browsable(false), global::System.Xml.Serialization.XmlIgnore]
		public bool xz_charlevelSpecified
		{
			get
			{
				return this._xz_charlevel != null;
			}
			set
			{
				if (value == (this._xz_charlevel == null))
				{
					this._xz_charlevel = (value ? new int?(this.xz_charlevel) : null);
				}
			}
		}

		private bool ShouldSerializexz_charlevel()
		{
			return this.xz_charlevelSpecified;
		}

		private void Resetxz_charlevel()
		{
			this.xz_charlevelSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(14, IsRequired=false, Name="xz_power", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int xz_power
		{
			get
			{
				return this._xz_power ?? 0;
			}
			set
			{
				this._xz_power = new int?(value);
			}
		}

		[global::System.ComponentModel.Browsable(false), global::System.Xml.Serialization.XmlIgnore]
		public bool xz_powerSpecified
		{
			get
			{
				return this._xz_power != null;
			}
			set
			{
				if (value == (this._xz_power == null))
				{
					this._xz_power = (value ? new int?(this.xz_power) : null);
				}
			}
		}

		private bool ShouldSerializexz_power()
		{
			return this.xz_powerSpecified;
		}

		private void Resetxz_power()
		{
			this.xz_powerSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(15, IsRequired=false, Name="xz_modelid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int xz_modelid
		{
			get
			{
				return this._xz_modelid ?? 0;
			}
			set
			{
				this._xz_modelid = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool xz_modelidSpecified
		{
			get
			{
				return this._xz_modelid != null;
			}
			set
			{
				if (value == (this._xz_modelid == null))
				{
					this._xz_modelid = (value ? new int?(this.xz_modelid) : null);
				}
			}
		}

		private bool ShouldSerializexz_modelid()
		{
			return this.xz_modelidSpecified;
		}

		private void Resetxz_modelid()
		{
			this.xz_modelidSpecified = false;
		}

		/// <summary>
		/// Field 16; as with every optional int here, reading robcount on an object that never
		/// received it returns 0, not an error.
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, IsRequired=false, Name="robcount", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int robcount
		{
			get
			{
				return this._robcount ?? 0;
			}
			set
			{
				this._robcount = new int?(value);
			}
		}

		[global::System.ComponentModel.Browsable(false), global::System.Xml.Serialization.XmlIgnore]
		public bool robcountSpecified
		{
			get
			{
				return this._robcount != null;
			}
			set
			{
				if (value == (this._robcount == null))
				{
					this._robcount = (value ? new int?(this.robcount) : null);
				}
			}
		}

		private bool ShouldSerializerobcount()
		{
			return this.robcountSpecified;
		}

		private void Resetrobcount()
		{
			this.robcountSpecified = false;
		}

		/// <summary>
		/// Field 17 is a third optional string, with the same null-means-absent rule as charname
		/// and xz_charname.
		/// </summary>
		[global::ProtoBuf.ProtoMember(17, IsRequired=false, Name="gangname", DataFormat=global::ProtoBuf.DataFormat.Default)]
		public string gangname
		{
			get
			{
				return this._gangname ?? string.Empty;
			}
			set
			{
				this._gangname = value;
			}
		}

		[global::System.ComponentModel.Browsable(false), global::System.Xml.Serialization.XmlIgnore]
		public bool gangnameSpecified
		{
			get
			{
				return this._gangname != null;
			}
			set
			{
				if (value == (this._gangname == null))
				{
					// Turning presence on when absent stores string.Empty; setting false when
					// already null leaves it null.
					this._gangname = (value ? this.gangname : null);
				}
			}
		}

		private bool ShouldSerializegangname()
		{
			return this.gangnameSpecified;
		}

		private void Resetgangname()
		{
			this.gangnameSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(18, IsRequired=false, Name="gangid", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int gangid
		{
			get
			{
				return this._gangid ?? 0;
			}
			set
			{
				this._gangid = new int?(value);
			}
		}

		[global::System.ComponentModel.Browsable(false), global::System.Xml.Serialization.XmlIgnore]
		public bool gangidSpecified
		{
			get
			{
				return this._gangid != null;
			}
			set
			{
				if (value == (this._gangid == null))
				{
					this._gangid = (value ? new int?(this.gangid) : null);
				}
			}
		}

		private bool ShouldSerializegangid()
		{
			return this.gangidSpecified;
		}

		private void Resetgangid()
		{
			this.gangidSpecified = false;
		}

		/// <summary>
		/// Field 19 keeps the same contract as the other optional ints; its wire number, not its
		/// name, is what identifies it on the wire, so the number must not change.
		/// </summary>
		[global::ProtoBuf.ProtoMember(19, IsRequired=false, Name="start_shipping_role_level", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int start_shipping_role_level
		{
			get
			{
				return this._start_shipping_role_level ?? 0;
			}
			set
			{
				this._start_shipping_role_level = new int?(value);
			}
		}

		[global::System.ComponentModel.Browsable(false), global::System.Xml.Serialization.XmlIgnore]
		public bool start_shipping_role_levelSpecified
		{
			get
			{
				return this._start_shipping_role_level != null;
			}
			set
			{
				if (value == (this._start_shipping_role_level == null))
				{
					this._start_shipping_role_level = (value ? new int?(this.start_shipping_role_level) : null);
				}
			}
		}

		private bool ShouldSerializestart_shipping_role_level()
		{
			return this.start_shipping_role_levelSpecified;
		}

		private void Resetstart_shipping_role_level()
		{
			this.start_shipping_role_levelSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(20, IsRequired=false, Name="gang_lv", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int gang_lv
		{
			get
			{
				return this._gang_lv ?? 0;
			}
			set
			{
				this._gang_lv = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool gang_lvSpecified
		{
			get
			{
				return this._gang_lv != null;
			}
			set
			{
				if (value == (this._gang_lv == null))
				{
					this._gang_lv = (value ? new int?(this.gang_lv) : null);
				}
			}
		}

		private bool ShouldSerializegang_lv()
		{
			return this.gang_lvSpecified;
		}

		private void Resetgang_lv()
		{
			this.gang_lvSpecified = false;
		}

		/// <summary>
		/// Field 21: assigning any value marks it present, and cargo_typeSpecified = false is the
		/// only way to make it absent again.
		/// </summary>
		[global::ProtoBuf.ProtoMember(21, IsRequired=false, Name="cargo_type", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int cargo_type
		{
			get
			{
				return this._cargo_type ?? 0;
			}
			set
			{
				this._cargo_type = new int?(value);
			}
		}

		[global::System.ComponentModel.Browsable(false), global::System.Xml.Serialization.XmlIgnore]
		public bool cargo_typeSpecified
		{
			get
			{
				return this._cargo_type != null;
			}
			set
			{
				if (value == (this._cargo_type == null))
				{
					this._cargo_type = (value ? new int?(this.cargo_type) : null);
				}
			}
		}

		private bool ShouldSerializecargo_type()
		{
			return this.cargo_typeSpecified;
		}

		private void Resetcargo_type()
		{
			this.cargo_typeSpecified = false;
		}

		/// <summary>
		/// Field 22 is the highest field number declared. Data for any larger number on the wire
		/// goes to extensionObject instead of a property.
		/// </summary>
		[global::ProtoBuf.ProtoMember(22, IsRequired=false, Name="left_travel", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
		public int left_travel
		{
			get
			{
				return this._left_travel ?? 0;
			}
			set
			{
				this._left_travel = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
		public bool left_travelSpecified
		{
			get
			{
				return this._left_travel != null;
			}
			set
			{
				if (value == (this._left_travel == null))
				{
					// Same presence toggle: it stores an explicit 0 when turned on from absent and
					// drops the value when turned off.
					this._left_travel = (value ? new int?(this.left_travel) : null);
				}
			}
		}

		/// <summary>
		/// Consulted by the serializer before writing field 22, so a left_travel that was never
		/// assigned is left out of the output.
		/// </summary>
		private bool ShouldSerializeleft_travel()
		{
			return this.left_travelSpecified;
		}

		/// <summary>
		/// After this runs, left_travelSpecified reads false and left_travel reads 0 until it is
		/// assigned again.
		/// </summary>
		private void Resetleft_travel()
		{
			this.left_travelSpecified = false;
		}

		/// <summary>
		/// This explicit IExtensible implementation is reached only through the interface.
		/// protobuf-net calls it with createIfMissing true when it must store unknown fields during
		/// a read, and with false when it only checks whether any exist to write back.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			// Passing the field by ref lets the library create the extension store lazily and
			// write it back into extensionObject, so the object gets one only when unknown data
			// actually exists.
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
