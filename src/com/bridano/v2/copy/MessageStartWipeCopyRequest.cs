/*
 * Holds a protobuf-net message with two required ints, copyid and wipecount, plus the optional
 * kCopy tag. Unlike the ints, the tag is written only if it is assigned or marked as specified.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using com.bridano.v2.character;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageStartWipeCopyRequest")]
	public class MessageStartWipeCopyRequest : IExtensible
	{

		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			// An unset tag reads as kMessageCopy_StartWipeCopy_C; reading it does not set
			// idSpecified, so the tag still stays off the wire.
			get { return _id ?? kCopy.kMessageCopy_StartWipeCopy_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _copyid;
		[ProtoMember(2, IsRequired = true, Name=@"copyid", DataFormat = DataFormat.TwosComplement)]
		public int copyid
		{
			get { return  _copyid;}
			set { _copyid = value; }
		}

		private int _wipecount;
		/// <summary>
		/// Required, so wipecount is written even when it is 0, and it accepts any int, negatives
		/// included.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"wipecount", DataFormat = DataFormat.TwosComplement)]
		public int wipecount
		{
			get { return  _wipecount;}
			set { _wipecount = value; }
		}


		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}
