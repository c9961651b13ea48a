/*
 * Protobuf-net request contract with a single required int titleid in field 2 and an optional
 * kTitle id in field 1 that falls back to kMessageTitle_GetOwnTitleCharRequest_C. Field 1 is
 * written only after id or idSpecified has been set, while titleid is written on every
 * serialization.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.title
{
    [Serializable, ProtoContract(Name="MessageGetOwnTitleCharRequest")]
    public class MessageGetOwnTitleCharRequest : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private kTitle? _id;
        private int _titleid;
        public MessageGetOwnTitleCharRequest()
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
                return (this._id ?? kTitle.kMessageTitle_GetOwnTitleCharRequest_C);
            }
            set
            {
                this._id = new kTitle?(value);
            }
        }

        [Browsable(false), XmlIgnore]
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
        /// Private, yet protobuf-net finds it through the pattern of ShouldSerialize plus the
        /// property name. It answers from idSpecified, so both checks agree on whether field 1 is
        /// present.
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
        /// A titleid of 0, the value on a new instance, is still written because the field is
        /// required.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="titleid", DataFormat=DataFormat.TwosComplement)]
        public int titleid
        {
            get
            {
                return this._titleid;
            }
            set
            {
                this._titleid = value;
            }
        }
    }
}
