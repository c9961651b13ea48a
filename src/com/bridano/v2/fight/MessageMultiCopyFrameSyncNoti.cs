/*
 * Protobuf-net contract carrying one optional enum field, id, at tag 1. Reading an unset id yields
 * the kFight sync-start member, yet nothing is written for it until a value is stored. Fields the
 * contract does not know are kept in the extension object.
 */
using System;


namespace com.bridano.v2.fight
{
using System;
using ProtoBuf;
	
	[global::System.Serializable, ProtoContract(Name=@"MessageMultiCopyFrameSyncNoti")]
	public class MessageMultiCopyFrameSyncNoti : IExtensible
	{
		public MessageMultiCopyFrameSyncNoti() {}
		
		private kFight? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kFight id
		{
			get { return _id ?? kFight.kMessageFight_MultiCopyFrameSyncStart_S; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// This acts only when the flag changes state, so repeating the same value is a no-op.
			set { if (value == (_id == null)) _id = value ? this.id : (kFight?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
