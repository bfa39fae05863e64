// Stands in for I2 Localization (I2.Loc): ScriptLocalization, the accessors I2 generates for the
// "Script/" terms that code reads. Each gives the term's translation in the current language
// (null when no source holds it). Only the terms src reads.
namespace I2.Loc
{
    public static class ScriptLocalization
    {
        public static class Script
        {
            public static string ANCIENTTABLET_GIVESPELL_FORMAT => LocalizationManager.GetTranslation("Script/ANCIENTTABLET_GIVESPELL_FORMAT");
            public static string INVENTORY_ACTION_TO_SWAP => LocalizationManager.GetTranslation("Script/INVENTORY_ACTION_TO_SWAP");
            public static string INVENTORY_TAPTOSWITCH => LocalizationManager.GetTranslation("Script/INVENTORY_TAPTOSWITCH");
            public static string LEVEL_FORMAT => LocalizationManager.GetTranslation("Script/LEVEL_FORMAT");
            public static string LEVEL_FORMAT_PASCALCASE => LocalizationManager.GetTranslation("Script/LEVEL_FORMAT_PASCALCASE");
            public static string MAX => LocalizationManager.GetTranslation("Script/MAX");
            public static string SAVEDGAME_EMPTY => LocalizationManager.GetTranslation("Script/SAVEDGAME_EMPTY");
            public static string SAVEDGAME_SLOT_FORMAT => LocalizationManager.GetTranslation("Script/SAVEDGAME_SLOT_FORMAT");
            public static string TITLE_PRESSANYBUTTON => LocalizationManager.GetTranslation("Script/TITLE_PRESSANYBUTTON");
            public static string TRIAL_WAVE_NUMBER_FORMAT => LocalizationManager.GetTranslation("Script/TRIAL_WAVE_NUMBER_FORMAT");
        }
    }
}
