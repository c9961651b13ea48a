// Protocol class written from its callers (missing from the first commit): com.bridano.v2.pkmatch.ClientSinglePKScorePlayerInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.pkmatch	{
	/// <summary>
	/// score, rank, charid, playertype, name and conwincount are required and written on every
	/// serialize; bestscore, totalfightcount and wincount are optional and written only when set;
	/// roles is repeated field 7.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientSinglePKScorePlayerInfo")]
	public class ClientSinglePKScorePlayerInfo : IExtensible
	{

		private int _score;
		[ProtoMember(1, IsRequired = true, Name=@"score", DataFormat = DataFormat.TwosComplement)]
		public int score
		{
			get { return _score; }
			set { _score = value; }
		}

		/// <summary>
		/// Null means bestscore is absent; the getter turns that into 0, so a 0 alone does not show
		/// whether a value was sent.
		/// </summary>
		private int? _bestscore;
		[ProtoMember(2, IsRequired = false, Name=@"bestscore", DataFormat = DataFormat.TwosComplement)]
		public int bestscore
		{
			get { return _bestscore ?? default(int); }
			set { _bestscore = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool bestscoreSpecified
		{
			get { return _bestscore != null; }
			// With _bestscore null, setting bestscoreSpecified true stores 0 and makes it
			// explicit; with 120, setting false clears it; matching states are left as they are.
			set { if (value == (_bestscore == null)) _bestscore = value ? this.bestscore : (int?)null; }
		}
		private bool ShouldSerializebestscore() { return bestscoreSpecified; }
		private void Resetbestscore() { bestscoreSpecified = false; }

		private int? _totalfightcount;
		[ProtoMember(3, IsRequired = false, Name=@"totalfightcount", DataFormat = DataFormat.TwosComplement)]
		public int totalfightcount
		{
			get { return _totalfightcount ?? default(int); }
			set { _totalfightcount = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool totalfightcountSpecified
		{
			get { return _totalfightcount != null; }
			set { if (value == (_totalfightcount == null)) _totalfightcount = value ? this.totalfightcount : (int?)null; }
		}
		private bool ShouldSerializetotalfightcount() { return totalfightcountSpecified; }
		private void Resettotalfightcount() { totalfightcountSpecified = false; }

		private int? _wincount;
		/// <summary>
		/// wincount tracks its presence apart from totalfightcount, so either can be sent without
		/// the other.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name=@"wincount", DataFormat = DataFormat.TwosComplement)]
		public int wincount
		{
			get { return _wincount ?? default(int); }
			set { _wincount = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool wincountSpecified
		{
			get { return _wincount != null; }
			set { if (value == (_wincount == null)) _wincount = value ? this.wincount : (int?)null; }
		}
		private bool ShouldSerializewincount() { return wincountSpecified; }
		private void Resetwincount() { wincountSpecified = false; }

		private int _rank;
		[ProtoMember(5, IsRequired = true, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}

		private int _charid;
		[ProtoMember(6, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		/// <summary>
		/// Each ClientSingleRoleInfo is written as its own length-delimited field-7 entry in list
		/// order; the list is never null, and deserializing appends rather than replaces.
		/// </summary>
		private readonly List<ClientSingleRoleInfo> _roles = new List<ClientSingleRoleInfo>();
		[ProtoMember(7, Name=@"roles", DataFormat = DataFormat.Default)]
		public List<ClientSingleRoleInfo> roles
		{
			get { return _roles; }
		}

		private int _playertype;
		[ProtoMember(8, IsRequired = true, Name=@"playertype", DataFormat = DataFormat.TwosComplement)]
		public int playertype
		{
			get { return _playertype; }
			set { _playertype = value; }
		}

		/// <summary>
		/// Required here, unlike name in ClientPKMatchPlayerInfo, so it starts as an empty string
		/// and is written even when empty.
		/// </summary>
		private string _name = "";
		[ProtoMember(9, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		private int _conwincount;
		[ProtoMember(10, IsRequired = true, Name=@"conwincount", DataFormat = DataFormat.TwosComplement)]
		public int conwincount
		{
			get { return _conwincount; }
			set { _conwincount = value; }
		}

		/// <summary>
		/// Unknown fields are kept here so a rewrite does not drop them; created lazily on request.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
