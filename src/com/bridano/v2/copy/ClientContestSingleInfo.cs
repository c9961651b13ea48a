/*
 * Carries five optional fields as a protobuf-net message: four ints and one string under tags 1 to
 * 5. Every field uses the same pattern. A nullable backing member records whether the field was
 * set, and the public property reads 0 or "" when it was not. The Specified property and the
 * private ShouldSerialize and Reset members let the serializer and component-model tools skip
 * absent fields. Unrecognized tags read from the wire are kept in the extension object so a
 * read-then-write round trip keeps them.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy {
[Serializable, ProtoContract(Name="ClientContestSingleInfo")]
  public class ClientContestSingleInfo : IExtensible
  {
    private System.Nullable<int> _single_id;
    private System.Nullable<int> _single_zoneid;
    
    public ClientContestSingleInfo()
    {
    }
    
    private IExtension extensionObject;
    /// <summary>
    /// protobuf-net calls this to park or fetch fields whose tags are not declared here; the single
    /// backing reference is shared by all of them.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    /// <summary>
    /// TwosComplement writes the value as a plain varint, so a small positive id takes one or two
    /// bytes while any negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="single_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int single_id
    {
      get { return _single_id ?? default(int); }
      set { _single_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool single_idSpecified
    {
      get { return _single_id != null; }
      set 
      {
        // Example on a fresh object: setting single_idSpecified to true compares true with (null
        // == null), which is true, so 0 is stored and the field becomes present. Setting true
        // again compares true with false and leaves the value unchanged.
        if (value == (_single_id == null))
          _single_id = value ? single_id : (int?) null; 
      }
    }
    private bool ShouldSerializesingle_id() { return single_idSpecified; }
    private void Resetsingle_id() { single_idSpecified = false; }
  
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="single_zoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int single_zoneid
    {
      get { return _single_zoneid ?? default(int); }
      set { _single_zoneid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool single_zoneidSpecified
    {
      get { return _single_zoneid != null; }
      set 
      {
        if (value == (_single_zoneid == null))
          _single_zoneid = value ? single_zoneid : (int?) null; 
      }
    }
    private bool ShouldSerializesingle_zoneid() { return single_zoneidSpecified; }
    private void Resetsingle_zoneid() { single_zoneidSpecified = false; }
  
    private string _single_name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="single_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string single_name
    {
      // Never returns null, so an absent name and an empty one read the same; single_nameSpecified
      // tells them apart.
      get { return _single_name ?? ""; }
      set { _single_name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool single_nameSpecified
    {
      get { return _single_name != null; }
      set 
      {
        if (value == (_single_name == null))
          _single_name = value ? single_name : (string) null; 
      }
    }
    private bool ShouldSerializesingle_name() { return single_nameSpecified; }
    private void Resetsingle_name() { single_nameSpecified = false; }
  
    private System.Nullable<int> _single_score;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="single_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int single_score
    {
      get { return _single_score ?? default(int); }
      set { _single_score = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool single_scoreSpecified
    {
      get { return _single_score != null; }
      set 
      {
        if (value == (_single_score == null))
          _single_score = value ? single_score : (int?) null; 
      }
    }
    /// <summary>
    /// Both go through the Specified members, so Reset returns the field to null and its getter to
    /// 0, and ShouldSerialize simply mirrors presence.
    /// </summary>
    private bool ShouldSerializesingle_score() { return single_scoreSpecified; }
    private void Resetsingle_score() { single_scoreSpecified = false; }
  
    private System.Nullable<int> _update_time;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="update_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int update_time
    {
      // An unset value reads as 0, which cannot be told from a stored 0 without
      // update_timeSpecified.
      get { return _update_time ?? default(int); }
      set { _update_time = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool update_timeSpecified
    {
      get { return _update_time != null; }
      set 
      {
        if (value == (_update_time == null))
          _update_time = value ? update_time : (int?) null; 
      }
    }
    private bool ShouldSerializeupdate_time() { return update_timeSpecified; }
    private void Resetupdate_time() { update_timeSpecified = false; }
  }

}
