/*
 * Protobuf-net contract for a tower info request whose only field is the optional message id. The
 * id getter falls back to kMessageTower_GetTowerInfo_C, and field 1 is written only after
 * idSpecified is set true. Undeclared fields are kept in the extension object.
 */
using System;
using global::System.Collections.Generic;
using ProtoBuf;
namespace com.bridano.v2.tower
{
  [Serializable, ProtoContract(Name=@"MessageGetTowerInfo")]
  public class MessageGetTowerInfo : IExtensible
  {
    private kTower? _id;
    private IExtension extensionObject;

	
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kTower id
		{
		  get
		  {
			return this._id ?? kTower.kMessageTower_GetTowerInfo_C;
		  }
		  set
		  {
			this._id = value;
		  }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool idSpecified
		{
			get { return this._id != null; }
			set { if (value == (this._id == null)) this._id = value ? this.id : (kTower?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		  => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
	}
}
