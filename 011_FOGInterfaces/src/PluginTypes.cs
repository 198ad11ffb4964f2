namespace FOG.Interfaces
{
    /// <summary>
    /// The numbers in the trailing comments are the implicit values; inserting a member shifts
    /// every later value, so append new members at the end.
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
        CopyProjectContent // = 11,
    }

    /// <summary>
    /// Unknown is -1, so the default value 0 is Mouse, not Unknown; initialise explicitly where no
    /// engine is known.
    /// </summary>
    public enum ProjectTypes
    {
        Unknown = -1,
        Mouse = 0,                  //Mouse engine
        HystemExtran7 = 1,          //HystemExtran7 engine
        Epanet = 2                  //Epanet engine
    }
}
