// Protocol class written from its callers (missing from the first commit): com.bridano.v2.campus.MessageRandomEntranceOpenNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.campus	{
	/// <summary>
	/// Two required ints on tags 2 and 3, both always written.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageRandomEntranceOpenNoti")]
	public class MessageRandomEntranceOpenNoti : IExtensible
	{

		private kCampus? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCampus id
		{
			// This id fallback differs from the one in MessageRandomEntranceOpenRequest,
			// kMessageCampus_RandomEntranceOpen_C, so the two messages can be told apart only when
			// id is present or the fallback is read.
			get { return _id ?? kCampus.kMessageCampus_RandomEntranceOpenNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// No effect unless the requested state differs: true stores the fallback, and false
			// clears the field.
			set { if (value == (_id == null)) _id = value ? this.id : (kCampus?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Written even when it is 0.
		/// </summary>
		private int _result;
		[ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}

		/// <summary>
		/// A plain varint on tag 3. Negative values take ten bytes.
		/// </summary>
		private int _gameidx;
		[ProtoMember(3, IsRequired = true, Name=@"gameidx", DataFormat = DataFormat.TwosComplement)]
		public int gameidx
		{
			get { return _gameidx; }
			set { _gameidx = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
