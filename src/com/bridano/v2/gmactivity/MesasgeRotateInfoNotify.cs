// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gmactivity.MesasgeRotateInfoNotify.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gmactivity	{
	/// <summary>
	/// Notification holding a list of RotateInfo entries, tagged with an id that defaults to
	/// kMessageGmActivity_RotateInfoNotify_S.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MesasgeRotateInfoNotify")]
	public class MesasgeRotateInfoNotify : IExtensible
	{

		private kGmActivity? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGmActivity id
		{
			get { return _id ?? kGmActivity.kMessageGmActivity_RotateInfoNotify_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Example: with _id null, assigning true stores kMessageGmActivity_RotateInfoNotify_S.
			// Assigning true again leaves it alone, and false sets it back to null.
			set { if (value == (_id == null)) _id = value ? this.id : (kGmActivity?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// The list instance is fixed. The serializer appends decoded RotateInfo entries to it, and
		/// each entry is written as a separate field 2. A list left empty writes nothing.
		/// </summary>
		private readonly List<RotateInfo> _rotates = new List<RotateInfo>();
		[ProtoMember(2, Name=@"rotates", DataFormat = DataFormat.Default)]
		public List<RotateInfo> rotates
		{
			get { return _rotates; }
		}

		private IExtension extensionObject;
		/// <summary>
		/// Lazily created holder for fields this contract does not define.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
