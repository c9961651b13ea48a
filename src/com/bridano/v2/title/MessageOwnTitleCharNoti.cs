/*
 * Protobuf-net contract with three required fields, an int titleid (field 2), an int charid (field
 * 3) and a string charname (field 4), behind an optional kTitle id in field 1. That id falls back
 * to kMessageTitle_OwnTitleChar_Noti_S. The integers start at 0 and the string at null, and no
 * member here checks or normalizes them.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace com.bridano.v2.title
{
    [Serializable, ProtoContract(Name="MessageOwnTitleCharNoti")]
    public class MessageOwnTitleCharNoti : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private kTitle? _id;
        private int _titleid;
        private int _charid;
        private string _charname;
        public MessageOwnTitleCharNoti()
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
                return (this._id ?? kTitle.kMessageTitle_OwnTitleChar_Noti_S);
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
            // Only a change of state has an effect: true with no stored id copies the fallback
            // member into _id, and false with a stored id clears it.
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

        [ProtoMember(3, IsRequired=true, Name="charid", DataFormat=DataFormat.TwosComplement)]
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

        /// <summary>
        /// With DataFormat.Default, protobuf-net writes a string as length-prefixed UTF-8 bytes; a
        /// new instance holds null here until charname is set.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="charname", DataFormat=DataFormat.Default)]
        public string charname
        {
            get
            {
                return this._charname;
            }
            set
            {
                this._charname = value;
            }
        }
    }
}
