namespace Evdania.Gui.Controls
{
    /// <summary>
    /// Topic ids of the HYSTEM-EXTRAN help the rainfall dialogs open.
    /// </summary>
    public static class EvdaniaHelpTopicId_HystemExtran
    {
        public const string RegendateiImportieren = "3010";
        public const string ModellregenAssistent = "3020";
    }
}
