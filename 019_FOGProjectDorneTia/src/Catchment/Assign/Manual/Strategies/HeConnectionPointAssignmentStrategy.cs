/*
 * Base for manual assignment strategies whose assignable items are connection points of one sewer
 * type. The constructor resolves the connection-point element, its ID field and its type field
 * from the structure. SewerType, set by subclasses, then filters both the selection check and the
 * collector this class creates. IDs are read from the connection-point side of rows and
 * assignments.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual;
using FOG.Project.DorneTia.Catchment.Assign.Manual.Collectors;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia.Catchment.Assign.Manual.Strategies
{
    public abstract class HeConnectionPointAssignmentStrategy : ManualAssignmentStrategy, IHeManualAssignmentStrategy
    {
        protected HeConnectionPointAssignmentStrategy(IFogStructure structure)
        {
            Structure = structure;

            // Element, IdField and TypeField are set once here, and both HasSelectedFeatures and
            // the collector read them.
            Element = structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            IdField = Element.Fields.IDField;
            TypeField = Element.Fields[HeStructureConstants.ConnectionPoints.TYPE];
        }

        public IFogField TypeField { get; private set; }

        protected IFogStructure Structure { get; private set; }

        protected HeSewerType SewerType { get; set; }

        public override string GetIdFrom(IFogConnectionTableRow connectionRow)
        {
            return connectionRow.ConnectionPointID;
        }

        public override string GetIdFrom(IFogRunoffSourceAssignment assignment)
        {
            return assignment.InletId;
        }

        /// <summary>
        /// Only visualization rows store the geometry, in their connection-point slot; rows of
        /// other types are left unchanged.
        /// </summary>
        public virtual void SetGeometry(IFogConnectionTableRow row, IGeometry geometry)
        {
            if (row is HeConnectionVisualizationRow)
            {
                ((HeConnectionVisualizationRow)row).ConnectionPointGeometry = geometry;
            }
        }

        /// <summary>
        /// The source ID goes first, followed by the target element's internal name and the target
        /// ID. HeSiteAssignmentStrategy instead puts the target ID first.
        /// </summary>
        public override IFogRunoffSourceAssignment CreateNewAssignmentToInsert(IManualAssignmentSource source, IFogManualAssignmentNewTarget target)
        {
            return new FogRunoffSourceAssignment(source.ID, target.TargetClass.Element.InternalName, target.TargetName.Id)
            {
                IsAssigned = true,
                IsLocked = false,
            };
        }

        /// <summary>
        /// With a null collection, the call is forwarded to the base with null.
        /// </summary>
        public override IFogConnectionTableRowCollection FindAmong(IFogConnectionTableRowCollection rows, string id)
        {
            if (rows != null)
            {
                return rows.FindItemsByConnectionPointID(id);
            }

            return base.FindAmong(null, id);
        }

        public override bool HasSelectedFeatures()
        {
            var result = false;
            IFeatureLayer layer = this.Element.ESRIFeatureLayer;

            if (this.IsValidAndSelectable(layer))
            {
                // Suppose the ID field is ID, the type field is TYPE and SewerType has the numeric
                // value 2. The where clause is then (ID IS NOT NULL) AND (TYPE=2), because format
                // d writes the enum as its integer.
                IQueryFilter querryFilter = GdbUtils.CreateQueryFilter(
                    string.Empty,
                    string.Format(
                        "({0} IS NOT NULL) AND ({1}={2:d})",
                        this.IdField.ESRIName,
                        this.TypeField.ESRIName,
                        SewerType));

                // Only the first selected row is read, so one matching feature is enough to return
                // true; the using block closes the cursor early.
                using (var featureCursor = FOGCursor.MakeSearchCursor(layer, querryFilter, true, CursorOptions.Selected))
                {
                    result = featureCursor.GetNext();
                }

                // The query filter is a COM object, so it is released explicitly after the cursor
                // is closed.
                CommonUtils.ReleaseComObject(querryFilter);
            }

            return result;
        }

        public abstract bool IsFeatureAssignmentForbidden(IManualAssignmentSource assignmentSource, IFogManualAssignmentNewTarget newTarget, IFogRunoffSourceAssignmentDomain assignmentsDomain);

        /// <summary>
        /// This is sealed, so every subclass collects items through CreateConnectionPointCollector,
        /// which subclasses may still override.
        /// </summary>
        protected sealed override FogAssignEntityCollector CreateAssignableItemsCollector()
        {
            {
                return CreateConnectionPointCollector();
            }
        }

        /// <summary>
        /// The collector receives the current value of SewerType when it is created, so SewerType
        /// must be set before this is called.
        /// </summary>
        protected virtual HeConnectionPointCollector CreateConnectionPointCollector()
        {
            return new HeConnectionPointCollector
                       {
                           TargetElement = this.Element,
                           IdField = this.IdField,
                           SewerType = this.SewerType,
                           TypeField = this.TypeField,
                       };
        }
    }
}
