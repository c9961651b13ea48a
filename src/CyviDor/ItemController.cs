// Project class (written from its callers): item and spirit-beast (ling shou) values the guide conditions use.
namespace CyviDor
{
    public class ItemController
    {
        // The ling shou the guide conditions look at (the id the LING_SHI_EQUIPED skip condition names).
        public const int MASTER_LING_SHOU_ID = 10007;

        // Equip slots 1 and 3 of a ling shou (trigger value TRIGGER_VALUE_OP_LINGSHI_UNEQUIP_1_3).
        public const int LS_SKILL_INDEX_BASE = 1;
        public const int LS_BATTLE_INDEX = 3;

        // ItemApplicationController.getPetSortList type 1: all pets, equipped first.
        public const int SORT_ORDER_ONLY_BELIEVE = 1;

        // Trigger condition values from here up are item type ids (the named conditions run 100 to 114).
        public const int FIND_BASE = 1000;
    }
}
