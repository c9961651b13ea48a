// Protocol class written from its callers (missing from the first commit): com.bridano.v2.skill.MessageBuyAoyiRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.skill	{
	/// <summary>
	/// Declares no data fields. Apart from the optional id, an instance serializes to nothing
	/// unless unknown fields were kept in the extension object.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageBuyAoyiRequest")]
	public class MessageBuyAoyiRequest : IExtensible
	{

		private kSkill? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSkill id
		{
			// Fallback kMessageSkill_BuyAoyi_C. An unset id is omitted, so a new instance writes
			// an empty payload.
			get { return _id ?? kSkill.kMessageSkill_BuyAoyi_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kSkill?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Cast of the fallback id to int, usable as a compile-time constant.
		/// </summary>
		public const int msgIdentifity = (int)kSkill.kMessageSkill_BuyAoyi_C;

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
