/*
 * Carries one player's figures for a battle as a protocol buffer message that protobuf-net reads
 * and writes: a required player id, an optional name and eleven optional int fields. Each optional
 * field keeps a nullable backing value in which null means absent. The public getter turns an
 * absent value into 0 or an empty string, and the setter marks the field present. A paired
 * Specified property reads or toggles that presence. The ShouldSerializeX and ResetX methods
 * follow the naming pattern that serializers and System.ComponentModel look for, tying presence to
 * whether a field is written or cleared.
 */
using com.bridano.v2.character;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
    [Serializable, ProtoContract(Name="ClientBattleFightPlayerInfo")]
    public class ClientBattleFightPlayerInfo : IExtensible
    {
        /// <summary>
        /// This field has no nullable wrapper because playerid is required and is written even when
        /// it holds 0, so there is no absent state to record.
        /// </summary>
        private int _playerid;
        private string _name;
        /// <summary>
        /// For this and each int? field below, null means never set or cleared. Any stored number,
        /// 0 included, counts as present and is sent.
        /// </summary>
        private int? _career;
        private int? _level;
        private int? _viplevel;
        private int? _power;
        private int? _hurt;
        private int? _be_hurt;
        private int? _kill_count;
        private int? _be_kill_count;
        private int? _kill_boss_id;
        private int? _param1;
        private int? _zoneid;
        /// <summary>
        /// Holds fields read from the wire that have no member here, so they can be kept and
        /// written back out. It stays null until something asks for it to be created.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Hands off to protobuf-net, which creates the extension store on first use only when
        /// createIfMissing is true. Otherwise it returns whatever is already stored, possibly null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tag 11 identifies this field on the wire. TwosComplement writes it as a plain varint, so
        /// a negative value takes ten bytes instead of being zigzag-encoded.
        /// </summary>
        [ProtoMember(11, IsRequired=false, Name="kill_boss_id", DataFormat=DataFormat.TwosComplement)]
        public int kill_boss_id
        {
            get
            {
                int? stored = this._kill_boss_id;
                // An absent value reads as 0, so callers cannot tell absent from an explicit 0
                // without checking kill_boss_idSpecified.
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                // Any assignment, 0 included, makes the field present and therefore serialized.
                // This setter cannot make it absent again.
                this._kill_boss_id = new int?(value);
            }
        }

        /// <summary>
        /// Hidden from designer property grids and from XML output as an element of its own. It
        /// only reports and changes whether the backing field holds a value.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool kill_boss_idSpecified
        {
            get
            {
                return this._kill_boss_id.HasValue;
            }
            set
            {
                // Acts only when the requested state differs from the current one. With
                // _kill_boss_id null and value true, both sides are true and the field is filled.
                // With _kill_boss_id 7 and value true, true is not equal to false, so 7 stays.
                if (value == (this._kill_boss_id == null))
                {
                    // Turning presence on stores what the getter returns for an absent field,
                    // which is 0. Turning it off drops any stored number.
                    this._kill_boss_id = value ? new int?(this.kill_boss_id) : null;
                }
            }
        }

        /// <summary>
        /// Lets the serializer skip the field while it is absent.
        /// </summary>
        private bool ShouldSerializekill_boss_id()
        {
            return this.kill_boss_idSpecified;
        }

        /// <summary>
        /// Clearing presence returns the field to its absent state, in which it reads as 0.
        /// </summary>
        private void Resetkill_boss_id()
        {
            this.kill_boss_idSpecified = false;
        }

        /// <summary>
        /// Tag 2, written as a length-prefixed UTF-8 string when present.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get
            {
                // A null name reads as an empty string, so this getter never returns null.
                return (this._name ?? string.Empty);
            }
            set
            {
                // Assigning null makes the name absent again, which the int setters in this class
                // cannot do.
                this._name = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool nameSpecified
        {
            get
            {
                return (this._name != null);
            }
            set
            {
                if (value == (this._name == null))
                {
                    // Enabling presence on a null name stores string.Empty, so an empty string
                    // then goes on the wire.
                    this._name = value ? this.name : null;
                }
            }
        }

        private bool ShouldSerializename()
        {
            return this.nameSpecified;
        }

        private void Resetname()
        {
            this.nameSpecified = false;
        }

        /// <summary>
        /// Tag 13 is the highest tag here. Tags, not the order of members in the class, identify
        /// fields on the wire.
        /// </summary>
        [ProtoMember(13, IsRequired=false, Name="zoneid", DataFormat=DataFormat.TwosComplement)]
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
                    // Same toggle rule as kill_boss_idSpecified: enabling it on an absent zoneid
                    // stores 0, and disabling it clears any stored zone.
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
        /// Tag 3, with the same presence pattern as kill_boss_id.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="career", DataFormat=DataFormat.TwosComplement)]
        public int career
        {
            get
            {
                int? stored = this._career;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._career = new int?(value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool careerSpecified
        {
            get
            {
                return this._career.HasValue;
            }
            set
            {
                if (value == (this._career == null))
                {
                    this._career = value ? new int?(this.career) : null;
                }
            }
        }

        private bool ShouldSerializecareer()
        {
            return this.careerSpecified;
        }

        private void Resetcareer()
        {
            this.careerSpecified = false;
        }

        /// <summary>
        /// Tag 4. It reads as 0 while unset, and any assigned value is sent.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement)]
        public int level
        {
            get
            {
                int? stored = this._level;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._level = new int?(value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool levelSpecified
        {
            get
            {
                return this._level.HasValue;
            }
            set
            {
                if (value == (this._level == null))
                {
                    this._level = value ? new int?(this.level) : null;
                }
            }
        }

        private bool ShouldSerializelevel()
        {
            return this.levelSpecified;
        }

        private void Resetlevel()
        {
            this.levelSpecified = false;
        }

        /// <summary>
        /// Tag 5, read as 0 while absent.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="viplevel", DataFormat=DataFormat.TwosComplement)]
        public int viplevel
        {
            get
            {
                int? stored = this._viplevel;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._viplevel = new int?(value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool viplevelSpecified
        {
            get
            {
                return this._viplevel.HasValue;
            }
            set
            {
                if (value == (this._viplevel == null))
                {
                    this._viplevel = value ? new int?(this.viplevel) : null;
                }
            }
        }

        private bool ShouldSerializeviplevel()
        {
            return this.viplevelSpecified;
        }

        private void Resetviplevel()
        {
            this.viplevelSpecified = false;
        }

        /// <summary>
        /// Tag 6, read as 0 while absent.
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="power", DataFormat=DataFormat.TwosComplement)]
        public int power
        {
            get
            {
                int? stored = this._power;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._power = new int?(value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool powerSpecified
        {
            get
            {
                return this._power.HasValue;
            }
            set
            {
                if (value == (this._power == null))
                {
                    this._power = value ? new int?(this.power) : null;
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

        /// <summary>
        /// Tag 7, read as 0 while absent.
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="hurt", DataFormat=DataFormat.TwosComplement)]
        public int hurt
        {
            get
            {
                int? stored = this._hurt;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._hurt = new int?(value);
            }
        }

        [Browsable(false), XmlIgnore]
        public bool hurtSpecified
        {
            get
            {
                return this._hurt.HasValue;
            }
            set
            {
                if (value == (this._hurt == null))
                {
                    this._hurt = value ? new int?(this.hurt) : null;
                }
            }
        }

        private bool ShouldSerializehurt()
        {
            return this.hurtSpecified;
        }

        private void Resethurt()
        {
            this.hurtSpecified = false;
        }

        /// <summary>
        /// Declared ahead of the be_hurt property it reads. When enabled on an absent value, it
        /// stores be_hurt's absent reading of 0.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public bool be_hurtSpecified
        {
            get
            {
                return this._be_hurt.HasValue;
            }
            set
            {
                if (value == (this._be_hurt == null))
                {
                    this._be_hurt = value ? new int?(this.be_hurt) : null;
                }
            }
        }

        private bool ShouldSerializebe_hurt()
        {
            return this.be_hurtSpecified;
        }

        private void Resetbe_hurt()
        {
            this.be_hurtSpecified = false;
        }

        /// <summary>
        /// Tag 10, read as 0 while absent.
        /// </summary>
        [ProtoMember(10, IsRequired=false, Name="be_kill_count", DataFormat=DataFormat.TwosComplement)]
        public int be_kill_count
        {
            get
            {
                int? stored = this._be_kill_count;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._be_kill_count = new int?(value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool be_kill_countSpecified
        {
            get
            {
                return this._be_kill_count.HasValue;
            }
            set
            {
                if (value == (this._be_kill_count == null))
                {
                    this._be_kill_count = value ? new int?(this.be_kill_count) : null;
                }
            }
        }

        private bool ShouldSerializebe_kill_count()
        {
            return this.be_kill_countSpecified;
        }

        private void Resetbe_kill_count()
        {
            this.be_kill_countSpecified = false;
        }

        /// <summary>
        /// Controls presence of kill_count, tag 9, whose property comes further down.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool kill_countSpecified
        {
            get
            {
                return this._kill_count.HasValue;
            }
            set
            {
                if (value == (this._kill_count == null))
                {
                    this._kill_count = value ? new int?(this.kill_count) : null;
                }
            }
        }

        private bool ShouldSerializekill_count()
        {
            return this.kill_countSpecified;
        }

        private void Resetkill_count()
        {
            this.kill_countSpecified = false;
        }

        /// <summary>
        /// Controls presence of param1, tag 12. Enabling it on an absent value stores 0.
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
        /// Tag 8, read as 0 while unset.
        /// </summary>
        [ProtoMember(8, IsRequired=false, Name="be_hurt", DataFormat=DataFormat.TwosComplement)]
        public int be_hurt
        {
            get
            {
                int? stored = this._be_hurt;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._be_hurt = new int?(value);
            }
        }

        /// <summary>
        /// Tag 12, read as 0 while unset.
        /// </summary>
        [ProtoMember(12, IsRequired=false, Name="param1", DataFormat=DataFormat.TwosComplement)]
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
        /// Tag 9, read as 0 while unset.
        /// </summary>
        [ProtoMember(9, IsRequired=false, Name="kill_count", DataFormat=DataFormat.TwosComplement)]
        public int kill_count
        {
            get
            {
                int? stored = this._kill_count;
                return stored.HasValue ? stored.GetValueOrDefault() : 0;
            }
            set
            {
                this._kill_count = new int?(value);
            }
        }

        /// <summary>
        /// Tag 1 is marked required, so protobuf-net always writes it, even as 0. It has no
        /// Specified companion.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="playerid", DataFormat=DataFormat.TwosComplement)]
        public int playerid
        {
            get
            {
                return this._playerid;
            }
            set
            {
                // Stored as given, with no range check.
                this._playerid = value;
            }
        }
    }
}
