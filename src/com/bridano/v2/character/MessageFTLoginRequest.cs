// Protocol class written from its callers (missing from the first commit): com.bridano.v2.character.MessageFTLoginRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.character	{
	/// <summary>
	/// Request with the optional id and three required strings, which protobuf-net writes as
	/// length-prefixed UTF-8.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageFTLoginRequest")]
	public class MessageFTLoginRequest : IExtensible
	{

		/// <summary>
		/// Null until assigned; the getter supplies kMessageChar_FT_Login_C in the meantime.
		/// </summary>
		private kChar? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kChar id
		{
			get { return _id ?? kChar.kMessageChar_FT_Login_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// No-op when asked for the state _id already has; otherwise true stores the default
			// and false clears it.
			set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Initialized so that reading pid on a new instance does not yield null; username and
		/// token are set up the same way.
		/// </summary>
		private string _pid = "";
		[ProtoMember(2, IsRequired = true, Name=@"pid", DataFormat = DataFormat.Default)]
		public string pid
		{
			get { return _pid; }
			set { _pid = value; }
		}

		private string _username = "";
		[ProtoMember(3, IsRequired = true, Name=@"username", DataFormat = DataFormat.Default)]
		public string username
		{
			get { return _username; }
			set { _username = value; }
		}

		private string _token = "";
		[ProtoMember(4, IsRequired = true, Name=@"token", DataFormat = DataFormat.Default)]
		public string token
		{
			get { return _token; }
			set { _token = value; }
		}

		/// <summary>
		/// Holds extension data from tags other than 1 to 4.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
