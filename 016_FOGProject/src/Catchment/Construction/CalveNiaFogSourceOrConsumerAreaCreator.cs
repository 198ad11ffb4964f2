/*
 * Base for creators that turn a geometry into a new catchment feature. Structure, CatchmentEngine
 * and CatchmentRelationshipType each read through CurrentProject, so CurrentProject must be set
 * before any of them is used. InitDatabaseMembers caches the catchment and connection point
 * elements with their feature classes and layers for subclasses to use. CopyValuesToNewCatchment
 * and OnCatchmentCreated are empty hooks for subclasses to fill in. The three-argument
 * CreateCatchment ignores the area type and calls the two-argument form that subclasses implement.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction
{
    /// <summary>
    /// Provides basic implementation for source and area feature creation.
    /// </summary>
    public abstract class FogSourceOrConsumerAreaCreator : IFogCatchmentCreator
    {
        #region Fields

        /// <summary>
        /// These fields are filled by InitDatabaseMembers. A feature class and layer stay null
        /// while their element is missing from the structure.
        /// </summary>
        protected IFogElement m_catchmentElement;
        protected IFogElement m_connectionPointElement;

        protected IFeatureClass m_catchmentFeatureClass;
        protected IFeatureClass m_connectionPointFeatureClass;

        protected IFeatureLayer m_catchmentFeatureLayer;
        protected IFeatureLayer m_connectionPointFeatureLayer;
        protected const string PARENT_AREA_DESCRIPTION = "ParentAreaDescription";

        #endregion

        #region Properties

        #region IFogCatchmentCreator Members

        public ICalveNia CurrentProject { get; set; }
        public IFogCatchmentShapeDensifier CatchmentShapeDensifier { get; set; }
        /// <summary>
        /// FogAreaConstructionFromUiWorkflow copies this value and AutoAssignDistance from the
        /// project settings before each CreateNewAreaFromUi call.
        /// </summary>
        public bool AutoAssignCatchmentsAfterCreating { get; set; }
        public double AutoAssignDistance { get; set; }

        #endregion

        protected IFogStructure Structure
        {
            // Throws NullReferenceException while CurrentProject is null.
            get { return CurrentProject.Structure; }
        }

        protected IFogSourceOrConsumerAreasEngine CatchmentEngine
        {
            get { return Structure.Catchment; }
        }

        protected FogCatchmentRelationshipType CatchmentRelationshipType
        {
            get { return CatchmentEngine.CatchmentRelationshipType; }
        }

        #endregion

        #region IFogCatchmentCreator Members

        public abstract int CreateCatchment(IGeometry geometry, IFogAreaConstructionParameters parameters);

        public virtual int CreateCatchment(IGeometry geometry, IFogRunoffSourceAreaType areaType,
                                           IFogAreaConstructionParameters parameters)
        {
            // Subclasses that need the area type override this method. The base form drops it.
            return CreateCatchment(geometry, parameters);
        }

        #endregion

        protected virtual void InitDatabaseMembers()
        {
            // Elements are looked up by name. When the lookup returns null, the class and layer
            // fields keep whatever an earlier call put there.
            m_catchmentElement = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            if (m_catchmentElement != null)
            {
                m_catchmentFeatureClass = m_catchmentElement.ESRIFeatureClass;
                m_catchmentFeatureLayer = m_catchmentElement.ESRIFeatureLayer;
            }
            m_connectionPointElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            if (m_connectionPointElement != null)
            {
                m_connectionPointFeatureClass = m_connectionPointElement.ESRIFeatureClass;
                m_connectionPointFeatureLayer = m_connectionPointElement.ESRIFeatureLayer;
            }
        }

        protected virtual void CopyValuesToNewCatchment(IFeatureBuffer featureBuffer,
                                                        IFogAreaConstructionParameters parameters)
        {
        }

        protected virtual void OnCatchmentCreated(int oid, IFogAreaConstructionParameters parameters)
        {
        }

        protected void CopyNonStandardFieldValuesToCatchmentIfParentAreaExists(IFeatureBuffer featureBuffer,
                                                                               IFogAreaConstructionParameters
                                                                                   parameters)
        {
            // Without a parent row nothing is copied and the buffer is left as it was.
            if (parameters.ParentRow != null)
            {
                var nonStandardFieldCopier = new NotStandardFieldCopier();
                nonStandardFieldCopier.CopyNonStandardFieldValues(parameters.ParentRow, featureBuffer);
            }
        }
    }

    /// <summary>
    /// <para>
    /// Provides basic implementation for source area feature creation.
    /// </para>
    /// </summary>
    public abstract class FogSourceAreaCreator : FogSourceOrConsumerAreaCreator
    {
    }
}
