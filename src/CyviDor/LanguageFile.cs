// Game class missing from the sources: text table ids of the weapon enhance and compose texts.
namespace CyviDor
{
    public class LanguageFile
    {
        public const int UI_Composite_08 = 2726;

        public const int UI_Composite_09 = 2727;

        public const int UI_Enhance_06 = 2728;

        public const int UI_Enhance_07 = 2729;

        public const int UI_Enhance_09 = 2730;

        public const int UI_Enhance_10 = 2731;

        public const int UI_Enhance_14 = 2732;

        public const int Weapon_09 = 2733;
    }
}
