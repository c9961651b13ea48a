// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.MessageFlowerRankListNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Message holding a repeated list of ClientFlowerRank entries in field 2 and a required
	/// integer myrank in field 3.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageFlowerRankListNoti")]
	public class MessageFlowerRankListNoti : IExtensible
	{

		private kSocial? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSocial id
		{
			// An unset field 1 reads as kMessageSocail_FlowerRankListNoti_S.
			get { return _id ?? kSocial.kMessageSocail_FlowerRankListNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// The kind is only serialized once this has been set to true, which stores the
			// fallback if _id was null.
			set { if (value == (_id == null)) _id = value ? this.id : (kSocial?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// This list is never null and has no setter. Decoding appends entries in wire order, and
		/// an empty list writes nothing for field 2.
		/// </summary>
		private readonly List<ClientFlowerRank> _ranks = new List<ClientFlowerRank>();
		[ProtoMember(2, Name=@"ranks", DataFormat = DataFormat.Default)]
		public List<ClientFlowerRank> ranks
		{
			get { return _ranks; }
		}

		private int _myrank;
		/// <summary>
		/// myrank is required and always written, even when it is 0. It is independent of how many
		/// entries ranks holds.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"myrank", DataFormat = DataFormat.TwosComplement)]
		public int myrank
		{
			get { return _myrank; }
			set { _myrank = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
