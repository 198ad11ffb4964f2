using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.Catchment.Construction;

using System.Linq;

namespace FOG.Project.Catchment
{
    /// <summary>
    /// The abstract class for all catchment engine
    /// provide the general functionality for all engine
    /// e.g. 1) Calculate
    /// 2) Automatic Assignment 3) CreateNewAreaFromUi
    /// </summary>
    public abstract class FogSourceOrConsumerAreasEngine : IFogSourceOrConsumerAreasEngine
    {
        /// <summary>
        /// Type of graphics element for calculation area
        /// </summary>
        public const string GRAPHICS_ELEMENT_TYPE = "FOG.Catchment.AreaCalculation";
        /// <summary>
        /// Name of the catchment type field as defined in 
        /// FOG UDM.
        /// </summary>
        public const string CATCHMENT_TYPE_FOG_FIELD_NAME = "CatchmentType";
        /// <summary>
        /// Name of the key for the ShowDialog parameter in the request parameters collection.
        /// </summary>
        public const string SHOW_DIALOG_PARAMETER_NAME = "ShowDialog";

        /// <summary>
        /// Parameter key under which a connection table is expected in a request parameters
        /// collection.
        /// </summary>
        public const string CONNECTION_TABLE_PARAMETER_KEY = "ConnectionTableParameterKey";

        /// <summary>
        /// Parameter key under which the parent area description travels;
        /// CopyNonStandardFieldValuesToCatchmentIfParentAreaExists reads it as an
        /// IRunoffAreaDescription and ignores any other value type.
        /// </summary>
        public const string PARENT_AREA_DESCRIPTION = "ParentAreaDescription";

        protected ApplicationContext m_appContext;
        protected IFogExtension m_extension;
        protected bool m_showCurrentTypeOnly;
        protected IFogElement m_catchmentElement;
        protected IFogElement m_connectionPointElement;
        protected IFeatureClass m_catchmentFeatureClass;
        protected IFeatureClass m_connectionPointFeatureClass;
        protected IFeatureLayer m_catchmentFeatureLayer;
        protected IFeatureLayer m_connectionPointFeatureLayer;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="project">
        /// Project.
        /// </param>
        /// <param name="catchmentElementNames">
        /// Catchment element names.
        /// </param>
        protected FogSourceOrConsumerAreasEngine(ICalveNia project, string[] catchmentElementNames)
        {
            // The extension must be read first, because the application context and the
            // construction workflow below both depend on it.
            m_extension = project.ConfigurationManager.Extension;
            m_appContext = new ApplicationContext(m_extension.Application);
            FOGCatchmentElementNames = catchmentElementNames;
            CurrentProject = project;
            // Structure is read here through CurrentProject, so CurrentProject has to be assigned
            // on the line above or the workflow would receive a null structure.
            ConstructionFromUiWorkflow = new FogAreaConstructionFromUiWorkflow(Structure)
            {
                Extension = m_extension
            };
        }

        /// <summary>
        /// Gets the current project.
        /// </summary>
        protected ICalveNia CurrentProject { get; private set; }

        /// <summary>
        /// Gets the structure.
        /// </summary>
        protected IFogStructure Structure
        {
            get
            {
                // Returns null instead of throwing when no project is set; callers that index
                // Structure will then fail with a null reference.
                if (CurrentProject == null)
                {
                    return null;
                }
                return CurrentProject.Structure;
            }
        }

        /// <summary>
        /// Gets the own hWnd.
        /// </summary>
        protected System.Windows.Forms.IWin32Window OwnerHWnd
        {
            get
            {
                if (CurrentProject == null)
                {
                    return null;
                }
                return CurrentProject.OwnerHWnd;
            }
        }

        /// <summary>
        /// Gets the catchment creator.
        /// </summary>
        protected IFogCatchmentCreator CatchmentCreator
        {
            // Throws if CatchmentEditor has not yet been assigned by a derived class.
            get { return CatchmentEditor.Creator; }
        }

        /// <summary>
        /// Gets the catchment model.
        /// Provides a data structure that holds the information relevant for displaying, creating, and deleting catchments.
        /// </summary>
        public IFogCatchmentModel CatchmentModel { get; protected set; }

        /// <summary>
        /// Gets the catchment editor.
        /// Provides methods for splitting and merging of polygons.
        /// </summary>
        public IFogCatchmentEditor CatchmentEditor { get; protected set; }

