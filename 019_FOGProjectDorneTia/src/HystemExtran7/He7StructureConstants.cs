using FOG.Project.DorneTia;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// Element and field names of the HystemExtran 7 project type, added to the shared
    /// HystemExtran names. Stored data is looked up by these strings.
    /// </summary>
    public class He7StructureConstants : HeStructureConstants
    {
        protected He7StructureConstants() { }

        /// <summary>
        /// Manhole fields of the coupling with the 2D surface model and of the planning state.
        /// </summary>
        public new abstract class Manholes : HeStructureConstants.Manholes
        {
            protected Manholes() { }
            public static readonly string COUPLING_ENABLED = "CouplingEnabled"; // boolean: coupled with the 2D surface
            public static readonly string NETWORK_TYPE     = "NetworkType";     // short: CouplingNetworkType
            public static readonly string PLANNING_STATE   = "PlanningState";   // short: 3 existing, 4 planned, 5 removed
            public static readonly string Q_MAX_TO_SEWER   = "QMaxToSewer";     // double: m3/s
            public static readonly string SURFACE_AREA     = "SurfaceArea";     // double: m2
            public static readonly string SURFACE_LEVEL    = "SurfaceLevel";    // double: m

            /// <summary>
            /// The network a manhole belongs to; the stored value is the enumeration value.
            /// </summary>
            public enum CouplingNetworkType
            {
                Sewer = 0,
                SurfaceChannel = 1,
            }
        }

        /// <summary>
        /// Pipes name the rain gauge whose rain falls on their areas.
        /// </summary>
        public new abstract class Pipes : HeStructureConstants.Pipes
        {
            protected Pipes() { }
            public static readonly string RAINGAUGE = "Raingauge"; // string: ID of a rain gauge
        }

        public new abstract class Buildings : HeStructureConstants.Buildings
        {
            protected Buildings() { }
            public static readonly string ID = "BuildingID";
        }

        public new abstract class Roads : HeStructureConstants.Roads
        {
            protected Roads() { }
            public static readonly string ID = "RoadID";
        }

        public new abstract class Greens : HeStructureConstants.Greens
        {
            protected Greens() { }
            public static readonly string ID = "GreenID";
        }

        public new abstract class Waters : HeStructureConstants.Waters
        {
            protected Waters() { }
            public static readonly string ID = "WaterID";
        }

        /// <summary>
        /// Fields every site area element (buildings, roads, greens, waters) has.
        /// </summary>
        public abstract class SiteAreas
        {
            protected SiteAreas() { }
            public static readonly string RUNOFF_GENERATION_2D = "RunoffGeneration2D"; // short: 0 = no runoff on the 2D surface
        }

        public new abstract class Streets : HeStructureConstants.Streets
        {
            protected Streets() { }
            public static readonly string NAME = "Name";
        }

        /// <summary>
        /// Rain gauges: points with an ID.
        /// </summary>
        public new abstract class Raingauge : HeStructureConstants.Raingauge
        {
            protected Raingauge() { }
            public new static readonly string ELEMENT_NAME = "Raingauge";
            public static readonly string RAINGAUGE_ID = "RaingaugeID";
        }

        /// <summary>
        /// Point sources (sanitary sites): points discharging into the manhole they name.
        /// </summary>
        public abstract class PointSources
        {
            protected PointSources() { }
            public static readonly string ELEMENT_NAME    = "PointSource";
            public static readonly string POINT_SOURCE_ID = "PointSourceID";
            public static readonly string MANHOLE_ID      = "ManholeID";
            public static readonly string HOUSING_ESTATE  = "HousingEstate"; // string: ID of the catchment of a new housing estate
        }

        /// <summary>
        /// Extran parameter sets: the simulation run settings named by the 2D simulations.
        /// </summary>
        public abstract class ExtranParameterSets
        {
            protected ExtranParameterSets() { }
            public static readonly string ELEMENT_NAME         = "ExtranParameterSets";
            public static readonly string EXTRAN_PARAM_ID      = "Name";
            public static readonly string SIMULATION_START     = "SimulationStart";    // date
            public static readonly string SIMULATION_END       = "SimulationEnd";      // date
            public static readonly string HYSTEM_PARAMETER_SET = "HystemParameterSet"; // string
            public static readonly string REPORT_TIME_STEP     = "ReportTimeStep";     // double: minutes
        }
    }
}
