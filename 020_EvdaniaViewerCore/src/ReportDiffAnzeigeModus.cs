using Evdania.Viewer.Core.Properties;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// Kapselt einen Anzeigemodus für Berichtsdifferenzen zusammen mit seinem lokalisierten Text.
    /// </summary>
    public class ReportDiffAnzeigeModus
    {
        private EReportDiffAnzeigeModus enumModus;
        private string lokalisierterText;

        /// <summary>
        /// Property, um das Enum bzgl. Berichtsdifferenzanzeige auszulesen.
        /// </summary>
        public EReportDiffAnzeigeModus EnumReportDiffAnzeigeModus
        {
            get
            {
                return enumModus;
            }
        }
        
       /// <summary>
       /// Initialisiert eine neue Instanz der Klasse ReportDiffAnzeigeModus.
       /// </summary>
       /// <param name="e"></param>
        public ReportDiffAnzeigeModus(EReportDiffAnzeigeModus e)
        {
            enumModus = e;
            // The localized text is resolved once at construction, so ToString always returns the
            // text for the culture active then.
            lokalisierterText = GetLokalisiertenEnum(e);
        }

        private static string GetLokalisiertenEnum(EReportDiffAnzeigeModus e)
        {
            string ret = "";
            switch (e)
            {
                case EReportDiffAnzeigeModus.Alles:
                    ret = Resources.EReportDiffAnzeigeModus_Alles;
                    break;
                case EReportDiffAnzeigeModus.NurAbweichungenLang:
                    ret = Resources.EReportDiffAnzeigeModus_NurAbweichungenLang;
                    break;
                case EReportDiffAnzeigeModus.NurAbweichungenKurz:
                    ret = Resources.EReportDiffAnzeigeModus_NurAbweichungenKurz;
                    break;
                default:
                    // Enum values without a resource entry fall back to their member name, so
                    // ToString never returns an empty string for them.
                    ret = System.Enum.GetName(typeof(EReportDiffAnzeigeModus), e);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Gibt eine String, die die aktuelle Object darstellt, zurück.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Lets a list or combo box show the localized text when the instance itself is added
            // as an item.
            return lokalisierterText;
        }
    }
}
