/*
 * Carries a band's PK match history. It holds an optional message id that defaults to
 * kMessagePKMatch_PKScoreMatchInfoNoti_S, a required band id, and one ClientPKScoreSingleMatchInfo
 * per fight in infos. Each entry in infos keeps its own optional fields, so only the values that
 * were set are written.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace com.bridano.v2.pkmatch
{
  [Serializable, ProtoContract(Name=@"MessagePKScoreMatchInfoNoti")]
  public class MessagePKScoreMatchInfoNoti : IExtensible
  {
    public MessagePKScoreMatchInfoNoti() {}
    
    private kPKMatch? _id;
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kPKMatch id
    {
      get { return _id ?? kPKMatch.kMessagePKMatch_PKScoreMatchInfoNoti_S; }
      set { _id = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? id : (kPKMatch?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    // <summary>
    ///帮派
    // </summary>
    private int _bandid;
    /// <summary>
    /// Required, so it is written even when 0; there is no Specified flag to mark it absent.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"bandid", DataFormat = DataFormat.TwosComplement)]
    public int bandid
    {
      get { return _bandid; }
      set { _bandid = value; }
    }
    // <summary>
    ///比试信息 
    // </summary>
    private readonly List<ClientPKScoreSingleMatchInfo> _infos = new List<ClientPKScoreSingleMatchInfo>();
    /// <summary>
    /// Created with the instance and get-only, so callers fill it with Add. An empty history writes
    /// no field 3 and reads back as an empty list, not null.
    /// </summary>
    [ProtoMember(3, DataFormat = DataFormat.Default, Name=@"infos")]
    public List<ClientPKScoreSingleMatchInfo> infos
    {
      get { return _infos; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
