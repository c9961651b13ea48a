// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.ClientTransportInfo.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Transport state with a required status, transport_id and level, plus optional exp and
	/// gain_time that are written only when present.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"ClientTransportInfo")]
	public class ClientTransportInfo : IExtensible
	{

		/// <summary>
		/// Enum written as its underlying integer; being required, it is written even when it holds
		/// the enum's zero value.
		/// </summary>
		private kTransportStatus _status;
		[ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = DataFormat.TwosComplement)]
		public kTransportStatus status
		{
			get { return _status; }
			set { _status = value; }
		}

		private int _transport_id;
		[ProtoMember(2, IsRequired = true, Name=@"transport_id", DataFormat = DataFormat.TwosComplement)]
		public int transport_id
		{
			get { return _transport_id; }
			set { _transport_id = value; }
		}

		private int _level;
		[ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}

		/// <summary>
		/// Nullable backing field: null means exp is absent, which is distinct from exp being 0.
		/// </summary>
		private int? _exp;
		[ProtoMember(4, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
		public int exp
		{
			// An absent exp reads as 0, so a caller must check expSpecified to tell a missing exp
			// from a real 0.
			get { return _exp ?? default(int); }
			set { _exp = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool expSpecified
		{
			get { return _exp != null; }
			// Example: with _exp null, expSpecified = true stores the getter's value, 0, making
			// the field present; expSpecified = false later sets it back to null. Any assignment
			// to exp itself also makes it present.
			set { if (value == (_exp == null)) _exp = value ? this.exp : (int?)null; }
		}
		/// <summary>
		/// Serializer hooks: field 4 is written only while expSpecified is true, and Resetexp
		/// clears it.
		/// </summary>
		private bool ShouldSerializeexp() { return expSpecified; }
		private void Resetexp() { expSpecified = false; }

		private int? _gain_time;
		[ProtoMember(5, IsRequired = false, Name=@"gain_time", DataFormat = DataFormat.TwosComplement)]
		public int gain_time
		{
			// Same pattern as exp: a missing gain_time reads as 0, and gain_timeSpecified tells
			// the two apart.
			get { return _gain_time ?? default(int); }
			set { _gain_time = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool gain_timeSpecified
		{
			get { return _gain_time != null; }
			set { if (value == (_gain_time == null)) _gain_time = value ? this.gain_time : (int?)null; }
		}
		private bool ShouldSerializegain_time() { return gain_timeSpecified; }
		private void Resetgain_time() { gain_timeSpecified = false; }

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