        /// <summary>
        /// workflow for constructing and storing catchments.
        /// </summary>
        protected IFogAreaConstructionFromUiWorkflow ConstructionFromUiWorkflow { get; set; }

        /// <summary>
        /// Catchments names, e.g. "Catchments"
        /// </summary>
        public string[] FOGCatchmentElementNames { get; private set; }

        /// <summary>
        /// Element name of the element that the connection point belongs to.
        /// </summary>
        public string ConnectionPointParent { get; protected set; }

        /// <summary>
        /// Name of the flow relationship element.
        /// </summary>
        public FogCatchmentRelationshipType CatchmentRelationshipType { get; protected set; }

        /// <summary>
        /// Class for determining if a connection manhole has been assigned yet.
        /// </summary>
        public IConnectionPointAssignedItemDetector ConnectionPointAssignedItemDetector { get; protected set; }

        /// <summary>
        /// Init the elements and layers of connection point and catchment.
        /// </summary>
        protected virtual void InitDatabaseMembers()
        {
            // Fields stay at their previous values when an element is missing, so a null check on
            // the element alone does not prove the class and layer fields are current.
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
        
        /// <value>
        /// Flag indicates if hide other kind of catchments when current
        /// selected catchment type has been changed.
        /// Default true
        /// </value>
        public bool ShowCatchmentOfSelectedTypeOnly
        {
            get
            {
                return m_showCurrentTypeOnly;
            }
            set
            {
                // Assigning the flag immediately re-applies layer visibility and definition
                // queries, even when the value does not change.
                m_showCurrentTypeOnly = value;
                UpdateCatchmentLayerVisibility();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can create area.
        /// </summary>
        public bool CanCreateArea
        {
            get { return ConstructionFromUiWorkflow.CanCreateArea; }
        }

        /// <summary>
        /// Creates the area from user interface.
        /// Catchment and connectionpoint are normally constructed in a very similar way.
        /// </summary>
        /// <param name="geometry">
        /// Geometry.
        /// </param>
        public void CreateNewAreaFromUi(IGeometry geometry)
        {
            ConstructionFromUiWorkflow.CreateNewAreaFromUi(geometry);
        }

        /// <summary>
        /// Copies user defined fields from the parent area row buffer
        /// into the new row buffer.
        /// </summary>
        /// <param name="featureBuffer"></param>
        /// <param name="parameters"></param>
        protected void CopyNonStandardFieldValuesToCatchmentIfParentAreaExists(IFeatureBuffer featureBuffer, ISimpleParametersDictionary parameters)
        {
            // Without a parent area (for example when creating a brand new area) the buffer is
            // left untouched; a present key holding a non-description value is skipped as well.
            if (parameters.ContainsKey(PARENT_AREA_DESCRIPTION))
            {
                var parentArea = parameters[PARENT_AREA_DESCRIPTION] as IRunoffAreaDescription;
                if (parentArea != null)
                {
                    var copier = new NotStandardFieldCopier();
                    copier.CopyNonStandardFieldValues(parentArea.Row, featureBuffer);
                }
            }
        }

        /// <summary>
        /// Delete the catchments, this method considers 
        /// 1) the connection relationships
        /// 2) the graphics elements (areas not supposed to materialize as FOG catchments)
        /// </summary>
        public virtual void DeleteCatchments(IFOGGroupObjectNamesList names)
        {
            try
            {
                // A null or empty list returns before InitDatabaseMembers, and in that case
                // OnAfterCatchmentsDeleted is never raised.
                if (names == null || names.Count == 0)
                {
                    return;
                }
                InitDatabaseMembers();
                if (!names.IsWellDescribed)
                {
                    // Completing the names supplies the group name, OIDs and IDs that the query
                    // and relationship cleanup below rely on.
                    names.CompleteNames(true, true);
                }

                // All names are assumed to belong to one group; the element is taken from the
                // group name of the list alone.
                IFogElement fogCatchmentElement = Structure[names.ListGroup.GroupName];
                IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty, FogQueryConstructor.OidInList(fogCatchmentElement, names.Select(objName => objName.OID)));
                // Features are removed first, then relationships keyed by catchment ID, then the
                // after-delete hook. Every failure, including one from the hook, is wrapped in
                // FogCatchmentException.
                GdbUtils.ClearFeatureClass(fogCatchmentElement.ESRIFeatureClass, filter);
                CommonUtils.ReleaseComObject(filter);
                
                // Derived classes clear connection relationships and graphics elements here; the
                // base implementation does nothing.
                DeleteCatchments(fogCatchmentElement, names.Select(name => name.ID).ToArray());
            
                OnAfterCatchmentsDeleted(names);
            }
            catch (Exception e)
            {
                throw new FogCatchmentException(Resources.CANT_DELETE_CATCHMENT, e);
            }
        }

        /// <summary>
        /// On the catchments delete
        /// 
        /// Deletes the related FogRelationships
        /// </summary>
        /// <param name="deletedNames">
        /// The deleted Names Actual catchments deleted. Should not contain any graphic catchments.
        /// </param>
        public virtual void OnAfterCatchmentsDeleted(IFOGGroupObjectNamesList deletedNames)
        {
        }

        /// <summary>
        /// Delete the catchments, this method considers 
        /// 1) the connection relationships
        /// 2) the graphics elements (areas not supposed to materialize as FOG catchments)
        /// implemented in descending class
        /// </summary>
        protected virtual void DeleteCatchments(IFogElement areaElement, params string[] catchmentIds)
        {
        }

        #region Catchment Error checking and validation
        /// <summary>
        /// The catchment error checking area
        /// </summary>
        [XmlIgnore]
        public IFogCatchmentErrorChecker ErrorChecking { get; protected set; }
        #endregion
        
        #region Catchment Merging
        
        /// <value>
        /// true if it can merge the selected area.
        /// </value>
        public bool CanMergeSelectedFeatures
        {
            get { return CatchmentEditor.Merger.CanMergeSelectedFeatures; }
        }

        /// <summary>
        /// merge the selected areas
        /// merge process has been listed as below:
        /// 1. Check the selected element features
        /// 2. join each feature and its touched features 
        /// 3. delete unused features 
        /// 4. update the related fields in road layer and connection point layer
        /// </summary>
        public void MergeSelectedCatchments()
        {
            CatchmentEditor.Merger.MergeSelectedAreas();
        }
        
        
        #endregion
        
        #region Catchment Cutting with Polyline

        /// <value>
        /// True if Splitting of areas is available for this project.
        /// </value>
        public virtual bool CanSplitFeatures
        {
            get
            {
                // Only the first area type of the selected group is checked, so splitting is
                // offered only when that type has a feature class with a layer on the map.
                var areaType = Structure.RunoffAreaTypes.FirstOrDefaultItemInSelectedGroup;
                if (areaType != null)
                {
                    var element = areaType.Element;
                    return element != null && element.IsFeatureClass && element.ESRIFeatureLayer != null;
                }
                return false;
            }
        }

        /// <summary>
        /// How splitting the selected catchment polygon.
        /// Function will work, in case it is obtained feature by clicking 
        /// on 3-rd party editor (e.g. ArcEditor) toolbar and select "Cut polygons" option.
        /// </summary>
        /// <param name="splittingGeometry">
        /// Polyline geometry to cut polygon feature.
        /// </param>  
        public void SplitCatchments(IPolycurve splittingGeometry)
        {
            // The split runs in a single edit operation so it can be undone as one step; any
            // exception aborts the operation and is rethrown unchanged.
            var workspaceEditing = FogWorkspaceEditingOperation.Create(Structure.Workspace);
            try
            {
                workspaceEditing.StartEditing();
                IFogRunoffSourceAreaType areaType = Structure.RunoffAreaTypes.FirstItemInSelectedGroup;
                var catchmentElementWithIDs = SplitCatchments(areaType, splittingGeometry);
                workspaceEditing.StopEditing(Resources.SPLIT_AREA);
                // The hook runs only after editing has stopped successfully, so it sees committed
                // features; an exception from it still reaches AbortEditing.
                OnSplitCatchmentsSucceeded(areaType, catchmentElementWithIDs);
            }
            catch (Exception)
            {
                workspaceEditing.AbortEditing();
                throw;
            }
        }

        /// <summary>
        /// Splits the selected catchment polygon.
        /// Function will work, in case it is obtained feature by clicking 
        /// on 3-rd party editor (e.g. ArcEditor) toolbar and select "Cut polygons" option.
        /// </summary>
        /// <param name="areaType"></param>
        /// <param name="splittingGeometry">Polyline geometry to cut polygon feature.</param>
        protected abstract Dictionary<string, string[]> SplitCatchments(IFogRunoffSourceAreaType areaType, IPolycurve splittingGeometry);

        /// <summary>
        /// Additional functionality will be provided in descendants after the 
        /// source area type has been split.
        /// </summary>
        /// <param name="areaType"></param>
        /// <param name="catchmentElementWithIDs"></param>
        protected virtual void OnSplitCatchmentsSucceeded(IFogRunoffSourceAreaType areaType, Dictionary<string, string[]> catchmentElementWithIDs)
        {
        }

        #endregion

        /// <summary>
        /// Gets all catchment ids which already exist in the project.
        /// </summary>
        /// <param name="catchmentElement">The catchment element.</param>
        /// <returns>A HashSet with all existing catchment ids.</returns>
        protected static HashSet<string> CollectExistingCatchmentNames(IFogElement catchmentElement)
        {
            var existIds = new HashSet<string>();
            IFogField idField = catchmentElement.Fields.IDField;
            // Only the ID field is fetched, which keeps the cursor light on large classes.
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(catchmentElement, true, false, idField.InternalName), string.Empty);
            // Rows with a null ID are excluded so that no null is cast into the set.
            queryFilter.WhereClause = string.Format("{0} IS NOT NULL", idField.ESRIName);

            var catchmentCursor = FOGCursor.MakeSearchCursor(catchmentElement.ESRIFeatureClass, queryFilter, true);
            try
            {
                foreach (IRow row in catchmentCursor.Rows)
                {
                    var id = (string)GdbUtils.GetRowValue(row, idField.ESRIIndex);
                    // The HashSet already ignores duplicates; the check only skips a redundant
                    // Add.
                    if (!existIds.Contains(id))
                    {
                        existIds.Add(id);
                    }
                }
            }
            finally
            {
                // The cursor is disposed even if reading a row throws; the query filter is
                // released only on the success path.
                if (catchmentCursor != null)
                {
                    ((IDisposable)catchmentCursor).Dispose();
                }
            }
            
            CommonUtils.ReleaseComObject(queryFilter);
            return existIds;
        }

        /// <summary>
        /// Gets area construction parameters for catchment/connectionpoint update statement 
        /// </summary>
        /// <param name="catchmentFeature">
        /// Catchment feature.
        /// </param>
        /// <returns>
        /// The <see cref="IFogAreaConstructionParameters"/>.
        /// </returns>
        public virtual IFogAreaConstructionParameters GetCatchmentParameters(IFeature catchmentFeature)
        {
            return new FogAreaConstructionParameters();
        }

        /// <summary>
        /// The returned dictionary holds only the catchment ID. m_catchmentElement must have been
        /// set by InitDatabaseMembers first.
        /// </summary>
        protected virtual ISimpleParametersDictionary GetCatchmentParameters(IFeatureBuffer catchment)
        {
            var parameters = new SimpleParametersDictionary();
            parameters[StructureConstants.Catchments.CATCHMENT_ID] = GdbUtils.GetRowValue(catchment, m_catchmentElement.Fields.FindESRIIndex(StructureConstants.Catchments.CATCHMENT_ID));
            return parameters;
        }
        
        /// <summary>
        /// Sets corresponding layer visible.
        /// </summary>
        public void UpdateCatchmentLayerVisibility()
        {
            var areaTypes = Structure.RunoffAreaTypes;

            // No area types or no selected group means nothing can be toggled, and the layers keep
            // their current state.
            if (areaTypes.Count == 0 || areaTypes.SelectedGroup == null)
            {
                return;
            }

            // A single type in a single group has nothing to hide, so the layers are left as they
            // are.
            if (areaTypes.Count == 1 && areaTypes.SelectedGroupContent.Count() == 1)
            {
                return;
            }

            IFogElement showThisTypeOnly = null;
            // When nothing is selected, the first type of the selected group decides what is
            // shown.
            IFogRunoffSourceAreaType selectedType = areaTypes.SelectedItem ?? areaTypes.FirstOrDefaultItemInSelectedGroup;
            if (ShowCatchmentOfSelectedTypeOnly && selectedType != null)
            {
                showThisTypeOnly = selectedType.Element;
            }

            // Several area types can share one element, and each element's layer is set only once
            // per call.
            var alreadySetLayers = new HashSet<string>();
            foreach (string elementName in areaTypes.ConnectableAreaElementNames)
            {
                if (!alreadySetLayers.Contains(elementName))
                {
                    alreadySetLayers.Add(elementName);
                    IFogElement areaElement = Structure[elementName];
                    if (areaElement == null)
                    {
                        throw new Exception(string.Format("No element corresponds to name {0}", elementName));
                    }
                    // shouldShowNow is true for every element when no single type is being
                    // isolated; showingThisTypeOnly is true only for the isolated element.
                    bool shouldShowNow = showThisTypeOnly == null || areaElement.InternalName == showThisTypeOnly.InternalName;
                    bool showingThisTypeOnly = showThisTypeOnly != null && areaElement.InternalName == showThisTypeOnly.InternalName;

                    var catchmentTypeFieldIndex = areaElement.Fields.FindESRIIndex(CATCHMENT_TYPE_FOG_FIELD_NAME);
                    var layer = areaElement.ESRIFeatureLayer;
                    // An element without a CatchmentType field cannot be filtered by a definition
                    // query, so its whole layer is shown or hidden instead.
                    if (catchmentTypeFieldIndex < 0 && layer != null && ShowCatchmentOfSelectedTypeOnly)
                    {
                        layer.Visible = shouldShowNow;
                    }
                    else if (!ShowCatchmentOfSelectedTypeOnly || (ShowCatchmentOfSelectedTypeOnly && !showingThisTypeOnly))
                    {
                        // Unfiltered and non-selected elements drop the type filter. Hiding is
                        // then done by layer visibility, not by the query.
                        areaElement.LayerDefinition.RemoveQueryIfAny("Visible area type");
                        if (layer != null)
                        {
                            if (ShowCatchmentOfSelectedTypeOnly && (!showingThisTypeOnly))
                            {
                               layer.Visible = false;
                            }
                            else if (!ShowCatchmentOfSelectedTypeOnly)
                            {
                                layer.Visible = true;
                            }
                        }
                    }
                    else if (ShowCatchmentOfSelectedTypeOnly && selectedType != null)
                    {
                        // The selected element shares its class with other types, so a definition
                        // query keeps only features of the selected catchment type. For example,
                        // type 2 gives the filter CatchmentType = 2.
                        var condition = FogQueryConstructor.FieldEquals(areaElement, CATCHMENT_TYPE_FOG_FIELD_NAME, selectedType.CatchmentType);
                        areaElement.LayerDefinition.SetOrAddQuery("Visible area type", condition);
                        if (layer != null)
                        {
                            layer.Visible = true;
                        }
                    }
                    // Refresh runs for every element handled, including those whose layer is null.
                    m_appContext.DefaultMapContext.Refresh(layer, true);
                    m_appContext.DefaultMapContext.RefreshTocSelectionView(layer);
                }
            }
        }
        
        /// <summary>
        /// Shows catchment/connection point/RouteCHS/Diversion/ as modal or modaless form.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="oid">OID in this element that must be highlighted/shown.</param>
        /// <param name="modal">True to show as modal window.</param>
        public virtual void ShowCatchment(string elementName, int oid, bool modal)
        {
        }

        #region Manual assignment

        /// <summary>
        /// The catchment creator
        /// Delegate the disjared catchments to the real catchment generator
        /// </summary>
        public void CreatDisjointCatchment(IGeometry geometry)
        {
            // The current project settings are copied onto the creator before each creation, so
            // later option changes apply to the next call.
            CatchmentEditor.DisjointCreator.AutoAssignCatchmentsAfterCreating = m_extension.Options.ProjectSettings.AutoAssignCatchmentsAfterCreating;
            CatchmentEditor.DisjointCreator.AutoAssignmentDistance = m_extension.Options.ProjectSettings.AutoAssignDistance;
            CatchmentEditor.DisjointCreator.CreateDisjointCatchment(geometry);
            m_appContext.DefaultMapContext.Refresh();
        }
        #endregion

        #region Connection point creation
        /// <summary>
        /// Creates the connection points based on selected features with the default parameters.
        /// </summary>
        public virtual bool CreateConnectionPointsBySelection()
        {
            // The result of the overload is discarded, and true is always returned.
            CreateConnectionPointsBySelection(null);
            return true;
        }

        /// <summary>
        /// Creates the connection points in the selection with the user defined parameters.
        /// </summary>
        /// <param name="parameters">
        /// Creation parameters, e.g. the snap tolerance and the parent element.
        /// </param>
        public bool CreateConnectionPointsBySelection(IFogConnectionPointConstructionParameters parameters)
        {
            var connectionPointConstructor = CreateConnectionPointsConstructor();
            // A null parameter set falls back to the constructor's own defaults.
            return connectionPointConstructor.CreateConnectionPointsBySelection(parameters ?? connectionPointConstructor.CreateDefaultParameters());
        }

        /// <summary>
        /// Derived classes decide how connection points are built; a new constructor is requested
        /// on each call.
        /// </summary>
        protected abstract FogConnectionPointsConstructor CreateConnectionPointsConstructor();
    
        /// <summary>
        /// Create a connection point inside structure editor
        /// The steps of creating a connection point is as below:
        /// 1. check if there is a existing connection point in the put-in location(tolerance, the snap tolerance in the TOC window)
        /// 2. create a point feature (different on plumbing and floodway) in connection point element layer 
        /// 3. associate the related connection relationship. e.g. "Road FOG Structures" and "Catchment/Connection Point Relationship"(Here consider the following scenario: 
        /// after creating connection point on road, find the intersection of catchment and connection point to determine which catchment the connection point own to. Then 
        /// 3.1) based on bottom mouse location of the catchment and the connection browser field, add a new row of connection between the catchment and connection 
        /// 3.2) open the connection find the join corresponding dialog, input the related information, add a new row for "road FOG structures"
        /// (Different context in plumbing and floodway)
        /// </summary>
        /// <param name="geometry">The geometry of the inlet point in world coordination</param>
        public void CreateConnectionPoint(IGeometry geometry, string connectionPointID)
        {
            CreateConnectionPoint(geometry, connectionPointID, null);
        }

        /// <summary>
        /// Create a connection point inside structure editor
        /// The steps of creating a connection point is as below:
        /// 1. check if there is a existing connection point in the put-in location(tolerance, the snap tolerance in the TOC window)
        /// 2. create a point feature (different on plumbing and floodway) in connection point element layer 
        /// 3. associate the related connection relationship. e.g. "Road FOG Structures" and "Catchment/Connection Point Relationship"(Here consider the following scenario: 
        /// after creating connection point on road, find the intersection of catchment and connection point to determine which catchment the connection point own to. Then 
        /// 3.1) based on bottom mouse location of the catchment and the connection browser field, add a new row of connection between the catchment and connection 
        /// 3.2) open the connection find the join corresponding dialog, input the related information, add a new row for "road FOG structures"
        /// (Different context in plumbing and floodway)
        /// </summary>
        /// <param name="geometry">The geometry of the inlet point in world coordination</param>
        /// <param name="connectionPointID">User defined connection point identifier.</param>
        /// <param name="parameters">Construction parameters, e.g., the snap tolerance, the parent element, etc.</param>
        public void CreateConnectionPoint(IGeometry geometry, string connectionPointID, IFogConnectionPointConstructionParameters parameters)
        {
            var connectionPointConstructor = CreateConnectionPointsConstructor();
            // Null parameters are replaced with the constructor's defaults, as in
            // CreateConnectionPointsBySelection.
            parameters = parameters ?? connectionPointConstructor.CreateDefaultParameters();
            connectionPointConstructor.CreateConnectionPoint(geometry, connectionPointID, parameters);
        }

        /// <summary>
        /// Deletes the connection point.
        /// Consider the connection relationship, e.g. "Catchment FOG Connection Point" and "Road FOG Connection Point"
        /// </summary>
        public void DeleteConnectionPoints(IFOGGroupObjectNamesList names)
        {
            // Unlike DeleteCatchments, an empty list still reaches the relationship cleanup below;
            // only null returns early.
            if (names == null)
            {
                return;
            }
            if (!names.IsWellDescribed)
            {
                names.CompleteNames(true, true);
            }
            InitDatabaseMembers();
            if (names.Count > 0)
            {
                // The OID filter is built from the connection point class itself, not from the
                // group name of the list.
                string queryFilter = FogQueryConstructor.OidInList((ITable)m_connectionPointFeatureClass, names.Select(n => n.OID));
                IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty, queryFilter);
                GdbUtils.ClearFeatureClass(m_connectionPointFeatureClass, filter);
                CommonUtils.ReleaseComObject(filter);
            }
            // Relationship rows are cleaned up after the point features have been removed.
            DeleteConnectionPointConnectionsIfAny(names);
        }

