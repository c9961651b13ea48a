/*
 * Defines the protobuf contract for the copy-end notification. Two required fields, copyid and
 * sucess, come first. After them come optional numbers, flags, a string, one nested AttrKeyValue
 * and several repeated lists, each bound to a fixed field number from 1 to 27. Every optional
 * scalar keeps a nullable backing field, so that "not sent" and "sent as 0 or false" stay
 * distinct; its Specified property, ShouldSerialize method and Reset method all read or clear that
 * one field, and the serializer consults them to decide what goes on the wire. Fields the contract
 * does not know are kept in the extension object when reading.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace com.bridano.v2.copy
{

    [global::ProtoBuf.ProtoContract(Name = @"MessageCopyEndNoti")]
    [global::System.Serializable]
    public class MessageCopyEndNoti : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Integer form of the default that the id getter falls back to, so code that routes
        /// messages by number can match it without building an instance.
        /// </summary>
        public const int msgIdentifity = (int)kCopy.kMessageCopy_CopyEndNoti_CS;
        /// <summary>
        /// Null means field 1 was neither read nor assigned; the getter still reports this
        /// message's own kind in that case, but nothing is written for field 1 until a value is
        /// set.
        /// </summary>
        private kCopy? _id;
        /// <summary>
        /// Required fields use plain ints instead of nullables: they are always written, and a
        /// value of 0 is sent like any other.
        /// </summary>
        private int _copyid;
        private int _sucess;

        /// <summary>
        /// Repeated fields are readonly and exposed without a setter, so the list instance is fixed
        /// for the object's lifetime and callers add items to it in place; an empty list puts
        /// nothing on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _stars = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();

        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _vattr = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();

        /// <summary>
        /// Each nullable below pairs with a Specified property; null means absent, any value
        /// (including 0) means present.
        /// </summary>
        private int? _time;
        private int? _tensec;
        private int? _conhit;
        private int? _nothited;
        private int? _wincharid;
        private int? _losecharid;

        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _gatedrops = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();

        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _pkvkv = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();

        private bool? _ballstar;
        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _ballStarAttr = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();

        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _killmonsters = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();

        private bool? _ballextral;
        private readonly global::System.Collections.Generic.List<CopyIDAttrKeyValue> _ballextraAttr = new global::System.Collections.Generic.List<CopyIDAttrKeyValue>();

        private int? _daycopyscore;
        private int? _floorid;
        private readonly global::System.Collections.Generic.List<int> _realcopyid = new global::System.Collections.Generic.List<int>();

        private com.bridano.v2.character.AttrKeyValue _daycopyprogress;

        private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _checkAttr = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();

        private int? _checkCurrentHP;
        private int? _checkLoseHP;
        private string _diguniqueid;
        private bool? _bfirstpass;
        /// <summary>
        /// Holds fields read from the wire that this contract has no member for, so they can be
        /// written back out; it stays null until the library asks for it with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kCopy id
        {
            // Falls back to this message's own kind, so a message that arrives without field 1
            // still reports the right id.
            get { return _id ?? kCopy.kMessageCopy_CopyEndNoti_CS; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            // Acts only when the requested state differs from the current one. Example: with _id
            // null, setting true evaluates id, gets the default kind and stores it, pinning that
            // value so it is written; setting true again leaves a stored value untouched, and
            // setting false clears it back to null.
            set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
        }
        /// <summary>
        /// Found by name by the serializer, which writes field 1 only when this returns true;
        /// Resetid is the matching hook that clears it.
        /// </summary>
        private bool ShouldSerializeid() => idSpecified;
        private void Resetid() => idSpecified = false;

        /// <summary>
        /// Marked required, so it is always emitted even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int copyid
        {
            get { return _copyid; }
            set { _copyid = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"sucess", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int sucess
        {
            get { return _sucess; }
            set { _sucess = value; }
        }

        /// <summary>
        /// Field 4; each AttrKeyValue is written as its own length-delimited nested message under
        /// the same field number, in list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"stars", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> stars
        {
            get { return _stars; }
        }

        [global::ProtoBuf.ProtoMember(5, Name = @"vattr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> vattr
        {
            get { return _vattr; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int time
        {
            // Returns 0 when absent, so the getter alone cannot tell "unset" from "sent as 0".
            // Example: unset gives time 0 with timeSpecified false, while time = 0 gives time 0
            // with timeSpecified true, and then a zero is written.
            get { return _time ?? default; }
            set { _time = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool timeSpecified
        {
            get { return _time != null; }
            // Setting true on an unset field stores 0 so that it is emitted; setting false drops
            // any stored value.
            set { if (value == (_time == null)) _time = value ? this.time : (int?)null; }
        }
        /// <summary>
        /// Serialization of field 6 is driven by the nullable, not by the value, so a stored 0 is
        /// still sent.
        /// </summary>
        private bool ShouldSerializetime() => timeSpecified;
        private void Resettime() => timeSpecified = false;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"tensec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int tensec
        {
            // Same absent-means-0 rule as time; check tensecSpecified to tell the two apart.
            get { return _tensec ?? default; }
            set { _tensec = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool tensecSpecified
        {
            get { return _tensec != null; }
            set { if (value == (_tensec == null)) _tensec = value ? this.tensec : (int?)null; }
        }
        private bool ShouldSerializetensec() => tensecSpecified;
        private void Resettensec() => tensecSpecified = false;

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"conhit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int conhit
        {
            get { return _conhit ?? default; }
            set { _conhit = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool conhitSpecified
        {
            get { return _conhit != null; }
            set { if (value == (_conhit == null)) _conhit = value ? this.conhit : (int?)null; }
        }
        private bool ShouldSerializeconhit() => conhitSpecified;
        private void Resetconhit() => conhitSpecified = false;

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"nothited", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nothited
        {
            get { return _nothited ?? default; }
            set { _nothited = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nothitedSpecified
        {
            get { return _nothited != null; }
            set { if (value == (_nothited == null)) _nothited = value ? this.nothited : (int?)null; }
        }
        private bool ShouldSerializenothited() => nothitedSpecified;
        private void Resetnothited() => nothitedSpecified = false;

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"wincharid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int wincharid
        {
            // Reads 0 when field 10 was not received; wincharidSpecified tells whether a real
            // value arrived.
            get { return _wincharid ?? default; }
            set { _wincharid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool wincharidSpecified
        {
            get { return _wincharid != null; }
            set { if (value == (_wincharid == null)) _wincharid = value ? this.wincharid : (int?)null; }
        }
        private bool ShouldSerializewincharid() => wincharidSpecified;
        private void Resetwincharid() => wincharidSpecified = false;

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"losecharid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int losecharid
        {
            get { return _losecharid ?? default; }
            set { _losecharid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool losecharidSpecified
        {
            get { return _losecharid != null; }
            set { if (value == (_losecharid == null)) _losecharid = value ? this.losecharid : (int?)null; }
        }
        private bool ShouldSerializelosecharid() => losecharidSpecified;
        private void Resetlosecharid() => losecharidSpecified = false;

        [global::ProtoBuf.ProtoMember(12, Name = @"gatedrops", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> gatedrops
        {
            get { return _gatedrops; }
        }

        [global::ProtoBuf.ProtoMember(13, Name = @"pkvkv", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> pkvkv
        {
            get { return _pkvkv; }
        }

        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"ballstar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool ballstar
        {
            // Reads false when unset; ballstarSpecified distinguishes "sent as false" from "not
            // sent", and a bool is encoded as a varint 0 or 1.
            get { return _ballstar ?? default; }
            set { _ballstar = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ballstarSpecified
        {
            get { return _ballstar != null; }
            // Setting true on an unset flag stores false explicitly so that a false value is
            // emitted.
            set { if (value == (_ballstar == null)) _ballstar = value ? this.ballstar : (bool?)null; }
        }
        private bool ShouldSerializeballstar() => ballstarSpecified;
        private void Resetballstar() => ballstarSpecified = false;

        /// <summary>
        /// Field 15, written only when the list has entries.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, Name = @"ballStarAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> ballStarAttr
        {
            get { return _ballStarAttr; }
        }

        [global::ProtoBuf.ProtoMember(16, Name = @"killmonsters", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> killmonsters
        {
            get { return _killmonsters; }
        }

        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"ballextral", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool ballextral
        {
            // Same false-when-absent rule as ballstar, for field 17.
            get { return _ballextral ?? default; }
            set { _ballextral = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ballextralSpecified
        {
            get { return _ballextral != null; }
            set { if (value == (_ballextral == null)) _ballextral = value ? this.ballextral : (bool?)null; }
        }
        private bool ShouldSerializeballextral() => ballextralSpecified;
        private void Resetballextral() => ballextralSpecified = false;

        [global::ProtoBuf.ProtoMember(18, Name = @"ballextraAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CopyIDAttrKeyValue> ballextraAttr
        {
            // Field 18 holds CopyIDAttrKeyValue items, a different element type from the other
            // repeated fields here.
            get { return _ballextraAttr; }
        }

        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"daycopyscore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int daycopyscore
        {
            // Reads 0 when field 19 was not received.
            get { return _daycopyscore ?? default; }
            set { _daycopyscore = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool daycopyscoreSpecified
        {
            get { return _daycopyscore != null; }
            set { if (value == (_daycopyscore == null)) _daycopyscore = value ? this.daycopyscore : (int?)null; }
        }
        private bool ShouldSerializedaycopyscore() => daycopyscoreSpecified;
        private void Resetdaycopyscore() => daycopyscoreSpecified = false;

        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"floorid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int floorid
        {
            // Reads 0 when field 20 was not received; flooridSpecified tells an absent floor apart
            // from floor 0.
            get { return _floorid ?? default; }
            set { _floorid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool flooridSpecified
        {
            get { return _floorid != null; }
            set { if (value == (_floorid == null)) _floorid = value ? this.floorid : (int?)null; }
        }
        private bool ShouldSerializefloorid() => flooridSpecified;
        private void Resetfloorid() => flooridSpecified = false;

        /// <summary>
        /// Repeated int field 21 in two's-complement varint form: each element gets its own tag,
        /// and a negative element costs ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(21, Name = @"realcopyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> realcopyid
        {
            get { return _realcopyid; }
        }

        /// <summary>
        /// DefaultValue(null) makes null the "absent" state for this nested message: a null
        /// reference writes nothing for field 22.
        /// </summary>
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"daycopyprogress", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public com.bridano.v2.character.AttrKeyValue daycopyprogress
        {
            // No Specified pair here; whether field 22 is present is decided by the reference
            // alone.
            get { return _daycopyprogress; }
            set { _daycopyprogress = value; }
        }

        [global::ProtoBuf.ProtoMember(23, Name = @"checkAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> checkAttr
        {
            // Field 23, filled in place like the other lists.
            get { return _checkAttr; }
        }

        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"checkCurrentHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int checkCurrentHP
        {
            // Reads 0 when unset; use checkCurrentHPSpecified before treating 0 as a real reading.
            get { return _checkCurrentHP ?? default; }
            set { _checkCurrentHP = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool checkCurrentHPSpecified
        {
            get { return _checkCurrentHP != null; }
            set { if (value == (_checkCurrentHP == null)) _checkCurrentHP = value ? this.checkCurrentHP : (int?)null; }
        }
        private bool ShouldSerializecheckCurrentHP() => checkCurrentHPSpecified;
        private void ResetcheckCurrentHP() => checkCurrentHPSpecified = false;

        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"checkLoseHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int checkLoseHP
        {
            // Reads 0 when unset; checkLoseHPSpecified separates "no value" from "0".
            get { return _checkLoseHP ?? default; }
            set { _checkLoseHP = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool checkLoseHPSpecified
        {
            get { return _checkLoseHP != null; }
            set { if (value == (_checkLoseHP == null)) _checkLoseHP = value ? this.checkLoseHP : (int?)null; }
        }
        private bool ShouldSerializecheckLoseHP() => checkLoseHPSpecified;
        private void ResetcheckLoseHP() => checkLoseHPSpecified = false;

        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name = @"diguniqueid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string diguniqueid
        {
            // Never returns null: when the field is absent the getter returns an empty string,
            // while diguniqueidSpecified still reports false.
            get { return _diguniqueid ?? ""; }
            set { _diguniqueid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool diguniqueidSpecified
        {
            get { return _diguniqueid != null; }
            // Presence follows the reference: assigning any non-null string, including an empty
            // one, marks field 26 as present, and assigning null clears it.
            set { if (value == (_diguniqueid == null)) _diguniqueid = value ? this.diguniqueid : (string)null; }
        }
        private bool ShouldSerializediguniqueid() => diguniqueidSpecified;
        private void Resetdiguniqueid() => diguniqueidSpecified = false;

        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"bfirstpass", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bfirstpass
        {
            // Reads false when field 27 is absent.
            get { return _bfirstpass ?? default; }
            set { _bfirstpass = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool bfirstpassSpecified
        {
            get { return _bfirstpass != null; }
            set { if (value == (_bfirstpass == null)) _bfirstpass = value ? this.bfirstpass : (bool?)null; }
        }
        private bool ShouldSerializebfirstpass() => bfirstpassSpecified;
        private void Resetbfirstpass() => bfirstpassSpecified = false;

        /// <summary>
        /// Explicit interface member the library calls to read or create the store for unknown
        /// fields kept in extensionObject.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
