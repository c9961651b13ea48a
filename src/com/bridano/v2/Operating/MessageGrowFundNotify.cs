// Protocol class written from its callers (missing from the first commit): com.bridano.v2.Operating.MessageGrowFundNotify.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.Operating	{
	[global::System.Serializable, ProtoContract(Name=@"MessageGrowFundNotify")]
	public class MessageGrowFundNotify : IExtensible
	{

		/// <summary>
		/// Optional id, null until assigned, read as kMessageOperating_GrowFundNotify_S while
		/// unset.
		/// </summary>
		private kOperating? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kOperating id
		{
			get { return _id ?? kOperating.kMessageOperating_GrowFundNotify_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kOperating?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Required int rather than bool, so it is always written, and a receiver gets 0 when
		/// nothing was assigned.
		/// </summary>
		private int _is_buy;
		[ProtoMember(2, IsRequired = true, Name=@"is_buy", DataFormat = DataFormat.TwosComplement)]
		public int is_buy
		{
			get { return _is_buy; }
			set { _is_buy = value; }
		}

		/// <summary>
		/// Repeated ints with no packing, starting empty. Entries are appended to this same list in
		/// the order they arrive on the wire, so reading into a reused instance adds to the values
		/// already held.
		/// </summary>
		private readonly List<int> _draw_level = new List<int>();
		[ProtoMember(3, Name=@"draw_level", DataFormat = DataFormat.TwosComplement)]
		public List<int> draw_level
		{
			get { return _draw_level; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
