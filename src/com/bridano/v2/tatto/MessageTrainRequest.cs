/*
 * Protobuf-net request contract holding two required integers, tattoid (field 2) and propnum
 * (field 3), plus an optional kTatto id in field 1. While _id is null, the id getter substitutes
 * kMessageTatto_TrainRequest_C. idSpecified, ShouldSerializeid and Resetid all go through _id, the
 * single piece of state behind id.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.tatto
{
    [Serializable, ProtoContract(Name="MessageTrainRequest")]
    public class MessageTrainRequest : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private kTatto? _id;
        private int _tattoid;
        private int _propnum;
        public MessageTrainRequest()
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
                return (this._id ?? kTatto.kMessageTatto_TrainRequest_C);
            }
            set
            {
                this._id = new kTatto?(value);
            }
        }

        /// <summary>
        /// XmlIgnore keeps this flag out of XmlSerializer output and Browsable(false) hides it from
        /// property grids, while protobuf-net still reads it to learn whether id was set.
        /// </summary>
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

        /// <summary>
        /// Written even when 0 because the field is required; the setter stores any int unchanged.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="propnum", DataFormat=DataFormat.TwosComplement)]
        public int propnum
        {
            get
            {
                return this._propnum;
            }
            set
            {
                this._propnum = value;
            }
        }
    }
}
