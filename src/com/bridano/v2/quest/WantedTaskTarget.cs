// Protocol class written from its callers (missing from the first commit): com.bridano.v2.quest.WantedTaskTarget.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.quest	{
	/// <summary>
	/// Three required int fields plus a repeated list of AttrKeyValue entries.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"WantedTaskTarget")]
	public class WantedTaskTarget : IExtensible
	{

		private int _taskid;
		/// <summary>
		/// The field numbers 1 to 4 are what identify these values on the wire. A property can be
		/// renamed safely, but changing a number breaks compatibility with the other side.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"taskid", DataFormat = DataFormat.TwosComplement)]
		public int taskid
		{
			get { return _taskid; }
			set { _taskid = value; }
		}

		private int _copyid;
		[ProtoMember(2, IsRequired = true, Name=@"copyid", DataFormat = DataFormat.TwosComplement)]
		public int copyid
		{
			get { return _copyid; }
			set { _copyid = value; }
		}

		private int _dropid;
		[ProtoMember(3, IsRequired = true, Name=@"dropid", DataFormat = DataFormat.TwosComplement)]
		public int dropid
		{
			get { return _dropid; }
			set { _dropid = value; }
		}

		/// <summary>
		/// Uses the fully qualified type because AttrKeyValue lives in another namespace. The list
		/// is readonly and never null, and each entry is written as its own length-prefixed
		/// sub-message under field 4.
		/// </summary>
		private readonly List<com.bridano.v2.character.AttrKeyValue> _award_infos = new List<com.bridano.v2.character.AttrKeyValue>();
		[ProtoMember(4, Name=@"award_infos", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.character.AttrKeyValue> award_infos
		{
			get { return _award_infos; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
