/*
 * A protobuf-net contract for a currency message holding an id and three integer amounts: gold,
 * silver and coin. Each field keeps a nullable backing value, so "never set" stays distinct from a
 * stored zero. The Specified property of each field reports and toggles that presence.
 * protobuf-net finds the ShouldSerialize and Reset methods by naming convention and uses them to
 * write only present fields.
 */
namespace com.bridano.v2.property {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCurrency")]
    public class MessageCurrency : global::ProtoBuf.IExtensible {
        public MessageCurrency() {}

        private kProp? _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kProp id {
            // An unset id reads as kMessageProp_SendCurrency_S but remains absent, and is not
            // serialized, until it is assigned.
            get { return _id ?? kProp.kMessageProp_SendCurrency_S; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified {
            get { return _id != null; }
            // Acts only when presence would change. Setting true on an unset id stores the current
            // default, kMessageProp_SendCurrency_S. Setting false clears it to null. Setting true
            // on an id that is already set keeps its value.
            set { if (value == (_id == null)) _id = value ? this.id : (kProp?)null; }
        }
        private bool ShouldSerializeid() { return idSpecified; }
        private void Resetid() { idSpecified = false; }

        private int? _gold;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gold {
            // An absent gold reads as 0, so callers must check goldSpecified to tell an explicit 0
            // from no value.
            get { return _gold ?? default(int); }
            set { _gold = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool goldSpecified {
            get { return _gold != null; }
            // Setting goldSpecified true while gold is unset stores 0, which then gets serialized.
            set { if (value == (_gold == null)) _gold = value ? this.gold : (int?)null; }
        }
        private bool ShouldSerializegold() { return goldSpecified; }
        private void Resetgold() { goldSpecified = false; }

        private int? _silver;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int silver {
            get { return _silver ?? default(int); }
            set { _silver = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool silverSpecified {
            get { return _silver != null; }
            set { if (value == (_silver == null)) _silver = value ? this.silver : (int?)null; }
        }
        private bool ShouldSerializesilver() { return silverSpecified; }
        private void Resetsilver() { silverSpecified = false; }

        private int? _coin;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int coin {
            get { return _coin ?? default(int); }
            set { _coin = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool coinSpecified {
            get { return _coin != null; }
            set { if (value == (_coin == null)) _coin = value ? this.coin : (int?)null; }
        }
        private bool ShouldSerializecoin() { return coinSpecified; }
        private void Resetcoin() { coinSpecified = false; }

        /// <summary>
        /// Lazily created storage that the protobuf-net extension mechanism uses for this instance.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
