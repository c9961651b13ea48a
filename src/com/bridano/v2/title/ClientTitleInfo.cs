/*
 * Protobuf-net contract that pairs a kTitleType titletype (field 1) with an int titleid (field 2).
 * Both fields are required, so both are always written, even at their zero defaults. Unlike the
 * message contracts it has no id field, and it serves as the payload of
 * MessageFirstGainTitleNoti.titles.
 */
using ProtoBuf;
using System;
using System.Xml.Serialization;
namespace com.bridano.v2.title
{
    [Serializable, ProtoContract(Name="ClientTitleInfo")]
    public class ClientTitleInfo : IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        private kTitleType _titletype;
        private int _titleid;
        public ClientTitleInfo()
        {
        }

        /// <summary>
        /// Unknown fields read during deserialization are held in extensionObject, so later writes
        /// can include them.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="titletype", DataFormat=DataFormat.TwosComplement)]
        public kTitleType titletype
        {
            get
            {
                return this._titletype;
            }
            set
            {
                this._titletype = value;
            }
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
    }
}
