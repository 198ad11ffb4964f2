/*
 * Collects, per kind of network object, the string keys under which elements and their fields are
 * named, for use wherever code looks up an element or a field by name. Each kind is a nested
 * abstract class with a protected constructor, so none is instantiated and its keys are read as
 * static members. Nested classes that derive from a StructureConstants counterpart add keys to it,
 * and the inherited keys stay reachable through them; the others declare their own ELEMENT_NAME
 * and, in a few cases, an id key. Keys are static readonly rather than const, so they are read at
 * run time and cannot be used as switch case labels or attribute arguments.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Deriving from StructureConstants lets the nested classes below name the base's nested
    /// classes directly as their base types.
    /// </summary>
    public class HeStructureConstants : StructureConstants
    {
        /// <summary>
        /// The protected constructor blocks creating instances from outside while still allowing
        /// further derivation.
        /// </summary>
        protected HeStructureConstants() { }

        /// <summary>
        /// Adds manhole keys to StructureConstants.Manholes. The base's ELEMENT_NAME, which
        /// HeItemEditors compares against, is reachable through this class as well.
        /// </summary>
        public abstract class Manholes : StructureConstants.Manholes
        {
            protected Manholes() { }
            /// <summary>
            /// The same text "Remark" is also the Pipes key, so a field key alone does not say
            /// which element it belongs to; a lookup must pair it with the element.
            /// </summary>
            public static readonly string REMARK           = "Remark"; //arbitrary string
            public static readonly string STORAGE          = "Storage"; //float - m3  (positive value)
            /// <summary>
            /// The text equals Outlets.ELEMENT_NAME, so code comparing one string against both
            /// element names and field names must know which kind it holds.
            /// </summary>
            public static readonly string OUTLET           = "Outlet"; // long - foreign key
            public static readonly string PRESSURE_TIGHT   = "PressureTight"; //boolean
        }

        /// <summary>
        /// Adds pipe keys to StructureConstants.Pipes, whose ELEMENT_NAME HeItemEditors also
        /// checks.
        /// </summary>
        public abstract class Pipes : StructureConstants.Pipes
        {
            protected Pipes() { }
            public static readonly string CROSS_SECTION_TYPE = "CrossSectionType"; //integer - enumeration
            public static readonly string MATERIAL           = "Material"; // string - enumeration (Material table)
            public static readonly string REMARK             = "Remark";
            /// <summary>
            /// Same text as Weirs.WIDTH; only the element gives the key its meaning.
            /// </summary>
            public static readonly string WIDTH              = "Width";
            public static readonly string CROSS_SECTION_AREA = "CrossSectionArea";
            public static readonly string ROUGHNESS_TYPE     = "RoughnessType"; // enumeration
            public static readonly string ROUGHNESS          = "Roughness";
            public static readonly string STRUCTURE_TYPE     = "StructureType"; // enumeration
        }

        /// <summary>
        /// Does not derive from a StructureConstants class, so it declares its own element name and
        /// id key.
        /// </summary>
        public abstract class Basins
        {
            protected Basins() { }
            public static readonly string ELEMENT_NAME       = "Basin";
            public static readonly string BASIN_ID           = "BasinID";
            public static readonly string START_WATER_LEVEL  = "StartWaterLevel"; //float
        }

        /// <summary>
        /// Stands alone like Basins; its element name "Outlet" is the same text as the
        /// Manholes.OUTLET field key.
        /// </summary>
        public abstract class Outlets
        {
            protected Outlets() { }
            public static readonly string ELEMENT_NAME        = "Outlet";
            public static readonly string OUTLET_ID           = "OutletID";
            public static readonly string ONE_WAY             = "OneWay"; //boolean
            public static readonly string TYPE                = "Type"; // enumeration string: water level, water curve, free outlet
            public static readonly string WATER_LEVEL         = "WaterLevel";
            public static readonly string WATER_CURVE         = "WaterCurve"; // string - there should be guitable structure in project
            public static readonly string SELECTION_ID        = "SelectionID";
        }

        /// <summary>
        /// Weirs, Pumps and Orifices use the same texts for FromManholeID, ToManholeID and Type, so
        /// the ends of each of these links are stored under identical field names.
        /// </summary>
        public abstract class Weirs
        {
            protected Weirs() { }
            public static readonly string ELEMENT_NAME        = "Weir";
            public static readonly string WEIR_ID             = "WeirID";
            public static readonly string FROM_MANHOLE_ID     = "FromManholeID"; // long - foreign key
            public static readonly string TO_MANHOLE_ID       = "ToManholeID";
            public static readonly string CREST_LEVEL         = "CrestLevel";
            public static readonly string WIDTH               = "Width";
            /// <summary>
            /// The stored text is "Coefficient", not the constant's short name; Orifices.COEFF uses
            /// the same text.
            /// </summary>
            public static readonly string COEFF               = "Coefficient";
            public static readonly string TYPE                = "Type";
        }

        /// <summary>
        /// Adds the two end manhole keys, a control manhole key and a type key to
        /// StructureConstants.Pumps.
        /// </summary>
        public abstract class Pumps : StructureConstants.Pumps
        {
            protected Pumps() { }
            public static readonly string FROM_MANHOLE_ID    = "FromManholeID"; // long - foreign key
            public static readonly string TO_MANHOLE_ID      = "ToManholeID";
            public static readonly string CONTROL_MANHOLE_ID = "ControlManholeID";
            public static readonly string TYPE               = "Type"; //string - enumeration
        }

        /// <summary>
        /// Stands alone, with its own element name and id key, and shares the end manhole keys with
        /// Weirs and Pumps.
        /// </summary>
        public abstract class Orifices
        {
            protected Orifices() { }
            public static readonly string ELEMENT_NAME       = "Orifice";
            public static readonly string ORIFICE_ID         = "OrificeID";
            public static readonly string FROM_MANHOLE_ID    = "FromManholeID"; // long - foreign key
            public static readonly string TO_MANHOLE_ID      = "ToManholeID";
            public static readonly string TYPE               = "Type"; // bottom or side oriface
            public static readonly string COEFF              = "Coefficient";
            public static readonly string BOTTOM_LINE        = "BottomLine";
        }

        /// <summary>
        /// Adds a single key to StructureConstants.Catchments.
        /// </summary>
        public abstract class Catchments : StructureConstants.Catchments
        {
            protected Catchments() { }
            public static readonly string NO_RUNOFF          = "NoRunoff"; // boolean
        }

        /// <summary>
        /// Adds a type key and a total area key to StructureConstants.ConnectionPoints.
        /// </summary>
        public abstract class ConnectionPoints : StructureConstants.ConnectionPoints
        {
            protected ConnectionPoints() { }
            public static readonly string TYPE               = "Type"; //enumeration
            public static readonly string TOTAL_AREA         = "TotalArea";
        }

        /// <summary>
        /// Buildings, Roads, Waters, Greens, RunoffParameters, SoilTypes, Pollutants and Streets
        /// each declare only an element name.
        /// </summary>
        public abstract class Buildings
        {
            protected Buildings() { }
            public static readonly string ELEMENT_NAME = "Building";
        }

        public abstract class Roads
        {
            protected Roads() { }
            public static readonly string ELEMENT_NAME = "Road";
        }

        public abstract class Waters
        {
            protected Waters() { }
            public static readonly string ELEMENT_NAME = "Water";
        }

        public abstract class Greens
        {
            protected Greens() { }
            public static readonly string ELEMENT_NAME = "Green";
        }

        public abstract class RunoffParameters
        {
            protected RunoffParameters() { }
            public static readonly string ELEMENT_NAME = "RunoffParameters";
        }

        public abstract class SoilTypes
        {
            protected SoilTypes() { }
            public static readonly string ELEMENT_NAME = "SoilTypes";
        }

        public abstract class Pollutants
        {
            protected Pollutants() { }
            public static readonly string ELEMENT_NAME = "Pollutants";
        }

        public abstract class Streets
        {
            protected Streets() { }
            public static readonly string ELEMENT_NAME = "Streets";
        }

        public abstract class Raingauge
        {
            protected Raingauge() { }
            /// <summary>
            /// Unlike every other key here this one is internal, so only code in the same assembly
            /// can read it.
            /// </summary>
            internal static readonly string ELEMENT_NAME = "Raingauge";
        }

        /// <summary>
        /// Apart from ConnectionLines, this is the only stand-alone class that declares field keys
        /// without an id key; its element name is the plural "Subcatchments".
        /// </summary>
        public abstract class Subcatchments
        {
            protected Subcatchments() { }
            public static readonly string ELEMENT_NAME = "Subcatchments";
            public static readonly string NAME = "Name";
            public static readonly string POPULATION_DENSITY = "PopulationDensity";
            public static readonly string WATER_CONSUMPTION  = "WaterConsumption";
            public static readonly string AVG_HOURLY_USAGE = "AverageHourlyUsage";
            public static readonly string INFILTRATION_WATER = "InfiltrationWater";
        }

        /// <summary>
        /// A connection line names the objects at both ends and the layers they come from; the
        /// layer names are text of up to 20 characters.
        /// </summary>
        /// <summary>
        /// A connection row also names the dataset (layer) of its area.
        /// </summary>
        public abstract class ConnectionTable : StructureConstants.ConnectionTable
        {
            protected ConnectionTable() { }
            /// <summary>
            /// Adds the area dataset key to the keys of StructureConstants.ConnectionTable.
            /// </summary>
            public static readonly string AREA_DATASET_NAME = "AreaDatasetName";
        }

        /// <summary>
        /// Stands alone. The constants are called FROM_ID and TO_ID, but their stored texts are
        /// "NameObjectFrom" and "NameObjectTo", so search by the text when tracing stored data.
        /// </summary>
        public abstract class ConnectionLines
        {
            protected ConnectionLines() { }
            public static readonly string ELEMENT_NAME = "ConnectionLine";
            public static readonly string FROM_ID           = "NameObjectFrom"; //long
            public static readonly string TO_ID             = "NameObjectTo"; //long
            public static readonly string FROM_DATASET_NAME = "LayerFrom"; //text{20}
            public static readonly string TO_DATASET_NAME   = "LayerTo"; //text{20}
        }

        /// <summary>
        /// Adds maximum water level and overflow result keys to StructureConstants.ManholeResults.
        /// </summary>
        public abstract class ManholeResults : StructureConstants.ManholeResults
        {
            protected ManholeResults() { }
            public static readonly string MAX_WATER_LEVEL              = "MaxWaterLevel"; // float 0..inf
            public static readonly string RELATIVE_MAX_WATER_LEVEL_BOTTOM = "RelativeMaxWaterLevelBottom"; // float 0..inf
            public static readonly string RELATIVE_MAX_WATER_LEVEL_TOP    = "RelativeMaxWaterLevelTop"; // float 0..inf
            public static readonly string MAX_OVERFLOW                 = "MaxOverflow"; // float 0..inf
        }

        /// <summary>
        /// Adds pipe result keys to StructureConstants.PipeResults. Code that reads results sees
        /// only the stored texts, which do not always repeat the constant names.
        /// </summary>
        public abstract class PipeResults : StructureConstants.PipeResults
        {
            protected PipeResults() { }
            public static readonly string TYPE = "Type";//enumeration
            public static readonly string MAX_FLOW = "MaxFlow"; // float 0..inf
            public static readonly string MAX_VELOCITY = "MaxVelocity";// float 0..inf
            public static readonly string DRY_WEATHER_FLOW = "DryWeatherFlow"; // float 0..inf
            public static readonly string DRY_WEATHER_VELOCITY = "DryWeatherWaterLevel";// float 0..inf
            public static readonly string DRY_WEATHER_FROM_MANHOLE_WATER_LEVEL = "DryWeatherFromManholeWaterLevel";// float 0..inf
            public static readonly string DRY_WEATHER_TO_MANHOLE_WATER_LEVEL = "DryWeatherToManholeWaterLevel";// float 0..inf
            public static readonly string FROM_MANHOLE_MAX_WATER_LEVEL = "FromManholeMaxWaterLevel";// float 0..inf
            public static readonly string TO_MANHOLE_MAX_WATER_LEVEL = "ToManholeMaxWaterLevel";// float 0..inf
            public static readonly string FLOW_RATE_AT_FILLING_RATE = "FlowRateAtMaxFillingRate";// float 0..inf
            public static readonly string VELOCITY_AT_MAX_FILLING_RATE = "VelocityAtMaxFillingRate";// float 0..inf
            public static readonly string STATUS = "Status"; //enumeration (SUBMERGED or FREE)
            public static readonly string FROM_MANHOLE_MAX_WATER_LEVEL_ABOVE_BOTTOM = "FromManholeMaxWaterLevelAboveBottom"; // float 0..inf
            public static readonly string TO_MANHOLE_MAX_WATER_LEVEL_ABOVE_BOTTOM = "ToManholeMaxWaterLevelAboveBottom"; // float 0..inf
            /// <summary>
            /// The stored texts end in "BelowTop" while the constants say BELOW_SURFACE; match on
            /// the text when reading stored results.
            /// </summary>
            public static readonly string FROM_MANHOLE_MAX_WATER_LEVEL_BELOW_SURFACE = "FromManholeMaxWaterLevelBelowTop"; // float 0..inf
            public static readonly string TO_MANHOLE_MAX_WATER_LEVEL_BELOW_SURFACE = "ToManholeMaxWaterLevelBelowTop"; // float 0..inf
        }
    }
}
