/*
 * Defines one protobuf-net message that carries two required integers, a role id at tag 2 and a
 * gift id at tag 3, plus an optional id at tag 1 and an optional error text at tag 4. The id and
 * errormsg members each keep a nullable or null backing field, so that "never set" can be told
 * apart from a default value. Their Specified, ShouldSerialize and Reset members all read or
 * toggle that same field, and protobuf-net checks it before writing tags 1 and 4. The two required
 * tags are always written with whatever int is stored, 0 included.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gm
{
    [Serializable, ProtoContract(Name="MessageGmSystemSendGiftBoxAwardRequest")]
    public class MessageGmSystemSendGiftBoxAwardRequest : IExtensible
    {
        /// <summary>
        /// Null means tag 1 was never assigned or received; reads then fall back to
        /// kGmPhp.kMessageGmPhp_SendGiftBoxAward_C through the id getter.
        /// </summary>
        private kGmPhp? _id;
        private int _roleid;
        private int _giftid;
        private string _errormsg;
        private IExtension extensionObject;

        public MessageGmSystemSendGiftBoxAwardRequest()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(4, IsRequired=false, Name="errormsg", DataFormat=DataFormat.Default)]
        public string errormsg
        {
            get
            {
                return (this._errormsg ?? string.Empty);
            }
            set
            {
                this._errormsg = value;
            }
        }

        [Browsable(false), XmlIgnore]
        public bool errormsgSpecified
        {
            get
            {
                return (this._errormsg != null);
            }
            set
            {
                // This acts only when the requested state differs from the current one. Setting
                // true on a null field stores the getter's empty string, so errormsg becomes
                // present but blank. Setting false nulls it. Repeating the current state leaves
                // any existing text untouched.
                if (value == (this._errormsg == null))
                {
                    this._errormsg = value ? this.errormsg : null;
                }
            }
        }

        private bool ShouldSerializeerrormsg()
        {
            return this.errormsgSpecified;
        }

        private void Reseterrormsg()
        {
            this.errormsgSpecified = false;
        }

        [ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public kGmPhp id
        {
            get
            {
                return (this._id ?? kGmPhp.kMessageGmPhp_SendGiftBoxAward_C);
            }
            set
            {
                this._id = new kGmPhp?(value);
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
                // This is the same toggle as errormsgSpecified. Turning it on while unset pins the
                // fallback enum constant into _id, so tag 1 is then written. Turning it off drops
                // whatever id was held.
                if (value == !this._id.HasValue)
                {
                    this._id = value ? ((kGmPhp?) this.id) : null;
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
        /// This tag is required, so a fresh instance sends roleid 0 unless a value is assigned; the
        /// same holds for giftid at tag 3.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="roleid", DataFormat=DataFormat.TwosComplement)]
        public int roleid
        {
            get
            {
                return this._roleid;
            }
            set
            {
                this._roleid = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="giftid", DataFormat=DataFormat.TwosComplement)]
        public int giftid
        {
            get
            {
                return this._giftid;
            }
            set
            {
                this._giftid = value;
            }
        }
    }
}
