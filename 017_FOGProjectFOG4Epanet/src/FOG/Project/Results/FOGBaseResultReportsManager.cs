using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Results
{
    /// <summary>
    /// Holds the reports a project type offers, in the order its subclass adds them.
    /// </summary>
    public abstract class FOGBaseResultReportsManager : IFOGResultReportsManager
    {
        protected List<IFOGResultReport> m_reports = new List<IFOGResultReport>();

        public IList<IFOGResultReport> Reports
        {
            get { return m_reports; }
        }

        public abstract IList<IFOGResultReport> SelectReportsToMake();
    }
}
