/*
 * Base connection strategy that installs an HeConnectionVisualizationsDataset bound to the
 * structure, and lets subclasses clear the inlet ids of areas through the catchment engine's
 * resetter.
 */
using System.Linq;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Connection;

namespace FOG.Project.DorneTia.Catchment.Connection
{
    public abstract class HeConnectionStrategy : FogSourceConnectionStrategy, IHeConnectionStrategy
    {
        protected HeConnectionStrategy(IFogStructure structure) 
            : base(structure)
        {
            ConnectionRowDataset = new HeConnectionVisualizationsDataset
                       {
                           Structure = Structure
                       };
        }

        #region Protected properties

        protected IHeIncompatibleInletIdResetter IncompatibleInletIdResetter
        {
            get { return ((HeCoreCatchmentEngine)Structure.Catchment).IncompatibleInletIdResetter; }
        }

        #endregion

        protected void DeleteConnectionPointConnectionsInSourcesIfAny(IFOGGroupObjectNamesList names)
        {
            // Only the ids of the given areas are passed on; the resetter is reached by casting
            // Structure.Catchment to HeCoreCatchmentEngine.
            IncompatibleInletIdResetter.ResetInletIdsForAreas(names.Select(n => n.ID));
        }
    }
}
