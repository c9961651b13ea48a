// Protocol class written from its callers (missing from the first commit): com.bridano.v2.character.MessageConjureRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.character	{
	[global::System.Serializable, ProtoContract(Name=@"MessageConjureRequest")]
	public class MessageConjureRequest : IExtensible
	{

		/// <summary>
		/// Null until set or read from a message containing field 1; id then reads as
		/// kMessageChar_Conjure_C.
		/// </summary>
		private kChar? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kChar id
		{
			get { return _id ?? kChar.kMessageChar_Conjure_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Assigning false clears _id, so field 1 is left out of the output; assigning true
			// pins the current default.
			set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _magicId;
		/// <summary>
		/// Required, so magicId, times, param and talknpcid are written even when they hold 0;
		/// small non-negative values take one varint byte, a negative value takes ten.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"magicId", DataFormat = DataFormat.TwosComplement)]
		public int magicId
		{
			get { return _magicId; }
			set { _magicId = value; }
		}

		private int _times;
		[ProtoMember(3, IsRequired = true, Name=@"times", DataFormat = DataFormat.TwosComplement)]
		public int times
		{
			get { return _times; }
			set { _times = value; }
		}

		private int _param;
		[ProtoMember(4, IsRequired = true, Name=@"param", DataFormat = DataFormat.TwosComplement)]
		public int param
		{
			get { return _param; }
			set { _param = value; }
		}

		private int _talknpcid;
		[ProtoMember(5, IsRequired = true, Name=@"talknpcid", DataFormat = DataFormat.TwosComplement)]
		public int talknpcid
		{
			get { return _talknpcid; }
			set { _talknpcid = value; }
		}

		/// <summary>
		/// Created lazily by Extensible.GetExtensionObject when createIfMissing is true; holds
		/// fields from tags this class does not declare.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
