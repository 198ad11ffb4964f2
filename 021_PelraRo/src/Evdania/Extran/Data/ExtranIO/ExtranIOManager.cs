using Evdania.Business.Framework;

namespace Evdania.Extran.Data.ExtranIO
{
    /// <summary>
    /// Entry point of the file imports of an Extran system.
    /// </summary>
    public class ExtranIOManager
    {
        private EvdaniaSystem m_ExtranSystem;
        private ExtranImport m_Import;

        /// <summary>The system the imports write into.</summary>
        public EvdaniaSystem ExtranSystem
        {
            get { return m_ExtranSystem; }
            set { m_ExtranSystem = value; m_Import = null; }
        }

        public ExtranImport Import
        {
            get
            {
                if (m_Import == null)
                {
                    m_Import = new ExtranImport(m_ExtranSystem);
                }
                return m_Import;
            }
        }
    }
}
