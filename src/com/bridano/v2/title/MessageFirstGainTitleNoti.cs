/*
 * Protobuf-net contract that embeds one ClientTitleInfo as field 2 after an optional kTitle id in
 * field 1. When _id is null, the id getter returns kMessageTitle_FristGainTitleNoti_S. The
 * embedded object is serialized through its own contract as a nested message.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.title
{
    [Serializable, ProtoContract(Name="MessageFirstGainTitleNoti")]
    public class MessageFirstGainTitleNoti : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private kTitle? _id;
        private ClientTitleInfo _titles;
        public MessageFirstGainTitleNoti()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Setting id wraps the value in _id, which makes idSpecified true and lets
        /// ShouldSerializeid allow field 1 on the next write.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kTitle id
        {
            get
            {
                return (this._id ?? kTitle.kMessageTitle_FristGainTitleNoti_S);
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

        /// <summary>
        /// Declared required, yet nothing here assigns it, so a new instance holds null until a
        /// ClientTitleInfo is set.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="titles", DataFormat=DataFormat.Default)]
        public ClientTitleInfo titles
        {
            get
            {
                return this._titles;
            }
            set
            {
                this._titles = value;
            }
        }
    }
}
