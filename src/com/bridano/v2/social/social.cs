/*
 * Defines protobuf-net message contracts for the social feature, each a class whose field 1 is an
 * enum id that reads back as a class-specific kSocial constant when unset. Optional scalars sit in
 * nullable backing fields. The getter substitutes a default, the matching ...Specified property
 * reports and toggles presence, and ShouldSerialize/Reset methods pass that flag to the serializer
 * so that only present values are written. Required ints are plain fields written on every
 * serialize, nested messages are null when absent, and repeated fields are read-only lists the
 * deserializer fills in place. Every class keeps an IExtension slot that can hold fields it does
 * not map between reads and writes.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;
using System.Xml.Serialization;


namespace com.bridano.v2.social {

    /// <summary>
    /// Carries one invite_id in field 2. Its id getter falls back to
    /// kMessageSocial_Remove_InviteLog_Single_S, so a decoded message without field 1 still reports
    /// that constant.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageRemoveInviteLogSingleNoti")]
    public class MessageRemoveInviteLogSingleNoti : IExtensible {

        public MessageRemoveInviteLogSingleNoti () {}
        
        /// <summary>
        /// Null means field 1 was absent or cleared. The public getter hides this by returning the
        /// class constant, so presence must be read through idSpecified.
        /// </summary>
        private kSocial? _id;
        /// <summary>
        /// TwosComplement writes the enum's integer value as a plain varint.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
        public kSocial id {
            // The fallback lets callers read id without assigning it first, but it does not mark
            // the field present.
            get { return this._id ?? kSocial.kMessageSocial_Remove_InviteLog_Single_S; }
            set { this._id = value; }
        }

        /// <summary>
        /// XmlIgnore and Browsable(false) keep this flag out of XML output and property grids. It
        /// only reports and edits whether _id holds a value.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public bool idSpecified {
            get { return this._id != null; }
            set {
                // Acts only when the request changes presence. On a new object _id is null, so
                // idSpecified=true passes the test (true == true) and stores this.id, the class
                // constant, as an explicit value. A second true fails the test and changes
                // nothing. idSpecified=false then passes (false == false) and sets _id back to
                // null.
                if (value == (this._id == null))
                    this._id = value ? this.id : (kSocial?) null;
            }
        }

        /// <summary>
        /// Matched by name by the serializer, so field 1 is written only when _id holds a value. An
        /// unset id therefore adds no bytes even though the getter returns a constant.
        /// </summary>
        private bool ShouldSerializeid() { return idSpecified; }
        /// <summary>
        /// Clears presence through idSpecified rather than touching _id directly, so both paths
        /// share the same toggle logic.
        /// </summary>
        private void Resetid() { idSpecified = false; }

        /// <summary>
        /// Required field kept as a plain int. With IsRequired it is written on every serialize,
        /// including the value 0 of a new object that was never assigned.
        /// </summary>
        private int _invite_id;
        [ProtoMember(2, IsRequired = true, Name="invite_id", DataFormat = DataFormat.TwosComplement)]
        public int invite_id {
            get { return _invite_id; }
            set { _invite_id = value; }
        }

        /// <summary>
        /// Created by Extensible.GetExtensionObject only when createIfMissing is true, so it stays
        /// null until something asks for it. It holds wire fields this class does not map.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so the extension slot is reachable only through an
        /// IExtensible reference and not as a public member.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same id pattern as the remove notice, with the constant
    /// kMessageSocial_Update_InviteLog_Single_S, plus one nested ClientInviteLog in field 2.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageUpdateInviteLogSingleNoti")]
    public class MessageUpdateInviteLogSingleNoti : IExtensible {

        public MessageUpdateInviteLogSingleNoti () {}
        
        private kSocial? _id;
        [ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
        public kSocial id {
            get { return this._id ?? kSocial.kMessageSocial_Update_InviteLog_Single_S; }
            set { this._id = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool idSpecified {
            get { return this._id != null; }
            set {
                if (value == (this._id == null))
                    this._id = value ? this.id : (kSocial?) null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        /// <summary>
        /// Null means field 2 is omitted on write, which DefaultValue(null) matches. After reading
        /// a message without field 2 the property stays null, so callers must check it before use.
        /// </summary>
        private ClientInviteLog _logs = null;
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name="logs", DataFormat = DataFormat.Default)]
        public ClientInviteLog logs {
            get { return _logs; }
            set { _logs = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds an optional agree flag and a required invite_id in field 3. Its id falls back to
    /// kMessageSocial_Answer_InviteLog_C.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageAnswerInviteLogRequet")]
    public class MessageAnswerInviteLogRequet : IExtensible {

        public MessageAnswerInviteLogRequet () {}
        
        private kSocial? _id;
        [ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
        public kSocial id {
            get { return this._id ?? kSocial.kMessageSocial_Answer_InviteLog_C; }
            set { this._id = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool idSpecified {
            get { return this._id != null; }
            set {
                if (value == (this._id == null))
                    this._id = value ? this.id : (kSocial?) null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        /// <summary>
        /// Nullable so an absent agree can be told apart from an explicit false. Both read as false
        /// through agree, but only the explicit one makes agreeSpecified true and is written as
        /// field 2.
        /// </summary>
        private bool? _agree;
        [ProtoMember(2, IsRequired = false, Name="agree", DataFormat = DataFormat.Default)]
        public bool agree {
            get { return this._agree ?? default(bool); }
            set { this._agree = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool agreeSpecified {
            get { return this._agree != null; }
            set {
                // Setting agreeSpecified to true on an unset message stores false explicitly, so
                // field 2 is then written with the value false.
                if (value == (this._agree == null))
                    this._agree = value ? this.agree : (bool?) null;
            }
        }

        private bool ShouldSerializeagree() { return agreeSpecified; }
        private void Resetagree() { agreeSpecified = false; }

        /// <summary>
        /// Field 3, written on every serialize even when it is 0.
        /// </summary>
        private int _invite_id;
        [ProtoMember(3, IsRequired = true, Name="invite_id", DataFormat = DataFormat.TwosComplement)]
        public int invite_id {
            get { return _invite_id; }
            set { _invite_id = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One required target_char_id and an optional gang_type. The id defaults to
    /// kMessageSocial_InviteJoinGang_C.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageInviteJoinGangRequest")]
    public class MessageInviteJoinGangRequest : IExtensible {

        public MessageInviteJoinGangRequest () {}
        
        private kSocial? _id;
        [ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
        public kSocial id {
            get { return this._id ?? kSocial.kMessageSocial_InviteJoinGang_C; }
            set { this._id = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool idSpecified {
            get { return this._id != null; }
            set {
                if (value == (this._id == null))
                    this._id = value ? this.id : (kSocial?) null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        private int _target_char_id;
        [ProtoMember(2, IsRequired = true, Name="target_char_id", DataFormat = DataFormat.TwosComplement)]
        public int target_char_id {
            get { return _target_char_id; }
            set { _target_char_id = value; }
        }

        /// <summary>
        /// An unset gang_type reads as 0 through the getter, the same as an explicit 0. Only
        /// gang_typeSpecified tells the two apart.
        /// </summary>
        private int? _gang_type;
        [ProtoMember(3, IsRequired = false, Name="gang_type", DataFormat = DataFormat.TwosComplement)]
        public int gang_type {
            get { return this._gang_type ?? default(int); }
            set { this._gang_type = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool gang_typeSpecified {
            get { return this._gang_type != null; }
            set {
                if (value == (this._gang_type == null))
                    this._gang_type = value ? this.gang_type : (int?) null;
            }
        }

        /// <summary>
        /// Limits writing field 3 to messages where gang_type was assigned or marked present.
        /// </summary>
        private bool ShouldSerializegang_type() { return gang_typeSpecified; }
        private void Resetgang_type() { gang_typeSpecified = false; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries nothing but its id, which defaults to kMessageSocial_GetCargoInfoRequest_C. With
    /// idSpecified false, a serialized instance writes none of its mapped fields.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageGetCargoInfoRequest")]
    public class MessageGetCargoInfoRequest : IExtensible {

        public MessageGetCargoInfoRequest () {}
        
        private kSocial? _id;
        [ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
        public kSocial id {
            get { return this._id ?? kSocial.kMessageSocial_GetCargoInfoRequest_C; }
            set { this._id = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool idSpecified {
            get { return this._id != null; }
            set {
                if (value == (this._id == null))
                    this._id = value ? this.id : (kSocial?) null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Returns cargo entries as repeated field 2 alongside the id constant
    /// kMessageSocial_GetCargoInfoNoti_S.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageGetAllCargoInfoNoti")]
    public class MessageGetAllCargoInfoNoti : IExtensible {

        public MessageGetAllCargoInfoNoti () {}
        
        private kSocial? _id;
        [ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
        public kSocial id {
            get { return this._id ?? kSocial.kMessageSocial_GetCargoInfoNoti_S; }
            set { this._id = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool idSpecified {
            get { return this._id != null; }
            set {
                if (value == (this._id == null))
                    this._id = value ? this.id : (kSocial?) null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        /// <summary>
        /// Read-only and created with the object, so the list is never null. With no setter,
        /// callers add to or clear the existing list, and deserializing appends decoded entries
        /// into it. An empty list writes nothing for field 2.
        /// </summary>
        private readonly List<ClientCargoInfo> _cargo_infos = new List<ClientCargoInfo>();
        [ProtoMember(2, Name="cargo_infos", DataFormat = DataFormat.Default)]
        public List<ClientCargoInfo> cargo_infos {
            get { return _cargo_infos; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Id-only message whose id defaults to kMessageSocial_GetMyCargoRobLogInfoRequest_C.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageGetMyCargoRobLogInfoRequest")]
    public class MessageGetMyCargoRobLogInfoRequest : IExtensible {

        public MessageGetMyCargoRobLogInfoRequest () {}
        
        private kSocial? _id;
        [ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
        public kSocial id {
            get { return this._id ?? kSocial.kMessageSocial_GetMyCargoRobLogInfoRequest_C; }
            set { this._id = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool idSpecified {
            get { return this._id != null; }
            set {
                if (value == (this._id == null))
                    this._id = value ? this.id : (kSocial?) null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds three repeated lists in fields 2 to 4, each empty when absent. The id defaults to
    /// kMessageSocial_GetMyCargoRobLogInfoNoti_S.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageGetMyCargoRobLogInfoNoti")]
    public class MessageGetMyCargoRobLogInfoNoti : IExtensible {

        public MessageGetMyCargoRobLogInfoNoti () {}
        
        private kSocial? _id;
        [ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
        public kSocial id {
            get { return this._id ?? kSocial.kMessageSocial_GetMyCargoRobLogInfoNoti_S; }
            set { this._id = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool idSpecified {
            get { return this._id != null; }
            set {
                if (value == (this._id == null))
                    this._id = value ? this.id : (kSocial?) null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        /// <summary>
        /// vcargos and vassist share the ClientCargoLog element type, so only their field numbers,
        /// 2 and 4, keep their entries apart on the wire. Swapping the ProtoMember numbers would
        /// move entries between the two lists for any peer encoding with the current numbers.
        /// </summary>
        private readonly List<ClientCargoLog> _vcargos = new List<ClientCargoLog>();
        [ProtoMember(2, Name="vcargos", DataFormat = DataFormat.Default)]
        public List<ClientCargoLog> vcargos {
            get { return _vcargos; }
        }

        /// <summary>
        /// Field 3, holding ClientRobLog entries. An empty list and an absent field decode the same
        /// way.
        /// </summary>
        private readonly List<ClientRobLog> _vrobs = new List<ClientRobLog>();
        [ProtoMember(3, Name="vrobs", DataFormat = DataFormat.Default)]
        public List<ClientRobLog> vrobs {
            get { return _vrobs; }
        }

        private readonly List<ClientCargoLog> _vassist = new List<ClientCargoLog>();
        [ProtoMember(4, Name="vassist", DataFormat = DataFormat.Default)]
        public List<ClientCargoLog> vassist {
            get { return _vassist; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Single-entry counterpart of the list notice. cargo, rob and assist reuse fields 2 to 4 with
    /// the same element types, each optional and independent, so any mix of them may be null after
    /// decoding.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageSingleMyCargoRobLogInfoNoti")]
    public class MessageSingleMyCargoRobLogInfoNoti : IExtensible {

        public MessageSingleMyCargoRobLogInfoNoti () {}
        
        private kSocial? _id;
        [ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
        public kSocial id {
            get { return this._id ?? kSocial.kMessageSocial_SingleMyCargoRobLogInfoNoti_S; }
            set { this._id = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool idSpecified {
            get { return this._id != null; }
            set {
                if (value == (this._id == null))
                    this._id = value ? this.id : (kSocial?) null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        /// <summary>
        /// Field 2, null when the message carried no cargo entry.
        /// </summary>
        private ClientCargoLog _cargo = null;
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name="cargo", DataFormat = DataFormat.Default)]
        public ClientCargoLog cargo {
            get { return _cargo; }
            set { _cargo = value; }
        }

        private ClientRobLog _rob = null;
        [DefaultValue(null)]
        [ProtoMember(3, IsRequired = false, Name="rob", DataFormat = DataFormat.Default)]
        public ClientRobLog rob {
            get { return _rob; }
            set { _rob = value; }
        }

        /// <summary>
        /// Same type as cargo, so only field 4 distinguishes it from cargo on the wire.
        /// </summary>
        private ClientCargoLog _assist = null;
        [DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name="assist", DataFormat = DataFormat.Default)]
        public ClientCargoLog assist {
            get { return _assist; }
            set { _assist = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Required foodid plus two optional ints. The id defaults to
    /// kMessageSocial_StartCargoRequest_C.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageStartCargoRequest")]
    public class MessageStartCargoRequest : IExtensible {

        public MessageStartCargoRequest () {}
        
        private kSocial? _id;
        [ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
        public kSocial id {
            get { return this._id ?? kSocial.kMessageSocial_StartCargoRequest_C; }
            set { this._id = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool idSpecified {
            get { return this._id != null; }
            set {
                if (value == (this._id == null))
                    this._id = value ? this.id : (kSocial?) null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        /// <summary>
        /// Field 2 is written on every serialize, so leaving it unassigned sends 0.
        /// </summary>
        private int _foodid;
        [ProtoMember(2, IsRequired = true, Name="foodid", DataFormat = DataFormat.TwosComplement)]
        public int foodid {
            get { return _foodid; }
            set { _foodid = value; }
        }

        /// <summary>
        /// Optional field 3. It reads 0 when unset, and xz_charidSpecified reports whether a value
        /// is present.
        /// </summary>
        private int? _xz_charid;
        [ProtoMember(3, IsRequired = false, Name="xz_charid", DataFormat = DataFormat.TwosComplement)]
        public int xz_charid {
            get { return this._xz_charid ?? default(int); }
            set { this._xz_charid = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool xz_charidSpecified {
            get { return this._xz_charid != null; }
            set {
                if (value == (this._xz_charid == null))
                    this._xz_charid = value ? this.xz_charid : (int?) null;
            }
        }

        private bool ShouldSerializexz_charid() { return xz_charidSpecified; }
        private void Resetxz_charid() { xz_charidSpecified = false; }

        /// <summary>
        /// Optional field 4 with the same presence rules as xz_charid. The two flags are
        /// independent, so either, both or neither field may be written.
        /// </summary>
        private int? _transportid;
        [ProtoMember(4, IsRequired = false, Name="transportid", DataFormat = DataFormat.TwosComplement)]
        public int transportid {
            get { return this._transportid ?? default(int); }
            set { this._transportid = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool transportidSpecified {
            get { return this._transportid != null; }
            set {
                if (value == (this._transportid == null))
                    this._transportid = value ? this.transportid : (int?) null;
            }
        }

        private bool ShouldSerializetransportid() { return transportidSpecified; }
        private void Resettransportid() { transportidSpecified = false; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Names one cargo by its required cargoid. The id defaults to
    /// kMessageSocial_StartRobRequest_C.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageStartRobRequest")]
    public class MessageStartRobRequest : IExtensible {

        public MessageStartRobRequest () {}
        
        private kSocial? _id;
        [ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
        public kSocial id {
            get { return this._id ?? kSocial.kMessageSocial_StartRobRequest_C; }
            set { this._id = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool idSpecified {
            get { return this._id != null; }
            set {
                if (value == (this._id == null))
                    this._id = value ? this.id : (kSocial?) null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        /// <summary>
        /// Field 2, written even when it is 0, since IsRequired forces it out.
        /// </summary>
        private int _cargoid;
        [ProtoMember(2, IsRequired = true, Name="cargoid", DataFormat = DataFormat.TwosComplement)]
        public int cargoid {
            get { return _cargoid; }
            set { _cargoid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Id-only message like the other payload-free requests here. Its id falls back to
    /// kMessageSocial_RefreshFoodsTypeRequest_C.
    /// </summary>
    [Serializable, ProtoContract(Name="MessageRefreshFoodsTypeRequest")]
    public class MessageRefreshFoodsTypeRequest : IExtensible {

        public MessageRefreshFoodsTypeRequest () {}
        
        private kSocial? _id;
        [ProtoMember(1, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
        public kSocial id {
            get { return this._id ?? kSocial.kMessageSocial_RefreshFoodsTypeRequest_C; }
            set { this._id = value; }
        }

        [XmlIgnoreAttribute]
        [Browsable(false)]
        public bool idSpecified {
            get { return this._id != null; }
            set {
                if (value == (this._id == null))
                    this._id = value ? this.id : (kSocial?) null;
            }
        }

        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
