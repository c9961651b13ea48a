/*
 * Protobuf-net contract whose only field is the optional kPKMatch id at tag 1, which reads as the
 * start-single-score-fight member when unset. An unset id is left out when serializing, and
 * unknown fields that are received are kept in the extension object.
 */
using System;


namespace com.bridano.v2.pkmatch
{
using System;
using ProtoBuf;
	
	[global::System.Serializable, ProtoContract(Name=@"MessageStartSinglePKScoreFight")]
	public class MessageStartSinglePKScoreFight : IExtensible
	{
		public MessageStartSinglePKScoreFight() {}
		
		private kPKMatch? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kPKMatch id
		{
			get { return _id ?? kPKMatch.kMessagePKMatch_StartSinglePKScoreFight_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kPKMatch?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		private IExtension extensionObject;

		/// <summary>
		/// The extension store is created only when createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
