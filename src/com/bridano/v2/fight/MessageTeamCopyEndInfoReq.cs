/*
 * Protobuf-net contract with three optional fields: the kFight id at tag 1, and the integers stars
 * and max_combo at tags 2 and 3. Each is backed by a nullable field, so an unset value reads as
 * its default (the end-info member for id, zero for the counts) while ShouldSerialize keeps it out
 * of the output. The Specified properties report and toggle whether a value is held.
 */
using System;


namespace com.bridano.v2.fight
{
using System;
using ProtoBuf;
	
	[global::System.Serializable, ProtoContract(Name=@"MessageTeamCopyEndInfoReq")]
	public class MessageTeamCopyEndInfoReq : IExtensible
	{
		public MessageTeamCopyEndInfoReq() {}
		
		private kFight? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kFight id
		{
			get { return _id ?? kFight.kMessageFight_TeamCopyEndInfo_C; }
			set { _id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// This acts only when the flag differs from the current state. Setting true on an
			// empty field stores the getter's default, which makes it explicit, and setting false
			// clears it.
			set { if (value == (_id == null)) _id = value ? this.id : (kFight?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		
		private int? _stars;
		[ProtoMember(2, IsRequired = false, Name=@"stars", DataFormat = DataFormat.TwosComplement)]
		public int stars
		{
			// A result of zero can mean unset or an explicit zero, and starsSpecified tells them
			// apart.
			get { return _stars ?? default(int); }
			set { _stars = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool starsSpecified
		{
			get { return _stars != null; }
			set { if (value == (_stars == null)) _stars = value ? this.stars : (int?)null; }
		}
		private bool ShouldSerializestars() { return starsSpecified; }
		private void Resetstars() { starsSpecified = false; }
		
		private int? _max_combo;
		[ProtoMember(3, IsRequired = false, Name=@"max_combo", DataFormat = DataFormat.TwosComplement)]
		public int max_combo
		{
			get { return _max_combo ?? default(int); }
			set { _max_combo = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool max_comboSpecified
		{
			get { return _max_combo != null; }
			set { if (value == (_max_combo == null)) _max_combo = value ? this.max_combo : (int?)null; }
		}
		private bool ShouldSerializemax_combo() { return max_comboSpecified; }
		private void Resetmax_combo() { max_comboSpecified = false; }
		
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
