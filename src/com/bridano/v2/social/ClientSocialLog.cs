/*
 * Defines the protobuf-net message for one social log entry: a required kSocialLogType, an
 * optional time, optional fields describing a target character, and an integer param. There are no
 * lists or nested messages. Every optional member uses a nullable backing field whose null state
 * means the tag is omitted. Each is exposed through a value getter that falls back to a default
 * and a Specified property. The extension object keeps any tags this class does not declare, so
 * they are not lost when the message is serialized again.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
namespace com.bridano.v2.social
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ClientSocialLog")]
    public class ClientSocialLog : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required tag 1 has no Specified pair. A new instance holds the enum's zero value and
        /// writes it unless another value is assigned. The value goes on the wire as an integer,
        /// using TwosComplement.
        /// </summary>
        private kSocialLogType _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kSocialLogType type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int? _time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int time
        {
            // Returns 0 when absent; timeSpecified separates that case from a stored 0.
            get { return _time ?? default(int); }
            set { _time = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool timeSpecified
        {
            get { return _time != null; }
            // Changes state only when asked to flip it. Setting true on an absent time stores 0,
            // and setting false on a present time clears it. Asking for the current state does
            // nothing.
            set { if (value == (_time == null)) _time = value ? this.time : (int?)null; }
        }
        private bool ShouldSerializetime() { return timeSpecified; }
        private void Resettime() { timeSpecified = false; }

        private int? _target_charid;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="target_charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int target_charid
        {
            get { return _target_charid ?? default(int); }
            set { _target_charid = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool target_charidSpecified
        {
            get { return _target_charid != null; }
            set { if (value == (_target_charid == null)) _target_charid = value ? this.target_charid : (int?)null; }
        }
        private bool ShouldSerializetarget_charid() { return target_charidSpecified; }
        private void Resettarget_charid() { target_charidSpecified = false; }

        private string _target_charname;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="target_charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string target_charname
        {
            // An unset name reads as an empty string. Assigning null, not "", makes it absent
            // again.
            get { return _target_charname ?? string.Empty; }
            set { _target_charname = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool target_charnameSpecified
        {
            get { return _target_charname != null; }
            set { if (value == (_target_charname == null)) _target_charname = value ? this.target_charname : null; }
        }
        private bool ShouldSerializetarget_charname() { return target_charnameSpecified; }
        private void Resettarget_charname() { target_charnameSpecified = false; }

        /// <summary>
        /// target_charcareer and target_charlevel are independent. Each can be present without the
        /// other and without target_charid.
        /// </summary>
        private int? _target_charcareer;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="target_charcareer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int target_charcareer
        {
            get { return _target_charcareer ?? default(int); }
            set { _target_charcareer = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool target_charcareerSpecified
        {
            get { return _target_charcareer != null; }
            set { if (value == (_target_charcareer == null)) _target_charcareer = value ? this.target_charcareer : (int?)null; }
        }
        private bool ShouldSerializetarget_charcareer() { return target_charcareerSpecified; }
        private void Resettarget_charcareer() { target_charcareerSpecified = false; }

        private int? _target_charlevel;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="target_charlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int target_charlevel
        {
            get { return _target_charlevel ?? default(int); }
            set { _target_charlevel = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool target_charlevelSpecified
        {
            get { return _target_charlevel != null; }
            set { if (value == (_target_charlevel == null)) _target_charlevel = value ? this.target_charlevel : (int?)null; }
        }
        private bool ShouldSerializetarget_charlevel() { return target_charlevelSpecified; }
        private void Resettarget_charlevel() { target_charlevelSpecified = false; }

        /// <summary>
        /// The class fixes no meaning for this integer. Like the other optional members, it is
        /// written only when paramSpecified is true.
        /// </summary>
        private int? _param;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int param
        {
            get { return _param ?? default(int); }
            set { _param = value; }
        }
        [XmlIgnore]
        [Browsable(false)]
        public bool paramSpecified
        {
            get { return _param != null; }
            set { if (value == (_param == null)) _param = value ? this.param : (int?)null; }
        }
        /// <summary>
        /// These private methods are name-matched: the serializer calls ShouldSerializeparam to
        /// decide whether tag 7 goes out, and Resetparam clears the value through the Specified
        /// setter.
        /// </summary>
        private bool ShouldSerializeparam() { return paramSpecified; }
        private void Resetparam() { paramSpecified = false; }

    /// <summary>
    /// Extension store for tags not declared here, kept so that a read-then-write pass preserves
    /// them. It stays null until the helper creates it.
    /// </summary>
    IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
