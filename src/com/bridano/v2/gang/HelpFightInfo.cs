/*
 * Carries two required ints, roleid and cdlong, as a protobuf-net message; with no presence
 * tracking, both are always written and an unset value reads as 0.
 */
namespace com.bridano.v2.gang
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "HelpFightInfo")]
	public class HelpFightInfo : global::ProtoBuf.IExtensible
	{
		private int _roleid;

		private int _cdlong;

		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int roleid
		{
			get
			{
				return this._roleid;
			}
			set
			{
				this._roleid = value;
			}
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "cdlong", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int cdlong
		{
			get
			{
				return this._cdlong;
			}
			set
			{
				this._cdlong = value;
			}
		}

		/// <summary>
		/// Hands extensionObject to ProtoBuf.Extensible by reference so fields this class does not
		/// declare stay with the instance.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
