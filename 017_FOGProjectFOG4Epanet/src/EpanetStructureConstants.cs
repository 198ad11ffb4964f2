/*
 * Holds the text keys for the network object types, simulation settings and result sets, each
 * group as string fields inside a nested class named for that group. Callers read a key as
 * EpanetStructureConstants.Group.FIELD, for example Tanks.MIN_LEVEL gives "MinLevel". Several
 * nested classes derive from the same-named nested class of FOG.Interfaces.StructureConstants and
 * add their own keys to it. Populations, Industries and Meters share one set of keys through the
 * Consumer base class. Nothing is ever instantiated; only static fields are read.
 */
using System;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Sealed, and its only constructor is private, so it can be neither instantiated nor
    /// subclassed outside its own body. It serves as a namespace-like container whose nested
    /// classes also inherit whatever nested members StructureConstants exposes.
    /// </summary>
    internal sealed class EpanetStructureConstants : FOG.Interfaces.StructureConstants
    {
        /// <summary>
        /// The private constructor stops any caller from building an instance, since only the
        /// static fields are meant to be used.
        /// </summary>
        private EpanetStructureConstants()
        {
        }

        #region Structure objects

        /// <summary>
        /// The new modifier hides the inherited Manholes nested class of StructureConstants;
        /// without it the compiler warns about hiding. Because this class also derives from that
        /// base class, a lookup such as EpanetStructureConstants.Manholes.X finds X either here or
        /// in the base, so keys declared in the base stay reachable under the same name.
        /// </summary>
        internal new abstract class Manholes : FOG.Interfaces.StructureConstants.Manholes
        {
            /// <summary>
            /// Abstract plus a private constructor means no instances and no subclasses outside
            /// this class. The implicit call to the base constructor requires the base Manholes
            /// constructor to be accessible from here.
            /// </summary>
            private Manholes() { }
            /// <summary>
            /// These are static readonly rather than const, so the text is set by the static
            /// initializer at run time and is not copied into other assemblies at compile time. As
            /// a result they cannot be used as switch case labels or attribute arguments.
            /// </summary>
            internal static readonly string ELEVATION = "Elevation";
            internal static readonly string ELEVATION_STATUS = "ElevationStatus";
            internal static readonly string COMMENT = "Comment";
            internal static readonly string TAG = "Tag";
            internal static readonly string TYPE = "Type";
            internal static readonly string CATCHMENT_ID = "CatchmentID";
            internal static readonly string LOCK_DEMAND_ZONE = "LockDemandZone";
            internal static readonly string PRESSURE_ZONE = "PressureZone";
            internal static readonly string SUPPLY_LEVEL = "SupplyLevel";
            internal static readonly string EMITTER_COEFF = "EmitterCoefficient";
            internal static readonly string INITIAL_QUALITY = "InitialQuality";
            internal static readonly string INITIAL_SOURCE_QUALITY = "InitialSourceQuality";
            internal static readonly string DEMAND_ALLOWED = "DemandAllowed";
            internal static readonly string DEMAND_FACTOR = "DemandFactor";
            internal static readonly string DATA_ORIGIN_SOURCE = "DataOriginSource";
            internal static readonly string IS_MANHOLE = "IsManhole";
            internal static readonly string CALIBRATION_PRESSURE = "CalibrationPressure";
            internal static readonly string CALIBRATION_SUPPLY_PRESSURE = "CalibrationSupplyPressure";
            internal static readonly string CALIBRATION_HEAD = "CalibrationHead";
            internal static readonly string CALIBRATION_DEMAND = "CalibrationDemand";
            internal static readonly string CALIBRATION_QUALITY = "CalibrationQuality";
        }
        /// <summary>
        /// Tanks has no base class, so unlike Manholes it declares its own ELEMENT_NAME and
        /// identifier key.
        /// </summary>
        internal abstract class Tanks
        {
            private Tanks() { }
            /// <summary>
            /// ELEMENT_NAME is the singular object name ("Tank"), while the class name is plural;
            /// code that matches by element name must use this value, not the class name.
            /// </summary>
            internal static readonly string ELEMENT_NAME = "Tank";
            internal static readonly string TANK_ID = "TankID";
            internal static readonly string COMMENT = "Comment";
            internal static readonly string TAG = "Tag";
            internal static readonly string INITIAL_LEVEL = "InitialLevel";
            internal static readonly string MIN_LEVEL = "MinLevel";
            internal static readonly string MAX_LEVEL = "MaxLevel";
            internal static readonly string DIAMETER = "Diameter";
            internal static readonly string MIN_VOLUME = "MinVolume";
            internal static readonly string VOLUME_CURVE = "VolumeCurve";
            internal static readonly string MIXING_MODEL = "MixingModel";
            internal static readonly string MIXING_FRACTION = "MixingFraction";
            internal static readonly string REACTION_COEFF = "ReactionCoefficient";
            internal static readonly string INITIAL_QUALITY = "InitialQuality";
            internal static readonly string INITIAL_SOURCE_QUALITY = "InitialSourceQuality";
            internal static readonly string DATA_ORIGIN_SOURCE = "DataOriginSource";
            internal static readonly string CALIBRATION_PRESSURE = "CalibrationPressure";
            internal static readonly string CALIBRATION_NET_INFLOW = "CalibrationNetInflow";
            internal static readonly string CALIBRATION_HEAD = "CalibrationHead";
            internal static readonly string CALIBRATION_QUALITY = "CalibrationQuality";
        }
        /// <summary>
        /// Reservoirs hides and extends the base Reservoirs class the same way Manholes does,
        /// adding its own quality, pattern and calibration keys to whatever the base provides.
        /// </summary>
        internal new abstract class Reservoirs : FOG.Interfaces.StructureConstants.Reservoirs
        {
            private Reservoirs() { }
            internal static readonly string COMMENT = "Comment";
            internal static readonly string PATTERN_ID = "PatternID";
            internal static readonly string INITIAL_QUALITY = "InitialQuality";
            internal static readonly string INITIAL_SOURCE_QUALITY = "InitialSourceQuality";
            internal static readonly string DATA_ORIGIN_SOURCE = "DataOriginSource";
            internal static readonly string CALIBRATION_PRESSURE = "CalibrationPressure";
            internal static readonly string CALIBRATION_NET_INFLOW = "CalibrationNetInflow";
            internal static readonly string CALIBRATION_HEAD = "CalibrationHead";
            internal static readonly string CALIBRATION_QUALITY = "CalibrationQuality";
        }
        /// <summary>
        /// Hydrants is standalone, like Tanks, and carries its own element name and identifier key.
        /// </summary>
        internal abstract class Hydrants
        {
            private Hydrants() { }
            internal static readonly string ELEMENT_NAME = "Hydrant";
            internal static readonly string HYDRANT_ID = "HydrantID";
            internal static readonly string COMMENT = "Comment";
            internal static readonly string STATUS = "Status";
            internal static readonly string TYPE = "Type";
            internal static readonly string FIRE_FLOW = "FireFlow";
            internal static readonly string PATTERN_ID = "PatternID";
            internal static readonly string LOSS_COEFF = "LossCoefficient";
            /// <summary>
            /// The key text is used exactly as written here, so any stored data or lookup that uses
            /// this key must match this spelling rather than the field name.
            /// </summary>
            internal static readonly string PIPE_LENGTH = "PipeLenght";
            internal static readonly string PIPE_DIAMETER = "PipeDiameter";
            internal static readonly string PIPE_ROUGHNESS = "PipeRoughness";
            internal static readonly string SUPPLY_LEVEL = "SupplyLevel";
            internal static readonly string DATA_ORIGIN_SOURCE = "DataOriginSource";
            internal static readonly string EMITTER_COEFF = "EmitterCoefficient";
        }
        /// <summary>
        /// Pipes hides and derives from the base Pipes class, so pipe keys declared there resolve
        /// through this name as well.
        /// </summary>
        internal new abstract class Pipes : FOG.Interfaces.StructureConstants.Pipes
        {
            private Pipes() { }
            internal static readonly string MANUAL_LENGTH = "ManualLength";
            internal static readonly string INNER_DIAMETER = "InnerDiameter";
            internal static readonly string NOMINAL_DIAMETER = "NominalDiameter";
            internal static readonly string ROUGHNESS_COEFF = "RoughnessCoefficient";
            internal static readonly string MATERIAL = "Material";
            internal static readonly string YEAR = "Year";
            internal static readonly string CLIENT_FROM_LEVEL = "ClientFromLevel";
            internal static readonly string CLIENT_TO_LEVEL = "ClientToLevel";
            internal static readonly string COMMENT = "Comment";
            /// <summary>
            /// The calibrated diameter and roughness keys are separate from INNER_DIAMETER and
            /// ROUGHNESS_COEFF, so a calibrated value and the entered value are stored under
            /// different keys.
            /// </summary>
            internal static readonly string CALIBRATED_DIAMETER = "CalibratedDiameter";
            internal static readonly string CALIBRATED_ROUGHNESS_COEFF = "CalibratedRoughnessCoefficient";
            internal static readonly string LOSS_COEFF = "LossCoefficient";
            internal static readonly string TYPE_ID = "TypeID";
            internal static readonly string DEMAND_ALLOWED = "DemandAllowed";
            internal static readonly string DEMAND_ZONE = "DemandZone";
            internal static readonly string DEMAND_ZONE_LOCK = "DemandZoneLock";
            internal static readonly string PRESSURE_ZONE = "PressureZone";
            internal static readonly string PRESSURE_ZONE_LOCK = "PressureZoneLock";
            internal static readonly string TAG = "Tag";
            internal static readonly string BULK_COEFF = "BulkCoefficient";
            internal static readonly string WALL_COEFF = "WallCoefficient";
            internal static readonly string DATA_ORIGIN_SOURCE = "DataOriginSource";
            /// <summary>
            /// The stored text keeps the CG suffix, which the other calibration keys in this class
            /// do not have.
            /// </summary>
            internal static readonly string CALIBRATION_PRESSURE_CG = "CalibrationPressureCG";
            internal static readonly string CALIBRATION_FLOW = "CalibrationFlow";
            internal static readonly string CALIBRATION_VELOCITY = "CalibrationVelocity";
            internal static readonly string CALIBRATION_QUALITY = "CalibrationQuality";
            /// <summary>
            /// These end-elevation keys are declared on Pipes, even though elevation is otherwise a
            /// Manholes key.
            /// </summary>
            internal static readonly string FROM_MANHOLE_ELEVATION = "FromManholeElevation";
            internal static readonly string TO_MANHOLE_ELEVATION = "ToManholeElevation";
        }
        /// <summary>
        /// Pumps hides and derives from the base Pumps class. Its TANK_ID key has the same text as
        /// Tanks.TANK_ID, so both resolve to "TankID".
        /// </summary>
        internal new abstract class Pumps : FOG.Interfaces.StructureConstants.Pumps
        {
            private Pumps() { }
            internal static readonly string COMMENT = "Comment";
            internal static readonly string INITIAL_STATUS = "InitialStatus";
            internal static readonly string TYPE = "Type";
            internal static readonly string PUMP_CURVE = "PumpCurve";
            internal static readonly string EFFICIENCY_CURVE = "EfficiencyCurve";
            internal static readonly string ENERGY_PRICE = "EnergyPrice";
            internal static readonly string POWER = "Power";
            internal static readonly string PUMP_SPEED = "PumpSpeed";
            internal static readonly string PUMP_PATTERN = "PumpPattern";
            internal static readonly string PRESSURE_LIFT = "PressureLift";
            internal static readonly string PRESSURE_LIFT_CURVE = "PressureLiftCurve";
            internal static readonly string CONTROL_RULE = "ControlRule";
            internal static readonly string TANK_ID = "TankID";
            /// <summary>
            /// START_LEVEL and STOP_LEVEL are kept as two separate keys next to TANK_ID.
            /// </summary>
            internal static readonly string START_LEVEL = "StartLevel";
            internal static readonly string STOP_LEVEL = "StopLevel";
            internal static readonly string CONTROL_EDITOR = "ControlEditor";
            internal static readonly string DATA_ORIGIN_SOURCE = "DataOriginSource";
            internal static readonly string PRICE_PATTERN = "PricePattern";
            internal static readonly string CALIBRATION_FLOW = "CalibrationFlow";
            internal static readonly string CALIBRATION_HEAD_GAIN = "CalibrationHeadGain";
            internal static readonly string CALIBRATION_SPEED = "CalibrationSpeed";
            internal static readonly string CALIBRATION_QUALITY = "CalibrationQuality";
        }
        /// <summary>
        /// ControlValves is standalone and uses the element name "ControlValve", which is distinct
        /// from Valves.ELEMENT_NAME ("Valve"), so the two object types never share an element name.
        /// </summary>
        internal abstract class ControlValves
        {
            private ControlValves() { }
            internal static readonly string ELEMENT_NAME = "ControlValve";
            internal static readonly string CONTROL_VALVE_ID = "ControlValveID";
            internal static readonly string COMMENT = "Comment";
            internal static readonly string FIXED_STATUS = "FixedStatus";
            internal static readonly string VALVE_TYPE = "ValveType";
            /// <summary>
            /// One setting key is defined for each valve kind (PRV, PSV, PBV, FCV, TCV, GPV),
            /// rather than a single shared setting key.
            /// </summary>
            internal static readonly string PRV_PRESSURE = "PRVPressure";
            internal static readonly string PSV_PRESSURE = "PSVPressure";
            internal static readonly string PBV_PRESSURE = "PBVPressure";
            internal static readonly string FCV_FLOW = "FCVFlow";
            internal static readonly string TCV_LOSS_COEFF = "TCVLossCoefficient";
            internal static readonly string GPV_HEAD_LOSS_CURVE_ID = "GPVHeadLossCurveID";
            internal static readonly string CONTROL_NODE = "ControlNode";
            internal static readonly string CONTROL_NODE_LINK_ID = "ControlNodeLinkID";
            internal static readonly string CONTROL_EDITOR = "ControlEditor";
            internal static readonly string DATA_ORIGIN_SOURCE = "DataOriginSource";
            internal static readonly string CALIBRATION_FLOW = "CalibrationFlow";
            internal static readonly string CALIBRATION_VELOCITY = "CalibrationVelocity";
            /// <summary>
            /// The stored text writes "Headloss" with a lower-case l, while Simulation.HEAD_LOSS
            /// also uses "Headloss" but PipeResults uses "HeadLoss". Any case-sensitive comparison
            /// must use each value exactly as declared.
            /// </summary>
            internal static readonly string CALIBRATION_HEAD_LOSS = "CalibrationHeadloss";
            internal static readonly string CALIBRATION_QUALITY = "CalibrationQuality";
        }
        /// <summary>
        /// Valves is standalone. INCLUDE_CONTROL_VALVE and CONTROL_ID sit beside the shared
        /// CONTROL_EDITOR key that ControlValves and Pumps also declare.
        /// </summary>
        internal abstract class Valves
        {
            private Valves() { }
            internal static readonly string ELEMENT_NAME = "Valve";
            internal static readonly string VALVE_ID = "ValveID";
            internal static readonly string COMMENT = "Comment";
            internal static readonly string STATUS = "Status";
            internal static readonly string INCLUDE_CONTROL_VALVE = "IncludeControlValve";
            internal static readonly string CONTROL_EDITOR = "ControlEditor";
            internal static readonly string CONTROL_ID = "ControlID";
            internal static readonly string DATA_ORIGIN_SOURCE = "DataOriginSource";
        }
        /// <summary>
        /// Catchments hides and derives from the base Catchments class, adding its demand-summary
        /// keys.
        /// </summary>
        internal new abstract class Catchments : FOG.Interfaces.StructureConstants.Catchments
        {
            private Catchments() { }
            internal static readonly string COMMENT = "Comment";
            internal static readonly string DEMAND_ZONE_COEFF = "DemandZoneCoefficient";
            /// <summary>
            /// The text differs from ConnectionPoints.SUM_ALLOCATED_USER_DEMAND ("SumALUSDemand"),
            /// so these two similarly named fields are separate keys.
            /// </summary>
            internal static readonly string SUM_ALLOCATED_AND_USER_DEMAND = "SumAllocatedAndUserDemand";
            internal static readonly string SUM_DISTRIBUTED_DEMAND = "SumDistributedDemand";
            internal static readonly string TOTAL_DEMAND = "TotalDemand";
            internal static readonly string PATTERN_ZONE_ID = "PatternZoneID";
            internal static readonly string USE_CALCULATED_TOTAL_DEMAND = "UseCalculatedTotalDemand";
        }
        /// <summary>
        /// ConnectionPoints hides and derives from the base ConnectionPoints class. PIPE_VOLUME,
        /// PIPE_FACTOR and DEMAND_FACTOR have the same text as the matching DemandNodeTable fields.
        /// </summary>
        internal new abstract class ConnectionPoints : FOG.Interfaces.StructureConstants.ConnectionPoints
        {
            private ConnectionPoints() { }
            internal static readonly string DEMAND_FACTOR = "DemandFactor";
            internal static readonly string DEMAND_SIGN = "DemandSign";
            internal static readonly string PIPE_VOLUME = "PipeVolume";
            internal static readonly string PIPE_FACTOR = "PipeFactor";
            internal static readonly string SUM_ALLOCATED_USER_DEMAND = "SumALUSDemand";
        }
        /// <summary>
        /// Consumer gathers the keys shared by Populations, Industries and Meters. Since static
        /// members are inherited by name, Populations.DEMAND resolves to Consumer.DEMAND and yields
        /// "Demand".
        /// </summary>
        internal abstract class Consumer
        {
            /// <summary>
            /// The constructor is protected rather than private because Populations, Industries and
            /// Meters are declared outside Consumer's body. A private constructor would make their
            /// implicit base constructor call inaccessible, and they would not compile.
            /// </summary>
            protected Consumer() { }
            internal static readonly string ALLOCATION_METHOD = "AllocationMethod";
            internal static readonly string SNAPPING_RADIUS = "SnappingRadius";
            internal static readonly string DEMAND_NODE_ID = "DemandNodeID";
            internal static readonly string PIPE_ID = "PipeID";
            internal static readonly string PATTERN_ID = "PatternID";
            internal static readonly string DEMAND = "Demand";
            internal static readonly string AMOUNT = "Amount";
            internal static readonly string FACTOR = "Factor";
            internal static readonly string COEFFICIENT = "Coefficient";
            internal static readonly string LOCK_DEMAND = "LockDemand";
            internal static readonly string DEMAND_ZONE_ID = "DemandZoneID";
            internal static readonly string DEMAND_BOUNDARY = "DemandBoundary";
        }
        /// <summary>
        /// Populations adds only its element name and identifier key; every other consumer key
        /// comes from Consumer.
        /// </summary>
        internal abstract class Populations : Consumer
        {
            /// <summary>
            /// Private again, so no further class can derive from Populations, while Populations
            /// itself can still call the protected Consumer constructor.
            /// </summary>
            private Populations() { }
            internal static readonly string ELEMENT_NAME = "Population";
            internal static readonly string POPULATION_ID = "PopulationID";
        }
        /// <summary>
        /// Industries follows the same pattern as Populations, with its own element name and
        /// identifier key on top of the Consumer keys.
        /// </summary>
        internal abstract class Industries : Consumer
        {
            private Industries() { }
            internal static readonly string ELEMENT_NAME = "Industry";
            internal static readonly string INDUSTRY_ID = "IndustryID";
        }
        /// <summary>
        /// Meters follows the same pattern, so Meters.PIPE_ID, for example, resolves to
        /// Consumer.PIPE_ID ("PipeID").
        /// </summary>
        internal abstract class Meters : Consumer
        {
            private Meters() { }
            internal static readonly string ELEMENT_NAME = "Meter";
            internal static readonly string METER_ID = "MeterID";
        }
        /// <summary>
        /// TabularData hides and derives from the base TabularData class and adds only the
        /// READ_ONLY key.
        /// </summary>
        internal new abstract class TabularData : FOG.Interfaces.StructureConstants.TabularData
        {
            private TabularData() { }
            internal static readonly string READ_ONLY = "ReadOnly";
        }
        /// <summary>
        /// DemandTypes is standalone. Its DEMAND_TYPE_ID text ("DemandTypeID") differs from the
        /// DEMAND_TYPE text ("DemandType") used in DemandZoneTable and DemandNodeTable.
        /// </summary>
        internal abstract class DemandTypes
        {
            private DemandTypes() { }
            internal static readonly string ELEMENT_NAME = "DemandType";
            internal static readonly string DEMAND_TYPE_ID = "DemandTypeID";
            internal static readonly string COMMENT = "Comment";
            internal static readonly string DEMAND_GROUP = "DemandGroup";
        }
        /// <summary>
        /// DemandZoneTable keys demand per zone and demand type. Its DEMAND_ZONE_ID text matches
        /// Consumer.DEMAND_ZONE_ID, both "DemandZoneID".
        /// </summary>
        internal abstract class DemandZoneTable
        {
            private DemandZoneTable() { }
            internal static readonly string ELEMENT_NAME = "DemandZoneTable";
            internal static readonly string DEMAND_ZONE_ID = "DemandZoneID";
            internal static readonly string DEMAND_TYPE = "DemandType";
            internal static readonly string DEMAND = "Demand";
            internal static readonly string DEMAND_COEFF = "DemandCoefficient";
            /// <summary>
            /// The field name and the stored text are spelled differently: the value is
            /// "AdjustedDemand", and that value is what any lookup will see.
            /// </summary>
            internal static readonly string AJUSTED_DEMAND = "AdjustedDemand";
            internal static readonly string DISTRIBUTION_PATTERN_ID = "DistributionPatternID";
            internal static readonly string DISTRIBUTION_METHOD = "DistributionMethod";
        }
        /// <summary>
        /// DemandNodeTable keys demand per node and demand type. It shares key text with Consumer,
        /// for example DEMAND_NODE_ID, and with ConnectionPoints, for example PIPE_FACTOR.
        /// </summary>
        internal abstract class DemandNodeTable
        {
            private DemandNodeTable() { }
            internal static readonly string ELEMENT_NAME = "DemandNodeTable";
            internal static readonly string DEMAND_NODE_ID = "DemandNodeID";
            internal static readonly string DEMAND_TYPE = "DemandType";
            internal static readonly string DEMAND = "Demand";
            internal static readonly string DEMAND_COEFF = "DemandCoefficient";
            internal static readonly string PATTERN_ID = "PatternID";
            internal static readonly string DEMAND_ZONE_ID = "DemandZoneID";
            internal static readonly string PIPE_VOLUME = "PipeVolume";
            internal static readonly string PIPE_FACTOR = "PipeFactor";
            internal static readonly string DEMAND_FACTOR = "DemandFactor";
            internal static readonly string CONSUMER_ID = "ConsumerID";
            internal static readonly string TRANSFER_DEMAND = "TransferDemand";
        }
        /// <summary>
        /// PressureZones is standalone. Its ELEMENT_NAME text "PressureZone" is the same string as
        /// Manholes.PRESSURE_ZONE and Pipes.PRESSURE_ZONE, so the same text acts both as an element
        /// name and as an attribute key.
        /// </summary>
        internal abstract class PressureZones
        {
            private PressureZones() { }
            internal static readonly string ELEMENT_NAME = "PressureZone";
            internal static readonly string PRESSURE_ZONE_ID = "PressureZoneID";
            internal static readonly string COMMENT = "Comment";
        }

        #endregion

        #region Control objects

        /// <summary>
        /// Simulation holds the run settings, from units and hydraulics through time steps, energy,
        /// reactions, report decimals and capacity checks.
        /// </summary>
        internal abstract class Simulation
        {
            private Simulation() { }
            internal static readonly string ELEMENT_NAME = "Simulation";
            internal static readonly string TITLE = "Title";
            internal static readonly string UNITS = "Units";
            /// <summary>
            /// HEAD_LOSS ("Headloss") is a different string from the PipeResults head-loss keys,
            /// which use "HeadLoss", so a case-sensitive match between them fails.
            /// </summary>
            internal static readonly string HEAD_LOSS = "Headloss";
            internal static readonly string HYDRAULICS = "Hydraulics";
            internal static readonly string HYDRAULIC_TYPE = "HydraulicType";
            internal static readonly string TRACE_NODE_ID = "TraceNodeID";
            internal static readonly string QUALITY = "Quality";
            internal static readonly string MASS_UNIT = "MassUnit";
            internal static readonly string VISCOSITY = "Viscosity";
            internal static readonly string DIFFUSITIVITY = "Diffusitivity";
            internal static readonly string SPECIFIC_GRAVITY = "SpecificGravity";
            internal static readonly string TRIALS = "Trials";
            internal static readonly string ACCURACY = "Accuracy";
            internal static readonly string UNBALANCED = "Unbalanced";
            internal static readonly string PATTERN = "Pattern";
            internal static readonly string DEMAND_MULTIPLIER = "DemandMultiplier";
            internal static readonly string EMITTER_EXPONENT = "EmitterExponent";
            internal static readonly string TOLERANCE = "Tolerance";
            /// <summary>
            /// Each time setting from DURATION down to START_CLOCK_TIME is paired with a *_UNIT
            /// key. Reading a time value therefore takes two keys, such as DURATION and
            /// DURATION_UNIT.
            /// </summary>
            internal static readonly string DURATION = "Duration";
            internal static readonly string DURATION_UNIT = "DurationUnit";
            internal static readonly string HYDRAULIC_TIME_STEP = "HydraulicTimestep";
            internal static readonly string HYDRAULIC_TIME_STEP_UNIT = "HydraulicTimestepUnit";
            internal static readonly string QUALITY_TIME_STEP = "QualityTimestep";
            internal static readonly string QUALITY_TIME_STEP_UNIT = "QualityTimestepUnit";
            internal static readonly string RULE_TIME_STEP = "RuleTimestep";
            internal static readonly string RULE_TIME_STEP_UNIT = "RuleTimestepUnit";
            internal static readonly string PATTERN_TIME_STEP = "PatternTimestep";
            internal static readonly string PATTERN_TIME_STEP_UNIT = "PatternTimestepUnit";
            internal static readonly string PATTERN_START = "PatternStart";
            internal static readonly string PATTERN_START_UNIT = "PatternStartUnit";
            internal static readonly string REPORT_TIME_STEP = "ReportTimestep";
            internal static readonly string REPORT_TIME_STEP_UNIT = "ReportTimestepUnit";
            internal static readonly string REPORT_START = "ReportStart";
            internal static readonly string REPORT_START_UNIT = "ReportStartUnit";
            internal static readonly string START_CLOCK_TIME = "StartClocktime";
            internal static readonly string START_CLOCK_TIME_UNIT = "StartClocktimeUnit";
            internal static readonly string STATISTIC = "Statistic";
            internal static readonly string GLOBAL_PRICE = "GlobalPrice";
            internal static readonly string GLOBAL_PATTERN = "GlobalPattern";
            /// <summary>
            /// Unlike its neighbours GLOBAL_PRICE and GLOBAL_PATTERN, the stored text is the
            /// shortened "GlobalEffic".
            /// </summary>
            internal static readonly string GLOBAL_EFFICIENCY = "GlobalEffic";
            internal static readonly string DEMAND_CHARGE = "DemandCharge";
            internal static readonly string ORDER_BULK = "OrderBulk";
            internal static readonly string ORDER_WALL = "OrderWall";
            internal static readonly string ORDER_TANK = "OrderTank";
            internal static readonly string GLOBAL_BULK = "GlobalBulk";
            internal static readonly string GLOBAL_WALL = "GlobalWall";
            internal static readonly string LIMITING_POTENTIAL = "LimitingPotential";
            internal static readonly string ROUGHNESS_CORRELATION = "RoughnessCorrelation";
            internal static readonly string PAGE_SIZE = "Pagesize";
            internal static readonly string FILE = "File";
            internal static readonly string STATUS = "Status";
            internal static readonly string SUMMARY = "Summary";
            internal static readonly string MESSAGES = "Messages";
            internal static readonly string ENERGY = "Energy";
            internal static readonly string NODES = "Nodes";
            internal static readonly string LINKS = "Links";
            internal static readonly string ROUGHNESS_MULTIPLIER = "RoughnessMultiplier";
            /// <summary>
            /// The nine *_DECIMALS keys each name one reported quantity, so node and link values
            /// get separate decimal settings, for example NODE_QUALITY_DECIMALS and
            /// LINK_QUALITY_DECIMALS.
            /// </summary>
            internal static readonly string DEMAND_DECIMALS = "DemandDecimals";
            internal static readonly string PRESSURE_DECIMALS = "PressureDecimals";
            internal static readonly string HEAD_DECIMALS = "HeadDecimals";
            internal static readonly string NODE_QUALITY_DECIMALS = "NodeQualityDecimals";
            internal static readonly string FLOW_DECIMALS = "FlowDecimals";
            internal static readonly string VELOCITY_DECIMALS = "VelocityDecimals";
            internal static readonly string UNIT_HEAD_LOSS_DECIMALS = "UnitHeadlossDecimals";
            internal static readonly string REACTION_RATE_DECIMALS = "ReactionRateDecimals";
            internal static readonly string LINK_QUALITY_DECIMALS = "LinkQualityDecimals";
            internal static readonly string AUTO_LOADED_NODE_LAYER = "AutoLoadedNodeLayer";
            internal static readonly string AUTO_LOADED_LINK_LAYER = "AutoLoadedLinkLayer";
            /// <summary>
            /// SIMPLE_CONTROLS ("SimpleControls") is a setting key. It is not the same text as
            /// SimpleControls.ELEMENT_NAME, which is "ControlsSystem".
            /// </summary>
            internal static readonly string SIMPLE_CONTROLS = "SimpleControls";
            internal static readonly string RULE_BASED_CONTROLS = "RuleBasedControls";
            internal static readonly string CURRENT_DATA_TABLE = "CurrentDataTable";
            internal static readonly string STATISTICS_DATA_TABLE = "StatisticsDataTable";
            /// <summary>
            /// These capacity-check settings share text with ManholeResults: DESIGN_PRESSURE and
            /// RESIDUAL_PRESSURE are the same strings in both classes.
            /// </summary>
            internal static readonly string NODES_TO_CHECK_CAPACITY = "NodesToCheckCapacity";
            internal static readonly string DESIGN_PRESSURE = "DesignPressure";
            internal static readonly string RESIDUAL_PRESSURE = "ResidualPressure";
            internal static readonly string USE_RESIDUAL_PRESSURE = "UseResPressure";
            internal static readonly string USE_SELECTED_NODES_ONLY = "UseSelectedNodesOnly";
            /// <summary>
            /// The text "MaxFlow" equals PipeResults.MAX_FLOW, so a bare string cannot tell this
            /// setting apart from that result key without knowing which group it came from.
            /// </summary>
            internal static readonly string MAXIMUM_FLOW = "MaxFlow";
            internal static readonly string FLOW_INTERVAL = "FlowInterval";
        }
        /// <summary>
        /// SimpleControls holds a control identifier and its statement text under the element name
        /// "ControlsSystem".
        /// </summary>
        internal abstract class SimpleControls
        {
            private SimpleControls() { }
            internal static readonly string ELEMENT_NAME = "ControlsSystem";
            internal static readonly string CONTROL_ID = "ControlID";
            internal static readonly string STATEMENTS = "Statements";
        }

        #endregion

        #region Result sets
        /// <summary>
        /// ManholeResults hides and derives from the base ManholeResults class. Four node
        /// quantities (demand, pressure, quality, total head) each get an Avr, Max, Min and Cur
        /// key.
        /// </summary>
        internal new abstract class ManholeResults : FOG.Interfaces.StructureConstants.ManholeResults
        {
            private ManholeResults() { }
            /// <summary>
            /// The field names use AVG while the stored text uses the "Avr" prefix, so AVG_DEMAND
            /// yields "AvrDemand".
            /// </summary>
            internal static readonly string AVG_DEMAND = "AvrDemand";
            internal static readonly string AVG_PRESSURE = "AvrPressure";
            internal static readonly string AVG_QUALITY = "AvrQuality";
            internal static readonly string AVG_TOTAL_HEAD = "AvrTotalHead";
            internal static readonly string MAX_DEMAND = "MaxDemand";
            internal static readonly string MAX_PRESSURE = "MaxPressure";
            internal static readonly string MAX_QUALITY = "MaxQuality";
            internal static readonly string MAX_TOTAL_HEAD = "MaxTotalHead";
            internal static readonly string MIN_DEMAND = "MinDemand";
            internal static readonly string MIN_PRESSURE = "MinPressure";
            internal static readonly string MIN_QUALITY = "MinQuality";
            internal static readonly string MIN_TOTAL_HEAD = "MinTotalHead";
            internal static readonly string CUR_DEMAND = "CurDemand";
            internal static readonly string CUR_PRESSURE = "CurPressure";
            internal static readonly string CUR_QUALITY = "CurQuality";
            internal static readonly string CUR_TOTAL_HEAD = "CurTotalHead";
            /// <summary>
            /// The flow-capacity, design-pressure, residual-pressure and violating-node keys sit
            /// beside the statistics keys, matching the capacity-check settings in Simulation.
            /// </summary>
            internal static readonly string MAX_FLOW_CAPACITY = "MaxFlowCapacity";
            internal static readonly string MIN_FLOW_CAPACITY = "MinFlowCapacity";
            internal static readonly string DESIGN_PRESSURE = "DesignPressure";
            internal static readonly string RESIDUAL_PRESSURE = "ResidualPressure";
            /// <summary>
            /// The field is named VIOLATING_NODE_ID but its text has no ID suffix: "ViolatingNode".
            /// </summary>
            internal static readonly string VIOLATING_NODE_ID = "ViolatingNode";
        }
        /// <summary>
        /// PipeResults hides and derives from the base PipeResults class. Eight link quantities
        /// each get Avr, Max, Min and Cur keys, plus extra current-only keys.
        /// </summary>
        internal new abstract class PipeResults : FOG.Interfaces.StructureConstants.PipeResults
        {
            private PipeResults() { }
            /// <summary>
            /// GEOMETRY_DIRECTION is the only key here outside the statistic groups.
            /// </summary>
            internal static readonly string GEOMETRY_DIRECTION = "GeometryDirection";
            internal static readonly string AVG_FLOW = "AvrFlow";
            internal static readonly string AVG_FRICTION_FACTOR = "AvrFrictionFactor";
            internal static readonly string AVG_HEAD_LOSS = "AvrHeadLoss";
            /// <summary>
            /// The quality keys carry a Pipe infix ("AvrPipeQuality"), so they never collide with
            /// the node keys in ManholeResults ("AvrQuality"). The other pipe keys have no such
            /// infix.
            /// </summary>
            internal static readonly string AVG_QUALITY = "AvrPipeQuality";
            internal static readonly string AVG_REACTION_RATE = "AvrReactionRate";
            internal static readonly string AVG_SETTINGS = "AvrSetting";
            internal static readonly string AVG_VELOCITY = "AvrVelocity";
            internal static readonly string MAX_FLOW = "MaxFlow";
            internal static readonly string MAX_FRICTION_FACTOR = "MaxFrictionFactor";
            internal static readonly string MAX_HEAD_LOSS = "MaxHeadLoss";
            internal static readonly string MAX_QUALITY = "MaxPipeQuality";
            internal static readonly string MAX_REACTION_RATE = "MaxReactionRate";
            internal static readonly string MAX_SETTING = "MaxSetting";
            internal static readonly string MAX_VELOCITY = "MaxVelocity";
            internal static readonly string MIN_FLOW = "MinFlow";
            internal static readonly string MIN_FRICTION_FACTOR = "MinFrictionFactor";
            internal static readonly string MIN_HEAD_LOSS = "MinHeadLoss";
            internal static readonly string MIN_QUALITY = "MinPipeQuality";
            internal static readonly string MIN_REACTION_RATE = "MinReactionRate";
            internal static readonly string MIN_SETTING = "MinSetting";
            internal static readonly string MIN_VELOCITY = "MinVelocity";
            internal static readonly string CUR_FLOW = "CurFlow";
            /// <summary>
            /// CUR_FLOW_REL and CUR_STATUS exist only as current values and have no Avr, Max or Min
            /// counterparts.
            /// </summary>
            internal static readonly string CUR_FLOW_REL = "CurFlowRel";
            internal static readonly string CUR_FRICTION_FACTOR = "CurFrictionFactor";
            internal static readonly string CUR_HEAD_LOSS = "CurHeadLoss";
            internal static readonly string CUR_QUALITY = "CurPipeQuality";
            internal static readonly string CUR_REACTION_RATE = "CurReactionRate";
            internal static readonly string CUR_SETTING = "CurSetting";
            internal static readonly string CUR_VELOCITY = "CurVelocity";
            internal static readonly string CUR_STATUS = "CurStatus";
        }
        #endregion
    }
}
