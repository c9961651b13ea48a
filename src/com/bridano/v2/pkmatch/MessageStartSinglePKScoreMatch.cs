/*
 * Protobuf-net contract with the kPKMatch id at tag 1 and an optional boolean doit at tag 2, both
 * backed by nullable fields. Unset values read as the start-single-score-match member and false.
 * ShouldSerialize skips unset fields when writing, so only stored values are written.
 */
using System;


namespace com.bridano.v2.pkmatch
{
using System;
using ProtoBuf;
	
	[global::System.Serializable, ProtoContract(Name=@"MessageStartSinglePKScoreMatch")]
	public class MessageStartSinglePKScoreMatch : IExtensible
	{
		public MessageStartSinglePKScoreMatch() {}
		
		private kPKMatch? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kPKMatch id
		{
			get { return _id ?? kPKMatch.kMessagePKMatch_StartSinglePKScoreMatch_C; }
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
		
		private bool? _doit;
		[ProtoMember(2, IsRequired = false, Name=@"doit", DataFormat = DataFormat.Default)]
		public bool doit
		{
			// Reading false does not mean false was set, and doitSpecified distinguishes an
			// explicit false from an absent field.
			get { return _doit ?? default(bool); }
			set { _doit = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool doitSpecified
		{
			get { return _doit != null; }
			// Setting doitSpecified to true on a fresh object stores false explicitly, so the
			// field is then written.
			set { if (value == (_doit == null)) _doit = value ? this.doit : (bool?)null; }
		}
		private bool ShouldSerializedoit() { return doitSpecified; }
		private void Resetdoit() { doitSpecified = false; }
		
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
