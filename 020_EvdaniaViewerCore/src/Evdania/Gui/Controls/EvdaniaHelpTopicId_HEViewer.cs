/*
 * Constant help topic ids, kept as strings, under which the viewer's windows open their page of
 * the help.
 */
namespace Evdania.Gui.Controls
{
    /// <summary>Topic ids of the viewer help.</summary>
    public static class EvdaniaHelpTopicId_HEViewer
    {
        public const string GanglinienDefinieren = "4010";
        public const string GanglinienWeiterverwenden = "4020";
        public const string Vergleichstabelle = "4030";
        public const string Berichtsassistent = "4040";
        public const string MassenauswertungVorgaben = "4050";
        public const string MassenauswertungErgebnis = "4060";
        public const string ProjEinstellLaden = "4070";
    }
}
