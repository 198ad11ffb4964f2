/*
 * Creates new run-off area features in the geodatabase and then links each new area to connection
 * points. Create inserts the row through InsertNewCatchmentRow and adds extra boundary points
 * through CatchmentShapeDensifier. It then either writes the connection rows carried in the
 * parameters or, when auto-assignment is on, passes the new area to DefaultAreaAssigner.
 * InsertNewCatchmentRow lets the derived class build the source definition, fills its ID,
 * simplifies and projects the geometry, and fills a feature buffer through two virtual steps
 * before inserting it. Any failure in Create is wrapped in a FogCatchmentException.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.Catchment.Construction;
using FOG.Project.Structure;

namespace FOG.Project.DorneTia.Catchment.Construction
{
    /// <summary>
    /// This class is used to create new catchment.
    /// </summary>
    public abstract class HeCoreAreaCreator : FogSourceAreaCreator
    {
        /// <summary>
        /// Key that TryGetConnections looks up in a simple parameters dictionary.
        /// </summary>
        private const string CONNECTION_TABLE_PARAMETER_KEY = "ConnectionTableParameterKey";

        /// <summary>
        /// Dereferenced in Create only when auto-assignment is on, and always in
        /// PerformPostCreateAssign, so it must be set before either path runs.
        /// </summary>
        public IHeDefaultAreaAssigner DefaultAreaAssigner { get; set; }

        #region overriden methods

        /// <summary>
        /// Performs creation of new catchment object in dataset (e.g. drainage area).
        /// </summary>
        /// <param name="geometry">The geometry.</param>
        /// <param name="parameters">The parameter.</param>
        public override int CreateCatchment(IGeometry geometry, IFogAreaConstructionParameters parameters)
        {
            // The type of the new area is the run-off area type currently selected in the
            // structure.
            IFogRunoffSourceAreaType areaType = Structure.RunoffAreaTypes.SelectedItem;
            return Create(areaType, geometry, parameters);
        }

        /// <summary>
        /// Performs creation of new runoff area of given type and given geometry.
        /// </summary>
        /// <param name="geometry">The geometry.</param>
        /// <param name="areaType">The area type.</param>
        public override int CreateCatchment(IGeometry geometry, IFogRunoffSourceAreaType areaType, IFogAreaConstructionParameters parameters)
        {
            return Create(areaType, geometry, parameters);
        }

        /// <summary>
        /// Hides the base property with a cast, which throws InvalidCastException if the base
        /// engine is of another type.
        /// </summary>
        protected new HeCoreCatchmentEngine CatchmentEngine
        {
            get { return (HeCoreCatchmentEngine)base.CatchmentEngine; }
        }

        #endregion

        /// <summary>
        /// Performs creation of new runoff area of given type and given geometry.
        /// </summary>
        /// <param name="areaType">Type of run-off area</param>
        /// <param name="geometry">Area geometry</param>
        /// <param name="parameters">parameter</param>  
        /// <returns>Oid of newly created row</returns>
        public int Create(IFogRunoffSourceAreaType areaType, IGeometry geometry, IFogAreaConstructionParameters parameters)
        {
            try
            {
                InitDatabaseMembers();
                IHeConstructedAreaRunoffSource newSourceDefinition = InsertNewCatchmentRow(areaType, geometry, parameters);

                // Runs after the insert because it needs the Oid that the insert cursor assigned
                // to the new row.
                CatchmentShapeDensifier.AddExtraPointsToBoundaryCatchments(newSourceDefinition.AreaType, newSourceDefinition.Geometry, newSourceDefinition.Oid);

                // Explicit connections take precedence, so when they are written the default
                // assignment below is skipped.
                if (TryApplyConnectionTableRows(newSourceDefinition, parameters))
                {
                    return newSourceDefinition.Oid;
                }

                if (AutoAssignCatchmentsAfterCreating)
                {
                    DefaultAreaAssigner.AssignAreaToConnectionPoint(newSourceDefinition);
                }

                return newSourceDefinition.Oid;
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, including failures raised
                // by the assigner.
                throw new FogCatchmentException(Resources.CANT_CREATE_CATCHMENT, ex);
            }
        }

        /// <summary>
        /// Reads a parameters dictionary under CONNECTION_TABLE_PARAMETER_KEY and discards the
        /// collection it finds, while TryApplyConnectionTableRows reads parameters.Connections
        /// instead.
        /// </summary>
        public bool HasConnectionsToApply(ISimpleParametersDictionary parameters)
        {
            IFogConnectionTableRowCollection connections;
            return TryGetConnections(parameters, out connections);
        }

        /// <summary>
        /// Any non-null Connections value counts, even an empty collection, and is written through
        /// the engine. The parameters argument must not be null.
        /// </summary>
        public bool TryApplyConnectionTableRows(IHeConstructedAreaRunoffSource newArea, IFogAreaConstructionParameters parameters)
        {
            if (parameters.Connections != null)
            {
                CatchmentEngine.WriteAssignment(newArea, parameters.Connections);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false, with connections left null, when parameters is null, the key is missing,
        /// or the stored value is not an IFogConnectionTableRowCollection.
        /// </summary>
        protected bool TryGetConnections(ISimpleParametersDictionary parameters, out IFogConnectionTableRowCollection connections)
        {
            connections = null;
            object valueToSet;
            if (parameters != null && parameters.TryGetValue(CONNECTION_TABLE_PARAMETER_KEY, out valueToSet))
            {
                connections = valueToSet as IFogConnectionTableRowCollection;
                if (connections != null)
                {
                    return true;
                }
            }
            return false;
        }

        #region AreaCreation

        /// <summary>
        /// Inserts new line into "drainage area" feature class with provided properties
        /// </summary>
        /// <param name="areaType">Type of area which is a container for created catchment</param>
        /// <returns>Definition of the newly created runoff source</returns>
        public IHeConstructedAreaRunoffSource InsertNewCatchmentRow(IFogRunoffSourceAreaType areaType, IGeometry geometry,
                                                                            IFogAreaConstructionParameters parameters)
        {
            // A dataset is built only for elements that the model reports as run-off sources. A
            // null dataset later makes the area NoRunoff with a Combined sewer type.
            IHeAssignableDataset runoffDataset = CatchmentEngine.CatchmentModel.IsRunoffSource(areaType.Element)
                                                ? CatchmentEngine.CatchmentModel.CreateRunoffSourceDataset(areaType.Element)
                                                : null;

            // Create source to make construction later
            IHeConstructedAreaRunoffSource newSourceDefinition = CreateNewSourceDefinition(areaType, geometry);

            // The ID is only filled when the ID field is editable; otherwise AreaId stays as
            // CreateNewSourceDefinition left it.
            if (areaType.Element.Fields.IDField.ESRIField.Editable)
            {
                // A custom value stored at the ID field's index wins and is cast to string, so a
                // value of another type throws. A null or empty result then falls back to a newly
                // generated unique ID.
                if (parameters.CustomValues != null && !parameters.CustomValues.IsUndefined(areaType.Element.Fields.IDField.ESRIIndex))
                {
                    newSourceDefinition.AreaId = (string)parameters.CustomValues[areaType.Element.Fields.IDField.ESRIIndex];    
                }

                if (string.IsNullOrEmpty(newSourceDefinition.AreaId))
                {
                    newSourceDefinition.AreaId = areaType.Element.GetNewUniqueId();
                }                
            }

            // simplify geometry if possible
            geometry.Simplify(true);

            // project/check spatial reference
            GeometryUtils.Project(geometry, areaType.Element.ESRISpatialReference);

            // The two calls above change the geometry object passed in, whereas the buffer shape
            // is copied from the source definition's geometry.
            using (FOGCursor cursor = FOGCursor.MakeInsertCursor(areaType.Element.ESRIFeatureClass))
            {
                IFeatureBuffer featureBuffer = GdbUtils.CreateFeatureBuffer(areaType.Element.ESRIFeatureClass);

                // The buffer is filled first because the next step asks the run-off dataset to
                // evaluate these buffer values.
                InitializeNewAreaRowBuffer(featureBuffer, newSourceDefinition, parameters);

                // set NoRunoff and SewerType fields
                ReadFinalStateOfNewSourceProperties(newSourceDefinition, runoffDataset, featureBuffer);

                // The returned Oid is stored on the definition so that callers can densify and
                // assign by it.
                newSourceDefinition.Oid = cursor.InsertFeature(featureBuffer);

                CommonUtils.ReleaseComObject(featureBuffer);
            }       
            return newSourceDefinition;
        }

        /// <summary>
        /// NoRunoff is true when there is no dataset or the dataset disallows calculation for the
        /// buffer. SewerType falls back to Combined only when there is no dataset.
        /// </summary>
        protected virtual void ReadFinalStateOfNewSourceProperties(IHeConstructedAreaRunoffSource newSource, IHeAssignableDataset runoffDataset, IFeatureBuffer featureBuffer)
        {
            newSource.NoRunoff = runoffDataset == null || !runoffDataset.IsCalculationAllowed(featureBuffer);
            newSource.SewerType = runoffDataset != null ? runoffDataset.GetAllowedConnectionsDiapason(featureBuffer) : HeSewerType.Combined;
        }

        /// <summary>
        /// Order sets precedence: parent-area values are written first, custom values then
        /// overwrite them, and the area ID is written last, so it wins over any ID among the custom
        /// values.
        /// </summary>
        protected virtual void InitializeNewAreaRowBuffer(IFeatureBuffer featureBuffer, IHeConstructedAreaRunoffSource sourceDefinition, IFogAreaConstructionParameters parameters)
        {
            CopyNonStandardFieldValuesToCatchmentIfParentAreaExists(featureBuffer, parameters);

            if (parameters.CustomValues != null)
            {
                parameters.CustomValues.ToRowBuffer(featureBuffer);
            }            

            featureBuffer.Shape = GeometryUtils.CreateCopy(sourceDefinition.Geometry);

            IFogElement areaElement = sourceDefinition.AreaType.Element;     

            // A null AreaId leaves the ID field as the earlier steps set it.
            if (sourceDefinition.AreaId != null)
            {
                areaElement.SetRowValue(featureBuffer, areaElement.Fields.IDFieldName, sourceDefinition.AreaId);
            }        
        }

        #endregion

        /// <summary>
        /// Constructs runoff source to invoke precedence logic
        /// </summary>
        public void PerformPostCreateAssign(IHeConstructedAreaRunoffSource runoffSource)
        {
            // Performs the same default assignment that Create does, for callers that insert rows
            // through InsertNewCatchmentRow directly, as the splitter does.
            DefaultAreaAssigner.AssignAreaToConnectionPoint(runoffSource);
        }

        /// <summary>
        /// The returned definition must carry AreaType and Geometry, because InsertNewCatchmentRow
        /// reads both of them.
        /// </summary>
        protected abstract IHeConstructedAreaRunoffSource CreateNewSourceDefinition(IFogRunoffSourceAreaType areaType, IGeometry geometry);
    }
}
