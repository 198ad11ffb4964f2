/*
 * Declares a factory that builds a manual assignment source from three inputs: an assignment
 * strategy, the source's simplified row name and the domain of existing runoff source connections.
 */
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual {

    public interface IManualAssignmentSourceConstructor {

        IManualAssignmentSource ConstructAssignmentSource( IFogManualAssignmentStrategy        assignmentStrategy,
                                                              ISimplifiedRowName                  sourceName,
														      IFogRunoffSourceAssignmentDomain    existingConnections );
    }
}
