/*
 * Declares the protobuf-net enums for chat: the message IDs, the chat channels, and the places
 * where a bulletin can be shown. Each member's ProtoEnum Value equals its constant, so values read
 * from the wire compare directly against these names. kBulletinShowPlace uses power-of-two values,
 * while the other two enums are plain numbered lists.
 */
namespace com.bridano.v2.chat
{
  [global::ProtoBuf.ProtoContract(Name=@"kChat")]
  public enum kChat
  {
    
    /// <summary>
    /// All eight IDs from 5888 to 5895 are used. Chat_CS is the only member ending in _CS. The two
    /// MaskChat members, 5891 and 5894, are not adjacent.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChat_Chat_CS", Value=5888)]
    kMessageChat_Chat_CS = 5888,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChat_SysMsg_S", Value=5889)]
    kMessageChat_SysMsg_S = 5889,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChat_Bulletin_S", Value=5890)]
    kMessageChat_Bulletin_S = 5890,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChat_MaskChat_C", Value=5891)]
    kMessageChat_MaskChat_C = 5891,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChat_GetLastestMsgs_C", Value=5892)]
    kMessageChat_GetLastestMsgs_C = 5892,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChat_LastestMsgsNoti_S", Value=5893)]
    kMessageChat_LastestMsgsNoti_S = 5893,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChat_MaskChat_S", Value=5894)]
    kMessageChat_MaskChat_S = 5894,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChat_GetLatestMsgsPass_S", Value=5895)]
    kMessageChat_GetLatestMsgsPass_S = 5895
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"kChatChannel")]
  public enum kChatChannel
  {
    
    /// <summary>
    /// Channels 1 to 6 are followed by 13 and 14, so values 7 to 12 have no name here, and neither
    /// does 0. Enum.IsDefined returns false for any of these unnamed values.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kChatChannel_World", Value=1)]
    kChatChannel_World = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"kChatChannel_Private", Value=2)]
    kChatChannel_Private = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"kChatChannel_Team", Value=3)]
    kChatChannel_Team = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"kChatChannel_Gang", Value=4)]
    kChatChannel_Gang = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"kChatChannel_Loud", Value=5)]
    kChatChannel_Loud = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"kChatChannel_Band", Value=6)]
    kChatChannel_Band = 6,
    // Members the callers use that the first commit lacks (numbers follow the existing ones).
    [global::ProtoBuf.ProtoEnum(Name=@"user_faction", Value=13)]
    user_faction = 13,
    [global::ProtoBuf.ProtoEnum(Name=@"little_country", Value=14)]
    little_country = 14
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"kBulletinShowPlace")]
  public enum kBulletinShowPlace
  {
    
    /// <summary>
    /// None is 0 and is therefore the default. The other values are distinct powers of two (1, 2,
    /// 4, 8), so OR-ing them gives a unique number, for example Chat|Center = 3. The enum lacks the
    /// [Flags] attribute, so such a combination is not a named member, ToString prints it as a bare
    /// number, and Enum.IsDefined returns false for it.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kBulletinShowPlace_None", Value=0)]
    kBulletinShowPlace_None = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"kBulletinShowPlace_Chat", Value=1)]
    kBulletinShowPlace_Chat = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"kBulletinShowPlace_Center", Value=2)]
    kBulletinShowPlace_Center = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"kBulletinShowPlace_HorseRaceLamp", Value=4)]
    kBulletinShowPlace_HorseRaceLamp = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"kBulletinShowPlace_URL", Value=8)]
    kBulletinShowPlace_URL = 8
  }
  
}
