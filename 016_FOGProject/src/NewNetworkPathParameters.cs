/*
 * Holds the settings for laying out a new path of pipes and manholes, and produces per-pipe and
 * per-manhole parameter objects from them. Levels and BelowTerrain start as NaN and the
 * collections start empty. Slope and PreciseSlope start at 0 because the constructor leaves them
 * unset. Assigning a manhole prototype can overwrite StartLevel and EndLevel, so levels set before
 * the prototype may be replaced.
 */
using FOG.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace FOG.Project
{
    public class NewNetworkPathParameters : INewNetworkPathParameters
    {
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public NewNetworkPathParameters()
        {
            ManholeLevelsCollection = new List<IManholeLevels>();
            PipeLengths = new List<double>();
            TotalLength = 0;
            Diameter = 0;
            StartLevel = double.NaN;
            EndLevel = double.NaN;
            Type = 0;
            SubType = "";
            Design = false;
            BelowTerrain = double.NaN;
        }

        public IList<IManholeLevels> ManholeLevelsCollection { get; private set; }

        public IList<double> PipeLengths { get; private set; }

        public double TotalLength { get; set; }

        public double Diameter { get; set; }

        public double StartLevel { get; set; }

        public double EndLevel { get; set; }

        public short Type { get; set; }

        public string SubType { get; set; }

        public bool Design { get; set; }

        public double BelowTerrain { get; set; }

        public double Slope { get; set; }

        public double PreciseSlope { get; set; }

        IFogRow m_manholePrototype;
        public IFogRow ManholePrototype
        {
            get { return m_manholePrototype; }
            set
            {
                m_manholePrototype = value;

                OnManholePrototypeAssigned();
            }
        }

        protected virtual void OnManholePrototypeAssigned()
        {
            if (ManholePrototype == null)
                return;

            // A missing status counts as TypeCount, which is treated like having no status.
            var bottomStatus = ManholePrototype.GetNullableRowValue<fogMeasurementTypes>(StructureConstants.Manholes.BOTTOM_STATUS) ?? fogMeasurementTypes.TypeCount;
            var bottomLevel = ManholePrototype.GetNullableRowValue<double>(StructureConstants.Manholes.BOTTOM_LEVEL);

            // Levels are copied only when the prototype has a bottom status other than TypeCount
            // and also a bottom level; assigning null leaves them unchanged. A prototype with
            // bottom level 12.5 and a status sets both levels to 12.5.
            if (bottomStatus == fogMeasurementTypes.TypeCount || !bottomLevel.HasValue)
                return;

            StartLevel = bottomLevel.Value;
            EndLevel = bottomLevel.Value;
        }

        public INewPipeParameters CreatePipeParameters(int pipeIndex)
        {
            var pipeParameters = InstantiatePipeParameters();
            pipeParameters.Diameter = Diameter;
            // Every pipe gets the path-wide start and end levels rather than levels of its own;
            // FromStatus and ToStatus keep their defaults.
            pipeParameters.ToLevel = EndLevel;
            pipeParameters.FromLevel = StartLevel;
            pipeParameters.Type = Type;
            pipeParameters.Slope = Slope;
            pipeParameters.PreciseSlope = PreciseSlope;
            pipeParameters.Design = Design;
            // pipeIndex must be a valid index into PipeLengths.
            pipeParameters.Length = PipeLengths[pipeIndex];
            return pipeParameters;
        }

        public INewManholeParameters CreateManholeParameters()
        {
            var manholeParameters = InstantiateManholeParameters();
            manholeParameters.Type = Type;
            // The manhole's Level is left at its NaN default.
            manholeParameters.ManholePrototype = ManholePrototype;
            return manholeParameters;
        }

        protected virtual INewManholeParameters InstantiateManholeParameters()
        {
            return new NewManholeParameters();
        }

        protected virtual INewPipeParameters InstantiatePipeParameters()
        {
            return new NewPipeParameters();
        }
    }

}
