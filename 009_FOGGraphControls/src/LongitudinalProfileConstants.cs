/*
 * Supplies caption and key strings grouped in nested static classes. The top-level and HE members
 * read entries whose keys start with LP_CURVE, LP_HE_CURVE and RESULTS_HE from
 * Common.Properties.Resources each time they are accessed, and nothing is cached here. The Epanet
 * and Mouse groups mostly hold fixed literal strings. There is no mutable state, so a caller only
 * has to name the value by its full path. That path matters because several leaf names, such as
 * MaxFlow, repeat across groups and carry different values.
 */
namespace FOG.GraphControls
{
    /// <summary>
    /// Every member is static and the class cannot be instantiated, so no setup or call order is
    /// needed before any value is read.
    /// </summary>
    public static class LongitudinalProfileConstants
    {
        /// <summary>
        /// Each top-level getter goes straight to one resource entry instead of storing the text in
        /// a field, so it returns whatever Resources yields at the moment of the call.
        /// </summary>
        public static string ManholeID
        {
            get
            {
                return Common.Properties.Resources.LP_CURVE_MANHOLE_ID;
            }
        }
        public static string AccumulatedLengthAtManhole
        {
            get
            {
                return Common.Properties.Resources.LP_CURVE_ACCUMULATED_LENGTH_AT_MANHOLE;
            }
        }
        public static string PipeID
        {
            get
            {
                return Common.Properties.Resources.LP_CURVE_PIPE_ID;
            }
        }
        /// <summary>
        /// The property is named for a dimension, but its value comes from the
        /// LP_CURVE_PIPE_DIAMETER entry. A search of the resources for a DIMENSION key will not
        /// find this caption.
        /// </summary>
        public static string PipeDimension
        {
            get
            {
                return Common.Properties.Resources.LP_CURVE_PIPE_DIAMETER;
            }
        }
        public static string PipeSlope
        {
            get
            {
                return Common.Properties.Resources.LP_CURVE_PIPE_SLOPE;
            }
        }
        public static string PipeLength
        {
            get
            {
                return Common.Properties.Resources.LP_CURVE_PIPE_LENGTH;
            }
        }
        public static string PipeRoughness
        {
            get
            {
                return Common.Properties.Resources.LP_CURVE_PIPE_ROUGHNESS;
            }
        }
        public static string PipeLevels
        {
            get
            {
                return Common.Properties.Resources.LP_CURVE_PIPE_LEVELS;
            }
        }
        /// <summary>
        /// ManholeTop, ManholeBottom, PipeTop and PipeBottom form two top/bottom pairs, and each
        /// reads its own LP_CURVE entry. Changing the caption of one edge leaves the other
        /// unchanged.
        /// </summary>
        public static string ManholeTop
        {
            get
            {
                return Common.Properties.Resources.LP_CURVE_MANHOLE_TOP;
            }
        }
        public static string ManholeBottom
        {
            get
            {
                return Common.Properties.Resources.LP_CURVE_MANHOLE_BOTTOM;
            }
        }
        public static string PipeTop
        {
            get
            {
                return Common.Properties.Resources.LP_CURVE_PIPE_TOP;
            }
        }
        public static string PipeBottom
        {
            get
            {
                return Common.Properties.Resources.LP_CURVE_PIPE_BOTTOM;
            }
        }
        /// <summary>
        /// HE groups captions read from LP_HE_CURVE entries, plus a nested Results group that reads
        /// RESULTS_HE entries. Members are reached as LongitudinalProfileConstants.HE.Name, and
        /// HE.MaxFlow and HE.Results.MaxFlow are different strings.
        /// </summary>
        public static class HE
        {
            public static string AverageDepthBelowSurface
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_AVERAGE_DEPTH_BELOW_SURFACE;
                }
            }
            public static string MaxWaterLevel
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_MAX_WATER_LEVEL;
                }
            }
            public static string DryWaterLevel
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_DRY_WATER_LEVEL;
                }
            }
            public static string MaxFlow
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_MAX_FLOW;
                }
            }
            public static string MaxVelocity
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_MAX_VELOCITY;
                }
            }
            public static string DryWeatherFlow
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_DRY_WEATHER_FLOW;
                }
            }
            public static string DryWeatherVelocity
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_DRY_WEATHER_VELOCITY;
                }
            }
            /// <summary>
            /// In the code, Hup maps to an UPPER_JUNCTION entry and Hdown to a LOWER_JUNCTION
            /// entry, split into a dry pair and a max pair. Swapping them changes which caption
            /// shows, not any computed value.
            /// </summary>
            public static string HupDry
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_DRY_WEATHER_UPPER_JUNCTION;
                }
            }
            public static string HdownDry
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_DRY_WEATHER_LOWER_JUNCTION;
                }
            }
            public static string HupMax
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_MAX_LEVEL_UPPER_JUNCTION;
                }
            }
            public static string HdownMax
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_MAX_LEVEL_LOWER_JUNCTION;
                }
            }
            /// <summary>
            /// The AboveBottom and BelowSurface variants read entries separate from the plain
            /// HupMax/HdownMax ones. That gives three upper/lower pairs of max-level captions, six
            /// entries in all.
            /// </summary>
            public static string HupMaxAboveBottom
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_MAX_LEVEL_UPPER_JUNCTION_ABOVE_BOTTOM;
                }
            }
            public static string HdownMaxAboveBottom
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_MAX_LEVEL_LOWER_JUNCTION_ABOVE_BOTTOM;
                }
            }
            public static string HupMaxBelowSurface
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_MAX_LEVEL_UPPER_JUNCTION_BELOW_SURFACE;
                }
            }
            public static string HdownMaxBelowSurface
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_MAX_LEVEL_LOWER_JUNCTION_BELOW_SURFACE;
                }
            }
            /// <summary>
            /// QDesign and VDesign read the FLOW_DESIGN_CAPACITY and VELOCITY_DESIGN_CAPACITY
            /// entries. Results below has its own design-related captions backed by different keys.
            /// </summary>
            public static string QDesign
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_FLOW_DESIGN_CAPACITY;
                }
            }
            public static string VDesign
            {
                get
                {
                    return Common.Properties.Resources.LP_HE_CURVE_VELOCITY_DESIGN_CAPACITY;
                }
            }

            /// <summary>
            /// Results reads RESULTS_HE entries rather than LP_HE_CURVE ones. MaxFlow, MaxVelocity
            /// and DryWeatherFlow also exist in the enclosing HE group. Inside Results, an
            /// unqualified name resolves to the Results member, not the HE one.
            /// </summary>
            public static class Results
            {
                public static string RelativeMaxWaterLevelSurface
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_RELATIVE_MAX_WATER_LEVEL_SURFACE;
                    }
                }
                public static string RelativeMaxWaterLevelTop
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_RELATIVE_MAX_WATER_LEVEL_TOP;
                    }
                }
                public static string RelativeMaxWaterLevelBottom
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_RELATIVE_MAX_WATER_LEVEL_BOTTOM;
                    }
                }
                public static string RelativeDryWaterLevelTop
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_RELATIVE_DRY_WEATHER_WATER_LEVEL_TOP;
                    }
                }
                public static string RelativeDryWaterLevelBottom
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_RELATIVE_DRY_WEATHER_WATER_LEVEL_BOTTOM;
                    }
                }
                public static string MaxOverflow
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_MAX_OVERFLOW;
                    }
                }
                public static string OverflowEnd
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_OVERFLOW_END;
                    }
                }
                public static string RunoffOutfall
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_RUNOFF_OUTFALL;
                    }
                }
                public static string OverflowDuration
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_OVERFLOW_DURATION;
                    }
                }
                public static string FillingDuration
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_FILLING_DURATION;
                    }
                }
                public static string MaxFlow
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_MAX_FLOW;
                    }
                }
                public static string MaxVelocity
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_MAX_VELOCITY;
                    }
                }
                public static string DryWeatherFlow
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_DRY_WEATHER_FLOW;
                    }
                }
                /// <summary>
                /// This reads RESULTS_HE_DRY_WEATHER_LEVEL, while HE.DryWaterLevel reads
                /// LP_HE_CURVE_DRY_WATER_LEVEL, so the two properties can carry different text.
                /// </summary>
                public static string DryWeatherWaterLevel
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_DRY_WEATHER_LEVEL;
                    }
                }
                public static string FromManholeMaxWaterLevel
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_MAX_FROM_LEVEL;
                    }
                }
                public static string ToManholeMaxWaterLevel
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_MAX_TO_LEVEL;
                    }
                }
                /// <summary>
                /// The property names mention a max filling rate, but the values come from the
                /// RESULTS_HE_FLOW_DESIGN and RESULTS_HE_VELOCITY_DESIGN entries. Those are the
                /// keys to edit when changing these captions.
                /// </summary>
                public static string FlowRateAtMaxFillingRate
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_FLOW_DESIGN;
                    }
                }
                public static string VelocityAtMaxFillingRate
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_VELOCITY_DESIGN;
                    }
                }
                public static string Status
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_STATUS;
                    }
                }
                /// <summary>
                /// QmaxByQfull and QdryByQfull only read the QMAX_QFULL and QDRY_QFULL caption
                /// entries; no ratio is computed here.
                /// </summary>
                public static string QmaxByQfull
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_QMAX_QFULL;
                    }
                }
                public static string QdryByQfull
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_QDRY_QFULL;
                    }
                }
                public static string LowerCapacityUtilization
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_LOWER_CAPACITY_UTILIZATION;
                    }
                }
                public static string UpperCapacityUtilization
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_UPPER_CAPACITY_UTILIZATION;
                    }
                }
                public static string StabilityIndex
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_STABLITY_INDEX;
                    }
                }
                public static string FroudeNumber
                {
                    get
                    {
                        return Common.Properties.Resources.RESULTS_HE_FROUDE_NUMBER;
                    }
                }
            }
        }
        /// <summary>
        /// Epanet holds fixed identifiers declared static readonly rather than const. Other
        /// assemblies therefore read each value at run time instead of copying it in at compile
        /// time, and a changed value takes effect without rebuilding callers. Each value equals its
        /// field name; for example, Node.AvrDemand is "AvrDemand".
        /// </summary>
        public static class Epanet
        {
            /// <summary>
            /// Node has twenty keys. Four are capacity and pressure entries. The other sixteen
            /// cover the quantities Demand, Pressure, Quality and TotalHead, each under the Avr,
            /// Max, Min and Cur prefixes.
            /// </summary>
            public static class Node
            {
                public static readonly string MinFlowCapacity = "MinFlowCapacity";
                public static readonly string MaxFlowCapacity = "MaxFlowCapacity";
                public static readonly string DesignPressure = "DesignPressure";
                public static readonly string ResidualPressure = "ResidualPressure";
                public static readonly string AvrDemand = "AvrDemand";
                public static readonly string AvrPressure = "AvrPressure";
                public static readonly string AvrQuality = "AvrQuality";
                public static readonly string AvrTotalHead = "AvrTotalHead";
                public static readonly string MaxDemand = "MaxDemand";
                public static readonly string MaxPressure = "MaxPressure";
                public static readonly string MaxQuality = "MaxQuality";
                public static readonly string MaxTotalHead = "MaxTotalHead";
                public static readonly string MinDemand = "MinDemand";
                public static readonly string MinPressure = "MinPressure";
                public static readonly string MinQuality = "MinQuality";
                public static readonly string MinTotalHead = "MinTotalHead";
                public static readonly string CurDemand = "CurDemand";
                public static readonly string CurPressure = "CurPressure";
                public static readonly string CurQuality = "CurQuality";
                public static readonly string CurTotalHead = "CurTotalHead";
            }
            /// <summary>
            /// Link follows the same prefix pattern with seven quantities under Avr, Max, Min and
            /// Cur, giving 28 keys. It adds CurStatus, which has no Avr, Max or Min counterpart,
            /// for 29 in all.
            /// </summary>
            public static class Link
            {
                public static readonly string AvrFlow = "AvrFlow";
                public static readonly string AvrFrictionFactor = "AvrFrictionFactor";
                public static readonly string AvrHeadLoss = "AvrHeadLoss";
                public static readonly string AvrPipeQuality = "AvrPipeQuality";
                public static readonly string AvrReactionRate = "AvrReactionRate";
                public static readonly string AvrSetting = "AvrSetting";
                public static readonly string AvrVelocity = "AvrVelocity";
                /// <summary>
                /// Link.MaxFlow holds "MaxFlow", while Mouse.MaxFlow holds "MouseMaxFlow". Code
                /// that compares keys as plain strings can tell them apart only by these values.
                /// </summary>
                public static readonly string MaxFlow = "MaxFlow";
                public static readonly string MaxFrictionFactor = "MaxFrictionFactor";
                public static readonly string MaxHeadLoss = "MaxHeadLoss";
                public static readonly string MaxPipeQuality = "MaxPipeQuality";
                public static readonly string MaxReactionRate = "MaxReactionRate";
                public static readonly string MaxSetting = "MaxSetting";
                public static readonly string MaxVelocity = "MaxVelocity";
                public static readonly string MinFlow = "MinFlow";
                public static readonly string MinFrictionFactor = "MinFrictionFactor";
                public static readonly string MinHeadLoss = "MinHeadLoss";
                public static readonly string MinPipeQuality = "MinPipeQuality";
                public static readonly string MinReactionRate = "MinReactionRate";
                public static readonly string MinSetting = "MinSetting";
                public static readonly string MinVelocity = "MinVelocity";
                public static readonly string CurFlow = "CurFlow";
                public static readonly string CurFrictionFactor = "CurFrictionFactor";
                public static readonly string CurHeadLoss = "CurHeadLoss";
                public static readonly string CurPipeQuality = "CurPipeQuality";
                public static readonly string CurReactionRate = "CurReactionRate";
                public static readonly string CurSetting = "CurSetting";
                public static readonly string CurVelocity = "CurVelocity";
                public static readonly string CurStatus = "CurStatus";
            }
            /// <summary>
            /// Structure holds three current-status keys, one each for pump, control valve and
            /// valve. Like Link.CurStatus, they have no averaged or extreme forms.
            /// </summary>
            public static class Structure
            {
                public static readonly string PumpCurStatus = "PumpCurStatus";
                public static readonly string ControlValveCurStatus = "ControlValveCurStatus";
                public static readonly string ValveCurStatus = "ValveCurStatus";
            }
        }
        /// <summary>
        /// Mouse mixes kinds of values. The four top-level fields carry a "Mouse" prefix that
        /// Epanet keys lack. Node.SurfaceLevel is read from resources. The remaining fields are
        /// literal texts such as "Manhole: Water level" that do not go through Resources.
        /// </summary>
        public static class Mouse
        {
            /// <summary>
            /// The keys "MouseMaxWaterlevel" and "MouseCurrentWaterlevel" spell Waterlevel with a
            /// lowercase l, so string comparisons against them must match that exact casing.
            /// </summary>
            public static readonly string MaxWaterLevel = "MouseMaxWaterlevel";
            public static readonly string MaxFlow = "MouseMaxFlow";
            public static readonly string CurrentWaterLevel = "MouseCurrentWaterlevel";
            public static readonly string CurrentFlow = "MouseCurrentFlow";
            /// <summary>
            /// Inside Node, the name MaxWaterLevel refers to Node.MaxWaterLevel ("Manhole: Water
            /// level"), which hides the outer Mouse.MaxWaterLevel ("MouseMaxWaterlevel"). Code in
            /// this scope must qualify the outer one.
            /// </summary>
            public static class Node
            {
                /// <summary>
                /// SurfaceLevel is the only property in the Mouse group. It reads
                /// LP_CURVE_SURFACE_LEVEL_IN_MANHOLE on each access, while the neighbouring
                /// readonly fields are assigned once when the type is initialized.
                /// </summary>
                public static string SurfaceLevel
                {
                    get
                    {
                        return Common.Properties.Resources.LP_CURVE_SURFACE_LEVEL_IN_MANHOLE;
                    }
                }
                public static readonly string MaxWaterLevel = "Manhole: Water level";
                public static readonly string MaxRelWaterLevel = "Manhole: Relative water level";
                public static readonly string WaterOverflowLevel = "Manhole: Overflow level";
                public static class Results
                {
                    /// <summary>
                    /// Each FieldNames value equals its field name and differs from the Node
                    /// captions above. For example, MaxLevel is "MaxLevel", while the caption
                    /// MaxWaterLevel is "Manhole: Water level".
                    /// </summary>
                    public static class FieldNames
                    {
                        public static readonly string MaxLevel = "MaxLevel";
                        public static readonly string MaxLevelRel = "MaxLevelRel";
                        public static readonly string OverflowLevel = "OverflowLevel";
                        public static readonly string OverflowClass = "OverflowClass";
                    }
                }

            }
            /// <summary>
            /// Weir captions share a "Weir: " prefix. Weir.MaxFlow ("Weir: Max Flow") is one of
            /// five members named MaxFlow in this class, each with its own value.
            /// </summary>
            public static class Weir
            {
                public static readonly string DischargeVolume = "Weir: Discharge volume";
                public static readonly string TotalDischarges = "Weir: Number of discharges";
                public static readonly string DischargeLength = "Weir: Discharges length";
                public static readonly string MaxFlow = "Weir: Max Flow";
            }
            public static class Pipe
            {
                /// <summary>
                /// Results uses two naming styles. The fields here hold captions prefixed with
                /// "Pipe: ", while ResultLayers holds bare keys. ResultsPipeLevel exists in both
                /// with different values: "Pipe: Level" versus "ResultsPipeLevel".
                /// </summary>
                public static class Results
                {
                    public static readonly string ResultsPipeLevel = "Pipe: Level";
                    public static readonly string ResultsPipeOverflow = "Pipe: Overflow";
                    /// <summary>
                    /// The "(%)" is part of the stored text, so any code matching this value must
                    /// include the suffix.
                    /// </summary>
                    public static readonly string ResultsPipeFillingDegree = "Pipe: Filling degree(%)";
                    public static readonly string ResultsPipeVelocity = "Pipe: Velocity";
                    public static readonly string ResultsPipeFlow = "Pipe: Flow";
                    public static readonly string ResultsPipeDimension = "Pipe: Dimension";
                    /// <summary>
                    /// The field name says flow capacity while the stored text is "Pipe: Qfull", so
                    /// search by value when tracing where it is matched.
                    /// </summary>
                    public static readonly string ResultsPipeFlowCapacity = "Pipe: Qfull";
                    public static readonly string ResultsRelativePipeFlow = "Pipe: Relative flow";
                    /// <summary>
                    /// ResultLayers covers only level, velocity and flow, three of the eight
                    /// Results captions; the other five have no layer key here.
                    /// </summary>
                    public static class ResultLayers
                    {
                        public static readonly string ResultsPipeLevel = "ResultsPipeLevel";
                        public static readonly string ResultsPipeVelocity = "ResultsPipeVelocity";
                        public static readonly string ResultsPipeFlow = "ResultsPipeFlow";
                    }
                }

            }
        }
    }
}
