// Protocol class written from its callers (missing from the first commit): com.bridano.v2.copy.MessageGetDayCopyAwardReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageGetDayCopyAwardReq")]
	public class MessageGetDayCopyAwardReq : IExtensible
	{

		/// <summary>
		/// Null marks the id as unset.
		/// </summary>
		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			// Falls back to kMessageCopy_GetDayCopyAward_C, the same value msgIdentifity holds.
			get { return _id ?? kCopy.kMessageCopy_GetDayCopyAward_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Only a change of state has an effect: true on a null _id stores the default, and
			// false on a set _id clears it.
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		/// <summary>
		/// The protobuf-net reset hook goes through idSpecified, so _id returns to null and reads
		/// fall back to the default.
		/// </summary>
		private void Resetid() { idSpecified = false; }

		private int _copyid;
		/// <summary>
		/// Required, so copyid is sent on every encode, including 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"copyid", DataFormat = DataFormat.TwosComplement)]
		public int copyid
		{
			get { return _copyid; }
			set { _copyid = value; }
		}

		/// <summary>
		/// Holds a nested AttrKeyValue written as a length-delimited sub-message under field 3. It
		/// starts null, and nothing in this class creates one.
		/// </summary>
		private com.bridano.v2.character.AttrKeyValue _daycopyprogress;
		[ProtoMember(3, IsRequired = true, Name=@"daycopyprogress", DataFormat = DataFormat.Default)]
		public com.bridano.v2.character.AttrKeyValue daycopyprogress
		{
			get { return _daycopyprogress; }
			set { _daycopyprogress = value; }
		}

		/// <summary>
		/// Integer copy of the enum value the id getter defaults to, usable where a compile-time
		/// constant is needed, such as a case label.
		/// </summary>
		public const int msgIdentifity = (int)kCopy.kMessageCopy_GetDayCopyAward_C;

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
