using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Common;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.DorneTia.Results
{
    /// <summary>
    /// Common class for creating tables of calculation results
    /// </summary>
    abstract public class HeCoreResultTablesConstructor
    {
        protected List<string> ActualManholeIds { get; set; }
        protected Dictionary<string, SimplifiedPipeForResults> SimulationPipes { get; set; }
        protected List<string> ActualPipeIds { get; set; }

        /// <summary>
        /// Gets/sets the structure holding the result tables
        /// </summary>
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Copies simulation result from manholes 
        /// and pipes to result tables
        /// </summary>
        abstract public void CopyResultValuesToTables();

        /// <summary>
        /// Overrides report whether results are missing.
        /// </summary>
        abstract protected bool IsResultUndefined { get; }

        abstract protected Dictionary<string, Dictionary<FOGHystemExtranEntryType, float?>>
            ReadManholeResults();

        abstract protected Dictionary<string, Dictionary<FOGHystemExtranEntryType, float?>>
            ReadPipeResults();

        /// <summary>
        /// Minimal pipe data used while building result tables.
        /// </summary>
        protected class SimplifiedPipeForResults
        {
            public double FromLevel { get; set; }
            public double ToLevel { get; set; }
            public double Height { get; set; }
            public int PipeType { get; set; }
        }

        protected class SimplifiedManholeForResults
        {
            /// <summary>
            /// Nullable, because a manhole may have no top or bottom level.
            /// </summary>
            public double? TopLevel { get; set; }
            public double? BottomLevel { get; set; }
        }

        /// <summary>
        /// Number of decimal places for rounding results.
        /// </summary>
        protected const int DIGITS = 2;
    }
}
