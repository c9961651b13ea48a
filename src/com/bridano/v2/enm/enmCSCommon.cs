/*
 * Declares the protobuf-net enum contracts kAddictionLevel, kAttrType, kBuffID and kCDType in one
 * namespace, for serialized messages to share. Each member's ProtoEnum Value is the integer sent
 * on the wire, and its Name is the label used for that member in the schema. Because both ends
 * decode by number, the numbers must stay fixed. Renaming a member or reusing a number changes how
 * data already written or sent is read. The enums hold no logic, and no member of one enum refers
 * to another.
 */
using ProtoBuf;

namespace com.bridano.v2.enm
{
    ///<summary>
    /// 防沉迷等级
    ///</summary>
    [global::ProtoBuf.ProtoContract(Name = @"kAddictionLevel")]
    public enum kAddictionLevel
    {

        /// <summary>
        /// Zero is normal income, so an unset or default level means full rewards; the order from 0
        /// to 2 runs from full to none.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmAddictionLevel_NormalIncome", Value = 0)]
        enmAddictionLevel_NormalIncome = 0,

        /// <summary>
        /// One is the middle step of the scale. Because the values rise as income falls, a plain
        /// numeric comparison with this member separates reduced income (1 or 2) from full income
        /// (0).
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmAddictionLevel_HalfIncome", Value = 1)]
        enmAddictionLevel_HalfIncome = 1,

        /// <summary>
        /// At 2, this is the highest named level. An integer above 2 can still be stored in a C#
        /// enum variable, but no member here names it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmAddictionLevel_NoIncome", Value = 2)]
        enmAddictionLevel_NoIncome = 2
    }

    /// <summary>
    /// Attribute event types number from 1 with no zero entry, so a default 0 is not a valid event.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kAttrType")]
    public enum kAttrType
    {

        /// <summary>
        /// At 1, this is the lowest valid event number, because the enum has no entry at 0.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_LevelCheck", Value = 1)]
        enmAttrType_LevelCheck = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_VIPLevelChange", Value = 2)]
        enmAttrType_VIPLevelChange = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_CoinChange", Value = 3)]
        enmAttrType_CoinChange = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_PreGame", Value = 4)]
        enmAttrType_PreGame = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_AcceptQuest", Value = 5)]
        enmAttrType_AcceptQuest = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_CommitQuest", Value = 6)]
        enmAttrType_CommitQuest = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_FinishQuest", Value = 7)]
        enmAttrType_FinishQuest = 7,

        /// <summary>
        /// Pay keeps the number 8 within the run of events from 1 to 31. Every member in that run
        /// uses the enmAttrType_ prefix, apart from the one at 30.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_Pay", Value = 8)]
        enmAttrType_Pay = 8,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_LoginStreak", Value = 9)]
        enmAttrType_LoginStreak = 9,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_OnlineTime", Value = 10)]
        enmAttrType_OnlineTime = 10,

        /// <summary>
        /// FinishCopy (11) and CopyWipe (13) are separate numbers, so code handling one of them
        /// does not receive the other.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_FinishCopy", Value = 11)]
        enmAttrType_FinishCopy = 11,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_Login", Value = 12)]
        enmAttrType_Login = 12,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_CopyWipe", Value = 13)]
        enmAttrType_CopyWipe = 13,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_EquipEnhance", Value = 14)]
        enmAttrType_EquipEnhance = 14,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_WuLin", Value = 15)]
        enmAttrType_WuLin = 15,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_Tower", Value = 16)]
        enmAttrType_Tower = 16,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_WorldBoss", Value = 17)]
        enmAttrType_WorldBoss = 17,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_Team", Value = 18)]
        enmAttrType_Team = 18,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_Zhaocai", Value = 19)]
        enmAttrType_Zhaocai = 19,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_WuLinRank", Value = 20)]
        enmAttrType_WuLinRank = 20,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_DiamonForge", Value = 21)]
        enmAttrType_DiamonForge = 21,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_HorseUpGrade", Value = 22)]
        enmAttrType_HorseUpGrade = 22,

        /// <summary>
        /// Sign is 23. The run from 1 to 31 has no gaps, so a new event cannot go inside it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_Sign", Value = 23)]
        enmAttrType_Sign = 23,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_KillJingYing", Value = 24)]
        enmAttrType_KillJingYing = 24,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_MoWang", Value = 25)]
        enmAttrType_MoWang = 25,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_SecretMarket", Value = 26)]
        enmAttrType_SecretMarket = 26,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_Dedicate", Value = 27)]
        enmAttrType_Dedicate = 27,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_EquipStarUp", Value = 28)]
        enmAttrType_EquipStarUp = 28,

        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_CampusScore", Value = 29)]
        enmAttrType_CampusScore = 29,

        /// <summary>
        /// The name carries the spelling enmAtrrType; it must stay exactly as is, since the
        /// protobuf Name and the member name are matched against it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmAtrrType_RankUpSkillSlot", Value = 30)]
        enmAtrrType_RankUpSkillSlot = 30,

