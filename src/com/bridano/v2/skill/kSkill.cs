#pragma warning disable CS1591, CS0612, NS1000, NS1002, NS1001 // Type or member is obsolote

namespace com.bridano.v2.skill
{
    /// <summary>
    /// 7168 is 28 × 256, and the last member, 7179, is 7168 + 11, so twelve message numbers are in
    /// use.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kSkill")]
    public enum kSkill
    {
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSkill_GetSkillInfo_C", Value = 7168)]
        kMessageSkill_GetSkillInfo_C = 7168,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSkill_SkillInfoNoti_S", Value = 7169)]
        kMessageSkill_SkillInfoNoti_S = 7169,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSkill_LevelUpSkill_C", Value = 7170)]
        kMessageSkill_LevelUpSkill_C = 7170,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSkill_RankUpSkill_C", Value = 7171)]
        kMessageSkill_RankUpSkill_C = 7171,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSkill_BuyAoyi_C", Value = 7172)]
        kMessageSkill_BuyAoyi_C = 7172,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSkill_ChangeSlotSkill_C", Value = 7173)]
        kMessageSkill_ChangeSlotSkill_C = 7173,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSkill_GetOpenSkillList_C", Value = 7174)]
        kMessageSkill_GetOpenSkillList_C = 7174,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSkill_SendOpenSkillList_S", Value = 7175)]
        kMessageSkill_SendOpenSkillList_S = 7175,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSkill_SetLingShouSkills_C", Value = 7176)]
        kMessageSkill_SetLingShouSkills_C = 7176,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSkill_ActiveMagicSkills_C", Value = 7177)]
        kMessageSkill_ActiveMagicSkills_C = 7177,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSkill_SetMagicSkills_C", Value = 7178)]
        kMessageSkill_SetMagicSkills_C = 7178,

        /// <summary>
        /// This last member has no trailing comma, so a member added below needs a comma here.
        /// Taking 7180 keeps the run free of gaps.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSkill_LevelUpMagicSkills_C", Value = 7179)]
        kMessageSkill_LevelUpMagicSkills_C = 7179
    }
}

#pragma warning restore CS1591, CS0612, NS1000, NS1002, NS1001
