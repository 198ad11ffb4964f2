/*
 * Declares the getters through which callers get the workspace factories, one getter for each kind
 * of workspace.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Common.ArcGisSystem
{
    /// <summary>
    /// Hands out the workspace factories, one instance of each.
    /// </summary>
    public interface IWorkspaceFactoryContext
    {
        IWorkspaceFactory GetOrCreateMdbWorkspaceFactory();

        IWorkspaceFactory GetOrCreateShapefileWorkspaceFactory();

        IWorkspaceFactory GetOrCreateFileGdbWorkspaceFactory();

        IWorkspaceFactory GetOrCreateRasterWorkspaceFactory();

        /// <summary>
        /// Unlike the others, returns the scratch-specific factory interface rather than the plain
        /// IWorkspaceFactory.
        /// </summary>
        IScratchWorkspaceFactory2 GetOrCreateScratchWorkspaceFactory();

        IWorkspaceFactory GetOrCreateInMemoryWorkspaceFactory();
    }
}
