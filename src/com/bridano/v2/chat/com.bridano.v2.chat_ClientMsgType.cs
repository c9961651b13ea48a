/*
 * Defines the chat message kinds that travel between client and server as protobuf-net enum
 * values, so the serializer writes the integer in each ProtoEnum Value rather than the member
 * name. Every member's C# value equals its attribute Value, and every attribute Name equals the
 * member name, so casts, serialized numbers and text forms all agree. Numbers run without a break
 * from 1 to 53, then skip 54, 56 and 61 on the way up to 77. No member has the value 0, yet 0 is
 * what default(kClientMsgType) and a zeroed field hold, so such a value matches no kind here and
 * Enum.IsDefined reports false for it.
 */
namespace com.bridano.v2.chat
{
  /// <summary>
  /// Numbers here are the wire contract with the server; renumbering or reusing a value makes old
  /// and new peers read each other's messages as the wrong kind. Values start at 1, so a field left
  /// unset decodes as the first listed value in proto2 rather than as any of these kinds.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"kClientMsgType")]
  public enum kClientMsgType
  {
    
    /// <summary>
    /// Only the Value argument goes on the wire; the Name string matters for schema export and text
    /// forms, so keep it equal to the member name.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_CenterBroadcast", Value=1)]
    kClientMessageType_CenterBroadcast = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_HorseRaceLampBroadcast", Value=2)]
    kClientMessageType_HorseRaceLampBroadcast = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_AddFriendNoti", Value=3)]
    kClientMessageType_AddFriendNoti = 3,
            
    /// <summary>
    /// Team invites come as three separate kinds, 4, 5 and 6, each with its own wire number, so a
    /// handler keyed on one of them does not catch the other two.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_TeamInviteBulletin", Value=4)]
    kClientMessageType_TeamInviteBulletin = 4,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_ChatBoxTeamInvite", Value=5)]
    kClientMessageType_ChatBoxTeamInvite = 5,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_PlayerTeamInvite", Value=6)]
    kClientMessageType_PlayerTeamInvite = 6,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_FirstPayNoti", Value=7)]
    kClientMessageType_FirstPayNoti = 7,
            
    /// <summary>
    /// A broadcast of this kind is expected to carry a link, which fits kParamID_Url among the
    /// parameter identifiers.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_URLBroadcast", Value=8)]
    kClientMessageType_URLBroadcast = 8,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_ItemDisplay", Value=9)]
    kClientMessageType_ItemDisplay = 9,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_BattleCopy", Value=10)]
    kClientMessageType_BattleCopy = 10,
            
    /// <summary>
    /// The spelling of this and other odd names is part of the contract name and must stay as it
    /// stands even if the member is renamed.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_KaifuPay", Value=11)]
    kClientMessageType_KaifuPay = 11,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_GetPayGift", Value=12)]
    kClientMessageType_GetPayGift = 12,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_GetVIPGift", Value=13)]
    kClientMessageType_GetVIPGift = 13,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_CommitQuest", Value=14)]
    kClientMessageType_CommitQuest = 14,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_MailAwardNoti", Value=15)]
    kClientMessageType_MailAwardNoti = 15,
            
    /// <summary>
    /// kParamID_ActivityCountdown in the parameter enum shares this name but has the number 31, so
    /// a cast between the two enums does not map one to the other; for example, casting 16 to
    /// kParamID gives kParamID_TeamInviteInfo.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_ActivityCountdown", Value=16)]
    kClientMessageType_ActivityCountdown = 16,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_ForgeDiamon", Value=17)]
    kClientMessageType_ForgeDiamon = 17,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_CargeAssit", Value=18)]
    kClientMessageType_CargeAssit = 18,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_BuyItemInShop", Value=19)]
    kClientMessageType_BuyItemInShop = 19,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_DrawPet", Value=20)]
    kClientMessageType_DrawPet = 20,
            
    /// <summary>
    /// PK ranking has several kinds of its own: PKRankUp is 21, PKRankChange 33, PKScoreUp 42 and
    /// PKSingleScoreUp 43, and each is a separate wire number, not an alias.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_PKRankUp", Value=21)]
    kClientMessageType_PKRankUp = 21,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_ReachVIP", Value=22)]
    kClientMessageType_ReachVIP = 22,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_PetEnhance", Value=23)]
    kClientMessageType_PetEnhance = 23,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_PetRankUp", Value=24)]
    kClientMessageType_PetRankUp = 24,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_PetStarUp", Value=25)]
    kClientMessageType_PetStarUp = 25,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_Merge", Value=26)]
    kClientMessageType_Merge = 26,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_WeaponEnhance", Value=27)]
    kClientMessageType_WeaponEnhance = 27,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_WeaponRankUp", Value=28)]
    kClientMessageType_WeaponRankUp = 28,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_UseItem", Value=29)]
    kClientMessageType_UseItem = 29,
            
    /// <summary>
    /// The match login kinds are not contiguous: PK, FP and MP take 30 to 32, while LevelMatchLogin
    /// is 35 and PayLogin is 36, so a range check from 30 to 32 would miss the last two.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_PKMatchLogin", Value=30)]
    kClientMessageType_PKMatchLogin = 30,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_FPMatchLogin", Value=31)]
    kClientMessageType_FPMatchLogin = 31,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_MPMatchLogin", Value=32)]
    kClientMessageType_MPMatchLogin = 32,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_PKRankChange", Value=33)]
    kClientMessageType_PKRankChange = 33,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_PickVIPBonus", Value=34)]
    kClientMessageType_PickVIPBonus = 34,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_LevelMatchLogin", Value=35)]
    kClientMessageType_LevelMatchLogin = 35,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_PayLogin", Value=36)]
    kClientMessageType_PayLogin = 36,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_CargoShipRun", Value=37)]
    kClientMessageType_CargoShipRun = 37,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_ActivityBroadcast", Value=38)]
    kClientMessageType_ActivityBroadcast = 38,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_WorldBossKiller", Value=39)]
    kClientMessageType_WorldBossKiller = 39,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_GangDonate", Value=40)]
    kClientMessageType_GangDonate = 40,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_DoAcceptTask", Value=41)]
    kClientMessageType_DoAcceptTask = 41,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_PKScoreUp", Value=42)]
    kClientMessageType_PKScoreUp = 42,
            