        protected virtual void DeleteConnectionPointConnectionsIfAny(IFOGGroupObjectNamesList names)
        {
        }

        ///<summary>
        /// On the connection points delete 
        /// deletes the related FogRelationships.
        ///</summary>
        ///<param name="deletedNames"> The deleted Names.</param>
        public virtual void OnAfterConnectionPointsDeleted(IFOGGroupObjectNamesList deletedNames)
        {
        }

        public bool MoveConnectionPoint(IFeature parentFeature)
        {
            new ConnectionPointGeometrySynchronizer(Structure).MoveConnectionPoint(parentFeature);
            return true;
        }
        #endregion
        #region IsAllowCalculate Property
        /// <summary>
        /// Gets a value indicating whether this instance is allow calculate.
        /// </summary>
        public bool IsAllowCalculate
        {
            get { return true; }
        }

        #endregion

        #region IFogRoutingElement Members
        /// <summary>
        /// Calculate the area values of the routing element.
        /// </summary>  
        public virtual void Calculate(IRowBuffer catchmentRowBuffer, IFogElement catchmentElement)
        {
            InitDatabaseMembers();
        }
        #endregion

        /// <summary>
        /// Gets component and displayed sub-catchment information.
        /// one component / displayed sub-catchment may exist in multi-storm types
        /// </summary>
        public abstract void Calculate();