        /// <summary>
        /// OpenBox at 31 is the last member of the unbroken run. The next member jumps to 34, which
        /// leaves 32 and 33 unused in this enum.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmAttrType_OpenBox", Value = 31)]
        enmAttrType_OpenBox = 31,
        // Members the callers use that the first commit lacks (numbers follow the existing ones).
        [global::ProtoBuf.ProtoEnum(Name=@"QUEST_ACCOMPLISHED", Value=34)]
        QUEST_ACCOMPLISHED = 34,
        /// <summary>
        /// QUEST_ACCOMPLISHED and QUEST_RECOVERED are upper-case and have no enmAttrType_ prefix,
        /// unlike the other members. Their Name strings are matched exactly as written, so they
        /// must not be brought into line with the prefixed style.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QUEST_RECOVERED", Value=35)]
        QUEST_RECOVERED = 35
    }

    /// <summary>
    /// kBuffID starts at 1 and has no zero entry. default(kBuffID) is therefore 0, which names no
    /// buff.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kBuffID")]
    public enum kBuffID
    {

        /// <summary>
        /// EnergyDeliver at 1 is the only member, so any other number read into this type matches
        /// no named member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmBuffID_EnergyDeliver", Value = 1)]
        enmBuffID_EnergyDeliver = 1
    }

    [global::ProtoBuf.ProtoContract(Name = @"kCDType")]
    public enum kCDType
    {

        /// <summary>
        /// None is 0, so a default or missing cooldown type reads as no cooldown.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_None", Value = 0)]
        enmCDType_None = 0,

        /// <summary>
        /// AoyiCD at 1 begins the cooldown kinds. Zero is kept for the None entry above it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_AoyiCD", Value = 1)]
        enmCDType_AoyiCD = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_ExperienceCopy", Value = 2)]
        enmCDType_ExperienceCopy = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_GoldCopy", Value = 3)]
        enmCDType_GoldCopy = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_PKMatchCD", Value = 4)]
        enmCDType_PKMatchCD = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_EnergyRecover", Value = 5)]
        enmCDType_EnergyRecover = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_CommonZhaoCail", Value = 6)]
        enmCDType_CommonZhaoCail = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_IntegralPointEnery", Value = 7)]
        enmCDType_IntegralPointEnery = 7,

        /// <summary>
        /// ShipRobber at 8 ends the run from 0 to 8. The next member is 15, so 9 to 14 have no
        /// member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_ShipRobber", Value = 8)]
        enmCDType_ShipRobber = 8,

        /// <summary>
        /// Values are not contiguous (8 to 15, 35 to 56, 58 to 100); each number is fixed by the
        /// protocol, so new entries take unused numbers and never shift existing ones.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_GangFuLi", Value = 15)]
        enmCDType_GangFuLi = 15,

        /// <summary>
        /// EquipUpStar at 25 starts a second run that goes without gaps up to MineAutoGain at 35.
        /// Numbers 16 to 24 are not used.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_EquipUpStar", Value = 25)]
        enmCDType_EquipUpStar = 25,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_EquipEmbed", Value = 26)]
        enmCDType_EquipEmbed = 26,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_EquipExtract", Value = 27)]
        enmCDType_EquipExtract = 27,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_EquipCompose", Value = 28)]
        enmCDType_EquipCompose = 28,

        /// <summary>
        /// DayCopy is 29, and it is a separate number from DayCopy1 to DayCopy3 further down.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_DayCopy", Value = 29)]
        enmCDType_DayCopy = 29,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_PlayerDeadBOSS", Value = 30)]
        enmCDType_PlayerDeadBOSS = 30,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_GangBOSS", Value = 31)]
        enmCDType_GangBOSS = 31,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_PaiQuest", Value = 32)]
        enmCDType_PaiQuest = 32,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_Tower", Value = 33)]
        enmCDType_Tower = 33,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_HelpMine", Value = 34)]
        enmCDType_HelpMine = 34,

        /// <summary>
        /// MineAutoGain at 35 closes the run from 25. The enum then skips to 56, so 36 to 55 are
        /// free.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_MineAutoGain", Value = 35)]
        enmCDType_MineAutoGain = 35,

        /// <summary>
        /// DayCopy1 to DayCopy3 are separate from DayCopy at 29 and use their own numbers 56 to 58.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_DayCopy1", Value = 56)]
        enmCDType_DayCopy1 = 56,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_DayCopy2", Value = 57)]
        enmCDType_DayCopy2 = 57,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_DayCopy3", Value = 58)]
        enmCDType_DayCopy3 = 58,

        /// <summary>
        /// Wine at 100 starts the last run, which ends at 103. Numbers 59 to 99 have no member, so
        /// after 58 the values resume at 100.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_Wine", Value = 100)]
        enmCDType_Wine = 100,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_PetCopyCount", Value = 101)]
        enmCDType_PetCopyCount = 101,

        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_PKBandScoreCount", Value = 102)]
        enmCDType_PKBandScoreCount = 102,

        /// <summary>
        /// SinglePKScoreCount at 103 is the highest value and has no trailing comma. A member added
        /// after it needs a comma placed here first, and it must take a number that no member uses
        /// yet.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmCDType_SinglePKScoreCount", Value = 103)]
        enmCDType_SinglePKScoreCount = 103
    }

}
