// Protocol class written from its callers (missing from the first commit): com.bridano.v2.pkmatch.ClientPKMatchSingleMatchInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.pkmatch	{
	/// <summary>
	/// All six members are required, so each serialize writes every field, zeros and an empty
	/// pk_name included; there are no Specified flags to check.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientPKMatchSingleMatchInfo")]
	public class ClientPKMatchSingleMatchInfo : IExtensible
	{

		private int _pk_charid;
		[ProtoMember(1, IsRequired = true, Name=@"pk_charid", DataFormat = DataFormat.TwosComplement)]
		public int pk_charid
		{
			get { return _pk_charid; }
			set { _pk_charid = value; }
		}

		/// <summary>
		/// Starts as an empty string so pk_name reads as "" rather than null before any assignment.
		/// </summary>
		private string _pk_name = "";
		[ProtoMember(2, IsRequired = true, Name=@"pk_name", DataFormat = DataFormat.Default)]
		public string pk_name
		{
			get { return _pk_name; }
			set { _pk_name = value; }
		}

		/// <summary>
		/// time, home, win and rank are plain varint ints; a negative value costs ten bytes on the
		/// wire, a small positive one a single byte.
		/// </summary>
		private int _time;
		[ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}

		private int _home;
		[ProtoMember(4, IsRequired = true, Name=@"home", DataFormat = DataFormat.TwosComplement)]
		public int home
		{
			get { return _home; }
			set { _home = value; }
		}

		private int _win;
		[ProtoMember(5, IsRequired = true, Name=@"win", DataFormat = DataFormat.TwosComplement)]
		public int win
		{
			get { return _win; }
			set { _win = value; }
		}

		private int _rank;
		[ProtoMember(6, IsRequired = true, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}

		/// <summary>
		/// Unknown fields received for this element are kept here and written back out; null until
		/// GetExtensionObject creates it.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
