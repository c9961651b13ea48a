// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.MessageChangeGangSettingRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	[global::System.Serializable, ProtoContract(Name=@"MessageChangeGangSettingRequest")]
	public class MessageChangeGangSettingRequest : IExtensible
	{

		private kGang? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGang id
		{
			// An unset id reads as kMessageGang_ChangeGangSetting_C and is left out of the output.
			get { return _id ?? kGang.kMessageGang_ChangeGangSetting_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kGang?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Set when the field is declared and readonly, so gang_setting is never null. Callers add
		/// AttrKeyValue entries to it, and decoding appends to whatever it already holds.
		/// </summary>
		private readonly List<com.bridano.v2.character.AttrKeyValue> _gang_setting = new List<com.bridano.v2.character.AttrKeyValue>();
		/// <summary>
		/// Each entry is written as its own length-delimited sub-message under field 2; with no
		/// entries the field does not appear.
		/// </summary>
		[ProtoMember(2, Name=@"gang_setting", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.character.AttrKeyValue> gang_setting
		{
			get { return _gang_setting; }
		}

		/// <summary>
		/// Created on demand by GetExtensionObject when createIfMissing is true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
