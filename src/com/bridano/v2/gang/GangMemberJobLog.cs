/*
 * Models a gang-member record as a protobuf-net message. roleid, time and type are required
 * fields. cabinid, dorealjob, donationgold and incomegold are optional ints kept in nullable
 * fields, and warehouseaward is a repeated AttrKeyValue list. Each optional int reads 0 when
 * absent, and its Specified property reports or toggles presence. The private ShouldSerialize and
 * Reset methods let the serializer skip or clear that field.
 */
namespace com.bridano.v2.gang
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "GangMemberJobLog")]
	public class GangMemberJobLog : global::ProtoBuf.IExtensible
	{
		private int _roleid;

		/// <summary>
		/// Null means unset or cleared; the cabinid getter returns 0 either way, so only
		/// cabinidSpecified tells absence from an explicit 0.
		/// </summary>
		private int? _cabinid;

		private int _time;

		private global::com.bridano.v2.gang.kGangLogType _type;

		private int? _dorealjob;

		/// <summary>
		/// Never replaced, since warehouseaward has no setter; callers and the deserializer fill
		/// this same instance.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> _warehouseaward = new global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue>();

		private int? _donationgold;

		private int? _incomegold;

		private global::ProtoBuf.IExtension extensionObject;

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

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "cabinid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int cabinid
		{
			get
			{
				return this._cabinid ?? 0;
			}
			set
			{
				// Any assignment, even of 0, marks the field present so it is written.
				this._cabinid = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool cabinidSpecified
		{
			get
			{
				return this._cabinid != null;
			}
			set
			{
				// True only when the requested presence differs from the current one.
				bool presenceChanges = value == (this._cabinid == null);
				if (presenceChanges)
				{
					// Enabling an absent field stores 0, because cabinid reads 0 while _cabinid is
					// null; disabling drops the value. Example: absent, set true → 0 stored;
					// holding 7, set true → stays 7.
					this._cabinid = (value ? new int?(this.cabinid) : null);
				}
			}
		}

		/// <summary>
		/// Protobuf-net finds this by name; false omits field 2 from the output.
		/// </summary>
		private bool ShouldSerializecabinid()
		{
			return this.cabinidSpecified;
		}

		/// <summary>
		/// Clears through cabinidSpecified, which nulls _cabinid when it holds a value.
		/// </summary>
		private void Resetcabinid()
		{
			this.cabinidSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "dorealjob", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int dorealjob
		{
			get
			{
				return this._dorealjob ?? 0;
			}
			set
			{
				this._dorealjob = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool dorealjobSpecified
		{
			get
			{
				return this._dorealjob != null;
			}
			set
			{
				// Same rule as cabinidSpecified: enabling an absent dorealjob stores 0.
				bool presenceChanges = value == (this._dorealjob == null);
				if (presenceChanges)
				{
					this._dorealjob = (value ? new int?(this.dorealjob) : null);
				}
			}
		}

		private bool ShouldSerializedorealjob()
		{
			return this.dorealjobSpecified;
		}

		private void Resetdorealjob()
		{
			this.dorealjobSpecified = false;
		}

		/// <summary>
		/// Repeated field 6 with no setter; an empty list writes nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, DataFormat = global::ProtoBuf.DataFormat.Default, Name = "warehouseaward")]
		public global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> warehouseaward
		{
			get
			{
				return this._warehouseaward;
			}
		}

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "donationgold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int donationgold
		{
			get
			{
				return this._donationgold ?? 0;
			}
			set
			{
				this._donationgold = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool donationgoldSpecified
		{
			get
			{
				return this._donationgold != null;
			}
			set
			{
				bool presenceChanges = value == (this._donationgold == null);
				if (presenceChanges)
				{
					this._donationgold = (value ? new int?(this.donationgold) : null);
				}
			}
		}

		private bool ShouldSerializedonationgold()
		{
			return this.donationgoldSpecified;
		}

		private void Resetdonationgold()
		{
			this.donationgoldSpecified = false;
		}

		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "incomegold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int incomegold
		{
			get
			{
				return this._incomegold ?? 0;
			}
			set
			{
				this._incomegold = new int?(value);
			}
		}

		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool incomegoldSpecified
		{
			get
			{
				return this._incomegold != null;
			}
			set
			{
				bool presenceChanges = value == (this._incomegold == null);
				if (presenceChanges)
				{
					this._incomegold = (value ? new int?(this.incomegold) : null);
				}
			}
		}

		private bool ShouldSerializeincomegold()
		{
			return this.incomegoldSpecified;
		}

		private void Resetincomegold()
		{
			this.incomegoldSpecified = false;
		}

		/// <summary>
		/// Passes extensionObject by reference so ProtoBuf.Extensible can create or return the
		/// store for unknown fields; with createIfMissing false it may return null.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
