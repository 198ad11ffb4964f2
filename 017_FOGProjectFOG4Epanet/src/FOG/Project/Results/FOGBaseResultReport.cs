using FOG.Interfaces;

namespace FOG.Project.Results
{
    /// <summary>
    /// A result report with the name and caption its subclass sets; Execute makes the report.
    /// </summary>
    public abstract class FOGBaseResultReport : IFOGResultReport
    {
        protected string m_name;
        protected string m_caption;

        public string Name
        {
            get { return m_name; }
        }

        public string Caption
        {
            get { return m_caption; }
        }

        public abstract void Execute();
    }
}
