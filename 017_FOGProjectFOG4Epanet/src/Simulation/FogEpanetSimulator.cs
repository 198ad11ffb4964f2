using System;
using System.IO;
using System.Text;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Simulation
{
    /// <summary>
    /// Represent an exception which is raised when calling Epanet code.
    /// </summary>
    internal class EpanetEngineException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the EpanetEngineException class with a specified error message.
        /// </summary>
        /// <param name="message">The message contained in this exception.</param>
        public EpanetEngineException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the EpanetEngineException class with a specified error message and a 
        /// reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message contained in this exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public EpanetEngineException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// A Epanet simulator abstract class.
    /// </summary>
    internal abstract class FogEpanetSimulator : IDisposable
    {
        protected readonly string m_inputFileName;
        protected readonly ICalveNia m_project;
        protected FOGEpanetSimulationOptions m_options;        
        private bool m_toolkitOpen;

        /// <summary>
        /// Fails fast: the input file must exist and the project must be non-null before any solver
        /// call is made.
        /// </summary>
        protected FogEpanetSimulator(string inpFileName, ICalveNia project)
        {
            if(!File.Exists(inpFileName))
            {
                throw new FileNotFoundException();
            }
            if(project == null)
            {
                throw new ArgumentNullException("project");
            }

            m_inputFileName = inpFileName;
            m_project = project;
        }

        /// <summary>
        /// The finalizer also closes the toolkit, so an undisposed simulator still releases the
        /// solver session.
        /// </summary>
        ~FogEpanetSimulator()
        {
            Dispose(false);
        }

        /// <summary>
        /// Options are stored before the toolkit opens, because GetReportFilePath in the subclass
        /// reads them during opening.
        /// </summary>
        public void Initialize(FOGEpanetSimulationOptions options)
        {
            if(options == null)
            {
                throw new ArgumentException("Parameter is null", "options");
            }
            m_options = options;
            OpenToolkit();
            InitializeForExistingOptions();
        }

        private void OpenToolkit()
        {
            // Binary output is written next to the input file under the same name with the .out
            // extension.
            string outputFilePath = Path.ChangeExtension(m_inputFileName, "out");
            string reportFilePath = GetReportFilePath();
            int errorCode = FOGEpanetUtils.OpenToolkit(m_inputFileName, reportFilePath, outputFilePath);
            m_toolkitOpen = true;
            AssertSucceeded(errorCode);
        }

        private void CloseToolkit()
        {
            AssertSucceeded(FOGEpanetUtils.CloseToolkit());
        }

        protected abstract void InitializeForExistingOptions();

        protected abstract string GetReportFilePath();

        public bool IsWarningGenerated
        {
            get;
            private set;
        }

        /// <summary>
        /// Codes above 100 are treated as errors and throw with the solver's own message text;
        /// codes 1 to 100 only set the warning flag; 0 means success.
        /// </summary>
        protected void AssertSucceeded(int errorCode)
        {
            if (errorCode > 100)
            {
                // The error text is cut off at the buffer capacity of 80 characters.
                StringBuilder errorMessage = new StringBuilder(80);
                FOGEpanetUtils.GetError(errorCode, errorMessage, errorMessage.Capacity);
                throw new EpanetEngineException(errorMessage.ToString());
            }
            if (errorCode != 0)
            {
                 IsWarningGenerated = true;
            }
        }

        public abstract void Run();

        protected static void CreateStatusReport()
        {
            FOGEpanetUtils.SetReport("ENERGY NO");
            FOGEpanetUtils.Report();
        }

        protected static void CreateErrorStatusReport()
        {
            FOGEpanetUtils.SetReport("MESSAGES YES");
            FOGEpanetUtils.Report();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The toolkit is closed once, and only if this instance opened it; the finalize path
        /// does not throw on a failure code.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (m_toolkitOpen)
            {
                m_toolkitOpen = false;
                if (disposing)
                {
                    CloseToolkit();
                }
                else
                {
                    FOGEpanetUtils.CloseToolkit();
                }
            }
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }
    }
}
