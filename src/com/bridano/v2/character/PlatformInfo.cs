/*
 * A protobuf-net message that carries a player's platform account data: ten required fields tagged
 * 1 to 10, plus one optional boolean, isonline, tagged 11. The optional field is backed by a
 * nullable bool, so "never set" can be told apart from false. protobuf-net finds
 * ShouldSerializeisonline and Resetisonline by name, and both route through isonlineSpecified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.character
{
	[ProtoContract(Name = "PlatformInfo")]
	[Serializable]
	public class PlatformInfo : IExtensible
	{
		[ProtoMember(11, IsRequired = false, Name = "isonline", DataFormat = DataFormat.Default)]
		public bool isonline
		{
			get
			{
				// A null backing value reads as false, so unset and false look alike here; only
				// isonlineSpecified tells them apart.
				bool? isonline = this._isonline;
				return isonline != null && isonline.GetValueOrDefault();
			}
			set
			{
				this._isonline = new bool?(value);
			}
		}

		private bool ShouldSerializeisonline()
		{
			return this.isonlineSpecified;
		}

		private void Resetisonline()
		{
			this.isonlineSpecified = false;
		}

		[XmlIgnore]
		[Browsable(false)]
		public bool isonlineSpecified
		{
			get
			{
				return this._isonline != null;
			}
			set
			{
				// This acts only when the requested state differs from the current one. Setting
				// true on null stores false, and setting false clears the value. For example,
				// isonline = true followed by isonlineSpecified = false leaves the field null, and
				// isonline then reads false.
				if (value == (this._isonline == null))
				{
					this._isonline = (value ? new bool?(this.isonline) : null);
				}
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			// Keeps fields this contract does not declare, so they survive a round trip; the store
			// is created only when createIfMissing is true.
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		[ProtoMember(1, IsRequired = true, Name = "openid", DataFormat = DataFormat.Default)]
		public string openid
		{
			get
			{
				return this._openid;
			}
			set
			{
				this._openid = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "openkey", DataFormat = DataFormat.Default)]
		public string openkey
		{
			get
			{
				return this._openkey;
			}
			set
			{
				this._openkey = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name = "channel", DataFormat = DataFormat.Default)]
		public string channel
		{
			get
			{
				return this._channel;
			}
			set
			{
				this._channel = value;
			}
		}

		[ProtoMember(4, IsRequired = true, Name = "isvip", DataFormat = DataFormat.Default)]
		public bool isvip
		{
			get
			{
				return this._isvip;
			}
			set
			{
				this._isvip = value;
			}
		}

		/// <summary>
		/// TwosComplement writes a plain varint, so a negative viplv takes ten bytes.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = "viplv", DataFormat = DataFormat.TwosComplement)]
		public int viplv
		{
			get
			{
				return this._viplv;
			}
			set
			{
				this._viplv = value;
			}
		}

		[ProtoMember(6, IsRequired = true, Name = "isyearvip", DataFormat = DataFormat.Default)]
		public bool isyearvip
		{
			get
			{
				return this._isyearvip;
			}
			set
			{
				this._isyearvip = value;
			}
		}

		[ProtoMember(7, IsRequired = true, Name = "isblue", DataFormat = DataFormat.Default)]
		public bool isblue
		{
			get
			{
				return this._isblue;
			}
			set
			{
				this._isblue = value;
			}
		}

		[ProtoMember(8, IsRequired = true, Name = "szHash", DataFormat = DataFormat.Default)]
		public string szHash
		{
			get
			{
				return this._szHash;
			}
			set
			{
				this._szHash = value;
			}
		}

		[ProtoMember(9, IsRequired = true, Name = "account", DataFormat = DataFormat.Default)]
		public string account
		{
			get
			{
				return this._account;
			}
			set
			{
				this._account = value;
			}
		}

		[ProtoMember(10, IsRequired = true, Name = "vipok", DataFormat = DataFormat.Default)]
		public bool vipok
		{
			get
			{
				return this._vipok;
			}
			set
			{
				this._vipok = value;
			}
		}

		private string _openid;

		private string _openkey;

		private string _channel;

		private bool _isvip;

		private int _viplv;

		private bool _isyearvip;

		private bool _isblue;

		private string _szHash;

		private string _account;

		private bool _vipok;

		/// <summary>
		/// Null means isonline is left out of the serialized output.
		/// </summary>
		private bool? _isonline;

		private IExtension extensionObject;
	}
}
