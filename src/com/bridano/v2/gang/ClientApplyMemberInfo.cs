/*
 * Defines the protobuf-net message contract ClientApplyMemberInfo: a required int at tag 1, five
 * optional scalars and a repeated AttrKeyValue list. Each optional scalar is kept in a nullable or
 * reference backing field, so a value that was never set stays distinct from 0 or an empty string.
 * The public getter hides that state by returning a fallback. The paired Specified property and
 * the private ShouldSerialize and Reset methods all read and change that same field. protobuf-net
 * calls ShouldSerialize before writing an optional tag, so unsetting Specified is how a value is
 * kept off the wire, and tags it doesn't recognise are held in the extension object.
 */
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;
using com.bridano.v2.character;
namespace com.bridano.v2.gang
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "ClientApplyMemberInfo")]
    public class ClientApplyMemberInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Tag 1 is required and stored as a plain int with no set-state, so it is written on every
        /// serialize, 0 included, and has no Specified companion.
        /// </summary>
        private int _role_id;
        /// <summary>
        /// TwosComplement encodes as a plain varint, so a negative id takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int role_id
        {
            get { return _role_id; }
            set
            {
                _role_id = value;
            }
        }

        private string _role_name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string role_name
        {
            // Returns string.Empty when unset, so an unset name and an empty one read the same
            // here; role_nameSpecified tells them apart.
            get { return _role_name ?? string.Empty; }
            set { _role_name = value; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool role_nameSpecified
        {
            get { return _role_name != null; }
            set
            {
                // Acts only when the requested state differs from the current one: true on a null
                // name stores string.Empty, the getter's fallback, while false on a set name
                // clears it to null. Any other call changes nothing.
                if (value == (_role_name == null))
                    _role_name = value ? this.role_name : (string)null;
            }
        }
        /// <summary>
        /// protobuf-net looks this method up by name and leaves tag 2 out when it returns false;
        /// Reset clears the field through the same Specified setter.
        /// </summary>
        private bool ShouldSerializerole_name() { return role_nameSpecified; }
        private void Resetrole_name() { role_nameSpecified = false; }

        /// <summary>
        /// Nullable so that not received differs from a sent 0; tags 4, 5 and 7 below follow the
        /// same pattern.
        /// </summary>
        private int? _role_level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "role_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int role_level
        {
            get { return _role_level ?? default(int); }
            // The setter takes a plain int, so any assignment, 0 included, marks the field as set;
            // only role_levelSpecified = false or Resetrole_level unsets it.
            set { _role_level = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool role_levelSpecified
        {
            get { return _role_level != null; }
            set
            {
                // Example: with _role_level null, setting Specified true compares true == true and
                // stores role_level, which is 0. Setting it true again compares true == false and
                // leaves the value alone.
                if (value == (_role_level == null))
                    _role_level = value ? this.role_level : (int?)null;
            }
        }
        private bool ShouldSerializerole_level() { return role_levelSpecified; }
        private void Resetrole_level() { role_levelSpecified = false; }

        private int? _role_model;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "role_model", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int role_model
        {
            get { return _role_model ?? default(int); }
            set { _role_model = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool role_modelSpecified
        {
            get { return _role_model != null; }
            set
            {
                if (value == (_role_model == null))
                    _role_model = value ? this.role_model : (int?)null;
            }
        }
        private bool ShouldSerializerole_model() { return role_modelSpecified; }
        private void Resetrole_model() { role_modelSpecified = false; }

        private int? _pk_power;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "pk_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// Readonly and get-only, so the list is never replaced: decoding adds items to this same
        /// instance, and an empty list writes no tag 6 entries.
        /// </summary>
        private readonly List<AttrKeyValue> _cabinskilllist = new List<AttrKeyValue>();
        [global::ProtoBuf.ProtoMember(6, Name = "cabinskilllist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AttrKeyValue> cabinskilllist
        {
            get { return _cabinskilllist; }
        }

        private int? _vip_level;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vip_level
        {
            get { return _vip_level ?? default(int); }
            set { _vip_level = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool vip_levelSpecified
        {
            get { return _vip_level != null; }
            set
            {
                if (value == (_vip_level == null))
                    _vip_level = value ? this.vip_level : (int?)null;
            }
        }
        private bool ShouldSerializevip_level() { return vip_levelSpecified; }
        private void Resetvip_level() { vip_levelSpecified = false; }
        /// <summary>
        /// Holds fields read from the stream whose tags this class doesn't declare, so they can be
        /// written back out. GetExtensionObject creates it only when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
