namespace Evdania.Gui.Controls
{
    /// <summary>
    /// The viewer's licence state. No licence store is part of this installation, so the manager
    /// refuses: there is no long-term (Langzeit) licence and the viewer counts as an expired demo.
    /// </summary>
    public sealed class LizenzManager
    {
        private static readonly LizenzManager s_Instance = new LizenzManager();

        private LizenzManager()
        {
        }

        public static LizenzManager Instance => s_Instance;

        public bool IsLangzeit => false;

        public bool IsDemo => true;

        public bool IsDemoExpired => true;

        /// <summary>A demo shows databases of at most 80 elements per table.</summary>
        public bool IsDemoLimitExceeded(int anzahl)
        {
            return anzahl > 80;
        }

        public bool IsBerechnungsLizenz => false;

        public string BerechnungsLizenzMeldungText => string.Empty;
    }
}
