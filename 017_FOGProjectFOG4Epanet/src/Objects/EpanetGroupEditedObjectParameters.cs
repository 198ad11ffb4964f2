/*
 * Holds an edited object's optional conversion requests, one for a pipe structure type and one for
 * a manhole structure type. A null value means no conversion of that kind was requested.
 */
namespace FOG.Project.FOG4Epanet.Objects
{
    using FOG.Project.Objects.GroupEditing;

    /// <content>
    /// Implements an EpanetGroupEditedObjectParameters
    /// </content>
    internal class EpanetGroupEditedObjectParameters : FogGroupEditedObjectParameters, IEpanetGroupEditedObjectParameters
    {
        /// <inheritdoc />
        public EpanetPipeStructureType? ConvertToLinearStructureType
        {
			get;
			set;
        }

        /// <inheritdoc />
        public EpanetManholeStructureType? ConvertToPointStructureType
        {
			get;
			set;
        }
    }
}
