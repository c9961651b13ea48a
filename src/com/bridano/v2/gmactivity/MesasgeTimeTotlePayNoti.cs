// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gmactivity.MesasgeTimeTotlePayNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gmactivity	{
	/// <summary>
	/// Notification with two required ints, gold and payid, under an id that defaults to
	/// kMessageGmActivity_TimeTotlePayNoti_S.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MesasgeTimeTotlePayNoti")]
	public class MesasgeTimeTotlePayNoti : IExtensible
	{

		private kGmActivity? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGmActivity id
		{
			// The nullable backing lets an unset id stay off the wire while reads still see the
			// default.
			get { return _id ?? kGmActivity.kMessageGmActivity_TimeTotlePayNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// true copies the reported id into _id, and false nulls it. When the assigned value
			// already matches the state, nothing happens.
			set { if (value == (_id == null)) _id = value ? this.id : (kGmActivity?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _gold;
		/// <summary>
		/// A required varint, so a gold of 0 is transmitted and is not left out.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"gold", DataFormat = DataFormat.TwosComplement)]
		public int gold
		{
			get { return _gold; }
			set { _gold = value; }
		}

		private int _payid;
		/// <summary>
		/// Two's-complement varint. A negative payid would take ten bytes.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"payid", DataFormat = DataFormat.TwosComplement)]
		public int payid
		{
			get { return _payid; }
			set { _payid = value; }
		}

		private IExtension extensionObject;
		/// <summary>
		/// Extension storage, created only when asked for.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
