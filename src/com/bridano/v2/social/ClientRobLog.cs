/*
 * Defines the protobuf-net message for one rob log entry: a required rob id, an optional nested
 * cargo log, optional integer and string fields and a list of gain entries. Optional scalars use
 * nullable backing fields with Specified properties and name-matched ShouldSerialize and Reset
 * methods. The nested cargo log, by contrast, is present or absent simply by being non-null.
 * Instances appear in ClientCargoLog.vroblogs, and each can in turn hold a ClientCargoLog, so the
 * two types nest.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;
using com.bridano.v2.character;
namespace com.bridano.v2.social
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ClientRobLog")]
    public class ClientRobLog : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required tag 1 is always written, 0 included, and has no Specified pair.
        /// </summary>
        private int _robid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="robid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int robid
        {
            get { return _robid; }
            set { _robid = value; }
        }
        /// <summary>
        /// This reference field has no Specified pair: null means tag 2 is omitted, matching
        /// DefaultValue(null). Any assigned log is written as a length-delimited nested message
        /// that carries its own vroblogs list.
        /// </summary>
        private ClientCargoLog _cargolog;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="cargolog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ClientCargoLog cargolog
        {
            get { return _cargolog; }
            set { _cargolog = value; }
        }
        private int? _charid;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int charid
        {
            // Returns 0 when unset; use charidSpecified to tell that apart from a stored 0.
            get { return _charid ?? default(int); }
            set { _charid = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool charidSpecified
        {
            get { return _charid != null; }
            set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
        }
        private bool ShouldSerializecharid() { return charidSpecified; }
        private void Resetcharid() { charidSpecified = false; }

        private string _charname;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string charname
        {
            // Reads as an empty string when unset, but assigning "" still counts as present and is
            // serialized.
            get { return _charname ?? string.Empty; }
            set { _charname = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool charnameSpecified
        {
            get { return _charname != null; }
            set { if (value == (_charname == null)) _charname = value ? this.charname : null; }
        }
        private bool ShouldSerializecharname() { return charnameSpecified; }
        private void Resetcharname() { charnameSpecified = false; }

        private int? _robtime;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="robtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int robtime
        {
            get { return _robtime ?? default(int); }
            set { _robtime = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool robtimeSpecified
        {
            get { return _robtime != null; }
            set { if (value == (_robtime == null)) _robtime = value ? this.robtime : (int?)null; }
        }
        private bool ShouldSerializerobtime() { return robtimeSpecified; }
        private void Resetrobtime() { robtimeSpecified = false; }

        private int? _result;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result ?? default(int); }
            set { _result = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool resultSpecified
        {
            get { return _result != null; }
            // For example, with _result null, resultSpecified = true stores 0 and makes tag 6
            // serialize. With _result 3, resultSpecified = false resets it to null and the tag is
            // dropped.
            set { if (value == (_result == null)) _result = value ? this.result : (int?)null; }
        }
        private bool ShouldSerializeresult() { return resultSpecified; }
        private void Resetresult() { resultSpecified = false; }

        /// <summary>
        /// The list is get-only and created with the object. Deserialization adds into it, so
        /// merging a second message into the same instance appends to the earlier entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> _vgain = new global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue>();
        [global::ProtoBuf.ProtoMember(7, Name="vgain", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::com.bridano.v2.character.AttrKeyValue> vgain
        {
            get { return _vgain; }
        }

        private int? _gang_gold;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="gang_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
    /// Stores unrecognised tags read from the wire and writes them back out on serialization. It is
    /// allocated only when the helper is asked to create it.
    /// </summary>
    IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
