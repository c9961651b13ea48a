// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.MessageChangePostionRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	[global::System.Serializable, ProtoContract(Name=@"MessageChangePostionRequest")]
	public class MessageChangePostionRequest : IExtensible
	{

		private kGang? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGang id
		{
			// Defaults to kMessageGang_Change_Postion_C; an explicit assignment only decides
			// whether field 1 is written.
			get { return _id ?? kGang.kMessageGang_Change_Postion_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// On a new instance, idSpecified = true stores kMessageGang_Change_Postion_C, so the
			// output then includes field 1 with that value.
			set { if (value == (_id == null)) _id = value ? this.id : (kGang?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _char_id;
		/// <summary>
		/// char_id and job are both required and always serialized, so 0 in either is sent as 0,
		/// not left out.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"char_id", DataFormat = DataFormat.TwosComplement)]
		public int char_id
		{
			get { return _char_id; }
			set { _char_id = value; }
		}

		private int _job;
		/// <summary>
		/// Plain int; the code here puts no range on job.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"job", DataFormat = DataFormat.TwosComplement)]
		public int job
		{
			get { return _job; }
			set { _job = value; }
		}

		/// <summary>
		/// Store for undeclared fields, created lazily.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
