using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Catchment;

namespace FOG.Project.DorneTia.Catchment.Assign
{
    /// <summary>
    /// FOG4.2 structure-specific implementation of the <see cref="IHeAssignableDataset"/>.
    /// You probably will need to create FOG4.2 version-specific implementation that binds to the layer in the model being used.
    /// </summary>
    public abstract class HeAssignableDataset : FogAssignableDataset, IHeAssignableDataset
    {
        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="HeAssignableDataset"/> class.</summary>
        protected HeAssignableDataset(IFogElement element) : 
            base(element)
        {}

        #endregion

        #region IHeAssignableDataset

        /// <summary>
        /// Clears connection point references on one site row, limited to the given connection
        /// point IDs.
        /// </summary>
        public abstract void NullifyConnectionPointReferences(IRow siteRow, 
                                                              System.Collections.Generic.HashSet<string> connectionPointIds,
                                                              IHeNullifyConnectionPointReferenceOptions options);

        public abstract void NullifyConnectionPointReferencesForRunoffSources(
                                                   System.Collections.Generic.IEnumerable<System.String> ids,
                                                   IFogProgressBar progressBar,
                                                   IHeNullifyConnectionPointReferenceOptions options);

        public abstract void NullifyConnectionPointReferences(System.Collections.Generic.IEnumerable<string> connectionPointIds,
                                                     IFogProgressBar progressBar,
                                                     IHeNullifyConnectionPointReferenceOptions options);

        public abstract void NullifyConnectionPointReferences(IFogProgressBar progressBar,
                                                     IHeNullifyConnectionPointReferenceOptions options);

        /// <summary>
        /// Clears the connection point references of this dataset's areas named by the given
        /// (broken) connections; the connections are broken already, so locked references are
        /// cleared as well.
        /// </summary>
        public void NullifyConnectionPointReferencesForConnections(System.Collections.Generic.IEnumerable<HeConnectionVisualizationRow> connections,
                                                                   IFogProgressBar progressBar)
        {
            var areaIds = connections.Where(connection => connection.AreaDatasetName == Element.DBName)
                                     .Select(connection => connection.CatchmentID)
                                     .Distinct()
                                     .ToList();
            NullifyConnectionPointReferencesForRunoffSources(areaIds, progressBar,
                                                             new HeNullifyConnectionPointReferenceOptions { OverrideLocked = true });
        }

        /// <summary>
        /// IFeature overloads cast to IFeatureBuffer and forward to the abstract versions, so
        /// subclasses write one implementation.
        /// </summary>
        public void SetConnectionPointReferenceToRunoffSource(IFeature feature, IFogRunoffAreaAssignment assignment)
        {
            SetConnectionPointReferenceToRunoffSource((IFeatureBuffer)feature, assignment);
        }

        /// <summary>
        /// Sets the connection point reference to subcatchment.
        /// </summary>
        public abstract void SetConnectionPointReferenceToRunoffSource(IFeatureBuffer feature, IFogRunoffAreaAssignment assignment);
        
        /// <summary>
        /// Gives the sewer types the catchment may connect to.
        /// </summary>
        public abstract HeSewerType GetAllowedConnectionsDiapason(IFeatureBuffer catchmentFeature);

        public bool IsAssignmentAllowed(IFeature feature)
        {
            return IsAssignmentAllowed((IFeatureBuffer) feature);
        }

        public bool IsCalculationAllowed(IFeature feature)
        {
            return IsCalculationAllowed((IFeatureBuffer)feature);
        }

        public abstract bool IsAssignmentAllowed(IFeatureBuffer feature);

        public abstract bool IsCalculationAllowed(IFeatureBuffer feature);

        #endregion
    }
}
