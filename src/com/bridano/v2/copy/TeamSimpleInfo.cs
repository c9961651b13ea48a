/*
 * Defines a protobuf-net record that summarises a team. It has five required fields, five optional
 * ones and a repeated vparam list of ints. Required fields use plain backing fields and are always
 * written. Optional fields stay null until assigned and expose a Specified flag read by
 * ShouldSerialize, so absent and default stay distinct. Nothing here checks ranges or relations
 * between fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
    [Serializable, ProtoContract(Name = @"TeamSimpleInfo")]
    public class TeamSimpleInfo : IExtensible
    {
        public TeamSimpleInfo() {}
        
        /// <summary>
        /// Required ints start at 0 and have no Specified flag, so 0 is written whenever the field
        /// was never assigned.
        /// </summary>
        private int _battleid;
        [ProtoMember(1, IsRequired = true, Name = @"battleid", DataFormat = DataFormat.TwosComplement)]
        public int battleid
        {
            get { return _battleid; }
            set { _battleid = value; }
        }
        private int _teamid;
        [ProtoMember(2, IsRequired = true, Name = @"teamid", DataFormat = DataFormat.TwosComplement)]
        public int teamid
        {
            get { return _teamid; }
            set { _teamid = value; }
        }
        private int _captainid;
        [ProtoMember(3, IsRequired = true, Name = @"captainid", DataFormat = DataFormat.TwosComplement)]
        public int captainid
        {
            get { return _captainid; }
            set { _captainid = value; }
        }
        /// <summary>
        /// The only reference-typed required field. It starts null, and unlike zoneName, nothing
        /// here substitutes an empty string.
        /// </summary>
        private string _captainname;
        [ProtoMember(4, IsRequired = true, Name = @"captainname", DataFormat = DataFormat.Default)]
        public string captainname
        {
            get { return _captainname; }
            set { _captainname = value; }
        }
        private int _membercount;
        [ProtoMember(5, IsRequired = true, Name = @"membercount", DataFormat = DataFormat.TwosComplement)]
        public int membercount
        {
            get { return _membercount; }
            set { _membercount = value; }
        }
        private int? _averagefight;
        [ProtoMember(6, IsRequired = false, Name = @"averagefight", DataFormat = DataFormat.TwosComplement)]
        public int averagefight
        {
            // An absent value reads as 0, so callers that must tell a real zero average from a
            // missing one check averagefightSpecified.
            get { return _averagefight ?? default(int); }
            set { _averagefight = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool averagefightSpecified
        {
            get { return _averagefight != null; }
            set
            {
                // Example: with _averagefight null, setting averagefightSpecified to true compares
                // true with true, so the getter's 0 is stored and the field becomes present.
                // Setting it to true again compares true with false and does nothing.
                if (value == (_averagefight == null))
                    _averagefight = value ? averagefight : (int?) null;
            }
        }
        private bool ShouldSerializeaveragefight() { return averagefightSpecified; }
        private void Resetaveragefight() { averagefightSpecified = false; }
        private int? _status;
        [ProtoMember(7, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status
        {
            // status, zoneid and copyid follow the same pattern: each reads as 0 when unset and is
            // written only when assigned or flagged.
            get { return _status ?? default(int); }
            set { _status = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool statusSpecified
        {
            get { return _status != null; }
            set
            {
                if (value == (_status == null))
                    _status = value ? status : (int?) null;
            }
        }
        private bool ShouldSerializestatus() { return statusSpecified; }
        private void Resetstatus() { statusSpecified = false; }
        private int? _zoneid;
        [ProtoMember(8, IsRequired = false, Name = @"zoneid", DataFormat = DataFormat.TwosComplement)]
        public int zoneid
        {
            get { return _zoneid ?? default(int); }
            set { _zoneid = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool zoneidSpecified
        {
            get { return _zoneid != null; }
            set
            {
                if (value == (_zoneid == null))
                    _zoneid = value ? zoneid : (int?) null;
            }
        }
        private bool ShouldSerializezoneid() { return zoneidSpecified; }
        private void Resetzoneid() { zoneidSpecified = false; }
        private int? _copyid;
        [ProtoMember(9, IsRequired = false, Name = @"copyid", DataFormat = DataFormat.TwosComplement)]
        public int copyid
        {
            get { return _copyid ?? default(int); }
            set { _copyid = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool copyidSpecified
        {
            get { return _copyid != null; }
            set
            {
                if (value == (_copyid == null))
                    _copyid = value ? copyid : (int?) null;
            }
        }
        private bool ShouldSerializecopyid() { return copyidSpecified; }
        private void Resetcopyid() { copyidSpecified = false; }
        /// <summary>
        /// The list is readonly and has no setter, so it is never null. It is not marked IsPacked,
        /// so each element goes out as its own field 10 entry, and deserialization appends to the
        /// existing contents.
        /// </summary>
        private readonly List<int> _vparam = new List<int>();
        [ProtoMember(10, Name = @"vparam", DataFormat = DataFormat.TwosComplement)]
        public List<int> vparam
        {
            get { return _vparam; }
        }
  
        private string _zoneName;
        [ProtoMember(11, IsRequired = false, Name = @"zoneName", DataFormat = DataFormat.Default)]
        public string zoneName
        {
            // A null backing field reads as string.Empty, so an empty name and a missing one look
            // the same here. Only zoneNameSpecified tells them apart, and assigning an empty
            // string counts as specified.
            get { return _zoneName ?? string.Empty; }
            set { _zoneName = value; }
        }
        [XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool zoneNameSpecified
        {
            get { return _zoneName != null; }
            set
            {
                if (value == (_zoneName == null))
                    _zoneName = value ? zoneName : (string) null;
            }
        }
        private bool ShouldSerializezoneName() { return zoneNameSpecified; }
        private void ResetzoneName() { zoneNameSpecified = false; }
        private IExtension extensionObject;
        /// <summary>
        /// When createIfMissing is true, lazily creates the store protobuf-net uses for fields this
        /// contract does not declare, so those fields survive a read and rewrite of the record.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
