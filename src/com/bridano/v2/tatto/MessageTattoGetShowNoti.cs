/*
 * Protobuf-net contract that carries one ClientTattoInfo as field 2, beside an optional kTatto id
 * in field 1 whose getter falls back to kMessageTatto_GetTattoShowNoti_S. Whether an id is present
 * is tracked by the nullable _id, which is read through idSpecified and consulted by
 * ShouldSerializeid.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.tatto
{
    [Serializable, ProtoContract(Name="MessageTattoGetShowNoti")]
    public class MessageTattoGetShowNoti : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private kTatto? _id;
        private ClientTattoInfo _tattos;
        public MessageTattoGetShowNoti()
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
                return (this._id ?? kTatto.kMessageTatto_GetTattoShowNoti_S);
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
            // Only a change of state does anything here. Setting true when no id is stored pins
            // the fallback member into _id, and setting false drops any stored id; a value that
            // matches the current state changes nothing.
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

        /// <summary>
        /// tattos is marked required but has no default, so a new instance holds null here until it
        /// is assigned.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="tattos", DataFormat=DataFormat.Default)]
        public ClientTattoInfo tattos
        {
            get
            {
                return this._tattos;
            }
            set
            {
                this._tattos = value;
            }
        }
    }
}
