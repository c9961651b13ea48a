/*
 * Protobuf-net request contract holding one required kTitleType type in field 2, beside an
 * optional kTitle id in field 1. The id getter returns kMessageTitle_GetTitleList_C while nothing
 * is stored. ClientTitleInfo uses the same kTitleType enum for its titletype field.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.title
{
    [Serializable, ProtoContract(Name="MessageGetTitleList")]
    public class MessageGetTitleList : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private kTitle? _id;
        private kTitleType _type;
        public MessageGetTitleList()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kTitle id
        {
            get
            {
                return (this._id ?? kTitle.kMessageTitle_GetTitleList_C);
            }
            set
            {
                this._id = new kTitle?(value);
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
                    this._id = value ? new kTitle?(this.id) : ((kTitle?) null);
                }
            }
        }

        /// <summary>
        /// Returns false on a fresh instance, so the serialized form then holds field 2 only.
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
        /// The enum is written as its numeric value. A new instance holds default(kTitleType),
        /// whose value is zero, and that is still written because the field is required.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public kTitleType type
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
