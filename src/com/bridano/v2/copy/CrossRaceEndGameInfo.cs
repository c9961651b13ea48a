/*
 * Builds one result message for protobuf-net. It has three optional ints (tags 1 to 3), four
 * optional nested messages (tags 4, 5, 6 and 9), one repeated nested-message list (tag 7) and
 * three repeated int lists (tags 8, 10 and 11). The ints use the nullable-backing pattern with
 * Specified, ShouldSerialize and Reset members. The nested messages signal absence by null, and
 * the lists signal it by being empty. Unknown tags survive a read-write round trip through the
 * extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy {
[Serializable, ProtoContract(Name="CrossRaceEndGameInfo")]
  public class CrossRaceEndGameInfo : IExtensible
  {
    /// <summary>
    /// Null marks the field absent; writing raceid, even with 0, makes it present.
    /// </summary>
    private System.Nullable<int> _raceid;

    public CrossRaceEndGameInfo()
    {
    }
    
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="raceid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int raceid
    {
      get { return _raceid ?? default(int); }
      set { _raceid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool raceidSpecified
    {
      get { return _raceid != null; }
      set 
      {
        // Example: raceidSpecified = false on a present field compares false with false, so the
        // value becomes null and the field is dropped from output. The same call on an absent
        // field does nothing.
        if (value == (_raceid == null))
          _raceid = value ? raceid : (int?) null; 
      }
    }
    private bool ShouldSerializeraceid() { return raceidSpecified; }
    private void Resetraceid() { raceidSpecified = false; }
  
    private System.Nullable<int> _copyid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copyid
    {
      get { return _copyid ?? default(int); }
      set { _copyid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool copyidSpecified
    {
      get { return _copyid != null; }
      set 
      {
        if (value == (_copyid == null))
          _copyid = value ? copyid : (int?) null; 
      }
    }
    private bool ShouldSerializecopyid() { return copyidSpecified; }
    private void Resetcopyid() { copyidSpecified = false; }
  
    private System.Nullable<int> _sucess;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="sucess", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sucess
    {
      // Reads 0 both when the sender wrote 0 and when tag 3 was absent; sucessSpecified separates
      // the two cases.
      get { return _sucess ?? default(int); }
      set { _sucess = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool sucessSpecified
    {
      get { return _sucess != null; }
      set 
      {
        if (value == (_sucess == null))
          _sucess = value ? sucess : (int?) null; 
      }
    }
    private bool ShouldSerializesucess() { return sucessSpecified; }
    private void Resetsucess() { sucessSpecified = false; }
  
    private CrossRaceEndGameInfoInPK _pk_info;
    /// <summary>
    /// With DefaultValue(null) and IsRequired false, a null pk_info is not written. On read it
    /// stays null unless tag 4 arrives, so callers null-check it, and likewise mpve_info,
    /// battle_info and mpvp_info.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="pk_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CrossRaceEndGameInfoInPK pk_info
    {
      get { return _pk_info; }
      set { _pk_info = value; }
    }
    private CrossRaceEndGameInfoInMPVE _mpve_info;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="mpve_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CrossRaceEndGameInfoInMPVE mpve_info
    {
      get { return _mpve_info; }
      set { _mpve_info = value; }
    }
    private CrossRaceEndGameInfoInBattle _battle_info;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="battle_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CrossRaceEndGameInfoInBattle battle_info
    {
      get { return _battle_info; }
      set { _battle_info = value; }
    }
    /// <summary>
    /// The list is readonly and has no setter, so it exists for the object's whole life and is
    /// never null. protobuf-net fills it by appending while reading, and callers clear or add to it
    /// rather than replace it. Each element is written as its own tag 7 entry; an empty list writes
    /// nothing.
    /// </summary>
    private readonly List<CrossRaceEndGameInfoInMPVE> _mpve_info_each = new List<CrossRaceEndGameInfoInMPVE>();
    [global::ProtoBuf.ProtoMember(7, Name="mpve_info_each", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<CrossRaceEndGameInfoInMPVE> mpve_info_each
    {
      get { return _mpve_info_each; }
    }
  
    private readonly List<int> _mpve_char_each = new List<int>();
    /// <summary>
    /// No IsPacked is set, so each int goes out as its own tag 8 varint. Negative values take ten
    /// bytes under TwosComplement.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name="mpve_char_each", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> mpve_char_each
    {
      get { return _mpve_char_each; }
    }
  
    private CrossRaceEndGameInfoInMPVP _mpvp_info;
    /// <summary>
    /// It is declared after the lists but carries tag 9. Tag numbers, not declaration order,
    /// identify fields on the wire, so renumbering breaks existing data.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="mpvp_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CrossRaceEndGameInfoInMPVP mpvp_info
    {
      get { return _mpvp_info; }
      set { _mpvp_info = value; }
    }
    private readonly List<int> _end_race_charids = new List<int>();
    /// <summary>
    /// This list and other_race_charids are filled independently. Nothing here stops an id from
    /// appearing in both or more than once, and duplicates are kept as read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name="end_race_charids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> end_race_charids
    {
      get { return _end_race_charids; }
    }
  
    private readonly List<int> _other_race_charids = new List<int>();
    [global::ProtoBuf.ProtoMember(11, Name="other_race_charids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> other_race_charids
    {
      get { return _other_race_charids; }
    }
  
  }

}
