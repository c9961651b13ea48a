/*
 * Defines a protobuf-net contract of five optional fields, an integer id, a string name and three
 * more integers, whose presence is tracked through nullable backing values, with each getter
 * returning 0 or an empty string when the field is absent and the paired Specified,
 * ShouldSerialize and Reset members exposing, testing and clearing that presence.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::ProtoBuf;
using SystemType = global::System;

namespace com.bridano.v2.xymatch {

  #region Messages
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientXYMatchPlayerInfo")]
  public partial class ClientXYMatchPlayerInfo : pb::IExtensible {
    /// <summary>
    /// Every field in this contract is optional, so a new instance serializes to nothing until
    /// values are assigned.
    /// </summary>
    private int? _charid;
    private string _name;
    private int? _modelid;
    private int? _index;
    private int? _winround;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charid {
      get { return _charid ?? default(int); }
      set { _charid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool charidSpecified {
      get { return _charid != null; }
      // Setting true on an absent charid stores 0 through the getter; setting false on a present
      // one nulls it; other calls change nothing.
      set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
    }
    private bool ShouldSerializecharid() { return charidSpecified; }
    private void Resetcharid() { charidSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      // Absent name reads as an empty string rather than null, so callers need not null-check but
      // must use nameSpecified to detect absence.
      get { return _name ?? string.Empty; }
      set { _name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool nameSpecified {
      get { return _name != null; }
      // Setting true while absent stores string.Empty, making field 2 serialize as an empty
      // string.
      set { if (value == (_name == null)) _name = value ? this.name : (string)null; }
    }
    private bool ShouldSerializename() { return nameSpecified; }
    private void Resetname() { nameSpecified = false; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"modelid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelid {
      get { return _modelid ?? default(int); }
      set { _modelid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool modelidSpecified {
      get { return _modelid != null; }
      set { if (value == (_modelid == null)) _modelid = value ? this.modelid : (int?)null; }
    }
    private bool ShouldSerializemodelid() { return modelidSpecified; }
    private void Resetmodelid() { modelidSpecified = false; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index {
      get { return _index ?? default(int); }
      set { _index = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool indexSpecified {
      get { return _index != null; }
      // Since an absent index reads as 0, this flag is the only way to tell a real index 0 from
      // none.
      set { if (value == (_index == null)) _index = value ? this.index : (int?)null; }
    }
    private bool ShouldSerializeindex() { return indexSpecified; }
    private void Resetindex() { indexSpecified = false; }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"winround", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int winround {
      get { return _winround ?? default(int); }
      set { _winround = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool winroundSpecified {
      get { return _winround != null; }
      // Same presence toggle: only a change between present and absent touches the backing value.
      set { if (value == (_winround == null)) _winround = value ? this.winround : (int?)null; }
    }
    private bool ShouldSerializewinround() { return winroundSpecified; }
    private void Resetwinround() { winroundSpecified = false; }

    private pb::IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation: unknown fields are reachable only through an IExtensible
    /// reference.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}

#endregion Designer generated code
