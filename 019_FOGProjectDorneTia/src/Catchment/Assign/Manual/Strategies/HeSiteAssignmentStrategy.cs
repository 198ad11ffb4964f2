/*
 * Base for manual assignment strategies whose items are site areas of a named element, linked to a
 * named catchment element. The constructor looks up both elements and creates a runoff source
 * dataset for the site element through the catchment model. It also caches the element's layer
 * name and ID field. Row IDs come from the catchment side and assignment IDs from the source side.
 * Several members are sealed, so subclasses only supply the collector, the error checker and the
 * forbidden-assignment rule.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.Catchment.Assignment.Manual;
using FOG.Project.DorneTia.Catchment.Assign.Manual.Collectors;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia.Catchment.Assign.Manual.Strategies
{
    public abstract class HeSiteAssignmentStrategy : ManualAssignmentStrategy, IHeManualAssignmentStrategy
    {
        protected HeSiteAssignmentStrategy(IFogStructure structure, string elementName, string catchmentElementName)
        {
            Structure = structure;

            Element = structure[elementName];
            // The dataset from the catchment model is cast to the He interface, so any other type
            // makes the cast throw InvalidCastException.
            RunoffDataset = (IHeRunoffSourceAssignmentDataset)Structure.Catchment.CatchmentModel.CreateRunoffSourceDataset(Element);
            DisplayName = Element.LayerName;
            IdField = Element.Fields.IDField;
            CatchmentElement = structure[catchmentElementName];
        }

        protected IFogStructure Structure { get; private set; }

        protected IHeRunoffSourceAssignmentDataset RunoffDataset { get; private set; }

        public IFogElement CatchmentElement { get; private set; }

        public sealed override string GetIdFrom(IFogConnectionTableRow connectionRow)
        {
            return connectionRow.CatchmentID;
        }

        public override string GetIdFrom(IFogRunoffSourceAssignment assignment)
        {
            return assignment.SourceId;
        }

        /// <summary>
        /// The geometry is stored as the area geometry, whereas the connection-point strategy
        /// stores it as the connection-point geometry. Rows that are not visualization rows are
        /// left unchanged.
        /// </summary>
        public void SetGeometry(IFogConnectionTableRow row, IGeometry geometry)
        {
            if (row is HeConnectionVisualizationRow)
            {
                ((HeConnectionVisualizationRow)row).AreaGeometry = geometry;
            }
        }

        /// <summary>
        /// The target ID goes first and the source ID last, with this strategy's own element name
        /// between them. The connection-point strategy uses the target's element name instead.
        /// </summary>
        public sealed override IFogRunoffSourceAssignment CreateNewAssignmentToInsert(IManualAssignmentSource source, IFogManualAssignmentNewTarget target)
        {
            return new FogRunoffSourceAssignment(target.TargetName.Id, this.Element.InternalName, source.ID)
            {
                IsAssigned = true,
                IsLocked = false,
            };
        }

        public sealed override IFogConnectionTableRowCollection FindAmong(IFogConnectionTableRowCollection rows, string id)
        {
            // Only He row collections can search by area, and for them the element's database name
            // is passed along with the ID. Every other collection goes to the base search.
            if (rows is HeConnectionTableRowCollection)
            {
                var heRows = (HeConnectionTableRowCollection)rows;
                return heRows.FindItemsByAreaID(this.Element.DBName, id);
            }

            return base.FindAmong(rows, id);
        }

        protected sealed override FogAssignEntityCollector CreateAssignableItemsCollector()
        {
            {
                return CreateSiteAreaCollector();
            }
        }

        protected abstract HeSiteRunoffSourceCollector CreateSiteAreaCollector();

        protected abstract FogAssignErrorChecker CreateErrorChecker();

        public abstract bool IsFeatureAssignmentForbidden(IManualAssignmentSource assignmentSource, IFogManualAssignmentNewTarget newTarget, IFogRunoffSourceAssignmentDomain assignmentsDomain);
    }
}
