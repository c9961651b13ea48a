/*
 * Protobuf-net contract for a request carrying an optional player reference and an optional
 * message id that defaults to a fixed enum value.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
namespace com.bridano.v2.cross
{
	[Serializable, ProtoContract(Name="MessageGetCrossTeamListRequest")]
	public class MessageGetCrossTeamListRequest : IExtensible
	{
		private kCross? _id;
		private com.bridano.v2.character.CharInfo _player;
		private IExtension extensionObject;
		public MessageGetCrossTeamListRequest()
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
				return this._id ?? kCross.kMessageCross_GetCrossTeamListReq_SR;
			}
			set
			{
				this._id = value;
			}
		}
		[Browsable(false), XmlIgnore]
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
					this._id = (value ? new kCross?(this.id) : null);
				}
			}
		}
		/// <summary>
		/// Serializer hook: field 1 is emitted only after id or idSpecified has been set, so a
		/// default-constructed request writes no id.
		/// </summary>
		private bool ShouldSerializeid()
		{
			return this.idSpecified;
		}
		private void Resetid()
		{
			this.idSpecified = false;
		}
		/// <summary>
		/// DefaultValue(null) together with IsRequired=false means a null player is left out of the
		/// encoded message; decoding a message without field 2 leaves player null.
		/// </summary>
		[DefaultValue(null), ProtoMember(2, IsRequired=false, Name="player", DataFormat=DataFormat.Default)]
		public com.bridano.v2.character.CharInfo player
		{
			get
			{
				return this._player;
			}
			set
			{
				this._player = value;
			}
		}
	}
}
