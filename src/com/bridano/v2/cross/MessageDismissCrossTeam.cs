/*
 * Protobuf-net contract holding one required team id and an optional message id, whose getter
 * substitutes a fixed enum default when the field was never set.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
namespace com.bridano.v2.cross
{
	[Serializable, ProtoContract(Name="MessageDismissCrossTeam")]
	public class MessageDismissCrossTeam : IExtensible
	{
		private kCross? _id;
		private int _teamid;
		private IExtension extensionObject;
		public MessageDismissCrossTeam()
		{
		}
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
		[ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
		public kCross id
		{
			get
			{
				return this._id ?? kCross.kMessageCross_DismissCrossTeam_RS;
			}
			set
			{
				this._id = value;
			}
		}
		[XmlIgnore, Browsable(false)]
		public bool idSpecified
		{
			get
			{
				return this._id != null;
			}
			set
			{
				if (value == (this._id == null))
				{
					// Setting the flag to true on an unset id copies in the default from the id
					// getter, so field 1 is then written with that value.
					this._id = (value ? new kCross?(this.id) : null);
				}
			}
		}
		private bool ShouldSerializeid()
		{
			return this.idSpecified;
		}
		private void Resetid()
		{
			this.idSpecified = false;
		}
		/// <summary>
		/// Because IsRequired is set, field 2 is written on every serialize, even when the team id
		/// is 0, unlike the optional id, which is skipped when unset.
		/// </summary>
		[ProtoMember(2, IsRequired=true, Name="teamid", DataFormat=DataFormat.TwosComplement)]
		public int teamid
		{
			get
			{
				return this._teamid;
			}
			set
			{
				this._teamid = value;
			}
		}
	}
}
