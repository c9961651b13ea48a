// Protocol class written from its callers (missing from the first commit): com.bridano.v2.pkmatch.ClientSinglePKScoreSingleMatchInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.pkmatch	{
	/// <summary>
	/// The scalars home, time, pk_charid, win and alter are required and written on every
	/// serialize; roles is a repeated nested field that writes nothing when empty.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientSinglePKScoreSingleMatchInfo")]
	public class ClientSinglePKScoreSingleMatchInfo : IExtensible
	{

		private int _home;
		[ProtoMember(1, IsRequired = true, Name=@"home", DataFormat = DataFormat.TwosComplement)]
		public int home
		{
			get { return _home; }
			set { _home = value; }
		}

		private int _time;
		[ProtoMember(2, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}

		/// <summary>
		/// Readonly and never null; callers fill it with Add, and deserializing appends each
		/// incoming ClientSingleRoleInfo in wire order.
		/// </summary>
		private readonly List<ClientSingleRoleInfo> _roles = new List<ClientSingleRoleInfo>();
		[ProtoMember(3, Name=@"roles", DataFormat = DataFormat.Default)]
		public List<ClientSingleRoleInfo> roles
		{
			get { return _roles; }
		}

		private int _pk_charid;
		[ProtoMember(4, IsRequired = true, Name=@"pk_charid", DataFormat = DataFormat.TwosComplement)]
		public int pk_charid
		{
			get { return _pk_charid; }
			set { _pk_charid = value; }
		}

		private int _win;
		[ProtoMember(5, IsRequired = true, Name=@"win", DataFormat = DataFormat.TwosComplement)]
		public int win
		{
			get { return _win; }
			set { _win = value; }
		}

		/// <summary>
		/// alter is taken as it stands; like the other ints it is a varint, so negatives cost ten
		/// bytes.
		/// </summary>
		private int _alter;
		[ProtoMember(6, IsRequired = true, Name=@"alter", DataFormat = DataFormat.TwosComplement)]
		public int alter
		{
			get { return _alter; }
			set { _alter = value; }
		}

		/// <summary>
		/// Unknown field numbers land here and are written back out; null until GetExtensionObject
		/// creates it with createIfMissing true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
