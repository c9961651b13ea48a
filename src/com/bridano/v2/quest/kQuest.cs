/*
 * Declares the protobuf-net enum of quest message IDs as one contiguous block from 6144 (0x1800)
 * to 6161. Each member's ProtoEnum Value matches its C# value, so changing the number on either
 * side puts the wire format out of step with the code.
 */
using ProtoBuf;

namespace com.bridano.v2.quest
{
    #region Enums
    /// <summary>
    /// The IDs are consecutive with no gaps: 6144 + 17 = 6161 for the last member, which gives 18
    /// IDs. The next free value after the block is 6162.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kQuest")]
    public enum kQuest
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_GetQuestList_C", Value=6144)]
        kMessageQuest_GetQuestList_C = 6144,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_AcceptQuest_C", Value=6145)]
        kMessageQuest_AcceptQuest_C = 6145,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_CommitQuest_C", Value=6146)]
        kMessageQuest_CommitQuest_C = 6146,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_AbandonQuest_C", Value=6147)]
        kMessageQuest_AbandonQuest_C = 6147,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_TalkNPC_C", Value=6148)]
        kMessageQuest_TalkNPC_C = 6148,

        /// <summary>
        /// Members ending in _S begin here and interleave with _C members from 6152 on, so the
        /// suffixes do not split at one numeric boundary.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_QuestList_S", Value=6149)]
        kMessageQuest_QuestList_S = 6149,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_QuestProgress_S", Value=6150)]
        kMessageQuest_QuestProgress_S = 6150,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_DeleteQuestProgress_S", Value=6151)]
        kMessageQuest_DeleteQuestProgress_S = 6151,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_RefreshDailyQuest_C", Value=6152)]
        kMessageQuest_RefreshDailyQuest_C = 6152,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_GetActiveInfo_C", Value=6153)]
        kMessageQuest_GetActiveInfo_C = 6153,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_SendActiveInfo_S", Value=6154)]
        kMessageQuest_SendActiveInfo_S = 6154,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_DrawActiveAward_C", Value=6155)]
        kMessageQuest_DrawActiveAward_C = 6155,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_GetNeedShowItem_C", Value=6156)]
        kMessageQuest_GetNeedShowItem_C = 6156,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_SendNeedShowItem_S", Value=6157)]
        kMessageQuest_SendNeedShowItem_S = 6157,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_GetShowWantedQuest_C", Value=6158)]
        kMessageQuest_GetShowWantedQuest_C = 6158,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_SendShowWantedQuest_S", Value=6159)]
        kMessageQuest_SendShowWantedQuest_S = 6159,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_ResetWantedQuest_C", Value=6160)]
        kMessageQuest_ResetWantedQuest_C = 6160,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageQuest_BuyWantedQuestCount_C", Value=6161)]
        kMessageQuest_BuyWantedQuestCount_C = 6161
    }

    #endregion
}
