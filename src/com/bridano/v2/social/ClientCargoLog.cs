/*
 * Defines the protobuf-net message for one cargo log entry: a required cargo id, optional integer
 * and string fields, a list of nested rob log messages and a list of gain entries. Each optional
 * scalar keeps a nullable backing field. Its getter falls back to a default, while the paired
 * Specified property and the name-matched ShouldSerialize and Reset methods report and control
 * whether the value was actually set. The two lists are created with the object and filled in
 * place when a message is read. Tags the class does not declare are kept in the extension object
 * so they are written back out.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;
using com.bridano.v2.character;
namespace com.bridano.v2.social
{
    /// <summary>
    /// The contract name and each member's tag number define the wire layout. Tags, not property
    /// names, identify fields in encoded data, so renumbering a member makes previously encoded
    /// logs land in the wrong property or in the extension store.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ClientCargoLog")]
    public class ClientCargoLog : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required tag 1 has no nullable backing field and no Specified pair. It is written on
        /// every serialization, including a value of 0 on a freshly constructed object.
        /// </summary>
        private int _cargoid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="cargoid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cargoid
        {
            get { return _cargoid; }
            set { _cargoid = value; }
        }
        /// <summary>
        /// A null backing value means tag 2 is absent. The same nullable-plus-Specified arrangement
        /// is repeated for every optional scalar below.
        /// </summary>
        private int? _charid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int charid
        {
            // Reading an absent value yields 0, which cannot be told apart from a stored 0. Check
            // charidSpecified when the difference matters.
            get { return _charid ?? default(int); }
            set { _charid = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool charidSpecified
        {
            get { return _charid != null; }
            // Acts only when the requested state differs from the current one. With _charid null,
            // setting true stores this.charid, which is 0, so 0 is then serialized. With _charid
            // holding 5, setting true changes nothing and setting false clears it back to null.
            set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
        }
        /// <summary>
        /// Both methods follow the name-matched ShouldSerializeX/ResetX convention. The serializer
        /// consults ShouldSerialize before writing tag 2, and Reset returns the member to absent by
        /// way of the Specified setter.
        /// </summary>
        private bool ShouldSerializecharid() { return charidSpecified; }
        private void Resetcharid() { charidSpecified = false; }

        private string _charname;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string charname
        {
            // An unset name reads as an empty string, while assigning "" makes it present and
            // serialized as an empty string. Only charnameSpecified separates the two, and
            // assigning null returns it to absent.
            get { return _charname ?? string.Empty; }
            set { _charname = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool charnameSpecified
        {
            get { return _charname != null; }
            // Setting true on an unset name stores string.Empty through the getter. Setting false
            // discards whatever text was there.
            set { if (value == (_charname == null)) _charname = value ? this.charname : null; }
        }
        private bool ShouldSerializecharname() { return charnameSpecified; }
        private void Resetcharname() { charnameSpecified = false; }

        private int? _starttime;
        /// <summary>
        /// TwosComplement is the plain varint encoding: small non-negative values take few bytes,
        /// but any negative value takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="starttime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int starttime
        {
            get { return _starttime ?? default(int); }
            set { _starttime = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool starttimeSpecified
        {
            get { return _starttime != null; }
            set { if (value == (_starttime == null)) _starttime = value ? this.starttime : (int?)null; }
        }
        private bool ShouldSerializestarttime() { return starttimeSpecified; }
        private void Resetstarttime() { starttimeSpecified = false; }

        private int? _foodstype;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="foodstype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int foodstype
        {
            get { return _foodstype ?? default(int); }
            set { _foodstype = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool foodstypeSpecified
        {
            get { return _foodstype != null; }
            set { if (value == (_foodstype == null)) _foodstype = value ? this.foodstype : (int?)null; }
        }
        private bool ShouldSerializefoodstype() { return foodstypeSpecified; }
        private void Resetfoodstype() { foodstypeSpecified = false; }

        private int? _transportid;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="transportid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int transportid
        {
            get { return _transportid ?? default(int); }
            set { _transportid = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool transportidSpecified
        {
            get { return _transportid != null; }
            set { if (value == (_transportid == null)) _transportid = value ? this.transportid : (int?)null; }
        }
        private bool ShouldSerializetransportid() { return transportidSpecified; }
        private void Resettransportid() { transportidSpecified = false; }

        private int? _state;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int state
        {
            get { return _state ?? default(int); }
            set { _state = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool stateSpecified
        {
            get { return _state != null; }
            set { if (value == (_state == null)) _state = value ? this.state : (int?)null; }
        }
        private bool ShouldSerializestate() { return stateSpecified; }
        private void Resetstate() { stateSpecified = false; }

        private int? _xz_charid;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="xz_charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int xz_charid
        {
            get { return _xz_charid ?? default(int); }
            set { _xz_charid = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool xz_charidSpecified
        {
            get { return _xz_charid != null; }
            set { if (value == (_xz_charid == null)) _xz_charid = value ? this.xz_charid : (int?)null; }
        }
        private bool ShouldSerializexz_charid() { return xz_charidSpecified; }
        private void Resetxz_charid() { xz_charidSpecified = false; }

        private string _xz_charname;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="xz_charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string xz_charname
        {
            get { return _xz_charname ?? string.Empty; }
            set { _xz_charname = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool xz_charnameSpecified
        {
            get { return _xz_charname != null; }
            set { if (value == (_xz_charname == null)) _xz_charname = value ? this.xz_charname : null; }
        }
        private bool ShouldSerializexz_charname() { return xz_charnameSpecified; }
        private void Resetxz_charname() { xz_charnameSpecified = false; }

        /// <summary>
        /// The list is readonly and never null, and there is no setter. Deserialization appends
        /// incoming elements to this existing list, and callers must Clear it to empty it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::com.bridano.v2.social.ClientRobLog> _vroblogs = new global::System.Collections.Generic.List<global::com.bridano.v2.social.ClientRobLog>();
        /// <summary>
        /// Repeated tag 10 writes each element as its own nested message, in list order, and an
        /// empty list writes nothing. Each ClientRobLog may itself carry a ClientCargoLog, so these
        /// two types nest within each other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name="vroblogs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::com.bridano.v2.social.ClientRobLog> vroblogs
        {
            get { return _vroblogs; }
        }

        /// <summary>
        /// Follows the same append-on-read and never-null rules as vroblogs, and entries keep the
        /// order in which they were written.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> _vgain = new global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue>();
        [global::ProtoBuf.ProtoMember(11, Name="vgain", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> vgain
        {
            get { return _vgain; }
        }

        /// <summary>
        /// endtime and starttime are independent optional values; nothing here checks their order
        /// or requires either to be set.
        /// </summary>
        private int? _endtime;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="endtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int endtime
        {
            get { return _endtime ?? default(int); }
            set { _endtime = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool endtimeSpecified
        {
            get { return _endtime != null; }
            set { if (value == (_endtime == null)) _endtime = value ? this.endtime : (int?)null; }
        }
        private bool ShouldSerializeendtime() { return endtimeSpecified; }
        private void Resetendtime() { endtimeSpecified = false; }

        /// <summary>
        /// As with every optional scalar here, assigning 0 still marks gang_gold present and writes
        /// tag 13, unlike leaving it unset.
        /// </summary>
        private int? _gang_gold;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="gang_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gang_gold
        {
            get { return _gang_gold ?? default(int); }
            set { _gang_gold = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool gang_goldSpecified
        {
            get { return _gang_gold != null; }
            set { if (value == (_gang_gold == null)) _gang_gold = value ? this.gang_gold : (int?)null; }
        }
        private bool ShouldSerializegang_gold() { return gang_goldSpecified; }
        private void Resetgang_gold() { gang_goldSpecified = false; }

    /// <summary>
    /// Holds the data of tags this class does not declare, filled while reading so they survive a
    /// read-modify-write round trip. It stays null until something asks for it to be created.
    /// </summary>
    IExtension extensionObject;
    /// <summary>
    /// protobuf-net uses this explicit interface member. With createIfMissing false it can return
    /// null; with true, the helper allocates the store in the field above.
    /// </summary>
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
