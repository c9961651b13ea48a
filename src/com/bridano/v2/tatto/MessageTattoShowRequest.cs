/*
 * Protobuf-net request contract with an optional kTatto id in field 1 that falls back to
 * kMessageTatto_TattoShowRequest_C, followed by required integers charid and tattoid in fields 2
 * and 3. Apart from the fallback id member and the contract name, its fields match
 * MessageTattoGetShowRequest field for field.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.tatto
{
    [Serializable, ProtoContract(Name="MessageTattoShowRequest")]
    public class MessageTattoShowRequest : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private kTatto? _id;
        private int _charid;
        private int _tattoid;
        public MessageTattoShowRequest()
        {
        }

        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IExtensible reference. It
        /// lazily creates extensionObject when createIfMissing is true, and that object holds any
        /// fields this contract does not declare.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kTatto id
        {
            get
            {
                return (this._id ?? kTatto.kMessageTatto_TattoShowRequest_C);
            }
            set
            {
                this._id = new kTatto?(value);
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool idSpecified
        {
            get
            {
                return this._id.HasValue;
            }
            set
            {
                if (value == (this._id == null))
                {
                    this._id = value ? new kTatto?(this.id) : ((kTatto?) null);
                }
            }
        }

        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }

        [ProtoMember(2, IsRequired=true, Name="charid", DataFormat=DataFormat.TwosComplement)]
        public int charid
        {
            get
            {
                return this._charid;
            }
            set
            {
                this._charid = value;
            }
        }

        /// <summary>
        /// tattoid has no range check here; any int, including 0 and negative values, is accepted
        /// and written.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="tattoid", DataFormat=DataFormat.TwosComplement)]
        public int tattoid
        {
            get
            {
                return this._tattoid;
            }
            set
            {
                this._tattoid = value;
            }
        }
    }
}
