/*
 * Defines the protobuf-net message ClientGangDetailInfo, which nests one ClientGangGeneralInfo and
 * adds an optional fund, three required bool flags and three repeated lists. Each required flag
 * sits right before one of the lists, but nothing in this class ties a flag's value to its list's
 * contents. The lists are created with the object and filled in place during decoding. Unknown
 * tags are kept in the extension object.
 */
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;
using com.bridano.v2.character;
namespace com.bridano.v2.gang
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "ClientGangDetailInfo")]
    public class ClientGangDetailInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This reference field has no Specified pair: null means the nested message is absent and
        /// tag 1 is not written, which DefaultValue(null) also declares.
        /// </summary>
        private ClientGangGeneralInfo _general_info;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "general_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public ClientGangGeneralInfo general_info
        {
            get { return _general_info; }
            set { _general_info = value; }
        }
        private int? _fund;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "fund", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int fund
        {
            // Returns 0 when unset; fundSpecified shows whether a 0 was actually sent.
            get { return _fund ?? default(int); }
            set { _fund = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool fundSpecified
        {
            get { return _fund != null; }
            set
            {
                // Flipping to true on an unset fund stores 0, flipping to false clears it to null,
                // and a request matching the current state does nothing.
                if (value == (_fund == null))
                    _fund = value ? this.fund : (int?)null;
            }
        }
        private bool ShouldSerializefund() { return fundSpecified; }
        private void Resetfund() { fundSpecified = false; }

        /// <summary>
        /// Required and held in a plain bool, so it is written on every serialize, false included,
        /// and can't record whether it was ever set.
        /// </summary>
        private bool _is_update_warehouse;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "is_update_warehouse", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_update_warehouse
        {
            get { return _is_update_warehouse; }
            set
            {
                _is_update_warehouse = value;
            }
        }

        /// <summary>
        /// Readonly list for tag 4; decoding appends to this instance, and an empty list writes
        /// nothing.
        /// </summary>
        private readonly List<AttrKeyValue> _warehouse = new List<AttrKeyValue>();
        [global::ProtoBuf.ProtoMember(4, Name = "warehouse", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AttrKeyValue> warehouse
        {
            get { return _warehouse; }
        }

        private bool _is_update_memeber;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "is_update_memeber", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_update_memeber
        {
            get { return _is_update_memeber; }
            set
            {
                _is_update_memeber = value;
            }
        }

        /// <summary>
        /// Each entry is a whole nested message. The list instance is never swapped, so any
        /// reference callers hold stays live across decoding.
        /// </summary>
        private readonly List<ClientGangMemberInfo> _member_list = new List<ClientGangMemberInfo>();
        [global::ProtoBuf.ProtoMember(6, Name = "member_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ClientGangMemberInfo> member_list
        {
            get { return _member_list; }
        }

        private bool _is_update_tech;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = "is_update_tech", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_update_tech
        {
            get { return _is_update_tech; }
            set
            {
                _is_update_tech = value;
            }
        }

        /// <summary>
        /// Filled in place like warehouse; its contents are independent of is_update_tech as far as
        /// this class goes.
        /// </summary>
        private readonly List<AttrKeyValue> _gang_tech = new List<AttrKeyValue>();
        [global::ProtoBuf.ProtoMember(8, Name = "gang_tech", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AttrKeyValue> gang_tech
        {
            get { return _gang_tech; }
        }
        /// <summary>
        /// Keeps fields from the stream with undeclared tags so they survive a read-then-write
        /// round trip; it is created lazily by GetExtensionObject.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
