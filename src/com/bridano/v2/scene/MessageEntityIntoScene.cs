// Protocol class written from its callers (missing from the first commit): com.bridano.v2.scene.MessageEntityIntoScene.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.scene	{
	/// <summary>
	/// Three required ints, x, y and map_id, behind an optional message id whose fallback is
	/// kMessageScene_EntityIntoScene_S.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageEntityIntoScene")]
	public class MessageEntityIntoScene : IExtensible
	{

		private kScene? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kScene id
		{
			// The fallback comes from the kScene enum rather than kRelay or kSkill, so this class
			// lives in a different id space.
			get { return _id ?? kScene.kMessageScene_EntityIntoScene_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Setting true on an unset id stores kMessageScene_EntityIntoScene_S explicitly.
			// Setting false removes it. Repeating the current state changes nothing.
			set { if (value == (_id == null)) _id = value ? this.id : (kScene?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// The fallback id as an int, available as a constant without creating a message.
		/// </summary>
		public const int msgIdentifity = (int)kScene.kMessageScene_EntityIntoScene_S;

		private int _x;
		/// <summary>
		/// x, y and map_id are required, so all three are written even when zero, and negative
		/// values take ten bytes each.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"x", DataFormat = DataFormat.TwosComplement)]
		public int x
		{
			get { return _x; }
			set { _x = value; }
		}

		private int _y;
		[ProtoMember(3, IsRequired = true, Name=@"y", DataFormat = DataFormat.TwosComplement)]
		public int y
		{
			get { return _y; }
			set { _y = value; }
		}

		private int _map_id;
		/// <summary>
		/// Field 4 follows y at 3. The numbers, not the declaration order, fix the wire layout.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name=@"map_id", DataFormat = DataFormat.TwosComplement)]
		public int map_id
		{
			get { return _map_id; }
			set { _map_id = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
