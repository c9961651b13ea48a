// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessagePackageBase.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Carries an optional kItem tag in field 1 and a repeated PackageBaseInfo list in field 2. A
	/// fresh instance writes zero bytes.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessagePackageBase")]
	public class MessagePackageBase : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			// An unset id still reads as kMessageItem_PackageBase_S, so only idSpecified tells a
			// set id from an unset one.
			get { return _id ?? kItem.kMessageItem_PackageBase_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Changes state only when the flag flips: true on an unset id stores that default, and
			// false clears it.
			set { if (value == (_id == null)) _id = value ? this.id : (kItem?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Never null; callers Add entries instead of assigning a new list.
		/// </summary>
		private readonly List<PackageBaseInfo> _packs = new List<PackageBaseInfo>();
		[ProtoMember(2, Name=@"packs", DataFormat = DataFormat.Default)]
		public List<PackageBaseInfo> packs
		{
			get { return _packs; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
