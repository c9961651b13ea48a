/*
 * Defines a protobuf-net message with a type code, an end time and an optional left time. The two
 * required members are plain ints. The optional member keeps a nullable backing field so that an
 * unset value can be told apart from zero, and it exposes that presence through a Specified flag.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;

namespace com.bridano.v2.character {
  [global::System.Serializable, pb::ProtoContract(Name=@"ClientCDInfo")]
  public class ClientCDInfo : pb::IExtensible {
    [pb::ProtoContract(Name=@"cdType")]
    public enum cdType {
      [pb::ProtoEnum(Name=@"SHIP_STATE_END_RECOVER", Value=1)]
      SHIP_STATE_END_RECOVER = 1
    }
    /// <summary>
    /// Holds a plain int rather than the nested cdType enum, so a cdType value must be cast when it
    /// is stored here.
    /// </summary>
    private int _cdtype;
    private int _endtime;
    private int? _lefttime;
    private pb::IExtension extensionObject;
    
    public ClientCDInfo() {}
    
    [pb::ProtoMember(1, IsRequired = true, Name=@"cdtype", DataFormat = pb::DataFormat.TwosComplement)]
    public int cdtype {
      get { return _cdtype; }
      set { _cdtype = value; }
    }

    [pb::ProtoMember(2, IsRequired = true, Name=@"endtime", DataFormat = pb::DataFormat.TwosComplement)]
    public int endtime {
      get { return _endtime; }
      set { _endtime = value; }
    }

    [pb::ProtoMember(3, IsRequired = false, Name=@"lefttime", DataFormat = pb::DataFormat.TwosComplement)]

    public int lefttime {
      // An unset value reads as 0, so check lefttimeSpecified to tell it apart from a zero that
      // was actually sent.
      get { return _lefttime ?? default(int); }
      set { _lefttime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool lefttimeSpecified {
      get { return _lefttime != null; }
      set {
        bool shouldExist = value;
        bool exists = _lefttime != null;
        if (shouldExist != exists) _lefttime = value ? (this.lefttime) : (int?)null;
      }
    }
    private bool ShouldSerializelefttime() { return lefttimeSpecified; }
    private void Resetlefttime() { lefttimeSpecified = false; }

    
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}

#endregion

#pragma warning restore 1591, 0612, 3021
