/*
 * Pairs a required copy id with a list of AttrKeyValue entries as a protobuf-net message, keeping
 * unknown wire fields in an extension store so they survive a round trip.
 */
using com.bridano.v2.character;
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.bridano.v2.copy
{
    [Serializable, ProtoContract(Name="CopyIDAttrKeyValue")]
    public class CopyIDAttrKeyValue : IExtensible
    {
        private int _copyid;
        /// <summary>
        /// Created once and never replaced, so it is never null. Deserialization adds repeated
        /// tag-2 entries to this same list, which stays empty when none arrive.
        /// </summary>
        private readonly List<AttrKeyValue> _extraAttr = new List<AttrKeyValue>();
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tag 1 is required, so it is always written, even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="copyid", DataFormat=DataFormat.TwosComplement)]
        public int copyid
        {
            get
            {
                return this._copyid;
            }
            set
            {
                this._copyid = value;
            }
        }

        [ProtoMember(2, Name="extraAttr", DataFormat=DataFormat.Default)]
        public List<AttrKeyValue> extraAttr
        {
            get
            {
                return this._extraAttr;
            }
        }
    }
}
