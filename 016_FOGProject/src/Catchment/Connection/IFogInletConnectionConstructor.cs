/*
 * Declares one call that connects a set of area ids to a single connection point id.
 */
using System.Collections.Generic;

namespace FOG.Project.Catchment.Connection {

    public interface IFogInletConnectionConstructor {

        void AddConnectionsToAreas( HashSet<string> areaIds, string connectionPointId );

    }
}