        /// <summary>
        /// show calculation dialog and calculate if user click ok
        /// </summary>
        /// <param name="parameters"></param>
        public abstract void Calculate(ISimpleParametersDictionary parameters);

        /// <summary>
        /// The base implementation never shows a dialog and reports Cancel.
        /// </summary>
        protected virtual System.Windows.Forms.DialogResult ShowDialogForCalculate(ISimpleParametersDictionary parameters)
        {
            return System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Returns null by default, meaning no value has been calculated.
        /// </summary>
        protected virtual object GetCalculatedStormValue(IFogSiteLayer siteLayer, IFeature siteFeature, IGeometry intersectedGeometry)
        {
            return null;
        }

        protected virtual object GetCalculatedSeparateValue(IFogSiteLayer siteLayer, IFeature siteFeature)
        {
            return null;
        }

        /// <summary>
        /// The default returns false, meaning the feature was not calculated.
        /// </summary>
        protected virtual bool Calculate(IFeature catchmentFeature, IGeometry catchmentGeometryForCalculation, IDictionary<IFogSiteLayer, IList<object>> calculatedParameters)
        {
            return false;
        }

        /// <summary>
        /// Assign the subcatchments to their connection points
        /// </summary>
        public abstract void AutomaticAssign();
        
        /// <summary>
        /// No-op by default; derived engines that build connection geometries override this.
        /// </summary>
        public virtual void BuildConnectionGeometries(string caption)
        {
        }

        /// <summary>
        /// Adds the newly created items, given per element name by their OIDs, to the map selection.
        /// </summary>
        /// <param name="newlyCreatedOids">OIDs of the newly created items per element name.</param>
        protected void AddNewlyCreatedItemsToSelection(IDictionary<string, IList<int>> newlyCreatedOids)
        {
            // A null map is ignored. Each key must name an existing element that has a layer, or
            // Structure[key] fails.
            if (newlyCreatedOids == null)
            {
                return;
            }
            foreach (string key in newlyCreatedOids.Keys)
            {
                var list = newlyCreatedOids[key];
                if (list.Count > 0)
                {
                    // The third argument passed to SelectFeatures is true.
                    m_appContext.DefaultMapContext.SelectFeatures(Structure[key].ESRIFeatureLayer, list, true);
                }
            }
        }

        /// <summary>
        /// Context information for ThiessenPolygon.
        /// Stores either information for one catchment
        /// or information for the entire calculation area - in case of one Thiessen polygon only.
        /// </summary>
        protected class ThiessenPolygonsAssignContext
        {
            /// <summary>
            /// Catchment description
            /// </summary>
            public FogCatchmentDescription CurrentCatchment { get; set; }
            /// <summary>
            /// Contains the relationships d/s for a sub-watershed
            /// </summary>
            public IFogConnectionTableRowCollection ConnectionTableRowCollection { get; set; }
            /// <summary>
            /// Used to accumulate all catchment descriptions that will be added to a watershed.
            /// </summary>
            public IList<FogCatchmentDescription> CatchmentsCollection { get; set; }
        }
    }
}
