/*
 * Protobuf-net request contract with three required fields, tattoid, slotid and a
 * kTattoProcessType type, placed after an optional kTatto id in field 1. That id reads as
 * kMessageTatto_TattoProcessRequest_C until it is set. Assigning id, or setting idSpecified to
 * true, makes field 1 part of the output, and Resetid returns it to the unset state.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.tatto
{
    [Serializable, ProtoContract(Name="MessageTattoProcessRequest")]
    public class MessageTattoProcessRequest : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private kTatto? _id;
        private int _tattoid;
        private int _slotid;
        private kTattoProcessType _type;
        public MessageTattoProcessRequest()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kTatto id
        {
            get
            {
                return (this._id ?? kTatto.kMessageTatto_TattoProcessRequest_C);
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

        [ProtoMember(2, IsRequired=true, Name="tattoid", DataFormat=DataFormat.TwosComplement)]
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

        [ProtoMember(3, IsRequired=true, Name="slotid", DataFormat=DataFormat.TwosComplement)]
        public int slotid
        {
            get
            {
                return this._slotid;
            }
            set
            {
                this._slotid = value;
            }
        }

        /// <summary>
        /// The enum is written as its underlying integer value in varint form. Because the field is
        /// required, a type whose value is zero, the default for a new instance, is still emitted.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public kTattoProcessType type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
    }
}
