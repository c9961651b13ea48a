// Protocol class written from its callers (missing from the first commit): com.bridano.v2.pkmatch.MessagePKScoreRankInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.pkmatch	{
	/// <summary>
	/// Carries a kPKMatch code in field 1 and a repeated ClientPKScorePlayerInfo list in field 2.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessagePKScoreRankInfoNoti")]
	public class MessagePKScoreRankInfoNoti : IExtensible
	{

		private kPKMatch? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kPKMatch id
		{
			// When nothing is set, this reads as kMessagePKMatch_PKScoreRankInfoNoti_S. Use
			// idSpecified to tell a code that was sent from this fallback.
			get { return _id ?? kPKMatch.kMessagePKMatch_PKScoreRankInfoNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Changes state only when asked to flip it. Setting true on an unset field stores the
			// fallback, setting false clears it, and a repeat does nothing.
			set { if (value == (_id == null)) _id = value ? this.id : (kPKMatch?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Never null and has no setter. Decoding appends items here, so callers fill or clear the
		/// list in place.
		/// </summary>
		private readonly List<ClientPKScorePlayerInfo> _players = new List<ClientPKScorePlayerInfo>();
		[ProtoMember(2, Name=@"players", DataFormat = DataFormat.Default)]
		public List<ClientPKScorePlayerInfo> players
		{
			get { return _players; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
