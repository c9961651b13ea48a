// Protocol class written from its callers (missing from the first commit): com.bridano.v2.tower.ClientTowerInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.tower	{
	/// <summary>
	/// Unlike the social messages, it has no kSocial id field; it is a plain record of six required
	/// ints, tagged 1 through 6 in declaration order.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientTowerInfo")]
	public class ClientTowerInfo : IExtensible
	{

		/// <summary>
		/// Required, as is every field in this class, so all six are written even when zero and
		/// none has a Specified flag.
		/// </summary>
		private int _layer;
		[ProtoMember(1, IsRequired = true, Name=@"layer", DataFormat = DataFormat.TwosComplement)]
		public int layer
		{
			get { return _layer; }
			set { _layer = value; }
		}

		/// <summary>
		/// Reading a message that lacks this field leaves copyid at 0, since no separate presence
		/// flag exists.
		/// </summary>
		private int _copyid;
		[ProtoMember(2, IsRequired = true, Name=@"copyid", DataFormat = DataFormat.TwosComplement)]
		public int copyid
		{
			get { return _copyid; }
			set { _copyid = value; }
		}

		/// <summary>
		/// The hist_ fields follow the same required pattern; a default instance serializes as six
		/// zero-valued fields.
		/// </summary>
		private int _hist_score;
		[ProtoMember(3, IsRequired = true, Name=@"hist_score", DataFormat = DataFormat.TwosComplement)]
		public int hist_score
		{
			get { return _hist_score; }
			set { _hist_score = value; }
		}

		private int _hist_tensecpass;
		/// <summary>
		/// TwosComplement applies to all six, so a negative value in any of them costs ten bytes,
		/// while values up to 127 take one.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name=@"hist_tensecpass", DataFormat = DataFormat.TwosComplement)]
		public int hist_tensecpass
		{
			get { return _hist_tensecpass; }
			set { _hist_tensecpass = value; }
		}

		private int _hist_conhit;
		[ProtoMember(5, IsRequired = true, Name=@"hist_conhit", DataFormat = DataFormat.TwosComplement)]
		public int hist_conhit
		{
			get { return _hist_conhit; }
			set { _hist_conhit = value; }
		}

		private int _hist_nothited;
		/// <summary>
		/// Last declared member, tag 6; a new field would need a new unused tag number to stay
		/// compatible with existing data.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name=@"hist_nothited", DataFormat = DataFormat.TwosComplement)]
		public int hist_nothited
		{
			get { return _hist_nothited; }
			set { _hist_nothited = value; }
		}

		private IExtension extensionObject;
		/// <summary>
		/// Keeps fields outside tags 1 to 6 that arrive from a sender, so re-serializing passes
		/// them through.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
