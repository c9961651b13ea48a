/*
 * Defines a protobuf-net contract with only an optional kExpedition id in field 1, plus an
 * extension store. When unset, the id reads as kMessageExpedition_GetExpetionInfo_C and is left
 * out of the output.
 */
using System;
using ProtoBuf;

namespace com.bridano.v2.expedition
{
	[ProtoContract(Name = @"MessageGetExpeditionInfoRequest")]
	[global::System.Serializable]
	public class MessageGetExpeditionInfoRequest : IExtensible
	{
		private kExpedition? _id;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public kExpedition id
		{
			get { return _id ?? kExpedition.kMessageExpedition_GetExpetionInfo_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set
			{
				// Only changes state on a mismatch. Setting true when unset stores the fallback so
				// it is written, and false clears it.
				if (value == (_id == null)) _id = value ? id : (kExpedition?) null;
			}
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}

}
