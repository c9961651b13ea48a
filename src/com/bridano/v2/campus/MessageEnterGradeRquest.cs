// Protocol class written from its callers (missing from the first commit): com.bridano.v2.campus.MessageEnterGradeRquest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.campus	{
	/// <summary>
	/// The protobuf wire form carries only tag numbers, never the contract name, so the spelling of
	/// this name does not reach the bytes.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageEnterGradeRquest")]
	public class MessageEnterGradeRquest : IExtensible
	{

		private kCampus? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCampus id
		{
			// Read as this constant when no id was set or received.
			get { return _id ?? kCampus.kMessageCampus_EnterGradeRquest_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Example: on a new instance, setting this to true stores the fallback constant. A
			// second true does nothing, and false returns the field to null.
			set { if (value == (_id == null)) _id = value ? this.id : (kCampus?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Required, so it is serialized even when it is 0.
		/// </summary>
		private int _gradeid;
		[ProtoMember(2, IsRequired = true, Name=@"gradeid", DataFormat = DataFormat.TwosComplement)]
		public int gradeid
		{
			get { return _gradeid; }
			set { _gradeid = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
