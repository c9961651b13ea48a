// Protocol class written from its callers (missing from the first commit): com.bridano.v2.tower.ClientTowerRankInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.tower	{
	/// <summary>
	/// A tower ranking entry, the element type of MessageNewTowerRankListNoti.rankinfos; besides
	/// extension data it holds only a character id.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientTowerRankInfo")]
	public class ClientTowerRankInfo : IExtensible
	{

		/// <summary>
		/// Field 1 is required, so protobuf-net writes charid on every serialize, even when it is
		/// 0; as a varint, a negative id takes ten bytes.
		/// </summary>
		private int _charid;
		[ProtoMember(1, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		/// <summary>
		/// Holds fields read from the wire that this class does not declare, so they are written
		/// back out on re-serialize; it is created lazily, only when createIfMissing is true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
