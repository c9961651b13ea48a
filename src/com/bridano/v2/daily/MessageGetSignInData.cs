// Protocol class written from its callers (missing from the first commit): com.bridano.v2.daily.MessageGetSignInData.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.daily	{
	[global::System.Serializable, ProtoContract(Name=@"MessageGetSignInData")]
	public class MessageGetSignInData : IExtensible
	{

		/// <summary>
		/// Null until id is set.
		/// </summary>
		private kDaily? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kDaily id
		{
			// Falls back to kMessageDaily_GetSignInData_C.
			get { return _id ?? kDaily.kMessageDaily_GetSignInData_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Acts only on a change: true stores the default, and false clears _id.
			set { if (value == (_id == null)) _id = value ? this.id : (kDaily?)null; }
		}
		/// <summary>
		/// This is the only field, so with idSpecified false an encoded instance is empty.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private IExtension extensionObject;
		/// <summary>
		/// Keeps unknown fields read from the wire for re-encoding.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
