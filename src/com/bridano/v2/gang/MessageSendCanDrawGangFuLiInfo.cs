// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.MessageSendCanDrawGangFuLiInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	/// <summary>
	/// Contract with a required bool candraw and three optional ints: starttime, endtime and time.
	/// Each optional int uses a nullable field with the same Specified, ShouldSerialize and Reset
	/// trio as the kGang tag, whose fallback here is kGang.kMessageChar_SendCanDrawGangFuLiInfo_S.
	/// An unset int reads as 0 and is left off the wire, so only its Specified flag separates
	/// absent from zero.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageSendCanDrawGangFuLiInfo")]
	public class MessageSendCanDrawGangFuLiInfo : IExtensible
	{

		private kGang? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGang id
		{
			get { return _id ?? kGang.kMessageChar_SendCanDrawGangFuLiInfo_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kGang?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Required, so false is written too, as a single-byte varint.
		/// </summary>
		private bool _candraw;
		[ProtoMember(2, IsRequired = true, Name=@"candraw", DataFormat = DataFormat.Default)]
		public bool candraw
		{
			get { return _candraw; }
			set { _candraw = value; }
		}

		/// <summary>
		/// Example: a fresh instance reads starttime as 0 with starttimeSpecified false. Assigning
		/// 0 turns the flag true, and field 3 is then written with value 0.
		/// </summary>
		private int? _starttime;
		[ProtoMember(3, IsRequired = false, Name=@"starttime", DataFormat = DataFormat.TwosComplement)]
		public int starttime
		{
			get { return _starttime ?? default(int); }
			set { _starttime = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool starttimeSpecified
		{
			get { return _starttime != null; }
			// Setting true on an unset value stores 0, the getter's fallback. Setting false
			// discards any value, and repeating the current state changes nothing.
			set { if (value == (_starttime == null)) _starttime = value ? this.starttime : (int?)null; }
		}
		private bool ShouldSerializestarttime() { return starttimeSpecified; }
		private void Resetstarttime() { starttimeSpecified = false; }

		/// <summary>
		/// Tracked separately from starttime, so either one can be present on the wire without the
		/// other.
		/// </summary>
		private int? _endtime;
		[ProtoMember(4, IsRequired = false, Name=@"endtime", DataFormat = DataFormat.TwosComplement)]
		public int endtime
		{
			get { return _endtime ?? default(int); }
			set { _endtime = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool endtimeSpecified
		{
			get { return _endtime != null; }
			set { if (value == (_endtime == null)) _endtime = value ? this.endtime : (int?)null; }
		}
		private bool ShouldSerializeendtime() { return endtimeSpecified; }
		private void Resetendtime() { endtimeSpecified = false; }

		/// <summary>
		/// Same optional pattern as the two fields above: it defaults to 0 when read and is sent
		/// only while timeSpecified is true.
		/// </summary>
		private int? _time;
		[ProtoMember(5, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public int time
		{
			get { return _time ?? default(int); }
			set { _time = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool timeSpecified
		{
			get { return _time != null; }
			set { if (value == (_time == null)) _time = value ? this.time : (int?)null; }
		}
		private bool ShouldSerializetime() { return timeSpecified; }
		private void Resettime() { timeSpecified = false; }

		/// <summary>
		/// Keeps any wire fields this contract does not declare, so they are rewritten on
		/// serialization. Extensible.GetExtensionObject allocates it only when asked to.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
