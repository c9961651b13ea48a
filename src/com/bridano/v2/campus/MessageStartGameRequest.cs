// Protocol class written from its callers (missing from the first commit): com.bridano.v2.campus.MessageStartGameRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.campus	{
	/// <summary>
	/// Four required ints on tags 2 to 5. Example: with id unset and every int 0, each field still
	/// costs a tag byte plus 0x00, so the payload is eight bytes.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageStartGameRequest")]
	public class MessageStartGameRequest : IExtensible
	{

		private kCampus? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCampus id
		{
			// The id reported when none was set or received.
			get { return _id ?? kCampus.kMessageCampus_StartGameRequest_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Switches _id only between unset and the fallback, or between set and unset; it never
			// writes any other value.
			set { if (value == (_id == null)) _id = value ? this.id : (kCampus?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _entrance;
		/// <summary>
		/// Required, like every int in this class, so there is no way to omit it.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"entrance", DataFormat = DataFormat.TwosComplement)]
		public int entrance
		{
			get { return _entrance; }
			set { _entrance = value; }
		}

		private int _gametype;
		/// <summary>
		/// Written on tag 3 as a plain varint.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"gametype", DataFormat = DataFormat.TwosComplement)]
		public int gametype
		{
			get { return _gametype; }
			set { _gametype = value; }
		}

		private int _grade;
		/// <summary>
		/// Here grade sits on tag 4, unlike the other campus messages, so a reader must use this
		/// class's layout.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name=@"grade", DataFormat = DataFormat.TwosComplement)]
		public int grade
		{
			get { return _grade; }
			set { _grade = value; }
		}

		private int _activityid;
		/// <summary>
		/// The last required field, on tag 5.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name=@"activityid", DataFormat = DataFormat.TwosComplement)]
		public int activityid
		{
			get { return _activityid; }
			set { _activityid = value; }
		}

		private IExtension extensionObject;
		/// <summary>
		/// Preserves fields unknown to this contract across a read followed by a write.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
