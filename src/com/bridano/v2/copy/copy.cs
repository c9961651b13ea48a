/*
 * Holds protobuf-net message contracts for the copy namespace, each read and written by field tag
 * as given in its ProtoMember attributes. Every class keeps a kCopy id. When the id was never set,
 * it reads back as a fixed kCopy constant, so a message still reports its own kind even if the
 * wire carried no id. Optional scalars are stored as Nullable values: the getter falls back to a
 * default, the setter marks the field present, and a paired Specified property with
 * ShouldSerialize and Reset methods exposes or clears that presence. Each class also holds an
 * extension object for fields it does not declare, and list fields are read-only collections
 * filled in place.
 */
using com.bridano.v2.character;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.copy
{
    /// <summary>
    /// Carries five optional integers and a repeated attribute list beside its id. Any optional
    /// field that is never assigned stays out of the encoded message and reads as 0 on the
    /// receiving side.
    /// </summary>
    [ProtoContract(Name="MessageCheckWaiGuaNoti"), Serializable]
    public class MessageCheckWaiGuaNoti : IExtensible
    {
        /// <summary>
        /// The message number as an int. It comes from the same kCopy value the id getter falls
        /// back to, so a fresh instance agrees whether code routes by this constant or by reading
        /// id.
        /// </summary>
        public const int msgIdentifity = (int)kCopy.kMessageCopy_CheckWaiGua_CS;
        /// <summary>
        /// A null here means the id was neither set locally nor present in decoded data. The public
        /// getter hides that by returning this class's own kCopy constant.
        /// </summary>
        private System.Nullable<kCopy> _id;
        /// <summary>
        /// These nullable backing fields track presence apart from value. Null means not specified
        /// and keeps the field out of the output. A stored 0 is an explicit zero and is written.
        /// </summary>
        private System.Nullable<int> _type;
        private System.Nullable<int> _value;
        private System.Nullable<int> _param1;
        private System.Nullable<int> _param2;
        private System.Nullable<int> _param3;
        /// <summary>
        /// Readonly and created with the instance, so vattr is never null. Deserialization and
        /// callers add entries to this same list rather than replacing it.
        /// </summary>
        private readonly List<AttrKeyValue> _vattr = new List<AttrKeyValue>();
        /// <summary>
        /// Holds fields from the wire that match no ProtoMember in this class. It stays null until
        /// the extension helper is asked to create it.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through IExtensible. The
        /// field is passed by ref so the helper can store a newly created extension back into this
        /// instance.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tag 1, encoded as a plain varint (TwosComplement). A negative enum value would therefore
        /// take ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kCopy id
        {
            get
            {
                System.Nullable<kCopy> stored = this._id;
                // Example: on a new instance _id is null, so this returns
                // kMessageCopy_CheckWaiGua_CS. After decoding a message that carried another kCopy
                // value, that value is returned instead.
                return (stored == null) ? kCopy.kMessageCopy_CheckWaiGua_CS : stored.Value;
            }
            set
            {
                // Any assignment makes the field present, even assigning the fallback constant
                // itself. idSpecified then turns true and id will be serialized.
                this._id = value;
            }
        }

        /// <summary>
        /// Reports whether id holds a stored value. XmlIgnore keeps it from being written as an XML
        /// element of its own, and Browsable(false) hides it from property grids.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public bool idSpecified
        {
            get
            {
                System.Nullable<kCopy> stored = this._id;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<kCopy> stored = this._id;
                // Acts only when the requested state differs from the current one. Setting true on
                // a field that is already present keeps its value rather than resetting it.
                if (shouldExist != (stored != null))
                {
                    MessageCheckWaiGuaNoti self;
                    if (value)
                    {
                        self = this;
                        // self is this same instance. The id getter still sees null at this point,
                        // so the fallback constant is stored. Example: on a fresh instance,
                        // idSpecified = true pins id to kMessageCopy_CheckWaiGua_CS and makes it
                        // serialize.
                        self._id = new System.Nullable<kCopy>(this.id);
                    }
                    else
                    {
                        // An empty Nullable drops the stored value. A later read of id returns the
                        // fallback constant, not the value that was cleared.
                        this._id = new System.Nullable<kCopy>();
                    }
                }
            }
        }

        /// <summary>
        /// Follows the ShouldSerialize naming pattern that serializers and designers find by
        /// reflection, which is why it can stay private. It reports the same flag as idSpecified.
        /// </summary>
        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        /// <summary>
        /// Reset partner of ShouldSerializeid. It returns id to absent by going through the
        /// Specified setter.
        /// </summary>
        private void Resetid()
        {
            this.idSpecified = false;
        }

        /// <summary>
        /// Tag 2. An unsent type reads as 0, so it cannot be told apart from an explicit 0 without
        /// checking typeSpecified.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get
            {
                System.Nullable<int> stored = this._type;
                return ((stored == null) ? 0 : stored.Value);
            }
            set
            {
                // Assigning 0 still marks type present, so it is written. To leave it out, set
                // typeSpecified to false instead.
                this._type = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool typeSpecified
        {
            get
            {
                System.Nullable<int> stored = this._type;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<int> stored = this._type;
                // When the state is unchanged this does nothing. Only a switch between present and
                // absent rewrites _type.
                if (shouldExist != (stored != null))
                {
                    MessageCheckWaiGuaNoti self;
                    if (value)
                    {
                        self = this;
                        // Stores whatever type currently reads, which is 0 when moving from
                        // absent. Enabling presence this way never invents a value.
                        self._type = new System.Nullable<int>(this.type);
                    }
                    else
                    {
                        this._type = new System.Nullable<int>();
                    }
                }
            }
        }

        private bool ShouldSerializetype()
        {
            return this.typeSpecified;
        }

        private void Resettype()
        {
            this.typeSpecified = false;
        }

        /// <summary>
        /// Tag 3, with the same absent-reads-0 rule. The property is named value, like the setter
        /// keyword. Inside setters, this.value means this property and a bare value means the
        /// argument being assigned.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="value", DataFormat=DataFormat.TwosComplement)]
        public int value
        {
            get
            {
                System.Nullable<int> stored = this._value;
                return ((stored == null) ? 0 : stored.Value);
            }
            set
            {
                // Here the bare value is the int argument, and storing it marks the field present.
                this._value = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool valueSpecified
        {
            get
            {
                System.Nullable<int> stored = this._value;
                return stored != null;
            }
            set
            {
                // In this setter the bare value is the bool handed to valueSpecified, not the int
                // property.
                bool shouldExist = value;
                System.Nullable<int> stored = this._value;
                if (shouldExist != (stored != null))
                {
                    MessageCheckWaiGuaNoti self;
                    if (value)
                    {
                        self = this;
                        // this.value reads the int property, which gives 0 when coming from
                        // absent.
                        self._value = new System.Nullable<int>(this.value);
                    }
                    else
                    {
                        this._value = new System.Nullable<int>();
                    }
                }
            }
        }

        /// <summary>
        /// Lets reflection-driven serializers skip value while _value is null.
        /// </summary>
        private bool ShouldSerializevalue()
        {
            return this.valueSpecified;
        }

        private void Resetvalue()
        {
            this.valueSpecified = false;
        }

        /// <summary>
        /// Tag 4. param1, param2 and param3 use tags 4, 5 and 6, whatever order their members are
        /// declared in within the class.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="param1", DataFormat=DataFormat.TwosComplement)]
        public int param1
        {
            get
            {
                System.Nullable<int> stored = this._param1;
                return ((stored == null) ? 0 : stored.Value);
            }
            set
            {
                // Storing the argument marks param1 present, so even 0 is sent.
                this._param1 = value;
            }
        }

        [Browsable(false), XmlIgnore]
        public bool param1Specified
        {
            get
            {
                System.Nullable<int> stored = this._param1;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<int> stored = this._param1;
                if (shouldExist != (stored != null))
                {
                    MessageCheckWaiGuaNoti self;
                    if (value)
                    {
                        self = this;
                        // Worked case: param1 = 5, then param1Specified = false clears it to
                        // absent. Setting param1Specified = true afterwards stores 0, not 5,
                        // because the getter now returns the default.
                        self._param1 = new System.Nullable<int>(this.param1);
                    }
                    else
                    {
                        this._param1 = new System.Nullable<int>();
                    }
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
        /// Declared before param2 itself. Member order in the class does not affect encoding, which
        /// follows the ProtoMember tag numbers.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool param2Specified
        {
            get
            {
                System.Nullable<int> stored = this._param2;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<int> stored = this._param2;
                if (shouldExist != (stored != null))
                {
                    MessageCheckWaiGuaNoti self;
                    if (value)
                    {
                        self = this;
                        // Copies the current reading of param2, which is 0 whenever _param2 was
                        // null.
                        self._param2 = new System.Nullable<int>(this.param2);
                    }
                    else
                    {
                        this._param2 = new System.Nullable<int>();
                    }
                }
            }
        }

        private bool ShouldSerializeparam2()
        {
            return this.param2Specified;
        }

        /// <summary>
        /// Clears param2 to absent, so the next read returns 0 and tag 5 is omitted.
        /// </summary>
        private void Resetparam2()
        {
            this.param2Specified = false;
        }

        /// <summary>
        /// Tag 5. Reads as 0 while absent.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="param2", DataFormat=DataFormat.TwosComplement)]
        public int param2
        {
            get
            {
                System.Nullable<int> stored = this._param2;
                return ((stored == null) ? 0 : stored.Value);
            }
            set
            {
                this._param2 = value;
            }
        }

        /// <summary>
        /// Presence flag for param3, declared before the property it governs, like param2Specified.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public bool param3Specified
        {
            get
            {
                System.Nullable<int> stored = this._param3;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<int> stored = this._param3;
                if (shouldExist != (stored != null))
                {
                    MessageCheckWaiGuaNoti self;
                    if (value)
                    {
                        self = this;
                        // Moving from absent stores 0, the getter's fallback.
                        self._param3 = new System.Nullable<int>(this.param3);
                    }
                    else
                    {
                        this._param3 = new System.Nullable<int>();
                    }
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
        /// Tag 6, the last scalar in this message. Reads as 0 while absent.
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="param3", DataFormat=DataFormat.TwosComplement)]
        public int param3
        {
            get
            {
                System.Nullable<int> stored = this._param3;
                return ((stored == null) ? 0 : stored.Value);
            }
            set
            {
                this._param3 = value;
            }
        }

        /// <summary>
        /// Tag 7. It has no IsRequired flag and a list type, so each AttrKeyValue is written as its
        /// own repeated entry. An empty list adds nothing to the encoded message.
        /// </summary>
        [ProtoMember(7, Name="vattr", DataFormat=DataFormat.Default)]
        public List<AttrKeyValue> vattr
        {
            get
            {
                // Returns the live list, not a copy. Entries a caller adds go straight into the
                // next serialization.
                return this._vattr;
            }
        }
    }
}

namespace com.bridano.v2.copy
{
    /// <summary>
    /// Notification holding an opponent character id, an opponent band id and a kOfflinePKType.
    /// Each is optional and falls back to a default when read.
    /// </summary>
    [ProtoContract(Name="MessageOfflinePKNoti"), Serializable]
    public class MessageOfflinePKNoti : IExtensible
    {
        /// <summary>
        /// Same kCopy value the id getter returns when _id is null.
        /// </summary>
        public const int msgIdentifity = (int)kCopy.kMessageCopy_OfflinePKNoti_S;
        private System.Nullable<kCopy> _id;
        private System.Nullable<int> _opp_charid;
        /// <summary>
        /// The mode field uses its own enum. While absent, the getter reports kOfflinePKType_JJC.
        /// </summary>
        private System.Nullable<kOfflinePKType> _type;
        private System.Nullable<int> _opp_bandid;
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kCopy id
        {
            get
            {
                System.Nullable<kCopy> stored = this._id;
                // A fresh instance reports kMessageCopy_OfflinePKNoti_S here, while idSpecified is
                // still false.
                return (stored == null) ? kCopy.kMessageCopy_OfflinePKNoti_S : stored.Value;
            }
            set
            {
                this._id = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                System.Nullable<kCopy> stored = this._id;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<kCopy> stored = this._id;
                if (shouldExist != (stored != null))
                {
                    MessageOfflinePKNoti self;
                    if (value)
                    {
                        self = this;
                        // Stores the fallback constant when moving from absent, making it explicit
                        // on the wire.
                        self._id = new System.Nullable<kCopy>(this.id);
                    }
                    else
                    {
                        this._id = new System.Nullable<kCopy>();
                    }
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

        /// <summary>
        /// Tag 2. An absent opp_charid reads as 0, which looks the same as a sent 0 unless
        /// opp_charidSpecified is checked.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="opp_charid", DataFormat=DataFormat.TwosComplement)]
        public int opp_charid
        {
            get
            {
                System.Nullable<int> stored = this._opp_charid;
                return ((stored == null) ? 0 : stored.Value);
            }
            set
            {
                this._opp_charid = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool opp_charidSpecified
        {
            get
            {
                System.Nullable<int> stored = this._opp_charid;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<int> stored = this._opp_charid;
                if (shouldExist != (stored != null))
                {
                    MessageOfflinePKNoti self;
                    if (value)
                    {
                        self = this;
                        // Copies the getter's result, which is 0 if the opponent id was absent.
                        self._opp_charid = new System.Nullable<int>(this.opp_charid);
                    }
                    else
                    {
                        this._opp_charid = new System.Nullable<int>();
                    }
                }
            }
        }

        private bool ShouldSerializeopp_charid()
        {
            return this.opp_charidSpecified;
        }

        private void Resetopp_charid()
        {
            this.opp_charidSpecified = false;
        }

        /// <summary>
        /// Tag 3 carries the enum as a varint of its underlying number.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement)]
        public kOfflinePKType type
        {
            get
            {
                System.Nullable<kOfflinePKType> stored = this._type;
                // Example: a fresh instance reports type == kOfflinePKType_JJC while typeSpecified
                // is false, so nothing is written for tag 3.
                return ((stored == null) ? kOfflinePKType.kOfflinePKType_JJC : stored.Value);
            }
            set
            {
                this._type = value;
            }
        }

        [Browsable(false), XmlIgnore]
        public bool typeSpecified
        {
            get
            {
                System.Nullable<kOfflinePKType> stored = this._type;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<kOfflinePKType> stored = this._type;
                if (shouldExist != (stored != null))
                {
                    MessageOfflinePKNoti self;
                    if (value)
                    {
                        self = this;
                        // Turning presence on from absent stores kOfflinePKType_JJC explicitly.
                        self._type = new System.Nullable<kOfflinePKType>(this.type);
                    }
                    else
                    {
                        this._type = new System.Nullable<kOfflinePKType>();
                    }
                }
            }
        }

        private bool ShouldSerializetype()
        {
            return this.typeSpecified;
        }

        private void Resettype()
        {
            this.typeSpecified = false;
        }

        /// <summary>
        /// Presence flag for opp_bandid. It is declared ahead of the property, which has no effect
        /// on tag order.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public bool opp_bandidSpecified
        {
            get
            {
                System.Nullable<int> stored = this._opp_bandid;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<int> stored = this._opp_bandid;
                if (shouldExist != (stored != null))
                {
                    MessageOfflinePKNoti self;
                    if (value)
                    {
                        self = this;
                        // Moving from absent stores 0.
                        self._opp_bandid = new System.Nullable<int>(this.opp_bandid);
                    }
                    else
                    {
                        this._opp_bandid = new System.Nullable<int>();
                    }
                }
            }
        }

        private bool ShouldSerializeopp_bandid()
        {
            return this.opp_bandidSpecified;
        }

        private void Resetopp_bandid()
        {
            this.opp_bandidSpecified = false;
        }

        /// <summary>
        /// Tag 4. Reads as 0 until assigned or decoded.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="opp_bandid", DataFormat=DataFormat.TwosComplement)]
        public int opp_bandid
        {
            get
            {
                System.Nullable<int> stored = this._opp_bandid;
                return ((stored == null) ? 0 : stored.Value);
            }
            set
            {
                this._opp_bandid = value;
            }
        }
    }
}

namespace com.bridano.v2.copy
{
    /// <summary>
    /// Message carrying a copyid and a current_gate beside its id. Both are optional, and a
    /// receiver sees 0 for either one the sender left unset.
    /// </summary>
    [ProtoContract(Name="MessageEnterSingleXXCopyNoti"), Serializable]
    public class MessageEnterSingleXXCopyNoti : IExtensible
    {
        /// <summary>
        /// Matches the fallback the id getter uses for this class.
        /// </summary>
        public const int msgIdentifity = (int)kCopy.kMessageCopy_EnterSingleXXCopyNoti_CS;
        private System.Nullable<kCopy> _id;
        private System.Nullable<int> _copyid;
        private System.Nullable<int> _current_gate;
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kCopy id
        {
            get
            {
                System.Nullable<kCopy> stored = this._id;
                // Falls back to kMessageCopy_EnterSingleXXCopyNoti_CS when no id was set or
                // decoded.
                return (stored == null) ? kCopy.kMessageCopy_EnterSingleXXCopyNoti_CS : stored.Value;
            }
            set
            {
                this._id = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                System.Nullable<kCopy> stored = this._id;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<kCopy> stored = this._id;
                if (shouldExist != (stored != null))
                {
                    MessageEnterSingleXXCopyNoti self;
                    if (value)
                    {
                        self = this;
                        self._id = new System.Nullable<kCopy>(this.id);
                    }
                    else
                    {
                        this._id = new System.Nullable<kCopy>();
                    }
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

        /// <summary>
        /// Tag 2. An unset copyid reads as 0.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="copyid", DataFormat=DataFormat.TwosComplement)]
        public int copyid
        {
            get
            {
                System.Nullable<int> stored = this._copyid;
                return ((stored == null) ? 0 : stored.Value);
            }
            set
            {
                this._copyid = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool copyidSpecified
        {
            get
            {
                System.Nullable<int> stored = this._copyid;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<int> stored = this._copyid;
                if (shouldExist != (stored != null))
                {
                    MessageEnterSingleXXCopyNoti self;
                    if (value)
                    {
                        self = this;
                        // Moving from absent stores 0 as an explicit copyid.
                        self._copyid = new System.Nullable<int>(this.copyid);
                    }
                    else
                    {
                        this._copyid = new System.Nullable<int>();
                    }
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
        /// Tag 3. An unset current_gate reads as 0, so a sent 0 needs current_gateSpecified to tell
        /// the two apart.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="current_gate", DataFormat=DataFormat.TwosComplement)]
        public int current_gate
        {
            get
            {
                System.Nullable<int> stored = this._current_gate;
                return ((stored == null) ? 0 : stored.Value);
            }
            set
            {
                // Any assignment, including 0, makes current_gate present.
                this._current_gate = value;
            }
        }

        [Browsable(false), XmlIgnore]
        public bool current_gateSpecified
        {
            get
            {
                System.Nullable<int> stored = this._current_gate;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<int> stored = this._current_gate;
                if (shouldExist != (stored != null))
                {
                    MessageEnterSingleXXCopyNoti self;
                    if (value)
                    {
                        self = this;
                        // Copies the getter's fallback of 0 when switching from absent.
                        self._current_gate = new System.Nullable<int>(this.current_gate);
                    }
                    else
                    {
                        this._current_gate = new System.Nullable<int>();
                    }
                }
            }
        }

        private bool ShouldSerializecurrent_gate()
        {
            return this.current_gateSpecified;
        }

        /// <summary>
        /// Clears current_gate so tag 3 is left out of the next encoding.
        /// </summary>
        private void Resetcurrent_gate()
        {
            this.current_gateSpecified = false;
        }
    }
}

namespace com.bridano.v2.copy
{
    /// <summary>
    /// Request carrying only its id. Until id or idSpecified is assigned, a fresh instance writes
    /// no declared fields at all.
    /// </summary>
    [ProtoContract(Name="MessageGetPetCopyRequet"), Serializable]
    public class MessageGetPetCopyRequet : IExtensible
    {
        private System.Nullable<kCopy> _id;
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                System.Nullable<kCopy> stored = this._id;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<kCopy> stored = this._id;
                if (shouldExist != (stored != null))
                {
                    MessageGetPetCopyRequet self;
                    if (value)
                    {
                        self = this;
                        // self is this instance. Moving from absent stores the getter's fallback,
                        // kMessageCopy_GetPetCopyReq_C.
                        self._id = new System.Nullable<kCopy>(this.id);
                    }
                    else
                    {
                        this._id = new System.Nullable<kCopy>();
                    }
                }
            }
        }

        /// <summary>
        /// Reports presence through idSpecified, so a reflection-driven serializer skips tag 1
        /// while _id is null.
        /// </summary>
        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kCopy id
        {
            get
            {
                System.Nullable<kCopy> stored = this._id;
                // Example: new MessageGetPetCopyRequet().id returns kMessageCopy_GetPetCopyReq_C
                // even though nothing is stored.
                return ((stored == null) ? kCopy.kMessageCopy_GetPetCopyReq_C : stored.Value);
            }
            set
            {
                this._id = value;
            }
        }
    }
}

namespace com.bridano.v2.copy
{
    /// <summary>
    /// Mixes required and optional fields. Four plain ints are marked IsRequired, so they have no
    /// Specified pair and are written even when 0. copy_level, copy_energy and icon_info follow the
    /// nullable presence pattern instead.
    /// </summary>
    [ProtoContract(Name="MessagePetCopyInfoNoti"), Serializable]
    public class MessagePetCopyInfoNoti : IExtensible
    {
        public const int msgIdentifity = (int)kCopy.kMessageCopy_PetCopyInfoNoti_S;
        private System.Nullable<kCopy> _id;
        /// <summary>
        /// Plain int with no presence tracking. A fresh instance holds 0, and that 0 is sent
        /// because the member is required.
        /// </summary>
        private int _copyid;
        /// <summary>
        /// Readonly and never null, so tag 3 is filled by adding to this list.
        /// </summary>
        private readonly List<AttrKeyValue> _vattr = new List<AttrKeyValue>();
        private int _monster_count;
        private int _boss_show_count;
        private int _boss_count;
        private System.Nullable<int> _copy_level;
        private System.Nullable<int> _copy_energy;
        private System.Nullable<int> _icon_info;
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kCopy id
        {
            get
            {
                System.Nullable<kCopy> stored = this._id;
                return ((stored == null) ? kCopy.kMessageCopy_PetCopyInfoNoti_S : stored.Value);
            }
            set
            {
                this._id = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                System.Nullable<kCopy> stored = this._id;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<kCopy> stored = this._id;
                if (shouldExist != (stored != null))
                {
                    MessagePetCopyInfoNoti self;
                    if (value)
                    {
                        self = this;
                        self._id = new System.Nullable<kCopy>(this.id);
                    }
                    else
                    {
                        this._id = new System.Nullable<kCopy>();
                    }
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

        /// <summary>
        /// Tag 2, required. The value is written on every serialization with no presence check.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="copyid", DataFormat=DataFormat.TwosComplement)]
        public int copyid
        {
            get
            {
                return this._copyid;
            }
            set
            {
                this._copyid = value;
            }
        }

        /// <summary>
        /// Tag 3, repeated. An empty list writes nothing, and the getter returns the live list.
        /// </summary>
        [ProtoMember(3, Name="vattr", DataFormat=DataFormat.Default)]
        public List<AttrKeyValue> vattr
        {
            get
            {
                return this._vattr;
            }
        }

        /// <summary>
        /// Tag 4, required. It lacks a Specified pair, so 0 and unset look the same.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="monster_count", DataFormat=DataFormat.TwosComplement)]
        public int monster_count
        {
            get
            {
                return this._monster_count;
            }
            set
            {
                this._monster_count = value;
            }
        }

        /// <summary>
        /// Tag 5, required. It is written on every serialization.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name="boss_show_count", DataFormat=DataFormat.TwosComplement)]
        public int boss_show_count
        {
            get
            {
                return this._boss_show_count;
            }
            set
            {
                this._boss_show_count = value;
            }
        }

        /// <summary>
        /// Tag 6, required. Its backing field is a plain int like the other required counts.
        /// </summary>
        [ProtoMember(6, IsRequired=true, Name="boss_count", DataFormat=DataFormat.TwosComplement)]
        public int boss_count
        {
            get
            {
                return this._boss_count;
            }
            set
            {
                this._boss_count = value;
            }
        }

        /// <summary>
        /// Tag 7, optional. It reads as 0 while _copy_level is null.
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="copy_level", DataFormat=DataFormat.TwosComplement)]
        public int copy_level
        {
            get
            {
                System.Nullable<int> stored = this._copy_level;
                return ((stored == null) ? 0 : stored.Value);
            }
            set
            {
                this._copy_level = value;
            }
        }

        [Browsable(false), XmlIgnore]
        public bool copy_levelSpecified
        {
            get
            {
                System.Nullable<int> stored = this._copy_level;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<int> stored = this._copy_level;
                if (shouldExist != (stored != null))
                {
                    MessagePetCopyInfoNoti self;
                    if (value)
                    {
                        self = this;
                        // Moving from absent stores 0 as an explicit copy_level.
                        self._copy_level = new System.Nullable<int>(this.copy_level);
                    }
                    else
                    {
                        this._copy_level = new System.Nullable<int>();
                    }
                }
            }
        }

        private bool ShouldSerializecopy_level()
        {
            return this.copy_levelSpecified;
        }

        private void Resetcopy_level()
        {
            this.copy_levelSpecified = false;
        }

        /// <summary>
        /// Declared before copy_energy. Encoding follows tag numbers, not member order.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public bool copy_energySpecified
        {
            get
            {
                System.Nullable<int> stored = this._copy_energy;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<int> stored = this._copy_energy;
                if (shouldExist != (stored != null))
                {
                    MessagePetCopyInfoNoti self;
                    if (value)
                    {
                        self = this;
                        // Copies the getter's fallback of 0 when switching from absent.
                        self._copy_energy = new System.Nullable<int>(this.copy_energy);
                    }
                    else
                    {
                        this._copy_energy = new System.Nullable<int>();
                    }
                }
            }
        }

        private bool ShouldSerializecopy_energy()
        {
            return this.copy_energySpecified;
        }

        private void Resetcopy_energy()
        {
            this.copy_energySpecified = false;
        }

        /// <summary>
        /// Presence flag for icon_info, which is tag 9.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool icon_infoSpecified
        {
            get
            {
                System.Nullable<int> stored = this._icon_info;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<int> stored = this._icon_info;
                if (shouldExist != (stored != null))
                {
                    MessagePetCopyInfoNoti self;
                    if (value)
                    {
                        self = this;
                        // Moving from absent stores 0 as an explicit icon_info.
                        self._icon_info = new System.Nullable<int>(this.icon_info);
                    }
                    else
                    {
                        this._icon_info = new System.Nullable<int>();
                    }
                }
            }
        }

        private bool ShouldSerializeicon_info()
        {
            return this.icon_infoSpecified;
        }

        private void Reseticon_info()
        {
            this.icon_infoSpecified = false;
        }

        /// <summary>
        /// Tag 8, optional. It reads as 0 until assigned or decoded.
        /// </summary>
        [ProtoMember(8, IsRequired=false, Name="copy_energy", DataFormat=DataFormat.TwosComplement)]
        public int copy_energy
        {
            get
            {
                System.Nullable<int> stored = this._copy_energy;
                return ((stored == null) ? 0 : stored.Value);
            }
            set
            {
                this._copy_energy = value;
            }
        }

        /// <summary>
        /// Tag 9, optional. Assigning any value, 0 included, makes it present.
        /// </summary>
        [ProtoMember(9, IsRequired=false, Name="icon_info", DataFormat=DataFormat.TwosComplement)]
        public int icon_info
        {
            get
            {
                System.Nullable<int> stored = this._icon_info;
                return ((stored == null) ? 0 : stored.Value);
            }
            set
            {
                this._icon_info = value;
            }
        }
    }
}

namespace com.bridano.v2.copy
{
    /// <summary>
    /// Request with an id and an optional free_refresh int. free_refresh is sent only after it is
    /// assigned or enabled through free_refreshSpecified.
    /// </summary>
    [ProtoContract(Name="MessageRefreshPetCopyRequet"), Serializable]
    public class MessageRefreshPetCopyRequet : IExtensible
    {
        private System.Nullable<kCopy> _id;
        private System.Nullable<int> _free_refresh;
        private IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [Browsable(false), XmlIgnore]
        public bool idSpecified
        {
            get
            {
                System.Nullable<kCopy> stored = this._id;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<kCopy> stored = this._id;
                if (shouldExist != (stored != null))
                {
                    MessageRefreshPetCopyRequet self;
                    if (value)
                    {
                        self = this;
                        // Stores kMessageCopy_RefreshPetCopyReq_C when switching from absent,
                        // since the getter falls back to it.
                        self._id = new System.Nullable<kCopy>(this.id);
                    }
                    else
                    {
                        this._id = new System.Nullable<kCopy>();
                    }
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

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kCopy id
        {
            get
            {
                System.Nullable<kCopy> stored = this._id;
                // Example: with nothing set, id reads kMessageCopy_RefreshPetCopyReq_C and
                // idSpecified is false.
                return ((stored == null) ? kCopy.kMessageCopy_RefreshPetCopyReq_C : stored.Value);
            }
            set
            {
                this._id = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool free_refreshSpecified
        {
            get
            {
                System.Nullable<int> stored = this._free_refresh;
                return stored != null;
            }
            set
            {
                bool shouldExist = value;
                System.Nullable<int> stored = this._free_refresh;
                if (shouldExist != (stored != null))
                {
                    MessageRefreshPetCopyRequet self;
                    if (value)
                    {
                        self = this;
                        // Moving from absent stores 0 as an explicit free_refresh.
                        self._free_refresh = new System.Nullable<int>(this.free_refresh);
                    }
                    else
                    {
                        this._free_refresh = new System.Nullable<int>();
                    }
                }
            }
        }

        private bool ShouldSerializefree_refresh()
        {
            return this.free_refreshSpecified;
        }

        private void Resetfree_refresh()
        {
            this.free_refreshSpecified = false;
        }

        /// <summary>
        /// Tag 2. An absent free_refresh reads as 0, the same as an explicit 0 unless
        /// free_refreshSpecified is checked.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="free_refresh", DataFormat=DataFormat.TwosComplement)]
        public int free_refresh
        {
            get
            {
                System.Nullable<int> stored = this._free_refresh;
                return ((stored == null) ? 0 : stored.Value);
            }
            set
            {
                // Any assignment marks free_refresh present, so it is written even when 0.
                this._free_refresh = value;
            }
        }
    }
}
