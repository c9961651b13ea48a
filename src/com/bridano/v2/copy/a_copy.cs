/*
 * Defines protobuf-net message contracts for copy and team traffic, each a mutable holder that
 * protobuf-net reads and writes by field number. Most fields are optional and kept in nullable
 * backing fields, so "never set" is told apart from "set to zero". For each such field the getter
 * turns null into a default, the Specified property exposes and toggles the null state, and the
 * private ShouldSerialize and Reset methods, found by name, delegate to that flag. Each id field
 * reads as the message's own kCopy member when unset, but it is only written once assigned. One
 * class uses required fields with plain backing fields, and every class keeps unknown wire fields
 * through IExtensible.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.copy
{
    [ProtoContract(Name = "MessageEnterTeamXXCopyNoti")]
    [Serializable]
    public class MessageEnterTeamXXCopyNoti : IExtensible
    {
        /// <summary>
        /// The constant is the int value of the same kCopy member the id getter falls back to, so
        /// code can match this message's kind without an instance; changing one without the other
        /// makes them disagree.
        /// </summary>
        public const int msgIdentifity = (int)kCopy.kMessageCopy_EnterTeamXXCopyNoti_CS;
        /// <summary>
        /// Null means id was never assigned or was cleared through idSpecified. It is then left out
        /// when serializing, even though the getter still reports a value.
        /// </summary>
        private kCopy? _id;
        private int? _copyid;
        private int? _current_gate;
        private int? _current_key;
        private IExtension extensionObject;

        /// <summary>
        /// Field 1 is an enum sent as the varint of its two's-complement int value, so a negative
        /// member would take ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public kCopy id
        {
            // An unset id reads as kMessageCopy_EnterTeamXXCopyNoti_CS, so readers always see this
            // message's own kind.
            get =>
                _id ?? kCopy.kMessageCopy_EnterTeamXXCopyNoti_CS;
            // Any assignment, even of the default member, marks the field present, so it is then
            // written out.
            set =>
                _id = new kCopy?(value);
        }

        [Browsable(false), XmlIgnore]
        public bool idSpecified
        {
            get =>
                _id != null;
            set
            {
                bool shouldExist = value;
                kCopy? stored = this._id;
                // The branch runs only when the requested state differs from the current one.
                // Setting true on a field that is already set keeps its stored value, and setting
                // false on an unset field does nothing.
                if (shouldExist == (stored == null))
                {
                    // Turning presence on for an unset field stores what the getter returns, the
                    // default member, which makes it explicit and serialized. Turning it off
                    // returns the field to null.
                    this._id = value ? new kCopy?(this.id) : ((kCopy?)null);
                }
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "copyid", DataFormat = DataFormat.TwosComplement)]
        public int copyid
        {
            // Reads as 0 when unset, so a 0 here does not show the field was sent; copyidSpecified
            // does.
            get =>
                _copyid ?? 0;
            set =>
                _copyid = new int?(value);
        }

        [XmlIgnore, Browsable(false)]
        public bool copyidSpecified
        {
            get =>
                _copyid != null;
            set
            {
                bool shouldExist = value;
                int? stored = this._copyid;
                // Worked case: with _copyid null, copyidSpecified = true stores 0, and field 2 is
                // then written as 0. With _copyid at 7, copyidSpecified = false clears it, and the
                // getter falls back to 0.
                if (shouldExist == (stored == null))
                {
                    this._copyid = value ? new int?(this.copyid) : null;
                }
            }
        }

        [ProtoMember(3, IsRequired = false, Name = "current_gate", DataFormat = DataFormat.TwosComplement)]
        public int current_gate
        {
            get
            {
                int? stored;
                stored = this._current_gate;
                // The null check and GetValueOrDefault both give 0 for an unset field, so the
                // result is the stored int or 0.
                return (stored == null) ? 0 : stored.GetValueOrDefault();
            }
            set =>
                _current_gate = new int?(value);
        }

        [Browsable(false), XmlIgnore]
        public bool current_gateSpecified
        {
            get =>
                _current_gate != null;
            set
            {
                bool shouldExist = value;
                int? stored = this._current_gate;
                if (shouldExist == (stored == null))
                {
                    this._current_gate = value ? new int?(this.current_gate) : null;
                }
            }
        }

        [ProtoMember(4, IsRequired = false, Name = "current_key", DataFormat = DataFormat.TwosComplement)]
        public int current_key
        {
            get
            {
                int? stored;
                stored = this._current_key;
                return (stored == null) ? 0 : stored.GetValueOrDefault();
            }
            set =>
                _current_key = new int?(value);
        }

        [XmlIgnore, Browsable(false)]
        public bool current_keySpecified
        {
            get =>
                _current_key != null;
            set
            {
                bool shouldExist = value;
                int? stored = this._current_key;
                if (shouldExist == (stored == null))
                {
                    this._current_key = value ? new int?(this.current_key) : null;
                }
            }
        }

        /// <summary>
        /// protobuf-net looks up these private methods by the ShouldSerialize-plus-member-name
        /// pattern. Each one defers to the matching Specified flag, so only assigned fields are
        /// written.
        /// </summary>
        private bool ShouldSerializecopyid() =>
            this.copyidSpecified;

        private bool ShouldSerializecurrent_gate() =>
            this.current_gateSpecified;

        private bool ShouldSerializecurrent_key() =>
            this.current_keySpecified;

        private bool ShouldSerializeid() =>
            this.idSpecified;

        /// <summary>
        /// Creates the extension holder in extensionObject on demand when createIfMissing is true,
        /// so fields arriving with numbers not declared here stay attached to the instance.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
            Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);

        /// <summary>
        /// The Reset-plus-member-name methods are found by name, as ComponentModel's ResetValue
        /// does. Each returns its field to unset through the Specified setter rather than storing
        /// 0.
        /// </summary>
        private void Resetcopyid()
        {
            this.copyidSpecified = false;
        }

        private void Resetcurrent_gate()
        {
            this.current_gateSpecified = false;
        }

        private void Resetcurrent_key()
        {
            this.current_keySpecified = false;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }
    }

    /// <summary>
    /// Optional id, battleid, copyid and enternow fields. Unlike the notifications here, this class
    /// has no msgIdentifity constant.
    /// </summary>
    [ProtoContract(Name = "MessageChangeTeamInfoReq")]
    [Serializable]
    public class MessageChangeTeamInfoReq : IExtensible
    {
        private kCopy? _id;
        private int? _battleid;
        private int? _copyid;
        private bool? _enternow;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public kCopy id
        {
            // An unset id reads as kMessageCopy_ChangeTeamInfo_C.
            get =>
                _id ?? kCopy.kMessageCopy_ChangeTeamInfo_C;
            set =>
                _id = new kCopy?(value);
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get =>
                _id != null;
            set
            {
                bool shouldExist = value;
                kCopy? stored = this._id;
                // State changes only when presence actually flips, as in the other flags of this
                // document.
                if (shouldExist == (stored == null))
                {
                    this._id = value ? new kCopy?(this.id) : null;
                }
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "battleid", DataFormat = DataFormat.TwosComplement)]
        public int battleid
        {
            get
            {
                int? stored;
                stored = this._battleid;
                // An unset battleid reads as 0, which is also a valid stored value;
                // battleidSpecified separates the two.
                return (stored == null) ? 0 : stored.GetValueOrDefault();
            }
            set =>
                _battleid = new int?(value);
        }

        [XmlIgnore, Browsable(false)]
        public bool battleidSpecified
        {
            get =>
                _battleid != null;
            set
            {
                bool shouldExist = value;
                int? stored = this._battleid;
                if (shouldExist == (stored == null))
                {
                    this._battleid = value ? new int?(this.battleid) : null;
                }
            }
        }

        [ProtoMember(3, IsRequired = false, Name = "copyid", DataFormat = DataFormat.TwosComplement)]
        public int copyid
        {
            get
            {
                int? stored;
                stored = this._copyid;
                return (stored == null) ? 0 : stored.GetValueOrDefault();
            }
            set =>
                _copyid = new int?(value);
        }

        [Browsable(false), XmlIgnore]
        public bool copyidSpecified
        {
            get =>
                _copyid != null;
            set
            {
                bool shouldExist = value;
                int? stored = this._copyid;
                if (shouldExist == (stored == null))
                {
                    // Making copyid present while unset stores 0, so field 3 goes out as an
                    // explicit 0.
                    this._copyid = value ? new int?(this.copyid) : null;
                }
            }
        }

        /// <summary>
        /// A bool with DataFormat.Default is sent as a varint of 0 or 1.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = "enternow", DataFormat = DataFormat.Default)]
        public bool enternow
        {
            // An unset value reads false, the same as a sent false; only enternowSpecified tells
            // the two apart.
            get =>
                _enternow.GetValueOrDefault();
            set =>
                _enternow = new bool?(value);
        }

        [XmlIgnore, Browsable(false)]
        public bool enternowSpecified
        {
            get =>
                _enternow != null;
            set
            {
                bool shouldExist = value;
                bool? stored = this._enternow;
                // For example, with _enternow null, enternowSpecified = true stores false, so
                // field 4 is then sent as false instead of being omitted.
                if (shouldExist == (stored == null))
                {
                    this._enternow = value ? new bool?(this.enternow) : null;
                }
            }
        }

        /// <summary>
        /// Each method defers to its presence flag, so a fresh instance writes none of the four
        /// fields.
        /// </summary>
        private bool ShouldSerializebattleid() =>
            this.battleidSpecified;

        private bool ShouldSerializecopyid() =>
            this.copyidSpecified;

        private bool ShouldSerializeenternow() =>
            this.enternowSpecified;

        private bool ShouldSerializeid() =>
            this.idSpecified;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
            Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);

        /// <summary>
        /// Clears battleid to null, after which the getter reads 0 and field 2 is skipped.
        /// </summary>
        private void Resetbattleid()
        {
            this.battleidSpecified = false;
        }

        private void Resetcopyid()
        {
            this.copyidSpecified = false;
        }

        private void Resetenternow()
        {
            this.enternowSpecified = false;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }
    }

    /// <summary>
    /// Carries only the id field, so an instance with no id assigned and no extension data writes
    /// no fields.
    /// </summary>
    [ProtoContract(Name = "MessageGetCrossTeamList")]
    [Serializable]
    public class MessageGetCrossTeamList : IExtensible
    {
        private kCopy? _id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public kCopy id
        {
            // An unset id reads as kMessageCopy_GetCrossTeamList_C but is not written until
            // assigned.
            get =>
                _id ?? kCopy.kMessageCopy_GetCrossTeamList_C;
            set =>
                _id = new kCopy?(value);
        }

        [Browsable(false), XmlIgnore]
        public bool idSpecified
        {
            get =>
                _id != null;
            set
            {
                bool shouldExist = value;
                kCopy? stored = this._id;
                if (shouldExist == (stored == null))
                {
                    // Switching presence on stores the default member explicitly, so field 1 is
                    // then serialized.
                    this._id = value ? new kCopy?(this.id) : ((kCopy?)null);
                }
            }
        }

        private bool ShouldSerializeid() =>
            this.idSpecified;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
            Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);

        /// <summary>
        /// Returns id to null; reads still give the default member.
        /// </summary>
        private void Resetid()
        {
            this.idSpecified = false;
        }
    }

    /// <summary>
    /// Combines one optional id with four required fields.
    /// </summary>
    [ProtoContract(Name = "MessageTellRelayServerInfo")]
    [Serializable]
    public class MessageTellRelayServerInfo : IExtensible
    {
        /// <summary>
        /// Equals the int value of the member that id falls back to.
        /// </summary>
        public const int msgIdentifity = (int)kCopy.kMessageCopy_TellRelayServerInfo_S;
        private kCopy? _id;
        /// <summary>
        /// Required fields use plain backing fields with no presence tracking. This is why they
        /// have no Specified, ShouldSerialize or Reset members, and an unset int here simply holds
        /// 0.
        /// </summary>
        private string _rs_addr;
        private int _rs_port;
        private int _physical_fps;
        private int _net_fps;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public kCopy id
        {
            get =>
                _id ?? kCopy.kMessageCopy_TellRelayServerInfo_S;
            set =>
                _id = new kCopy?(value);
        }

        [Browsable(false), XmlIgnore]
        public bool idSpecified
        {
            get =>
                _id != null;
            set
            {
                bool shouldExist = value;
                kCopy? stored = this._id;
                if (shouldExist == (stored == null))
                {
                    this._id = value ? new kCopy?(this.id) : null;
                }
            }
        }

        /// <summary>
        /// Marked required, so protobuf-net does not consult a ShouldSerialize method for it; the
        /// address string is stored exactly as given.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="rs_addr", DataFormat=DataFormat.Default)]
        public string rs_addr
        {
            get =>
                _rs_addr;
            set =>
                _rs_addr = value;
        }

        /// <summary>
        /// Holds 0 until assigned, and no range check is applied to the port value.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="rs_port", DataFormat=DataFormat.TwosComplement)]
        public int rs_port
        {
            get =>
                _rs_port;
            set =>
                _rs_port = value;
        }

        /// <summary>
        /// Both rate fields accept any int. A negative value, stored as two's complement, takes ten
        /// bytes as a varint.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="physical_fps", DataFormat=DataFormat.TwosComplement)]
        public int physical_fps
        {
            get =>
                _physical_fps;
            set =>
                _physical_fps = value;
        }

        [ProtoMember(5, IsRequired=true, Name="net_fps", DataFormat=DataFormat.TwosComplement)]
        public int net_fps
        {
            get =>
                _net_fps;
            set =>
                _net_fps = value;
        }

        /// <summary>
        /// Only id has a presence check; the required fields are written without one.
        /// </summary>
        private bool ShouldSerializeid() =>
            this.idSpecified;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
            Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);

        /// <summary>
        /// Clears only id; the required fields keep their values.
        /// </summary>
        private void Resetid()
        {
            this.idSpecified = false;
        }
    }

    /// <summary>
    /// Carries only the id field and has no msgIdentifity constant.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageGetSecretTeamRequest")]
    public class MessageGetSecretTeamRequest : IExtensible
    {
        private kCopy? _id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public kCopy id
        {
            // An unset id reads as kMessageCopy_GetSecretTeam_C.
            get =>
                _id ?? kCopy.kMessageCopy_GetSecretTeam_C;
            set =>
                _id = new kCopy?(value);
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get =>
                _id != null;
            set
            {
                bool shouldExist = value;
                kCopy? stored = this._id;
                if (shouldExist == (stored == null))
                {
                    // Setting true on an unset id stores the default member; setting false clears
                    // it.
                    this._id = value ? new kCopy?(this.id) : ((kCopy?)null);
                }
            }
        }

        private bool ShouldSerializeid() =>
            this.idSpecified;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
            Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);

        private void Resetid()
        {
            this.idSpecified = false;
        }
    }

    /// <summary>
    /// Carries id plus two floor and battle id pairs, all optional.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageSecretTeamNoti")]
    public class MessageSecretTeamNoti : IExtensible
    {
        /// <summary>
        /// Matches the member id falls back to, kMessageCopy_SecretTeam_S.
        /// </summary>
        public const int msgIdentifity = (int)kCopy.kMessageCopy_SecretTeam_S;
        private kCopy? _id;
        private int? _cur_floor;
        private int? _hitory_floor;
        private int? _cur_battleid;
        private int? _hitory_battleid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kCopy id
        {
            get =>
                _id ?? kCopy.kMessageCopy_SecretTeam_S;
            set =>
                _id = new kCopy?(value);
        }

        [Browsable(false), XmlIgnore]
        public bool idSpecified
        {
            get =>
                _id != null;
            set
            {
                bool shouldExist = value;
                kCopy? stored = this._id;
                if (shouldExist == (stored == null))
                {
                    this._id = value ? new kCopy?(this.id) : ((kCopy?)null);
                }
            }
        }

        /// <summary>
        /// On the wire each field is identified by its number. The Name strings serve schema and
        /// diagnostics, so renumbering breaks compatibility with peers while renaming the property
        /// does not.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "cur_floor", DataFormat = DataFormat.TwosComplement)]
        public int cur_floor
        {
            get
            {
                int? stored;
                stored = this._cur_floor;
                // Yields the stored floor, or 0 when it was never set.
                return (stored == null) ? 0 : stored.GetValueOrDefault();
            }
            set =>
                _cur_floor = new int?(value);
        }

        [XmlIgnore, Browsable(false)]
        public bool cur_floorSpecified
        {
            get =>
                _cur_floor != null;
            set
            {
                bool shouldExist = value;
                int? stored = this._cur_floor;
                if (shouldExist == (stored == null))
                {
                    // Presence on for an unset floor stores 0 explicitly, so field 2 is written as
                    // 0.
                    this._cur_floor = value ? new int?(this.cur_floor) : null;
                }
            }
        }

        [ProtoMember(3, IsRequired = false, Name = "hitory_floor", DataFormat = DataFormat.TwosComplement)]
        public int hitory_floor
        {
            get
            {
                int? stored;
                stored = this._hitory_floor;
                // Reads 0 when unset, which is not the same as a sent 0; check
                // hitory_floorSpecified.
                return (stored == null) ? 0 : stored.GetValueOrDefault();
            }
            set =>
                _hitory_floor = new int?(value);
        }

        [XmlIgnore, Browsable(false)]
        public bool hitory_floorSpecified
        {
            get =>
                _hitory_floor != null;
            set
            {
                bool shouldExist = value;
                int? stored = this._hitory_floor;
                if (shouldExist == (stored == null))
                {
                    this._hitory_floor = value ? new int?(this.hitory_floor) : null;
                }
            }
        }

        [ProtoMember(4, IsRequired = false, Name = "cur_battleid", DataFormat = DataFormat.TwosComplement)]
        public int cur_battleid
        {
            get
            {
                int? stored;
                stored = this._cur_battleid;
                // Reads 0 when unset, as do the other optional ints in this class.
                return (stored == null) ? 0 : stored.GetValueOrDefault();
            }
            set =>
                _cur_battleid = new int?(value);
        }

        [XmlIgnore, Browsable(false)]
        public bool cur_battleidSpecified
        {
            get =>
                _cur_battleid != null;
            set
            {
                bool shouldExist = value;
                int? stored = this._cur_battleid;
                if (shouldExist == (stored == null))
                {
                    this._cur_battleid = value ? new int?(this.cur_battleid) : null;
                }
            }
        }

        [ProtoMember(5, IsRequired = false, Name = "hitory_battleid", DataFormat = DataFormat.TwosComplement)]
        public int hitory_battleid
        {
            get
            {
                int? stored;
                stored = this._hitory_battleid;
                return (stored == null) ? 0 : stored.GetValueOrDefault();
            }
            set =>
                _hitory_battleid = new int?(value);
        }

        [Browsable(false), XmlIgnore]
        public bool hitory_battleidSpecified
        {
            get =>
                _hitory_battleid != null;
            set
            {
                bool shouldExist = value;
                int? stored = this._hitory_battleid;
                if (shouldExist == (stored == null))
                {
                    // Clearing stores null, so field 5 is omitted and the getter falls back to 0.
                    this._hitory_battleid = value ? new int?(this.hitory_battleid) : null;
                }
            }
        }

        /// <summary>
        /// The ShouldSerialize methods are independent of one another, so any subset of the five
        /// fields can be written.
        /// </summary>
        private bool ShouldSerializecur_battleid() =>
            this.cur_battleidSpecified;

        private bool ShouldSerializecur_floor() =>
            this.cur_floorSpecified;

        private bool ShouldSerializehitory_battleid() =>
            this.hitory_battleidSpecified;

        private bool ShouldSerializehitory_floor() =>
            this.hitory_floorSpecified;

        private bool ShouldSerializeid() =>
            this.idSpecified;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
            Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);

        /// <summary>
        /// Each Reset method clears exactly one field, leaving the others unchanged.
        /// </summary>
        private void Resetcur_battleid()
        {
            this.cur_battleidSpecified = false;
        }

        private void Resetcur_floor()
        {
            this.cur_floorSpecified = false;
        }

        private void Resethitory_battleid()
        {
            this.hitory_battleidSpecified = false;
        }

        private void Resethitory_floor()
        {
            this.hitory_floorSpecified = false;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }
    }

    /// <summary>
    /// Carries id, charid, type and teamid, all optional and all sent as two's-complement varints.
    /// </summary>
    [ProtoContract(Name="MessageAskAssistTeamRequest"), Serializable]
    public class MessageAskAssistTeamRequest : IExtensible
    {
        private kCopy? _id;
        private int? _charid;
        private int? _type;
        private int? _teamid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kCopy id
        {
            // An unset id reads as kMessageItem_AskAssistTeam_C, a kCopy member, and there is no
            // msgIdentifity constant.
            get =>
                _id ?? kCopy.kMessageItem_AskAssistTeam_C;
            set =>
                _id = new kCopy?(value);
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get =>
                _id != null;
            set
            {
                bool shouldExist = value;
                kCopy? stored = this._id;
                if (shouldExist == (stored == null))
                {
                    this._id = value ? new kCopy?(this.id) : ((kCopy?)null);
                }
            }
        }

        [ProtoMember(2, IsRequired = false, Name = "charid", DataFormat = DataFormat.TwosComplement)]
        public int charid
        {
            get
            {
                int? stored;
                stored = this._charid;
                // Gives the stored character id, or 0 when unset.
                return (stored == null) ? 0 : stored.GetValueOrDefault();
            }
            set =>
                _charid = new int?(value);
        }

        [Browsable(false), XmlIgnore]
        public bool charidSpecified
        {
            get =>
                _charid != null;
            set
            {
                bool shouldExist = value;
                int? stored = this._charid;
                if (shouldExist == (stored == null))
                {
                    this._charid = value ? new int?(this.charid) : null;
                }
            }
        }

        /// <summary>
        /// type is a plain int, not an enum, so any int value is stored and sent as given.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get
            {
                int? stored;
                stored = this._type;
                return (stored == null) ? 0 : stored.GetValueOrDefault();
            }
            set =>
                _type = new int?(value);
        }

        [Browsable(false), XmlIgnore]
        public bool typeSpecified
        {
            get =>
                _type != null;
            set
            {
                bool shouldExist = value;
                int? stored = this._type;
                if (shouldExist == (stored == null))
                {
                    // Making type present while unset stores 0 and sends it.
                    this._type = value ? new int?(this.type) : null;
                }
            }
        }

        [ProtoMember(4, IsRequired = false, Name = "teamid", DataFormat = DataFormat.TwosComplement)]
        public int teamid
        {
            get
            {
                int? stored;
                stored = this._teamid;
                // Gives the stored team id, or 0 when unset; teamidSpecified shows whether one was
                // set.
                return (stored == null) ? 0 : stored.GetValueOrDefault();
            }
            set =>
                _teamid = new int?(value);
        }

        [Browsable(false), XmlIgnore]
        public bool teamidSpecified
        {
            get =>
                _teamid != null;
            set
            {
                bool shouldExist = value;
                int? stored = this._teamid;
                if (shouldExist == (stored == null))
                {
                    // Flips teamid presence only when the requested state differs from the current
                    // one.
                    this._teamid = value ? new int?(this.teamid) : null;
                }
            }
        }

        /// <summary>
        /// Each method defers to its Specified flag, so unassigned fields are skipped when writing.
        /// </summary>
        private bool ShouldSerializecharid() =>
            this.charidSpecified;

        private bool ShouldSerializeid() =>
            this.idSpecified;

        private bool ShouldSerializeteamid() =>
            this.teamidSpecified;

        private bool ShouldSerializetype() =>
            this.typeSpecified;

        /// <summary>
        /// Keeps unknown wire fields in extensionObject, creating the holder only when asked.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
            Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);

        /// <summary>
        /// Each Reset returns one field to unset through its Specified setter.
        /// </summary>
        private void Resetcharid()
        {
            this.charidSpecified = false;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }

        private void Resetteamid()
        {
            this.teamidSpecified = false;
        }

        private void Resettype()
        {
            this.typeSpecified = false;
        }
    }
}