    /// <summary>
    /// This is the last value; a new kind should take 44 or above, since a number the client does
    /// not know may be dropped or kept as an unknown field depending on the message schema.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMessageType_PKSingleScoreUp", Value=43)]
    kClientMessageType_PKSingleScoreUp = 43,
    // Members the callers use that the first commit lacks (numbers follow the existing ones).
    [global::ProtoBuf.ProtoEnum(Name=@"MSG_TYPE_SYSTEM", Value=44)]
    MSG_TYPE_SYSTEM = 44,
    /// <summary>
    /// From 44 on, the members mix naming styles such as kClientMsgType_, CMT_, bare lower case and
    /// all capitals; each attribute Name copies its member exactly, so lookups by name must use the
    /// spelling as it stands.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"map_full", Value=45)]
    map_full = 45,
    [global::ProtoBuf.ProtoEnum(Name=@"team_full", Value=46)]
    team_full = 46,
    [global::ProtoBuf.ProtoEnum(Name=@"alert", Value=47)]
    alert = 47,
    [global::ProtoBuf.ProtoEnum(Name=@"CLIENT_LITTLE_SPEAKER", Value=48)]
    CLIENT_LITTLE_SPEAKER = 48,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_world", Value=49)]
    kClientMsgType_world = 49,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_pk_challeng", Value=50)]
    kClientMsgType_pk_challeng = 50,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_invite_gang", Value=51)]
    kClientMsgType_invite_gang = 51,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_AwardActivityLimitTimeTopOne", Value=52)]
    kClientMsgType_AwardActivityLimitTimeTopOne = 52,
    /// <summary>
    /// Task-related kinds are separate numbers: CommitQuest is 14, DoAcceptTask is 41 and this one
    /// is 53.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_task", Value=53)]
    kClientMsgType_task = 53,
    /// <summary>
    /// The number 54 is skipped here, as are 56 and 61 further down; none of them names a kind in
    /// this enum, so a received 54, 56 or 61 matches no member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_BattleResult", Value=55)]
    kClientMsgType_BattleResult = 55,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_item", Value=57)]
    kClientMsgType_item = 57,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_openBox", Value=58)]
    kClientMsgType_openBox = 58,
    /// <summary>
    /// Unlike the other kClient names, this one starts with a capital K and has a lower-case msg;
    /// Enum.Parse and Enum.TryParse match names case-sensitively by default, so text lookups must
    /// use this exact casing.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"KClientmsgType_skill_upgrade", Value=59)]
    KClientmsgType_skill_upgrade = 59,
    /// <summary>
    /// Role progress kinds are distinct numbers: role_rank is 60, role_grade is 68 and role_lev is
    /// 70, and none is an alias of another.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_role_rank", Value=60)]
    kClientMsgType_role_rank = 60,
    /// <summary>
    /// The item upgrade kinds run from 62 to 66 in one block, while kClientMsgType_item sits apart
    /// at 57.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_item_strengthen", Value=62)]
    kClientMsgType_item_strengthen = 62,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_item_star", Value=63)]
    kClientMsgType_item_star = 63,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_item_refine", Value=64)]
    kClientMsgType_item_refine = 64,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_item_compose", Value=65)]
    kClientMsgType_item_compose = 65,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_item_upgrade", Value=66)]
    kClientMsgType_item_upgrade = 66,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_campsite", Value=67)]
    kClientMsgType_campsite = 67,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_role_grade", Value=68)]
    kClientMsgType_role_grade = 68,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_camp_title", Value=69)]
    kClientMsgType_camp_title = 69,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_role_lev", Value=70)]
    kClientMsgType_role_lev = 70,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_GANG_UPGRADE", Value=71)]
    kClientMsgType_GANG_UPGRADE = 71,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_arena_rank", Value=72)]
    kClientMsgType_arena_rank = 72,
    [global::ProtoBuf.ProtoEnum(Name=@"kClientMsgType_SimulateNPC_Rank", Value=73)]
    kClientMsgType_SimulateNPC_Rank = 73,
    [global::ProtoBuf.ProtoEnum(Name=@"CMT_ASKTEAM", Value=74)]
    CMT_ASKTEAM = 74,
    [global::ProtoBuf.ProtoEnum(Name=@"CMT_GANG_FRIGHT_INVATE", Value=75)]
    CMT_GANG_FRIGHT_INVATE = 75,
    [global::ProtoBuf.ProtoEnum(Name=@"CMT_bulletin", Value=76)]
    CMT_bulletin = 76,
    /// <summary>
    /// CLIENT_MSG_TYPE_SYSTEM (77) and MSG_TYPE_SYSTEM (44) are different wire numbers despite
    /// their similar names, so a handler for one does not see the other. As the last member, with
    /// the highest value, it has no trailing comma, so appending a member means adding one here.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"CLIENT_MSG_TYPE_SYSTEM", Value=77)]
    CLIENT_MSG_TYPE_SYSTEM = 77
  }
  
}
