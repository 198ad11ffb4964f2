/*
 * Builds the manual assignment tool and writes its results into the connection table. The GUI
 * creates the validator, the configuration and the assigner over the project structure, along with
 * a target selection interpreter and an assignment domain. The configuration offers one source
 * strategy per sewer type on the connection points layer, each targeting the catchment element and
 * every storm site layer. The domain loads existing assignments by reading connection table rows
 * through an editing session. The manual assigner turns the tool's assignment collection back into
 * connection rows, saves them, and then breaks connections of site data overlapped by the
 * catchments involved.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Catchment;
using FOG.Project.DorneTia.Catchment.Assign.Manual;
using FOG.Project.DorneTia.Catchment.Assign.Manual.Collectors;
using FOG.Project.DorneTia.Catchment.Assign.Manual.Errors;
using FOG.Project.DorneTia.Catchment.Assign.Manual.Strategies;
using FOG.Project.DorneTia.Catchment.Assign.Manual.Targets;
using DorneTiaResources = FOG.Project.DorneTia.Properties.Resources;

namespace FOG.Project.HystemExtran7.Catchment.Assign
{
    /// <summary>
    /// The manual assignment tool of a HystemExtran 7 project: a connection point is picked on
    /// the map, then the catchments and site areas draining into it.
    /// </summary>
    public sealed class He7ManualAssignmentGui : HeManualAssignmentGui
    {
        public He7ManualAssignmentGui(IFogExtension extension)
            : base(extension)
        {
        }

        /// <summary>
        /// The configuration and the assigner work on the structure of the current project.
        /// </summary>
        protected override void CustomInitialize()
        {
            // All three objects take the GUI's Structure value as it is when this runs.
            Validator = new HeManualAssignmentValidator();
            AssignmentConfiguration = new He7ManualAssignmentConfiguration { Structure = Structure };
            ManualAssigner = new He7ManualAssigner { Structure = Structure };
        }

        protected override TargetComponentSelectionInterpreter CreateTargetSelectionInterpreter()
        {
            // The interpreter shares the GUI's dialog strategy, source constructor and assignment
            // domain, so its choices act on the same assignments the assigner later writes.
            return new He7TargetSelectionInterpreter(m_dialogStrategy)
                   {
                       Structure = Structure,
                       AssignmentSourceConstructor = AssignmentSourceConstructor,
                       AssignmentsDomain = AssignmentsDomain
                   };
        }

        protected override IFogRunoffSourceAssignmentDomain CreateNewAssignmentDomain()
        {
            return new He7RunoffSourceAssignmentDomain(Structure);
        }

        private sealed class He7TargetSelectionInterpreter : HeTargetComponentSelectionInterpreter
        {
            public He7TargetSelectionInterpreter(ResilientManualAssignmentDialogStrategy dialogStrategy)
                : base(dialogStrategy)
            {
            }

            protected override string AreaCannotBeAssignedMessage
            {
                // The only behaviour this interpreter changes is the text shown for an area that
                // cannot be assigned.
                get { return DorneTiaResources.MANUAL_ASSIGNMENT_AREA_CANNOT_BE_ASSIGNED; }
            }
        }
    }

    /// <summary>
    /// The connection points of each sewer type are the sources; the catchments and the storm
    /// site areas are their targets.
    /// </summary>
    public sealed class He7ManualAssignmentConfiguration : HeManualAssignmentConfiguration
    {
        protected override void InitializeConnectionPointAssignments()
        {
            // All three strategies use the connection points layer and differ only in sewer type
            // and display text; the sanitary strategy carries the separate-type label.
            AreaAssignmentGroups.Add(new FogManualAssignmentGroupBySource(
                Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME].LayerName,
                new He7ConnectionPointAssignmentStrategy(Structure, HeSewerType.Combined, DorneTiaResources.CATCHMENT_TYPE_COMBINED),
                new He7ConnectionPointAssignmentStrategy(Structure, HeSewerType.Storm, DorneTiaResources.CATCHMENT_TYPE_STORM),
                new He7ConnectionPointAssignmentStrategy(Structure, HeSewerType.Sanitary, DorneTiaResources.CATCHMENT_TYPE_SEPARATE)));
        }

        /// <summary>
        /// Catchments and site areas are targets of the connection points only.
        /// </summary>
        protected override void InitializeCatchmentAssignments()
        {
        }

        /// <summary>
        /// Adds nothing, so connection points remain the only source group configured here.
        /// </summary>
        protected override void InitializeAreaAssignments()
        {
        }
    }

    public sealed class He7ConnectionPointAssignmentStrategy : HeConnectionPointAssignmentStrategy
    {
        public He7ConnectionPointAssignmentStrategy(IFogStructure structure, HeSewerType sewerType, string displayName)
            : base(structure)
        {
            SewerType = sewerType;
            DisplayName = displayName;
            // The catchment target comes first, followed by one target per storm site layer;
            // separate and other site layers are never targets.
            var targets = new List<IFogAssignTargetClass> { new He7CatchmentTargetClass(structure) };
            foreach (IFogSiteLayer siteLayer in structure.RunoffDataset.Layers.Where(layer => layer.LayerType == SiteLayerType.Storm))
            {
                targets.Add(new He7SiteTargetClass(structure, siteLayer.Element.InternalName));
            }
            Targets = targets;
        }

        public override bool IsFeatureAssignmentForbidden(IManualAssignmentSource assignmentSource, IFogManualAssignmentNewTarget newTarget,
                                                          IFogRunoffSourceAssignmentDomain assignmentsDomain)
        {
            // No assignment is forbidden by this strategy, whatever the source, target or domain.
            return false;
        }
    }

    public sealed class He7CatchmentTargetClass : HeCatchmentTargetClass
    {
        public He7CatchmentTargetClass(IFogStructure structure)
            : base(structure, StructureConstants.Catchments.ELEMENT_NAME)
        {
        }

        protected override HeCatchmentCollector CreateCatchmentCollector()
        {
            // The collector queries the same element and ID field as this target class.
            return new He7CatchmentCollector { TargetElement = Element, IdField = IdField };
        }

        protected override IQueryFilter CreateQueryFilter(IGeometry queryGeometry)
        {
            // The spatial filter is built for the element's own feature class, so the query
            // geometry is matched against catchment features.
            return GdbUtils.CreateSpatialFilter(queryGeometry, Element.ESRIFeatureClass);
        }

        protected override FogAssignErrorChecker CreateErrorChecker()
        {
            return new He7MissingTargetErrorChecker { AssignTarget = this, IdField = IdField };
        }
    }

    public sealed class He7SiteTargetClass : HeSiteTargetClass
    {
        public He7SiteTargetClass(IFogStructure structure, string elementName)
            : base(structure, elementName, StructureConstants.Catchments.ELEMENT_NAME)
        {
        }

        protected override HeSiteRunoffSourceCollector CreateSiteAreaCollector()
        {
            // The collector is given the catchment element so that site areas can be related to
            // the catchments.
            return new HeSiteRunoffSourceCollector { TargetElement = Element, IdField = IdField, CatchmentElement = CatchmentElement };
        }

        protected override FogAssignErrorChecker CreateErrorChecker()
        {
            // The checker is given the runoff dataset and the catchment element to check
            // site-to-connection-point assignments.
            return new HeSiteToConnectionPointAssignErrorChecker { AssignTarget = this, RunoffDataset = RunoffDataset, CatchmentElement = CatchmentElement };
        }
    }

    /// <summary>
    /// Catchments meeting the picked geometry.
    /// </summary>
    public sealed class He7CatchmentCollector : HeCatchmentCollector
    {
        protected override ISpatialFilter CreateCompatibleSpatialFilter(IGeometry queryGeometry)
        {
            return GdbUtils.CreateSpatialFilter(queryGeometry, TargetElement.ESRIFeatureClass);
        }
    }

    /// <summary>
    /// Reports the assigned targets that no longer exist.
    /// </summary>
    public sealed class He7MissingTargetErrorChecker : FogAssignErrorChecker
    {
        protected override void DoCheck(IEnumerable<IFogRunoffSourceAssignment> assignments)
        {
            // Distinct makes each missing target ID reported only once, even when several
            // assignments name it.
            string[] ids = CollectAssignTargetIdsInvolvedIntoConnections(assignments).Distinct().ToArray();
            // IDs returned here were met by the custom checks; every other ID gets an error saying
            // the feature does not exist.
            HashSet<string> found = CheckForAllCustomErrorsAndListProcessedItems(ids, assignments);
            foreach (string id in ids.Where(id => !found.Contains(id)))
            {
                FoundErrors.Add(new AssignmentError
                                {
                                    FeatureId = id,
                                    ErrorText = string.Format(FOG.Common.Properties.Resources.ASSIGNMENT_FEATURE_DOES_NOT_EXIST, id)
                                });
            }
        }
    }

    /// <summary>
    /// The assignments of the connection table rows.
    /// </summary>
    public sealed class He7RunoffSourceAssignmentDomain : FogRunoffSourceAssignmentDomain
    {
        public He7RunoffSourceAssignmentDomain(IFogStructure structure)
            : base(structure)
        {
        }

        protected override DatabaseAssignmentsReader CreateConnectionReader(IFogStructure structure)
        {
            return new ConnectionTableReader(structure);
        }

        private sealed class ConnectionTableReader : DatabaseAssignmentsReader
        {
            public ConnectionTableReader(IFogStructure structure)
                : base(structure)
            {
            }

            private IFogElement Connections
            {
                get { return Structure[StructureConstants.ConnectionTable.ELEMENT_NAME]; }
            }

            public override IEnumerable<IFogRunoffSourceAssignment> LoadInletAssignments(IEnumerable<string> inletIds)
            {
                // Loads the connection rows whose connection point ID is in the given list.
                return Read(FogQueryConstructor.IdFieldInList(Connections, StructureConstants.ConnectionTable.CONNECTION_POINT_ID, inletIds));
            }

            public override IEnumerable<IFogRunoffSourceAssignment> LoadRunoffSourceAssignments(string elementName, IEnumerable<string> runoffSourceIds)
            {
                // Rows must match both the element's DB name in the area dataset column and a
                // runoff source ID in the list, so equal IDs in different elements are kept apart.
                return Read(FogQueryConstructor.And(
                    FogQueryConstructor.FieldEquals(Connections, HeStructureConstants.ConnectionTable.AREA_DATASET_NAME, Structure[elementName].DBName),
                    FogQueryConstructor.IdFieldInList(Connections, StructureConstants.ConnectionTable.CATCHMENT_ID, runoffSourceIds)));
            }

            private IEnumerable<IFogRunoffSourceAssignment> Read(string where)
            {
                // The catchment engine is cast to the core engine type to reach its connection row
                // dataset; the session's rows are converted into assignments.
                IFogConnectionRowEditingSession session = ((HeCoreCatchmentEngine)Structure.Catchment).ConnectionRowDataset.EditConnections(where);
                return new HeConnectionToAssignmentConverter { Structure = Structure }.ReadAssignments(session.Connections);
            }
        }
    }

    /// <summary>
    /// Writes the assignments made in the tool into the connection table: new ones become rows in
    /// place of the area's old ones (the area goes to its new target), removed ones lose their
    /// rows; site areas under catchments connected by them lose their own connections.
    /// </summary>
    public sealed class He7ManualAssigner : HeManualAssigner
    {
        public override void Initialize()
        {
        }

        public override void Assign()
        {
            // One session covers all connection rows, so searches and changes across areas see the
            // same collection and are saved together.
            IFogConnectionRowEditingSession session = CatchmentEngine.ConnectionRowDataset.EditAllConnections();
            foreach (IFogRunoffSourceAssignment assignment in AssignmentDomain.AssignmentCollection)
            {
                string dataset = Structure[assignment.SourceElementName].DBName;
                // The match needs the same inlet, source ID and dataset, and the row must still be
                // assigned; rows already unassigned are never matched.
                HeConnectionVisualizationRow row = session.Connections.Cast<HeConnectionVisualizationRow>()
                    .FirstOrDefault(existing => existing.Assigned && existing.ConnectionPointID == assignment.InletId &&
                                                existing.CatchmentID == assignment.SourceId && existing.AreaDatasetName == dataset);
                // A deleted or unassigned entry only clears the matching row; when no row matches,
                // nothing changes.
                if (assignment.Status == FogRowStatuses.Deleted || !assignment.IsAssigned)
                {
                    if (row != null)
                    {
                        row.Assigned = false;
                    }
                }
                else if (row == null)
                {
                    // A new assignment first unassigns every row of the same area, so that the
                    // area keeps a single target. For example, area S1 moved from inlet I1 to I2
                    // finds no row for I2, so its I1 row is unassigned and an I2 row is added.
                    foreach (IFogConnectionTableRow oldRow in ((HeConnectionTableRowCollection)session.Connections).FindItemsByAreaID(dataset, assignment.SourceId))
                    {
                        oldRow.Assigned = false;
                    }
                    session.Connections.Add(new HeConnectionVisualizationRow(-1, assignment.InletId, dataset, assignment.SourceId, assignment.IsLocked, true));
                }
                else if (row.Locked != assignment.IsLocked)
                {
                    // An existing row whose lock state alone differs is updated in place;
                    // SetChanged marks it so that SaveChanges writes it.
                    row.Locked = assignment.IsLocked;
                    row.SetChanged();
                }
            }
            // Changes are saved before the site connections are broken, which works from the
            // catchments involved in this run.
            session.SaveChanges();
            BreakConnectionsOfOverlappedSiteData(GetAllCatchmentIdsInvolved());
        }

        protected override bool IsConnectionToCatchment(IFogRunoffSourceAssignment connectionRow)
        {
            // An assignment leads to a catchment when its source element is one the catchment
            // model counts as a catchment.
            return Structure.Catchment.CatchmentModel.IsCatchment(Structure[connectionRow.SourceElementName]);
        }

        protected override IEnumerable<IFogSiteLayer> GetSiteLayersCompatibleWithCatchments(IFogElement catchmentElement)
        {
            // Only storm site layers count as compatible, which matches the targets offered by the
            // strategies.
            return Structure.RunoffDataset.Layers.Where(layer => layer.LayerType == SiteLayerType.Storm);
        }
    }
}
