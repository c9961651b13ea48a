/*
 * Defines the protobuf-net message ClientGangGeneralInfo with eighteen tags: a required int,
 * optional strings, ints, a bool and a kGangType enum, plus repeated int and AttrKeyValue lists.
 * Each optional scalar uses a nullable or reference backing field, so not sent stays distinct from
 * 0, false, an empty string or the default enum. The public getter hides this by substituting a
 * fallback, while the Specified property and the ShouldSerialize and Reset methods all read that
 * same field. protobuf-net consults ShouldSerialize before writing each optional tag, so clearing
 * Specified keeps a value off the wire. Repeated fields are fixed list instances filled in place,
 * and unknown tags are kept in the extension object.
 */
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;
using com.bridano.v2.character;
namespace com.bridano.v2.gang
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "ClientGangGeneralInfo")]
    public class ClientGangGeneralInfo : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Tag 1 is required and held in a plain int, so it is always written, 0 included, and has
        /// no Specified companion.
        /// </summary>
        private int _gang_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gang_id
        {
            get { return _gang_id; }
            set
            {
                _gang_id = value;
            }
        }

        private string _gang_name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "gang_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string gang_name
        {
            // Falls back to string.Empty when unset; gang_nameSpecified tells an unset name from
            // an empty one.
            get { return _gang_name ?? string.Empty; }
            // Assigning null here unsets the field, just like gang_nameSpecified = false.
            set { _gang_name = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool gang_nameSpecified
        {
            get { return _gang_name != null; }
            set
            {
                // Changes state only on a mismatch: true on null stores string.Empty through the
                // getter, and false on a value clears it to null. Example: with _gang_name holding
                // a value, setting false stores null, and setting false again does nothing.
                if (value == (_gang_name == null))
                    _gang_name = value ? this.gang_name : (string)null;
            }
        }
        /// <summary>
        /// protobuf-net finds this method by name and leaves tag 2 out when it returns false; Reset
        /// clears through the same Specified setter.
        /// </summary>
        private bool ShouldSerializegang_name() { return gang_nameSpecified; }
        private void Resetgang_name() { gang_nameSpecified = false; }

        /// <summary>
        /// Nullable int: null means not received, while a stored 0 is a real value that still gets
        /// written.
        /// </summary>
        private int? _gang_exp;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "gang_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gang_exp
        {
            get { return _gang_exp ?? default(int); }
            // The setter takes a plain int, so any assignment, 0 included, marks the field as set;
            // only gang_expSpecified = false or Resetgang_exp unsets it.
            set { _gang_exp = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool gang_expSpecified
        {
            get { return _gang_exp != null; }
            set
            {
                // Example: with _gang_exp null, setting Specified true stores gang_exp, which is
                // 0, and tag 3 is written from then on.
                if (value == (_gang_exp == null))
                    _gang_exp = value ? this.gang_exp : (int?)null;
            }
        }
        private bool ShouldSerializegang_exp() { return gang_expSpecified; }
        private void Resetgang_exp() { gang_expSpecified = false; }

        /// <summary>
        /// Same string pattern as gang_name: unset reads as string.Empty, and assigning null unsets
        /// it.
        /// </summary>
        private string _gang_bulletin;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "gang_bulletin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string gang_bulletin
        {
            get { return _gang_bulletin ?? string.Empty; }
            set { _gang_bulletin = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool gang_bulletinSpecified
        {
            get { return _gang_bulletin != null; }
            set
            {
                if (value == (_gang_bulletin == null))
                    _gang_bulletin = value ? this.gang_bulletin : (string)null;
            }
        }
        private bool ShouldSerializegang_bulletin() { return gang_bulletinSpecified; }
        private void Resetgang_bulletin() { gang_bulletinSpecified = false; }

        /// <summary>
        /// Tag 5 follows the same string pattern as tags 2 and 4.
        /// </summary>
        private string _invitation;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "invitation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string invitation
        {
            get { return _invitation ?? string.Empty; }
            set { _invitation = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool invitationSpecified
        {
            get { return _invitation != null; }
            set
            {
                if (value == (_invitation == null))
                    _invitation = value ? this.invitation : (string)null;
            }
        }
        private bool ShouldSerializeinvitation() { return invitationSpecified; }
        private void Resetinvitation() { invitationSpecified = false; }

        /// <summary>
        /// Tags 6 and 7 follow the nullable-int pattern: the getter gives 0 when unset, and only
        /// the Specified setter or Reset can return them to unset.
        /// </summary>
        private int? _boat_level;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "boat_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int boat_level
        {
            get { return _boat_level ?? default(int); }
            set { _boat_level = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool boat_levelSpecified
        {
            get { return _boat_level != null; }
            set
            {
                if (value == (_boat_level == null))
                    _boat_level = value ? this.boat_level : (int?)null;
            }
        }
        private bool ShouldSerializeboat_level() { return boat_levelSpecified; }
        private void Resetboat_level() { boat_levelSpecified = false; }

        private int? _usemodel;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "usemodel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int usemodel
        {
            get { return _usemodel ?? default(int); }
            set { _usemodel = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool usemodelSpecified
        {
            get { return _usemodel != null; }
            set
            {
                if (value == (_usemodel == null))
                    _usemodel = value ? this.usemodel : (int?)null;
            }
        }
        private bool ShouldSerializeusemodel() { return usemodelSpecified; }
        private void Resetusemodel() { usemodelSpecified = false; }

        /// <summary>
        /// Nullable bool: the getter returns false when unset, and setting
        /// is_update_modellistSpecified true from unset stores false.
        /// </summary>
        private bool? _is_update_modellist;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "is_update_modellist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_update_modellist
        {
            get { return _is_update_modellist ?? default(bool); }
            set { _is_update_modellist = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool is_update_modellistSpecified
        {
            get { return _is_update_modellist != null; }
            set
            {
                // Example: with the field holding true, setting Specified false clears it to null,
                // after which the getter still returns false but tag 8 is no longer written.
                if (value == (_is_update_modellist == null))
                    _is_update_modellist = value ? this.is_update_modellist : (bool?)null;
            }
        }
        private bool ShouldSerializeis_update_modellist() { return is_update_modellistSpecified; }
        private void Resetis_update_modellist() { is_update_modellistSpecified = false; }

        /// <summary>
        /// Repeated ints with no IsPacked flag, so protobuf-net writes each element under its own
        /// tag 9 as a varint. The list is readonly, so decoding appends to it.
        /// </summary>
        private readonly List<int> _modellist = new List<int>();
        [global::ProtoBuf.ProtoMember(9, Name = "modellist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> modellist
        {
            get { return _modellist; }
        }

        /// <summary>
        /// Stored only as sent; nothing in this class derives it from a list count.
        /// </summary>
        private int? _member_amount;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "member_amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int member_amount
        {
            get { return _member_amount ?? default(int); }
            set { _member_amount = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool member_amountSpecified
        {
            get { return _member_amount != null; }
            set
            {
                if (value == (_member_amount == null))
                    _member_amount = value ? this.member_amount : (int?)null;
            }
        }
        private bool ShouldSerializemember_amount() { return member_amountSpecified; }
        private void Resetmember_amount() { member_amountSpecified = false; }

        /// <summary>
        /// Tag 11 is a string and tag 12 an int; the class does not check that the two agree.
        /// </summary>
        private string _captain_name;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = "captain_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string captain_name
        {
            get { return _captain_name ?? string.Empty; }
            set { _captain_name = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool captain_nameSpecified
        {
            get { return _captain_name != null; }
            set
            {
                if (value == (_captain_name == null))
                    _captain_name = value ? this.captain_name : (string)null;
            }
        }
        private bool ShouldSerializecaptain_name() { return captain_nameSpecified; }
        private void Resetcaptain_name() { captain_nameSpecified = false; }

        /// <summary>
        /// Falls back to 0 when unset, so captain_idSpecified is the only way to tell a missing id
        /// from a sent 0.
        /// </summary>
        private int? _captain_id;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = "captain_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int captain_id
        {
            get { return _captain_id ?? default(int); }
            set { _captain_id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool captain_idSpecified
        {
            get { return _captain_id != null; }
            set
            {
                if (value == (_captain_id == null))
                    _captain_id = value ? this.captain_id : (int?)null;
            }
        }
        private bool ShouldSerializecaptain_id() { return captain_idSpecified; }
        private void Resetcaptain_id() { captain_idSpecified = false; }

        /// <summary>
        /// Readonly AttrKeyValue list for tag 13. An empty list writes nothing and reads back
        /// empty, so empty and absent look the same.
        /// </summary>
        private readonly List<AttrKeyValue> _vhouse_lv = new List<AttrKeyValue>();
        [global::ProtoBuf.ProtoMember(13, Name = "vhouse_lv", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AttrKeyValue> vhouse_lv
        {
            get { return _vhouse_lv; }
        }

        /// <summary>
        /// Nullable enum: when unset the getter yields kGangType_Normal, so a sent kGangType_Normal
        /// and a missing tag read the same unless gang_typeSpecified is checked.
        /// </summary>
        private kGangType? _gang_type;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = "gang_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kGangType gang_type
        {
            get { return _gang_type ?? kGangType.kGangType_Normal; }
            set { _gang_type = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool gang_typeSpecified
        {
            get { return _gang_type != null; }
            set
            {
                // Example: with _gang_type null, setting Specified true stores kGangType_Normal,
                // the getter's fallback, and tag 14 is then written; setting it false restores
                // null.
                if (value == (_gang_type == null))
                    _gang_type = value ? this.gang_type : (kGangType?)null;
            }
        }
        private bool ShouldSerializegang_type() { return gang_typeSpecified; }
        private void Resetgang_type() { gang_typeSpecified = false; }

        /// <summary>
        /// Repeated AttrKeyValue list for tag 15, filled in place like vhouse_lv.
        /// </summary>
        private readonly List<AttrKeyValue> _gang_setting = new List<AttrKeyValue>();
        [global::ProtoBuf.ProtoMember(15, Name = "gang_setting", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AttrKeyValue> gang_setting
        {
            get { return _gang_setting; }
        }

        private int? _rank;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = "rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rank
        {
            // Returns 0 when unset; rankSpecified tells whether a 0 was actually sent.
            get { return _rank ?? default(int); }
            set { _rank = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool rankSpecified
        {
            get { return _rank != null; }
            set
            {
                if (value == (_rank == null))
                    _rank = value ? this.rank : (int?)null;
            }
        }
        private bool ShouldSerializerank() { return rankSpecified; }
        private void Resetrank() { rankSpecified = false; }

        /// <summary>
        /// Tag numbers are local to each message, so tag 17 here does not clash with pk_power at
        /// tag 5 in ClientApplyMemberInfo.
        /// </summary>
        private int? _pk_power;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = "pk_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pk_power
        {
            get { return _pk_power ?? default(int); }
            set { _pk_power = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool pk_powerSpecified
        {
            get { return _pk_power != null; }
            set
            {
                if (value == (_pk_power == null))
                    _pk_power = value ? this.pk_power : (int?)null;
            }
        }
        private bool ShouldSerializepk_power() { return pk_powerSpecified; }
        private void Resetpk_power() { pk_powerSpecified = false; }

        /// <summary>
        /// TwosComplement gives a plain varint, so a negative zoneid would take ten bytes on the
        /// wire.
        /// </summary>
        private int? _zoneid;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = "zoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int zoneid
        {
            get { return _zoneid ?? default(int); }
            set { _zoneid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool zoneidSpecified
        {
            get { return _zoneid != null; }
            set
            {
                if (value == (_zoneid == null))
                    _zoneid = value ? this.zoneid : (int?)null;
            }
        }
        private bool ShouldSerializezoneid() { return zoneidSpecified; }
        private void Resetzoneid() { zoneidSpecified = false; }
        /// <summary>
        /// Holds fields with undeclared tags read from the stream so they can be written back out;
        /// it is created only when GetExtensionObject is asked to.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
