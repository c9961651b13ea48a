// Protocol class written from its callers (missing from the first commit): com.bridano.v2.activity.ClientActivityInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.activity	{
	/// <summary>
	/// One entry of the activityinfo list in MessageActivityInfoNoti: two required ints, two
	/// optional ints, and a repeated list of com.bridano.v2.character.AttrKeyValue.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientActivityInfo")]
	public class ClientActivityInfo : IExtensible
	{

		/// <summary>
		/// state and activityid are required, so both are written on every serialize, zeros
		/// included.
		/// </summary>
		private int _state;
		[ProtoMember(1, IsRequired = true, Name=@"state", DataFormat = DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}

		private int _activityid;
		[ProtoMember(2, IsRequired = true, Name=@"activityid", DataFormat = DataFormat.TwosComplement)]
		public int activityid
		{
			get { return _activityid; }
			set { _activityid = value; }
		}

		/// <summary>
		/// Optional: null means absent. The getter returns 0 when absent, so countdownSpecified is
		/// the only way to tell a sent 0 from a missing field. For example, a message with no field
		/// 3 reads countdown 0 and countdownSpecified false.
		/// </summary>
		private int? _countdown;
		[ProtoMember(3, IsRequired = false, Name=@"countdown", DataFormat = DataFormat.TwosComplement)]
		public int countdown
		{
			get { return _countdown ?? default(int); }
			set { _countdown = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool countdownSpecified
		{
			get { return _countdown != null; }
			// Changes state only when asked for the opposite of the current one. True on an absent
			// value stores 0 explicitly, and field 3 is then written.
			set { if (value == (_countdown == null)) _countdown = value ? this.countdown : (int?)null; }
		}
		private bool ShouldSerializecountdown() { return countdownSpecified; }
		private void Resetcountdown() { countdownSpecified = false; }

		/// <summary>
		/// Same optional pattern as countdown, on field 4: absent reads as 0, and
		/// remaintimeSpecified tells the two cases apart.
		/// </summary>
		private int? _remaintime;
		[ProtoMember(4, IsRequired = false, Name=@"remaintime", DataFormat = DataFormat.TwosComplement)]
		public int remaintime
		{
			get { return _remaintime ?? default(int); }
			set { _remaintime = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool remaintimeSpecified
		{
			get { return _remaintime != null; }
			set { if (value == (_remaintime == null)) _remaintime = value ? this.remaintime : (int?)null; }
		}
		private bool ShouldSerializeremaintime() { return remaintimeSpecified; }
		private void Resetremaintime() { remaintimeSpecified = false; }

		/// <summary>
		/// Getter-only list. Deserializing appends each field 5 element as its own AttrKeyValue,
		/// and the list itself is never replaced.
		/// </summary>
		private readonly List<com.bridano.v2.character.AttrKeyValue> _vawards = new List<com.bridano.v2.character.AttrKeyValue>();
		[ProtoMember(5, Name=@"vawards", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.character.AttrKeyValue> vawards
		{
			get { return _vawards; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
