/*
 * Holds one team member's profile as a protobuf-net message contract. Five required fields
 * (charid, career, name, level, fightpower) live in plain backing fields and are written every
 * time. The nine optional ones live in nullables, and each has a Specified property, a
 * ShouldSerialize method and a Reset method that all read or clear the same nullable. An optional
 * field is sent only after it was assigned or its Specified flag was set true. Unknown fields met
 * while reading are kept in the extension object and handed to protobuf-net through IExtensible.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
    /// <summary>
    /// Team member profile. charid, career, name, level and fightpower are required and always
    /// written. The rest are optional and written only when set.
    /// </summary>
    [Serializable, ProtoContract(Name="TeamMemberInfo")]
    public class TeamMemberInfo : IExtensible
    {
        /// <summary>
        /// Required field 1 with no unset state, so a freshly created member sends charid 0 unless
        /// it is assigned first.
        /// </summary>
        private int _charid;
        private int _career;
        /// <summary>
        /// Unlike the battle message, the getter returns this field as it is. A null name breaks
        /// serializing a required field, so set it before sending.
        /// </summary>
        private string _name;
        private int _level;
        private int _fightpower;
        /// <summary>
        /// The optional fields from here down are nullables. Null means unset and keeps the field
        /// off the wire, while any assigned value, 0 included, is sent.
        /// </summary>
        private int? _horselevel;
        /// <summary>
        /// A nullable bool has three distinct states (unset, true and false), even though the
        /// isCaptain getter folds two of them together.
        /// </summary>
        private bool? _isCaptain;
        private int? _groupid;
        private int? _chartype;
        private int? _zoneid;
        private int? _param1;
        private int? _param2;
        private int? _param3;
        private int? _select_roleid;
        /// <summary>
        /// Starts out null and is filled only when protobuf-net asks for it with createIfMissing
        /// set to true.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // The field is passed by ref so the helper can store a newly created extension in it.
            // With createIfMissing false, it returns the current value, which may be null.
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [XmlIgnore, Browsable(false)]
        public bool chartypeSpecified
        {
            get
            {
                return this._chartype.HasValue;
            }
            set
            {
                // The branch runs only when the requested flag differs from the current state.
                // That means true on a null field, or false on a stored value. Setting the same
                // flag twice in a row changes nothing on the second call.
                if (value == (this._chartype == null))
                {
                    // Setting true on an unset chartype stores 0, so it is then sent as an
                    // explicit 0.
                    this._chartype = value ? new int?(this.chartype) : null;
                }
            }
        }

        /// <summary>
        /// Found by protobuf-net by name, and it decides whether field 9 is written. The other
        /// ShouldSerialize and Reset methods here follow the same rule.
        /// </summary>
        private bool ShouldSerializechartype()
        {
            return this.chartypeSpecified;
        }

        private void Resetchartype()
        {
            // Turning the flag off nulls the nullable. A reset chartype is then left out of the
            // next message and reads as 0 again.
            this.chartypeSpecified = false;
        }

        [ProtoMember(9, IsRequired=false, Name="chartype", DataFormat=DataFormat.TwosComplement)]
        public int chartype
        {
            get
            {
                int? stored = this._chartype;
                // For example, after chartype = 3 the getter returns 3 and chartypeSpecified is
                // true. After Resetchartype it returns 0 and the flag is false.
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._chartype = new int?(value);
            }
        }

        /// <summary>
        /// Required fields 1 to 5 carry no Specified flag. A default 0 is still sent.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="charid", DataFormat=DataFormat.TwosComplement)]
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
        /// Career is field 2 here but field 3 in the battle message, and zoneid and param1 differ
        /// the same way. The two types are separate contracts, so values move between them only
        /// through properties, never by field number.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="career", DataFormat=DataFormat.TwosComplement)]
        public int career
        {
            get
            {
                return this._career;
            }
            set
            {
                this._career = value;
            }
        }

        /// <summary>
        /// Field 8. Its Specified, ShouldSerialize and Reset members below use the same toggle as
        /// chartype, so setting groupidSpecified true on an unset field stores 0 and sends it.
        /// </summary>
        [ProtoMember(8, IsRequired=false, Name="groupid", DataFormat=DataFormat.TwosComplement)]
        public int groupid
        {
            get
            {
                int? stored = this._groupid;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._groupid = new int?(value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool groupidSpecified
        {
            get
            {
                return this._groupid.HasValue;
            }
            set
            {
                if (value == (this._groupid == null))
                {
                    // For example, groupid = 7 followed by groupidSpecified = true keeps 7,
                    // because the branch is skipped when the field is already set.
                    this._groupid = value ? new int?(this.groupid) : null;
                }
            }
        }

        private bool ShouldSerializegroupid()
        {
            return this.groupidSpecified;
        }

        private void Resetgroupid()
        {
            this.groupidSpecified = false;
        }

        /// <summary>
        /// Field 6. Like every optional int here, it reads as 0 when unset, so check
        /// horselevelSpecified before treating 0 as a real level.
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="horselevel", DataFormat=DataFormat.TwosComplement)]
        public int horselevel
        {
            get
            {
                int? stored = this._horselevel;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._horselevel = new int?(value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool horselevelSpecified
        {
            get
            {
                return this._horselevel.HasValue;
            }
            set
            {
                if (value == (this._horselevel == null))
                {
                    this._horselevel = value ? new int?(this.horselevel) : null;
                }
            }
        }

        private bool ShouldSerializehorselevel()
        {
            return this.horselevelSpecified;
        }

        private void Resethorselevel()
        {
            this.horselevelSpecified = false;
        }

        /// <summary>
        /// The highest field number. The fourteen properties use numbers 1 to 14 with no gaps, so a
        /// new field needs 15 or above to avoid clashing.
        /// </summary>
        [ProtoMember(14, IsRequired=false, Name="select_roleid", DataFormat=DataFormat.TwosComplement)]
        public int select_roleid
        {
            get
            {
                int? stored = this._select_roleid;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._select_roleid = new int?(value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool select_roleidSpecified
        {
            get
            {
                return this._select_roleid.HasValue;
            }
            set
            {
                if (value == (this._select_roleid == null))
                {
                    this._select_roleid = value ? new int?(this.select_roleid) : null;
                }
            }
        }

        private bool ShouldSerializeselect_roleid()
        {
            return this.select_roleidSpecified;
        }

        private void Resetselect_roleid()
        {
            this.select_roleidSpecified = false;
        }

        /// <summary>
        /// Field 10 in this contract. Setting zoneid = 0 still marks it as set, and it is sent as
        /// an explicit 0.
        /// </summary>
        [ProtoMember(10, IsRequired=false, Name="zoneid", DataFormat=DataFormat.TwosComplement)]
        public int zoneid
        {
            get
            {
                int? stored = this._zoneid;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._zoneid = new int?(value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool zoneidSpecified
        {
            get
            {
                return this._zoneid.HasValue;
            }
            set
            {
                if (value == (this._zoneid == null))
                {
                    this._zoneid = value ? new int?(this.zoneid) : null;
                }
            }
        }

        private bool ShouldSerializezoneid()
        {
            return this.zoneidSpecified;
        }

        private void Resetzoneid()
        {
            this.zoneidSpecified = false;
        }

        /// <summary>
        /// Required field 4, so it has no Specified flag. Its value is written even when it was
        /// never assigned.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="level", DataFormat=DataFormat.TwosComplement)]
        public int level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }

        /// <summary>
        /// Fields 11 to 13 (param1, param2, param3) follow the same nullable pattern. They carry no
        /// meaning inside this type beyond being stored and sent.
        /// </summary>
        [ProtoMember(12, IsRequired=false, Name="param2", DataFormat=DataFormat.TwosComplement)]
        public int param2
        {
            get
            {
                int? stored = this._param2;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._param2 = new int?(value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool param2Specified
        {
            get
            {
                return this._param2.HasValue;
            }
            set
            {
                if (value == (this._param2 == null))
                {
                    this._param2 = value ? new int?(this.param2) : null;
                }
            }
        }

        private bool ShouldSerializeparam2()
        {
            return this.param2Specified;
        }

        private void Resetparam2()
        {
            this.param2Specified = false;
        }

        /// <summary>
        /// Field 13. Clear it with Resetparam3 or param3Specified = false, because assigning 0
        /// would still send it.
        /// </summary>
        [ProtoMember(13, IsRequired=false, Name="param3", DataFormat=DataFormat.TwosComplement)]
        public int param3
        {
            get
            {
                int? stored = this._param3;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._param3 = new int?(value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool param3Specified
        {
            get
            {
                return this._param3.HasValue;
            }
            set
            {
                if (value == (this._param3 == null))
                {
                    this._param3 = value ? new int?(this.param3) : null;
                }
            }
        }

        private bool ShouldSerializeparam3()
        {
            return this.param3Specified;
        }

        private void Resetparam3()
        {
            this.param3Specified = false;
        }

        /// <summary>
        /// Declared above its value property. Member order in the class has no effect on the wire,
        /// since only the ProtoMember numbers count.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public bool param1Specified
        {
            get
            {
                return this._param1.HasValue;
            }
            set
            {
                if (value == (this._param1 == null))
                {
                    this._param1 = value ? new int?(this.param1) : null;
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
        /// Field 11. The getter and param1Specified both read _param1, so they always agree about
        /// whether a value is present.
        /// </summary>
        [ProtoMember(11, IsRequired=false, Name="param1", DataFormat=DataFormat.TwosComplement)]
        public int param1
        {
            get
            {
                int? stored = this._param1;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._param1 = new int?(value);
            }
        }

        /// <summary>
        /// The only required field with a reference type. Its unset state is null rather than 0,
        /// and it has no Specified flag to check it by.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool isCaptainSpecified
        {
            get
            {
                return this._isCaptain.HasValue;
            }
            set
            {
                if (value == (this._isCaptain == null))
                {
                    // isCaptain reads as false when unset, so enabling the flag stores false
                    // unless a value was assigned before.
                    this._isCaptain = value ? new bool?(this.isCaptain) : null;
                }
            }
        }

        private bool ShouldSerializeisCaptain()
        {
            return this.isCaptainSpecified;
        }

        private void ResetisCaptain()
        {
            this.isCaptainSpecified = false;
        }

        /// <summary>
        /// Field 7 uses DataFormat.Default, so protobuf-net writes this bool as a varint holding 0
        /// or 1.
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="isCaptain", DataFormat=DataFormat.Default)]
        public bool isCaptain
        {
            get
            {
                // Unset and an explicit false both read as false. Only isCaptainSpecified tells
                // them apart.
                return (this._isCaptain.HasValue && this._isCaptain.Value);
            }
            set
            {
                // Assigning false still marks the field as set, so it is sent.
                this._isCaptain = new bool?(value);
            }
        }

        /// <summary>
        /// Required field 5, written from the plain int as it is. Under TwosComplement, a negative
        /// fightpower takes ten bytes on the wire.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name="fightpower", DataFormat=DataFormat.TwosComplement)]
        public int fightpower
        {
            get
            {
                return this._fightpower;
            }
            set
            {
                this._fightpower = value;
            }
        }
    }
}
