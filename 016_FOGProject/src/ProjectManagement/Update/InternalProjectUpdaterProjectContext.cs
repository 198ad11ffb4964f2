using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement.Update
{
    /// <summary>
    /// Context for updating a project inside FOG application.
    /// </summary>
    public class InternalProjectUpdaterProjectContext : CalveNiaUpdaterProjectContext
    {
        /// <summary>
        /// Creates context with fog application.
        /// </summary>
        /// <param name="fogApplication">The fog application that is about to update project.</param>
        public InternalProjectUpdaterProjectContext(IFogApplication fogApplication): base(fogApplication)
        {}

        /// <summary>
        /// Gets or sets the context the update is performed within.
        /// </summary>
        /// <value>Fog application.</value>
        public ApplicationContext Context
        { get; set; }

        /// <summary>
        /// Opens calvenia map from fog application.
        /// </summary>
        /// <returns>Calvenia consisting map layers.</returns>
        public override IMap OpenMap(ICalveNiaWorkspaceName workspaceName)
        {
            // The workspace name is ignored and the map open in the application is always used.
            return Context.FocusMap;
        }

        /// <summary>
        /// Save upgraded calvenia.
        /// </summary>
        public override void SaveMap()
        {
            // Saves the current document of the application.
            Context.Application.SaveDocument(null);
        }
    }
}
