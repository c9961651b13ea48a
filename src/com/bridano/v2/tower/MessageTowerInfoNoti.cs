// Protocol class written from its callers (missing from the first commit): com.bridano.v2.tower.MessageTowerInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.tower	{
	/// <summary>
	/// A notification carrying four required integers about the tower; its id defaults to
	/// kTower.kMessageTower_TowerInfoNoti_S.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageTowerInfoNoti")]
	public class MessageTowerInfoNoti : IExtensible
	{

		/// <summary>
		/// Null means unset; the getter returns the default constant in that case.
		/// </summary>
		private kTower? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kTower id
		{
			get { return _id ?? kTower.kMessageTower_TowerInfoNoti_S; }
			set { _id = value; }
		}
		/// <summary>
		/// Setting true on an unset id stores the default, e.g. on a fresh object true equals (_id
		/// == null), so _id is filled. Setting false clears it, and other assignments change
		/// nothing.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kTower?)null; }
		}
		/// <summary>
		/// protobuf-net writes field 1 only when id is set.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _today_avaible_maxlayer;
		/// <summary>
		/// Required: always written, even when 0. The class does not relate this value to
		/// hist_maxlayer or check it against that field.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"today_avaible_maxlayer", DataFormat = DataFormat.TwosComplement)]
		public int today_avaible_maxlayer
		{
			get { return _today_avaible_maxlayer; }
			set { _today_avaible_maxlayer = value; }
		}

		private int _hist_maxlayer;
		/// <summary>
		/// Required as well, so 0 is sent when the field was never assigned.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"hist_maxlayer", DataFormat = DataFormat.TwosComplement)]
		public int hist_maxlayer
		{
			get { return _hist_maxlayer; }
			set { _hist_maxlayer = value; }
		}

		private int _can_use_se_zi;
		/// <summary>
		/// A required int sent exactly as stored; this class gives no range for it.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name=@"can_use_se_zi", DataFormat = DataFormat.TwosComplement)]
		public int can_use_se_zi
		{
			get { return _can_use_se_zi; }
			set { _can_use_se_zi = value; }
		}

		private int _hist_maxscore;
		/// <summary>
		/// Required: an unassigned score goes out as 0, and a negative one encodes as a ten-byte
		/// varint.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name=@"hist_maxscore", DataFormat = DataFormat.TwosComplement)]
		public int hist_maxscore
		{
			get { return _hist_maxscore; }
			set { _hist_maxscore = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
