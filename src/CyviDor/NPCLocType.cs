// Project enum (written from its caller SceneNPCObject): where an NPC's prompt shows (the loc part of the NPC config's "loc|type|reverse" prompt).
namespace CyviDor
{
    /// <summary>
    /// 1 shows the prompt above the NPC; other values show it above the player.
    /// </summary>
    public enum NPCLocType
    {
        NPC_LOC_NPC = 1,
    }
}
