// Protocol class written from its callers (missing from the first commit): com.bridano.v2.daily.MessageSignInDataNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.daily	{
	[global::System.Serializable, ProtoContract(Name=@"MessageSignInDataNoti")]
	public class MessageSignInDataNoti : IExtensible
	{

		/// <summary>
		/// Null until id is assigned or decoded.
		/// </summary>
		private kDaily? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kDaily id
		{
			// Defaults to kMessageDaily_SignInDataNotify_S when field 1 was absent.
			get { return _id ?? kDaily.kMessageDaily_SignInDataNotify_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Only a flip of state changes _id: true stores the default, and false clears it.
			set { if (value == (_id == null)) _id = value ? this.id : (kDaily?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// signedid and award_list are repeated and unpacked, each entry being its own tag plus
		/// varint. For example, 3 entries below 128 take 6 bytes.
		/// </summary>
		private readonly List<int> _signedid = new List<int>();
		[ProtoMember(2, Name=@"signedid", DataFormat = DataFormat.TwosComplement)]
		public List<int> signedid
		{
			get { return _signedid; }
		}

		/// <summary>
		/// Readonly and pre-created, so award_list is never null, and decoding appends through Add.
		/// </summary>
		private readonly List<int> _award_list = new List<int>();
		[ProtoMember(3, Name=@"award_list", DataFormat = DataFormat.TwosComplement)]
		public List<int> award_list
		{
			get { return _award_list; }
		}

		/// <summary>
		/// curday and resigncount are required and written on every send, even when 0.
		/// </summary>
		private int _curday;
		[ProtoMember(4, IsRequired = true, Name=@"curday", DataFormat = DataFormat.TwosComplement)]
		public int curday
		{
			get { return _curday; }
			set { _curday = value; }
		}

		/// <summary>
		/// Being required, resigncount goes out even when it still holds its initial 0.
		/// </summary>
		private int _resigncount;
		[ProtoMember(5, IsRequired = true, Name=@"resigncount", DataFormat = DataFormat.TwosComplement)]
		public int resigncount
		{
			get { return _resigncount; }
			set { _resigncount = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
