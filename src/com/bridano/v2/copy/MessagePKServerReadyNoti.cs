/*
 * Holds a protobuf-net message with no data of its own beyond the optional kCopy tag, which reads
 * as kMessageCopy_PKServerReady_S when unset. An instance with the tag unset and no unknown fields
 * serializes to zero bytes.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using com.bridano.v2.character;
//PK战斗开始通知客户端

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessagePKServerReadyNoti")]
	public class MessagePKServerReadyNoti : IExtensible
	{
		public const int msgIdentifity = (int)kCopy.kMessageCopy_PKServerReady_S;

		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			get { return _id ?? kCopy.kMessageCopy_PKServerReady_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		private IExtension extensionObject;
		/// <summary>
		/// The extension store holds any unknown fields met while decoding.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}
