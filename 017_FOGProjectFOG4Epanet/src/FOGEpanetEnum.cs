using System;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 is not a named member.
    /// </summary>
    internal enum CheckValveTypes
    {
        Open = 1,
        Closed,
        CV
    }

    internal enum DemandNodeAllocationMethod : short
    {
        //Automatically snaps selected demand nodes to a pipe 
        //in the vicinity or otherwise to a node within a 
        //given distance from the demand source node
        SnapToPipeThenToNode = 1,

        //Automatically snaps selected demand nodes to the
        //closest node within a given distance from the 
        //demand source node
        SnapToNode,

        //Allows the user to define which pipe the demand node
        //should snap to
        UserSelectedPipe,

        //Allows the user to define with node the demand node
        //should snap to
        UserSelectedNode,

        // other spellings the callers use: the closest node, and the node of the closest pipe
        Nearest = SnapToNode,
        NearestDemandNode = SnapToNode,
        NearestDemandNodeOfEachType = SnapToPipeThenToNode
    }

    /// <summary>
    /// The order follows the three simple-control forms: a node condition, elapsed time and clock
    /// time.
    /// </summary>
    internal enum EpanetControlStatementType
    {
        IfNode,
        AtTime,
        AtClockTime
    }

    /// <summary>
    /// Zero is Unknown. Unlike FOGEpanetLinkType, these values do not use toolkit numbering, so
    /// convert explicitly between the two.
    /// </summary>
    internal enum EpanetControlValveType : short
    {
        Unknown = 0,
        PRV = 1,
        FCV,
        GPV,
        PBV,
        PSV,
        TCV
    }

    internal enum EpanetDemandDistributionMethod : short
    {
        None = 0,
        Evenly = 1,
        PipeVolume,
        NodeNominalDemand,
        NodeDemandFactor,
        // other spelling the callers use
        Zero = None
    }

    internal enum EpanetDemandGroup : short
    {
        None = 0,
        Allocated,
        User,
        Distributed
    }

    public enum EpanetManholeStructureType : short
    {
        Unknown = 0,
        Junction = 1,
        Reservoir,
        Tank,
        // other spellings the callers use: a plain node, and a water source
        Node = Junction,
        Source = Reservoir
    }

    /// <summary>
    /// The value 1 (Pipe) is the literal used in the pipe-without-dimension filter, so renumbering
    /// this enum would silently change which features are validated.
    /// </summary>
    public enum EpanetPipeStructureType : short
    {
        None = 0,
        Pipe = 1,
        Pump,
        ControlValve
    }

    /// <summary>
    /// Numbering starts at 1 and has no zero member, so default(EpanetPumpControlRule) is not a
    /// defined value.
    /// </summary>
    internal enum EpanetPumpControlRule : short
    {
        None = 1,
        SingleTankControl,
        UserControlStatement
    }

    internal enum EpanetPumpType : short
    {
        None = 0,
        CurveBased = 1,
        ConstantEnergy,
        ConstantPressureLift
    }

    /// <summary>
    /// Bit flags, so a layer may combine several kinds. For example, CurrentDataWithTable |
    /// StatisticsWithTable is 3. Unknown (0) means no flags and cannot be tested with HasFlag.
    /// </summary>
    [Flags]
    internal enum EpanetResultLayerType
    {
        Unknown = 0,
        CurrentDataWithTable = 0x1,
        StatisticsWithTable = 0x2,
        CurrentDataWithoutTable = 0x4,
        StatisticsWithoutTable = 0x8,
        FireflowWithTable = 0x10
    }

    internal enum EpanetTabularDataType : short
    {
        Unknown = 0,
        Pump = 1,
        Efficiency,
        Volume,
        Headloss,
        // other spelling the callers use
        HeadLossCruve = Headloss
    }

    /// <summary>
    /// The declaration order gives 0 to 5, matching the toolkit's GetCount codes. Reordering these
    /// members changes which count is returned.
    /// </summary>
    internal enum FOGEpanetComponentCode
    {
        Node,
        Tank,
        Link,
        Pattern,
        Curve,
        Control
    }

    internal enum FOGEpanetControlType
    {
        //Convert control to low level valve convertor method
        LowLevel,

        //Convert control to high level valve convertor method
        HighLevel,

        //Convert control to timer control type
        Timer,

        //Convert control to time of day containing time control type
        TimeOfDay
    }

    internal enum FOGEpanetFireflowNodes
    {
        None,
        AllDemandNodes,
        SelectedDemandNodes,
        Hydrants
    }

    /// <summary>
    /// Values 0 to 9 match the codes returned by GetFlowUnits. The order must not change.
    /// </summary>
    internal enum FOGEpanetFlowUnitsCode
    {
        //Cubic feet per second (US)
        CFS = 0,

        //US gal/minute (US)
        GPM,

        //Million US gallon/day (US)
        MGD,

        //Imperial million gallon/day (UK)
        IMGD,

        //Acre feet/day (US)
        AFD,

        //Liters/second (metric)
        LPS,

        //Liters/minute (metric)
        LPM,

        //Million liters/day (metric)
        MLD,

        //Cubic meters/hour (metric)
        CMH,

        //Cubic meters/day (metric)
        CMD
    }

    /// <summary>
    /// These match the two-digit flag for InitHyd. 0x1 saves results, 0xA (10) re-initialises
    /// flows, and OR-ing them gives 11. This works because bits 1 and 1010 do not overlap.
    /// </summary>
    internal enum FOGEpanetHydraulicInitializingCode
    {
        None = 0,
        SaveResults = 0x1,
        InitializeFlows = 0xA,
        InitializeFlowsAndSaveResults = SaveResults | InitializeFlows
    }

    /// <summary>
    /// The implicit values 0 to 13 match the toolkit link parameter codes in GetLinkValue and
    /// SetLinkValue. Inserting a member would shift every code after it.
    /// </summary>
    internal enum FOGEpanetLinkParameterCode
    {
        Diameter,
        Length,
        Roughness,
        MinorLoss,
        InitStatus,
        InitSetting,
        KBulk,
        KWall,
        Flow,
        Velocity,
        Headloss,
        Status,
        Setting,
        Energy
    }

    /// <summary>
    /// Values 0 to 8 match GetLinkType codes. CVPIPE is 0, so a pipe with a check valve is not
    /// PIPE.
    /// </summary>
    internal enum FOGEpanetLinkType
    {
        CVPIPE,
        PIPE,
        PUMP,
        PRV,
        PSV,
        PBV,
        FCV,
        TCV,
        GPV
    }

    /// <summary>
    /// The implicit values 0 to 23 match the toolkit node parameter codes, including
    /// MinumumWaterVolume at 18. The spelling of member names can change, but their order cannot.
    /// </summary>
    internal enum FOGEpanetNodeParameterCode
    {
        Elevation,
        BaseDemand,
        Pattern,
        Emitter,
        InitQuality,
        SourceQuality,
        SourcePattern,
        SourceType,
        TankLevel,
        Demand,
        Head,
        Pressure,
        Quality,
        SourceMass,
        InitialWaterVolume,
        MixingModel,
        MixingZoneVolume,
        TankDiameter,
        MinumumWaterVolume,
        VolumeCurve,
        MinimumWaterLevel,
        MaximumWaterLevel,
        MixingFraction,
        TankBulk
    }

    /// <summary>
    /// Values 0 to 3 match the toolkit source-type codes for SetNodeValue with the SourceType
    /// parameter.
    /// </summary>
    internal enum FOGEpanetNodeSourceType
    {
        CONCEN,
        MASS,
        SETPOINT,
        FLOWPACED
    }

    /// <summary>
    /// Values 0 to 2 match the GetNodeType codes.
    /// </summary>
    internal enum FOGEpanetNodeType
    {
        Junction,
        Reservoir,
        Tank
    }

    /// <summary>
    /// Values 0 to 4 match the option codes for GetOption and SetOption.
    /// </summary>
    internal enum FOGEpanetOptionCode
    {
        //Maximum trials allowed for hydraulic convergence
        Trials,

        //Fractional convergence error allowed
        Accuracy,

        //Pressure tolerance for satisfying demands (psi or m)
        Tolerance,

        //Flow exponent for emitters
        EmitterExponent,

        //Global demand multiplier
        DemandMultiplier
    }

    internal enum FOGEpanetSimulationType
    {
        Undefined,
        SinglePeriod,
        ExtendedPeriod,
        WQAge,
        WQChemical,
        WQTrace,
        FireFlow
    }

    internal enum FOGEpanetStatisticType
    {
        None,
        Average,
        Minimum,
        Maximum,
        Range
    }

    /// <summary>
    /// Values 0 to 2 are the levels accepted by SetStatusReport.
    /// </summary>
    internal enum FOGEpanetStatusReportLevel
    {
        None,
        Normal,
        Full
    }

    /// <summary>
    /// Values 0 to 3 match the tank mixing-model codes.
    /// </summary>
    internal enum FOGEpanetTankMixingModel
    {
        MIX1,
        MIX2,
        FIFO,
        LIFO,
        // other spelling the callers use: the two-compartment model, the one with a mixing fraction
        Mixed = MIX2
    }

    /// <summary>
    /// Values 0 to 9 match the toolkit time-parameter codes. All values are in seconds, and Periods
    /// is read-only.
    /// </summary>
    internal enum FOGEpanetTimeParameterCode 
    {
        Duration,
        HydraulicStep,
        QualityStep,
        PatternStep,
        PatternStart,
        ReportStep,
        ReportStart,
        RuleStep,
        Statistic,
        Periods
    }
    
    /// <summary>
    /// Values 0 to 3 are the qualcode values for SetQualityType and GetQualityType.
    /// </summary>
    internal enum FOGEpanetWaterQualityAnalysisCode
    {
        None,
        Chemical,
        Age,
        Trace
    }

    /// <summary>
    /// This is the flag for InitWQ: 1 saves results and 0 does not.
    /// </summary>
    internal enum FOGEpanetWaterQualityInitializingCode
    {
        None = 0,
        Save = 0x1
    }

    internal enum TypeEpanetTimeSeries : short
    {
        General = 0,
        Demand,
        ReservoirHead,
        CalibrationFlow,
        CalibrationPressure,
        CalibrationHead,
        CalibrationDemand,
        CalibrationQuality,
        CalibrationVelocity,
        CalibrationSpeed,
        ResultLinkCoefficient,
        ResultLinkFlow,
        ResultLinkQuality,
        ResultLinkVelocity,
        ResultLinkUnitHeadloss,
        ResultNodeDemand,
        ResultNodeTotalHead,
        ResultNodePressure,
        ResultNodeQuality,
        ResultZoneProducedFlow,
        ResultZoneConsumedFlow,
        // other spellings the callers use: the pattern type, and the result types by quantity
        Pattern = Demand,
        Pressure = ResultNodePressure,
        Head = ResultNodeTotalHead,
        Quality = ResultNodeQuality,
        Flow = ResultLinkFlow,
        Velocity = ResultLinkVelocity,
        PipeQuality = ResultLinkQuality,
        HeadLoss = ResultLinkUnitHeadloss,
        HeadGain = ResultLinkUnitHeadloss
    }

    /// <summary>
    /// Each value is shifted left by three bits, leaving the low three bits zero. For example,
    /// NodePressure is 11 &lt;&lt; 3, which is 88, so a value of up to 7 can be OR-ed in without
    /// clashing.
    /// </summary>
    public enum fogEpanetResultType
    {
        None = 0,
        LinkFlow = 1 << 3,
        LinkFrictionFactor = 2 << 3,
        LinkQuality = 3 << 3,
        LinkReactionRate = 4 << 3,
        LinkSetting = 5 << 3,
        LinkStatus = 6 << 3,
        LinkVelocity = 7 << 3,
        LinkUnitHeadloss = 8 << 3,
        NodeDemand = 9 << 3,
        NodeTotalHead = 10 << 3,
        NodePressure = 11 << 3,
        NodeQuality = 12 << 3,
        NodeResidualPressure = 13 << 3,
        NodeFireflowViolatingNode = 14 << 3,
        NodeExceedingDemand = 15 << 3,
        ZoneProducedFlow = 16 << 3,
        ZoneConsumedFlow = 17 << 3
    }

    /// <summary>
    /// Average, Min and Max are distinct bits (1, 2, 4) and Current is 0. They all fit within the
    /// three low bits that fogEpanetResultType leaves free.
    /// </summary>
    internal enum fogEpanetStatisticParameters
    {
        Average = 1,
        Current = 0,
        Min = 2,
        Max = 4,
        // other spelling the callers use
        CurrentValues = Current,
    }
}
