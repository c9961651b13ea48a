// Protocol class written from its callers (missing from the first commit): com.bridano.v2.utils.MessageErrorCode.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.utils	{
	/// <summary>
	/// Carries a required error code and an optional integer opt. Its id, typed kUtil rather than
	/// kTower, defaults to kUtil.kMessageUntils_ErrorCode_S.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageErrorCode")]
	public class MessageErrorCode : IExtensible
	{

		/// <summary>
		/// Null when id was never set; the getter then supplies the default.
		/// </summary>
		private kUtil? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kUtil id
		{
			get { return _id ?? kUtil.kMessageUntils_ErrorCode_S; }
			set { _id = value; }
		}
		/// <summary>
		/// Setting true on an unset id stores the default; setting false clears it. An assignment
		/// that matches the current state does nothing.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kUtil?)null; }
		}
		/// <summary>
		/// protobuf-net writes field 1 only while id is set.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _error_code;
		/// <summary>
		/// Required, so it is always serialized; the class gives no meaning to any particular code.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"error_code", DataFormat = DataFormat.TwosComplement)]
		public int error_code
		{
			get { return _error_code; }
			set { _error_code = value; }
		}

		/// <summary>
		/// Optional: an absent opt and an opt sent as 0 both read back as 0 through the getter, so
		/// only optSpecified tells them apart.
		/// </summary>
		private int? _opt;
		[ProtoMember(3, IsRequired = false, Name=@"opt", DataFormat = DataFormat.TwosComplement)]
		public int opt
		{
			get { return _opt ?? default(int); }
			set { _opt = value; }
		}
		/// <summary>
		/// Follows the same pattern as idSpecified. For example, on a fresh message optSpecified =
		/// true turns a null _opt into an explicit 0, which is then written; false nulls it, so
		/// field 3 is skipped.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public bool optSpecified
		{
			get { return _opt != null; }
			set { if (value == (_opt == null)) _opt = value ? this.opt : (int?)null; }
		}
		/// <summary>
		/// protobuf-net writes field 3 only when this returns true.
		/// </summary>
		private bool ShouldSerializeopt() { return optSpecified; }
		private void Resetopt() { optSpecified = false; }

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
