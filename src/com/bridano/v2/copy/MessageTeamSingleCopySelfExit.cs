/*
 * Defines the contract for a player leaving a single copy, with an optional field 1 that defaults
 * to this message's own kind and an optional copyid. Each field keeps a nullable backing value, so
 * the Specified, ShouldSerialize and Reset members can tell "absent" apart from 0.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace com.bridano.v2.copy
{

    [global::ProtoBuf.ProtoContract(Name = @"MessageTeamSingleCopySelfExit")]
    [global::System.Serializable]
    public class MessageTeamSingleCopySelfExit : global::ProtoBuf.IExtensible
    {
        public const int msgIdentifity = (int)kCopy.kMessageCopy_SingleCopySelfExit_C;
        private kCopy? _id;
        /// <summary>
        /// Nullable, unlike the required copyid in the box messages, so this message can be sent
        /// without any copy id.
        /// </summary>
        private int? _copyid;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public kCopy id
        {
            get { return _id ?? kCopy.kMessageCopy_SingleCopySelfExit_C; }
            set { _id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool idSpecified
        {
            get { return _id != null; }
            set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
        }
        private bool ShouldSerializeid() => idSpecified;
        private void Resetid() => idSpecified = false;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int copyid
        {
            // Reads 0 when absent; check copyidSpecified to tell that apart from copy id 0.
            get { return _copyid ?? default; }
            set { _copyid = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool copyidSpecified
        {
            get { return _copyid != null; }
            // Setting true on an unset copyid stores 0 so that it is emitted; setting false
            // removes it.
            set { if (value == (_copyid == null)) _copyid = value ? this.copyid : (int?)null; }
        }
        private bool ShouldSerializecopyid() => copyidSpecified;
        private void Resetcopyid() => copyidSpecified = false;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
