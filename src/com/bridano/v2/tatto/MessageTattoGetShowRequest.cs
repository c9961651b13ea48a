/*
 * Protobuf-net request contract that pairs two required integers, charid (field 2) and tattoid
 * (field 3), with an optional kTatto id in field 1. That id falls back to
 * kMessageTatto_GetTattoShowRequest_C when unset. Callers fill charid and tattoid, and id needs
 * assigning only if it must appear on the wire.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.tatto
{
    [Serializable, ProtoContract(Name="MessageTattoGetShowRequest")]
    public class MessageTattoGetShowRequest : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private kTatto? _id;
        private int _charid;
        private int _tattoid;
        public MessageTattoGetShowRequest()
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
                return (this._id ?? kTatto.kMessageTatto_GetTattoShowRequest_C);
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

        /// <summary>
        /// Protobuf-net finds this by naming convention before writing field 1, so a message built
        /// without touching id or idSpecified carries no field 1 at all.
        /// </summary>
        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }

        /// <summary>
        /// Because the field is required and uses TwosComplement, charid is always written as a
        /// plain varint, even when it is 0; a value of 300 takes two bytes, while any negative
        /// value takes ten.
        /// </summary>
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
