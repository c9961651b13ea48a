/*
 * Protobuf-net contract that reports a list of integer titles (field 3) for one kTitleType (field
 * 2), with an optional kTitle id in field 1 that falls back to kMessageTitle_HadTitleInfo_S. The
 * list is created with the object and has no setter, so callers and the deserializer fill it in
 * place.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.title
{
    [Serializable, ProtoContract(Name="MessageHadTitleInfo")]
    public class MessageHadTitleInfo : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private kTitle? _id;
        private kTitleType _type;
        /// <summary>
        /// Because it is readonly and initialized here, titles is never null, even for an empty
        /// message.
        /// </summary>
        private readonly List<int> _titles = new List<int>();
        public MessageHadTitleInfo()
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
                return (this._id ?? kTitle.kMessageTitle_HadTitleInfo_S);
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

        private bool ShouldSerializeid()
        {
            return this.idSpecified;
        }

        private void Resetid()
        {
            this.idSpecified = false;
        }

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

        /// <summary>
        /// Not marked packed or required, so each element is written as its own field 3 entry, and
        /// an empty list writes nothing. Deserializing into an instance that already holds items
        /// appends to them.
        /// </summary>
        [ProtoMember(3, Name="titles", DataFormat=DataFormat.TwosComplement)]
        public List<int> titles
        {
            get
            {
                return this._titles;
            }
        }
    }
}
