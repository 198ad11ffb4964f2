/*
 * Two enums that tag plug-in work and the engine a project runs on. PluginMethodType names each
 * kind of contribution a plug-in method can make, numbered implicitly from 0 with Unknown first.
 * ProjectTypes names the engines Mouse, HystemExtran7 and Epanet as 0, 1 and 2, with -1 for none.
 * Both carry many alias names that share those values, so code that compares or switches on them
 * sees only the numbers.
 */
namespace FOG.Interfaces
{
    /// <summary>
    /// Members get consecutive values from their position, as the trailing comments record.
    /// Inserting a member anywhere before Native shifts every later value, and any number held or
    /// compared elsewhere would no longer match.
    /// </summary>
    public enum PluginMethodType
    {
        Unknown, // = 0
        InitDefaultData, // = 1
        DeliverFogParameterSets, // = 2
        ImportData, // = 3
        DeliverFogObjectGroups, // = 4
        DeliverIdentifiableLayerCases, // = 5
        DeliverValidationInfos, // = 6
        DeliverObjectControl, // = 7
        DeliverPluginSpecificHe7ManholeFields, // = 8
        DeliverTopologyInformation, // = 9
        DeliverAreaTypes, // = 10,
        CopyProjectContent, // = 11,
        DeliverElementsForDemoLimit, // = 12
        DeliverConnectionLineTypes, // = 13
        DeliverManholeGroupAssociations, // = 14
        /// <summary>
        /// Native closes the sequence at 15; the alias names below add no new values.
        /// </summary>
        Native, // = 15, native importers and exporters
        // other spellings the callers use
        CreateDefaultData = InitDefaultData,
        GetDefaultParameterSets = DeliverFogParameterSets,
        Parameter = DeliverFogParameterSets,
        GetPluginImporters = ImportData,
        GeneralWizardImport = ImportData,
        GetPluginObjectGroupCollections = DeliverFogObjectGroups,
        ObjectGroupProvider = DeliverFogObjectGroups,
        GetLayerNameIdentifiers = DeliverIdentifiableLayerCases,
        IdentifiableLayerCases = DeliverIdentifiableLayerCases,
        GetValidationInfos = DeliverValidationInfos,
        Validation = DeliverValidationInfos,
        GetObjectControl = DeliverObjectControl,
        GroupObjectControlProvider = DeliverObjectControl,
        GetHe7SpecificAdditionalFields = DeliverPluginSpecificHe7ManholeFields,
        He7ManholeSpecificFieldsProvider = DeliverPluginSpecificHe7ManholeFields,
        GetTopologyRules = DeliverTopologyInformation,
        TOPOLOGY_PROVIDER = DeliverTopologyInformation,
        GetNameFilterElements = DeliverAreaTypes,
        AreaTypes = DeliverAreaTypes,
        CreatePluginFolderContent = CopyProjectContent,
        PXXXFLOOD_PLUGIN_CONTENT = CopyProjectContent,
        GetPluginElementsForDemoLimit = DeliverElementsForDemoLimit,
        ElementsToCheckForDemo = DeliverElementsForDemoLimit,
        GetPluginConnectionLineTypes = DeliverConnectionLineTypes,
        ConnectionLineTypes = DeliverConnectionLineTypes,
        GetPluginManholeGroupAssociations = DeliverManholeGroupAssociations,
        ManholesManholeAssociations = DeliverManholeGroupAssociations,
    }

    /// <summary>
    /// Values here are explicit, so reordering members does not change them. default(ProjectTypes)
    /// is 0, which is Mouse, not Unknown.
    /// </summary>
    public enum ProjectTypes
    {
        /// <summary>
        /// Unknown is -1, and the names for none, any and all engines share it, so a comparison
        /// against Unknown cannot tell "none" from "all".
        /// </summary>
        Unknown = -1,
        Mouse = 0,                  //Mouse engine
        HystemExtran7 = 1,          //HystemExtran7 engine
        Epanet = 2,                  //Epanet engine
        // other spellings the callers use
        Undefined = Unknown,
        None = Unknown,
        NONE = Unknown,
        NullProject = Unknown,
        All = Unknown,
        Any = Unknown,
        ALL = Unknown,
        ALL_TYPES = Unknown,
        ANY_PROJECT = Unknown,
        Empty = Unknown,
        NotDefined = Unknown,
        NoDefined = Unknown,
        ptDefault = Unknown,
        ptUnknown = Unknown,
        IndependentTypes = Unknown,
        Invalid = Unknown,
        NotSpecified = Unknown,
        Standard = Unknown,
        Auto = Unknown,
        DYNAMIC = Unknown,
        MouseDesign = Mouse,
        HystemExtran = HystemExtran7,
        Hystem = HystemExtran7,
        Hystem7 = HystemExtran7,
        Hystem6 = HystemExtran7,
        N30_HYSTEM_EXTRAN = HystemExtran7,
        SewerDesign = HystemExtran7,
        Flooding2D = HystemExtran7,
        Ig2DProject = HystemExtran7,
        DEMANDS = HystemExtran7,
        Project = HystemExtran7,
        EPANET = Epanet,
        FOG4Epanet = Epanet,
        N30_EPANET = Epanet,
        WaterDesign = Epanet,
        EpaNetConsumer = Epanet,
        EpanetWasserVersorger = Epanet,
        SewerageNetwork = Epanet,
        haspc = Epanet,
        Drainage = Epanet,
        Water = Epanet,
        Pipes = Epanet,
        Waste = Epanet,
            /// <summary>
            /// Two more aliases: Dynamic is HystemExtran7 (1) and Simple is Mouse (0).
            /// </summary>
            Dynamic = HystemExtran7, Simple = Mouse,
        // names whose meaning the callers leave open: members of their own
            Hydraulic = 10, Engine = 11, Dry = 12, Wet = 13, Combined = 14,
            /// <summary>
            /// Values from 10 upward are distinct codes outside the three engines; 15 is skipped,
            /// so the numbers jump from Combined at 14 to Pars at 16.
            /// </summary>
            Pars = 16,
            CIS = 17, ProjectsGW = 18, ProjectsGIS = 19, BUSINESS_PROJECT = 20, Server = 21, Industrial = 22, Commercial = 23,
            TransportationProject = 24,
            Mike11 = 25, MainD = 26, Placemark = 27, Storm = 28, DWG = 29, Comparison = 30, POLLUTANT = 31,
            Fog = 32,
    }
}
