using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Catchment
{
    /// <summary>
    /// Automatic detector of the runoff sources, assigned to the connection point.
    /// </summary>
    public class ConnectionPointAssignedItemDetector : IConnectionPointAssignedItemDetector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionPointAssignedItemDetector" /> class.
        /// </summary>
        /// <param name="extension">The <see cref="IFogExtension" /> object using to get infromation about connection points and assigned to each of them manual sources.</param>
        /// <exception cref="System.ArgumentNullException">extension</exception>
        public ConnectionPointAssignedItemDetector(IFogExtension extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            Extension = extension;
            // The context is created once from the extension's application and kept for the
            // instance lifetime.
            Context = new ApplicationContext(Extension.Application);
        }

        /// <summary>
        /// Gets the <see cref="IFogExtension" /> object using to get infromation about connection points and assigned to each of them manual sources.
        /// </summary>
        protected IFogExtension Extension
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the application context.
        /// </summary>
        protected ApplicationContext Context
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the current project.
        /// </summary>
        public ICalveNia Project
        {
            get
            {
                // Reads the current project on every access, so it follows project switches;
                // Structure fails when no project is open.
                return Extension.ProjectRepository.CurrentProject;
            }
        }

        /// <summary>
        /// Gets current project's structure.
        /// </summary>
        protected IFogStructure Structure
        {
            get
            {
                return Project.Structure;
            }
        }

        /// <summary>
        /// Determines whether this instance can work. 
        /// Checks that connection points is layer visible.
        /// </summary>
        /// <param name="message">The message with error info when instance can not detect selected items.</param>
        /// <returns><c>true</c> if this instance can detect; otherwise, <c>false</c>.</returns>
        public virtual bool CanDetect(out string message)
        {
            message = null;
            // Expects the connection point element to be present in the structure; only its layer
            // may be null.
            IFogElement connectionPointsElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            IFeatureLayer connectionPointsLayer = connectionPointsElement.ESRIFeatureLayer;
            // Checks run in order missing, invalid, hidden; only the first failure is reported in
            // message.
            if (connectionPointsLayer == null)
            {
                message = Resources.CONNECTION_POINT_LAYER_NOT_FOUND;
                return false;
            }

            if (!connectionPointsLayer.Valid)
            {
                message = Resources.CONNECTION_POINT_LAYER_NOT_VALID;
                return false;
            }

            if (!connectionPointsLayer.Visible)
            {
                message = Resources.CONNECTION_POINT_LAYER_NOT_VISIBLE;
                return false;
            }

            // On success message stays null.
            return true;
        }

        /// <summary>
        /// Detects runoff sources. 
        /// </summary>
        /// <param name="selection">The selection, or null when there is no selected objects to work with.</param>
        public virtual void Detect(IGeometry selection)
        {
        }
    }
}
