/*
 * Protobuf-net message contract whose only field is an optional kTatto id. Reading id when nothing
 * is stored returns the kMessageTatto_GetTattoListRequest_C member. idSpecified, ShouldSerializeid
 * and Resetid let serializers tell an explicit id from that fallback, so field 1 is written only
 * once it has been set.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.tatto
{
    [Serializable, ProtoContract(Name="MessageGetTattoListRequest")]
    public class MessageGetTattoListRequest : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private kTatto? _id;
        public MessageGetTattoListRequest()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Unknown fields met while deserializing are kept in extensionObject, which
            // protobuf-net creates lazily when createIfMissing is true, so a later write can carry
            // them along.
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kTatto id
        {
            get
            {
                return (this._id ?? kTatto.kMessageTatto_GetTattoListRequest_C);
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

        /// <summary>
        /// Follows the Reset-prefix naming pattern used by System.ComponentModel property
        /// descriptors. It clears _id through idSpecified, after which id reads as the fallback
        /// again.
        /// </summary>
        private void Resetid()
        {
            this.idSpecified = false;
        }
    }
}
