/*
 * Protobuf-net request contract carrying required integers titleid (field 2) and equip_type (field
 * 3) after an optional kTitle id in field 1. That id reads as kMessageTitle_EquipTitleRequest_C
 * when unset. The nullable _id is the only optional state, and the two integers start at 0 on a
 * new instance.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.title
{
    [Serializable, ProtoContract(Name="MessageEquipTitleRequest")]
    public class MessageEquipTitleRequest : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private kTitle? _id;
        private int _titleid;
        private int _equip_type;
        public MessageEquipTitleRequest()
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
                return (this._id ?? kTitle.kMessageTitle_EquipTitleRequest_C);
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
            // On a fresh instance, setting true finds _id null, so the condition holds and _id
            // becomes the fallback member. A second true finds _id already set and is ignored, and
            // false then clears _id back to null.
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

        /// <summary>
        /// equip_type is a plain int with no enum or range applied here; every value is written as
        /// a twos-complement varint.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="equip_type", DataFormat=DataFormat.TwosComplement)]
        public int equip_type
        {
            get
            {
                return this._equip_type;
            }
            set
            {
                this._equip_type = value;
            }
        }
    }
}
