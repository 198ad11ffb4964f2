/*
 * Drives the catchment work of a HystemExtran 7 project on top of the shared catchment engine
 * base. The constructor wires the model, connection strategy, inlet id resetter, geometry builder,
 * editor, error checker, manual assignment window and assigned-item detector, and each of them
 * reads the same Structure. Connections are rows of the connection table, edited through a session
 * from ConnectionRowDataset and stored only when SaveChanges runs after the rows are changed.
 * Calculate reads those rows, sums the area of every connected polygon for each connection point
 * and writes the sums into the connection points inside one workspace edit operation. The
 * remaining commands each hand the Structure to a dedicated worker object and run it once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Project.Catchment;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Catchment;
using FOG.Project.DorneTia.Catchment.Assign.Automatic;
using FOG.Project.DorneTia.Catchment.Construction;
using FOG.Project.HystemExtran7.Catchment.Assign;
using FOG.Project.HystemExtran7.Properties;
using FogHeInterfaces;

namespace FOG.Project.HystemExtran7.Catchment
{
    /// <summary>
    /// The catchments of a HystemExtran 7 project and the connections of catchments and site
    /// areas to the connection points on the pipes.
    /// </summary>
    public sealed class He7CatchmentEngine : HeCoreCatchmentEngine, IHe7CatchmentEngine
    {
        /// <summary>
        /// Passes only the catchments element name to the base. The single connection geometry
        /// builder writes in the spatial reference of the connection table element, so the
        /// geometries it builds match the stored connection rows.
        /// </summary>
        public He7CatchmentEngine(ICalveNia project)
            : base(project, new[] { StructureConstants.Catchments.ELEMENT_NAME })
        {
            CatchmentModel = new He7CatchmentModel();
            ConnectionStrategy = new He7ConnectionStrategy(Structure);
            IncompatibleInletIdResetter = new He7IncompatibleInletIdResetter(Structure);
            SingleConnectionPointGeometryBuilder = new HeSingleConnectionGeometryBuilder { OutputSpatialReference = Structure[StructureConstants.ConnectionTable.ELEMENT_NAME].ESRISpatialReference };
            CatchmentEditor = new He7CatchmentEditor { CurrentProject = project };
            // CurrentProject is set in the initializer on the line above, so the editor already
            // has the project when Initialize runs.
            CatchmentEditor.Initialize();
            ErrorChecking = new He7CatchmentErrorChecker(project);
            CustomManualAssignment = new He7ManualAssignmentGui(project.ConfigurationManager.Extension);
            ConnectionPointAssignedItemDetector = new He7ConnectionPointAssignedItemDetector(project.ConfigurationManager.Extension);
        }

        #region Connections

        /// <summary>
        /// Breaks the connections of the site areas of the element meeting the geometry.
        /// </summary>
        public override void BreakSiteConnections(IFogElement siteElement, IGeometry queryGeometry)
        {
            // Holds the ids of the site areas whose features meet the query geometry. A set drops
            // repeated ids and gives fast lookups when the connection rows are scanned.
            var ids = new HashSet<string>();
            // The query geometry is projected into the site element's spatial reference first, so
            // the spatial filter compares shapes in the same coordinates.
            IGeometry geometry = GeometryUtils.CopyAndProject(queryGeometry, siteElement.ESRISpatialReference);
            using (var cursor = FOGCursor.MakeSearchCursor(siteElement.ESRIFeatureClass, GdbUtils.CreateSpatialFilter(geometry, siteElement.ESRIFeatureClass), true))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    ids.Add(Convert.ToString(siteElement.GetRowValue(feature, siteElement.Fields.IDFieldName)));
                }
            }
            // When no site area is hit, no editing session is opened at all.
            if (ids.Count == 0)
            {
                return;
            }
            IFogConnectionRowEditingSession session = ConnectionRowDataset.EditAllConnections();
            // Only rows whose dataset name equals the site element's database name are scanned, so
            // an area of another dataset that has the same id keeps its connection.
            foreach (IFogConnectionTableRow row in ((HeConnectionTableRowCollection)session.Connections).FindItemsByDatasetName(siteElement.DBName))
            {
                if (ids.Contains(row.CatchmentID))
                {
                    // The row stays in the table and is only marked unassigned; the change is
                    // stored when SaveChanges runs after the loop.
                    row.Assigned = false;
                }
            }
            session.SaveChanges();
        }

        /// <summary>
        /// Writes the connection of a newly constructed area to the connection point it was
        /// assigned to.
        /// </summary>
        public override void WriteAssignment(IHeConstructedAreaRunoffSource area, IFogRunoffAreaAssignment assignment)
        {
            // Only a single-connection assignment carries one inlet id. Any other assignment type,
            // a null area or an empty inlet id leaves the table untouched.
            var single = assignment as IFogSingleConnectionRunoffAreaAssignment;
            if (area == null || single == null || string.IsNullOrEmpty(single.InletId))
            {
                return;
            }
            IFogConnectionRowEditingSession session = ConnectionRowDataset.EditAllConnections();
            // The new row, with id -1, links the inlet to the area through the area's dataset name
            // and id, so later readers such as Calculate can find the area's element again.
            session.Connections.Add(new HeConnectionVisualizationRow(-1, single.InletId, area.AreaType.Element.DBName, area.AreaId, false, true));
            session.SaveChanges();
        }

        /// <summary>
        /// This factory and the three below each return a new HystemExtran 7 specific object bound
        /// to the same Structure on every call.
        /// </summary>
        protected override HeConnectionGeometryBuilder CreateConnectionGeometryBuilder()
        {
            return new He7ConnectionGeometryBuilder(Structure);
        }

        public override IFogAreaIntersectingCatchmentIndicator CreateCatchmentIntersectionIndicator()
        {
            return new He7AreaIntersectingCatchmentIndicator(Structure);
        }

        public override IFogSiteAreaConnectionBreakingStrategy CreateSiteAreaConnectionBreakingStrategy()
        {
            return new He7RunoffSourceConnectionBreakingStrategy { Structure = Structure };
        }

        public override IFogSiteAreasConnectionBreakingStrategy CreateSiteAreasConnectionBreakingStrategy()
        {
            return new He7SiteAreasConnectionBreakingStrategy { Structure = Structure };
        }

        #endregion

        #region Splitting

        /// <summary>
        /// Splitting goes through the splitter of the He7 editor, so CatchmentEditor must still be
        /// the He7CatchmentEditor made in the constructor, or the cast throws. The project settings
        /// are set on the splitter before every split, so the current options apply.
        /// </summary>
        protected override Dictionary<string, string[]> SplitCatchments(IFogRunoffSourceAreaType areaType, IPolycurve splittingGeometry)
        {
            He7CatchmentSplitter splitter = ((He7CatchmentEditor)CatchmentEditor).Splitter;
            splitter.ProjectSettings = m_extension.Options.ProjectSettings;
            return splitter.SplitCatchments(splittingGeometry);
        }

        #endregion

        #region Calculation

        /// <summary>
        /// The total area of each connection point: the summed areas of the catchments and site
        /// areas connected to it.
        /// </summary>
        public override void Calculate(ISimpleParametersDictionary parameters)
        {
            // The rows come from a session over all connections; Calculate only reads them and
            // never calls SaveChanges on that session.
            IFogConnectionTableRowCollection connections = ConnectionRowDataset.EditAllConnections().Connections;
            // Caches the id-to-area map of each area dataset, with a null dataset name stored
            // under the empty string, so each feature class is scanned at most once however many
            // rows point to it.
            var areaById = new Dictionary<string, Dictionary<string, double>>();
            var totals = new Dictionary<string, double>();
            foreach (IFogConnectionTableRow row in connections)
            {
                // A row without a connection point or without an area cannot add to any total, so
                // it is skipped.
                if (string.IsNullOrEmpty(row.ConnectionPointID) || string.IsNullOrEmpty(row.CatchmentID))
                {
                    continue;
                }
                string datasetName = ((HeConnectionVisualizationRow)row).AreaDatasetName;
                Dictionary<string, double> areas;
                if (!areaById.TryGetValue(datasetName ?? string.Empty, out areas))
                {
                    areas = ReadAreas(datasetName);
                    areaById[datasetName ?? string.Empty] = areas;
                }
                double area;
                // An area id that is missing from its dataset adds nothing. Example: point P
                // connected to catchment C1 of area 120 and building B7 of area 30 gives totals[P]
                // = 0 + 120, then 120 + 30 = 150.
                if (areas.TryGetValue(row.CatchmentID, out area))
                {
                    double total;
                    // TryGetValue leaves total at 0 for the first area of a point, so each sum
                    // starts at zero.
                    totals.TryGetValue(row.ConnectionPointID, out total);
                    totals[row.ConnectionPointID] = total + area;
                }
            }

            IFogElement points = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            // Every connection point is rewritten inside one edit operation. A point with no
            // connected area is given 0, because TryGetValue yields the default for a missing id,
            // so an earlier total is never left behind.
            var operation = FogWorkspaceEditingOperation.Create(Structure.Workspace);
            operation.StartEditing();
            try
            {
                using (var cursor = FOGCursor.MakeUpdateCursor(points.ESRIFeatureClass, null))
                {
                    foreach (IFeature point in cursor.Features)
                    {
                        string id = Convert.ToString(points.GetRowValue(point, points.Fields.IDFieldName));
                        double total;
                        totals.TryGetValue(id ?? string.Empty, out total);
                        points.SetRowValue(point, He7StructureConstants.ConnectionPoints.TOTAL_AREA, total);
                        // Stores the new total of the point under the cursor before the cursor
                        // moves on.
                        cursor.UpdateCurrent();
                    }
                }
                operation.StopEditing(FOG.Project.DorneTia.Properties.Resources.AREA_CALCULATION_OPERATION);
            }
            catch
            {
                // Any failure aborts the whole edit, so no connection point keeps a partly written
                // total, and the exception goes on to the caller.
                operation.AbortEditing();
                throw;
            }
        }

        /// <summary>
        /// Maps each feature id of the named dataset to the area of its polygon. An empty name, an
        /// unknown dataset or an element that is not a feature class gives an empty map, so rows
        /// that point there add nothing. Features without an area shape or an id are skipped, and
        /// for a repeated id the last area read wins.
        /// </summary>
        private Dictionary<string, double> ReadAreas(string datasetName)
        {
            var areas = new Dictionary<string, double>();
            IFogElement element = string.IsNullOrEmpty(datasetName) ? null : Structure.GetElementByDatabaseName(datasetName);
            if (element == null || !element.IsFeatureClass)
            {
                return areas;
            }
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, null, true))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    var area = feature.Shape as IArea;
                    string id = Convert.ToString(element.GetRowValue(feature, element.Fields.IDFieldName));
                    if (area != null && !string.IsNullOrEmpty(id))
                    {
                        areas[id] = area.Area;
                    }
                }
            }
            return areas;
        }

        #endregion

        #region Automatic assignment

        /// <summary>
        /// Assigns the catchments (the selected ones, if any are selected) to the connection
        /// points by Thiessen polygons, and then the site areas lying outside of catchments to
        /// their nearest connection point.
        /// </summary>
        public override void AutomaticAssign()
        {
            // Uses Thiessen assignment and replaces the existing connections. Each selection flag
            // is true only when that element has a selection at this moment.
            var options = new AutomaticCatchmentAssigningOptions
                          {
                              Method = CatchmentAssigningMethod.Thiessen,
                              SelectedCatchments = Structure[StructureConstants.Catchments.ELEMENT_NAME].IsExistSelection,
                              SelectedConnectionPoints = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME].IsExistSelection,
                              RemoveExistingConnections = true,
                          };
            // The progress dialog is owned by the window handle and is disposed when assignment
            // ends, even if Assign throws.
            using (IFogProgressBar progressBar = new ArcMapProgressDialogProgressBar(OwnerHWnd.Handle.ToInt32()))
            {
                var assigner = new He7BatchCatchmentAssigner(Structure)
                               {
                                   Options = options,
                                   ProgressBar = progressBar
                               };
                assigner.Assign();
            }
        }

        #endregion

        #region IHe7CatchmentEngine

        /// <summary>
        /// Gives every pipe the rain gauge nearest to it.
        /// </summary>
        public void AssignRaingauges()
        {
            new He7RaingaugeAssigner(Structure).Assign();
        }

        /// <summary>
        /// A new housing estate on the selected catchments: each gets a sanitary site at its
        /// inner point, discharging into the nearest manhole.
        /// </summary>
        public void CreateNewHousingEstate()
        {
            new He7SanitarySiteCreator(Structure).CreateHousingEstate();
        }

        /// <summary>
        /// A sanitary site (point source) at the point, discharging into the nearest manhole.
        /// </summary>
        public void CreateSanitarySite(IPoint point)
        {
            new He7SanitarySiteCreator(Structure).CreateSite(point, null);
        }

        /// <summary>
        /// The parts of the catchments (the selected ones, if any are selected) no site area
        /// covers become green areas.
        /// </summary>
        public void FillCatchmentsWithArea()
        {
            new He7CatchmentFiller(Structure).Fill();
        }

        /// <summary>
        /// Divides the roads, greens and waters lying across catchment borders along them.
        /// </summary>
        public void DivideSiteAreasOnCatchmentBorder()
        {
            // The catchment borders are the dividing lines; when catchments have a selection, only
            // the selected ones are used for dividing.
            IFogElement catchments = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            var parameters = new FOG.Project.HystemExtran7.Catchment.Division.He7SiteAreaDividerByElementParameters
                             {
                                 DivisionElement = catchments,
                                 UseSelectedDevisionAreasOnly = catchments.IsExistSelection
                             };
            // Only roads, greens and waters are handed to the divider, so buildings are never cut.
            parameters.SiteAreaElements.Add(Structure[He7StructureConstants.Roads.ELEMENT_NAME]);
            parameters.SiteAreaElements.Add(Structure[He7StructureConstants.Greens.ELEMENT_NAME]);
            parameters.SiteAreaElements.Add(Structure[He7StructureConstants.Waters.ELEMENT_NAME]);
            using (IFogProgressBar progressBar = new ArcMapProgressDialogProgressBar(OwnerHWnd.Handle.ToInt32()))
            {
                var divider = new FOG.Project.HystemExtran7.Catchment.Division.He7SiteAreaDividerByElement
                              {
                                  Structure = Structure,
                                  ProgressBar = progressBar,
                                  Parameters = parameters,
                                  Caption = Resources.DIVIDING_SITE_AREAS_ON_CATCHMENT_BORDER
                              };
                divider.DivideAreas();
            }
        }

        #endregion
    }
}
