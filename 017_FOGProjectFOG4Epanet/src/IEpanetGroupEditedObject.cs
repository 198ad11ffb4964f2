/*
 * Extends the group-edit contract so that an EPANET object's parameters can name a target pipe or
 * node structure type for conversion.
 */
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    
    internal interface IEpanetGroupEditedObject : IFogGroupEditedObject
    {
        new IEpanetGroupEditedObjectParameters Parameters { get; set; }
    }

    internal interface IEpanetGroupEditedObjectParameters : IFogGroupEditedObjectParameters
    {
        EpanetPipeStructureType? ConvertToLinearStructureType { get; set; }
        EpanetManholeStructureType? ConvertToPointStructureType { get; set; }
    }
}
