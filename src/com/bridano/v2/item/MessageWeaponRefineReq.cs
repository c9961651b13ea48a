// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessageWeaponRefineReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Request with be_refineid and uniqueid strings and two ints, refine_type and attr_index, all
	/// required, after the optional kItem tag that defaults to kMessageItem_WeaponRefineReq_C.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageWeaponRefineReq")]
	public class MessageWeaponRefineReq : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			get { return _id ?? kItem.kMessageItem_WeaponRefineReq_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kItem?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Field 2; it starts empty and is still written when empty, as a tag plus a zero length.
		/// </summary>
		private string _be_refineid = "";
		[ProtoMember(2, IsRequired = true, Name=@"be_refineid", DataFormat = DataFormat.Default)]
		public string be_refineid
		{
			get { return _be_refineid; }
			set { _be_refineid = value; }
		}

		/// <summary>
		/// Plain varint int. The code puts no range on it, so any value is sent as given.
		/// </summary>
		private int _refine_type;
		[ProtoMember(3, IsRequired = true, Name=@"refine_type", DataFormat = DataFormat.TwosComplement)]
		public int refine_type
		{
			get { return _refine_type; }
			set { _refine_type = value; }
		}

		/// <summary>
		/// Starts at 0, which is still sent; -1 would take ten bytes.
		/// </summary>
		private int _attr_index;
		[ProtoMember(4, IsRequired = true, Name=@"attr_index", DataFormat = DataFormat.TwosComplement)]
		public int attr_index
		{
			get { return _attr_index; }
			set { _attr_index = value; }
		}

		/// <summary>
		/// The second string id, in field 5. It goes after the two ints on the wire because output
		/// follows field numbers.
		/// </summary>
		private string _uniqueid = "";
		[ProtoMember(5, IsRequired = true, Name=@"uniqueid", DataFormat = DataFormat.Default)]
		public string uniqueid
		{
			get { return _uniqueid; }
			set { _uniqueid = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
