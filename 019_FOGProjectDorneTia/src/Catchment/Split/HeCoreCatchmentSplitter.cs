/*
 * Splits the run-off areas that a polyline crosses. The method collects per-area-type split
 * contexts, deletes the cut areas, and aligns the vertices of the new geometries with those of new
 * areas of compatible types. It then records the OIDs of existing compatible-type areas that the
 * line intersects, inserts the new areas through HeCoreAreaCreator, and returns the created IDs
 * grouped by class. All steps share one AllCatchmentsSplitContexts, so the order matters: the OIDs
 * must be recorded before creation, which densifies only those recorded areas. Compatible types
 * are the members of any group in Structure.RunoffAreaTypes that contains the type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Common.Utilities;
using FOG.Interfaces;
using FOG.Project.ExportImport.Core;
using FOG.Project.Objects.Row;
using FOG.Project.Catchment;
using FOG.Project.Catchment.Split;
using FOG.Project.DorneTia.Catchment.Construction;

namespace FOG.Project.DorneTia.Catchment.Split
{
    /// <summary>
    /// Describes split procedure
    /// </summary>
    public abstract class HeCoreCatchmentSplitter : FogCatchmentSplitter
    {
        /// <summary>
        /// Only AutoAssignCatchmentsAfterCreating is read here, when deciding on the default
        /// assignment after a split.
        /// </summary>
        public IGeneralProjectSettings ProjectSettings { get; set; }

        /// <summary>
        /// Finds shared boundaries and inserts matching vertices, both into new geometries in the
        /// contexts and into existing areas.
        /// </summary>
        public HeCatchmentShapeDensifier CatchmentShapeDensifier { get; set; }

        #region public methods

        /// <summary>
        /// Splits all catchments those intersecting with splitting geometry
        /// </summary>
        /// <param name="splittingGeometry"></param>
        public override Dictionary<string, string[]> SplitCatchments(IPolycurve splittingGeometry)
        {
            Dictionary<string, string[]> splittedCatchmentsIds;

            try
            {
                // collects data required to execute algorithm
                AllCatchmentsSplitContexts splitInfoContext = CollectSplitTaskContext(splittingGeometry);

                // deletes cathments intersecting with splitting geometry
                DeleteSplittedCatchments(splitInfoContext);

                // set new geometries for split catchments
                UpdateNewAreaGeometryWithBoundaryPoints(splitInfoContext);

                // estimate the scope of boundary points that could potentially change 
                // geometry of some catchments
                EstimateBoundaryPointsUpdateScope(splitInfoContext);

                // creates structures resultant by split
                CreateSplitResultantCatchments(splitInfoContext);

                // fill list of created catchments for different classes
                splittedCatchmentsIds = CollectCreatedIdsByClass(splitInfoContext);
            }
            catch (NotApplicableDataException)
            {
                // This exception is rethrown unchanged, while every other exception is wrapped in
                // a FogCatchmentException.
                throw;
            } 
			catch (Exception ex)
            {
                throw new FogCatchmentException(Resources.CANT_SPLIT_CATCHMENT, ex);
            }

            return splittedCatchmentsIds;
        }

        #endregion

        /// <summary>
        /// Returns the He variant of the constructor so that each split area's existing assignment
        /// is placed into its construction parameters.
        /// </summary>
        protected override FogAreaSplitTaskConstructor CreateSplitTaskConstructor()
        {
            return new HeAreaSplitTaskConstructor
            {
                Structure = Structure, 
                AreaDescriptionFactory = AreaDescriptionFactory                
            };
        }

        /// <summary>
        /// Each new area is compared with every new area of each compatible type, its own type
        /// included. Where the two share a boundary, points are added to the other area's geometry
        /// stored in the context, so every pair is eventually aligned in both directions.
        /// </summary>
        private void UpdateNewAreaGeometryWithBoundaryPoints(AllCatchmentsSplitContexts totalSplitContext)
        {
            foreach (IFogRunoffSourceAreaType currentSelectedAreaType in totalSplitContext.AreaTypesAffected)
            {
                SplitCatchmentContext catchmentContext = totalSplitContext.GetContext(currentSelectedAreaType);

                foreach (string newCatchmentId in catchmentContext.NewCatchmentIds)
                {
                    IGeometry newAreaGeometry = catchmentContext.GetNewAreaGeometry(newCatchmentId);

                    foreach (var compatibleAreaType in GetCompatibleAreaTypes(currentSelectedAreaType))
                    {
                        SplitCatchmentContext context = totalSplitContext.GetContext(compatibleAreaType);
                        // A compatible type with no context had no areas split and has nothing to
                        // align.
                        if (context == null)
                        {
                            continue;
                        }

                        // Each pass copies before projecting into the compatible class, so the
                        // geometry stored in the context is never reprojected.
                        newAreaGeometry = newAreaGeometry.CreateCopy();
                        newAreaGeometry.Project(compatibleAreaType.Element.ESRIFeatureClass);

                        IRelationalOperator envelopeRelop = (IRelationalOperator)newAreaGeometry.Envelope;

                        foreach (string catchmentIdOfAnotherType in context.NewCatchmentIds)
                        {
                            // Only the same ID within the same area type is skipped; an equal ID
                            // in another type is still compared.
                            if (catchmentIdOfAnotherType == newCatchmentId && context.AreaType == catchmentContext.AreaType)
                            {
                                continue;
                            }

                            IGeometry areaGeometry = context.GetNewAreaGeometry(catchmentIdOfAnotherType);
                            // Empty geometries and geometries with disjoint envelopes are skipped
                            // before the costlier boundary search.
                            if (areaGeometry.IsEmpty || envelopeRelop.Disjoint(areaGeometry.Envelope))
                            {
                                continue;
                            }

                            // compute common segment of both polylines
                            IGeometry commonGeometryForBoundaryPoints = CatchmentShapeDensifier.LocateBoundaryPoints(areaGeometry, newAreaGeometry);

                            if (commonGeometryForBoundaryPoints.IsEmpty)
                            {
                                continue;
                            }

                            // Points are added to the stored geometry in the context, so the
                            // neighbour gets matching vertices.
                            IPolycurve clonedPolycurve = areaGeometry as IPolycurve;

                            CatchmentShapeDensifier.TryExtraBoundaryPointsToArea(clonedPolycurve, commonGeometryForBoundaryPoints as IPointCollection);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each compatible type, processed only once thanks to the involvement flag, this
        /// queries the features that intersect the splitting line projected into that class and
        /// records their OIDs for densification after creation.
        /// </summary>
        private void EstimateBoundaryPointsUpdateScope(AllCatchmentsSplitContexts totalSplitContext)
        {
            PotentiallyInvolvedSplitCatchmentOids involvedCatchmentOids = totalSplitContext.PotentiallyInvolvedCatchmentOids;
            foreach (IFogRunoffSourceAreaType currentSelectedAreaType in totalSplitContext.AreaTypesAffected)
            {
                foreach (var compatibleAreaType in GetCompatibleAreaTypes(currentSelectedAreaType))
                {
                    if (!involvedCatchmentOids.IsAreaTypeInvolved(compatibleAreaType))
                    {
                        involvedCatchmentOids.MarkAreaTypeAsInvolved(compatibleAreaType);

                        IFogElement runoffArea = compatibleAreaType.Element;

                        // Projects a copy so that the shared splitting geometry stays in its own
                        // spatial reference.
                        IPolycurve projectedSplitGeometry = totalSplitContext.SplittingGeometry.CreateCopy();
                        projectedSplitGeometry.Project(runoffArea.ESRIFeatureClass);

                        ISpatialFilter classFilter = GdbUtils.CreateSpatialFilter(String.Empty, String.Empty, projectedSplitGeometry, runoffArea.Fields.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);

                        AddExtraAreaTypeLimitationsToFilter(compatibleAreaType, classFilter);

                        // The cursor is recycling, so only each feature's OID is read and nothing
                        // keeps the feature objects.
                        using (FOGCursor areaSearchCursor = FOGCursor.MakeSearchCursor(runoffArea.ESRIFeatureClass, classFilter, true))
                        {
                            foreach (IFeature intersectedFeature in areaSearchCursor.Features)
                            {
                                involvedCatchmentOids.AddPotentiallyInvolvedOid(compatibleAreaType, intersectedFeature.OID);
                            }
                        }                        
                    }
                }
            }
        }

        /// <summary>
        /// Derived classes add conditions to both the scope query and the touches query.
        /// </summary>
        protected abstract void AddExtraAreaTypeLimitationsToFilter(IFogRunoffSourceAreaType currentRunoffAreaType, ISpatialFilter spatialFilter);

        /// <summary>
        /// Creates newly crated area with specified geometry 
        /// </summary>
        /// <param name="geometry">Relative geometry, its orientation can differ from base area</param>
        private void CreateSplitResultCatchment(SplitCatchmentContext splitContext, IGeometry geometry, IFogAreaConstructionParameters parameters, AllCatchmentsSplitContexts allSplitContexts)
        {
            // Inserts the row, records its Oid, densifies recorded neighbours, and then applies
            // connections or the default assignment, with explicit connections taking precedence.
            try
            {
                // Get runoff area prototype to fill a record
                IFogRunoffSourceAreaType areaType = splitContext.AreaType;

                // The cast throws unless CatchmentCreator is a HeCoreAreaCreator; the creator's
                // own Create is bypassed so that densification follows the split scope.
                IHeConstructedAreaRunoffSource newSourceDefinition = ((HeCoreAreaCreator)CatchmentCreator).InsertNewCatchmentRow(areaType, geometry, parameters);

                splitContext.NewCatchmentOids.Add(newSourceDefinition.Oid);

                AddExtraBoundaryPointsToExistingCatchmentsAfterSplit(areaType, geometry, allSplitContexts);

                if (((HeCoreAreaCreator)CatchmentCreator).TryApplyConnectionTableRows(newSourceDefinition, parameters))
                {
                    return;
                }

                // The auto-assignment flag comes from ProjectSettings here, not from the creator.
                if (ProjectSettings.AutoAssignCatchmentsAfterCreating)
                {
                    ((HeCoreAreaCreator)CatchmentCreator).PerformPostCreateAssign(newSourceDefinition);
                }
            }
            catch (Exception ex)
            {
                throw new FogCatchmentException(Resources.CANT_CREATE_CATCHMENT, ex);
            }
        }

        /// <summary>
        /// Yields every type of every group that contains the given type, the type itself included.
        /// A type in two groups repeats members, and a type in no group yields nothing. The query
        /// is deferred and is re-evaluated on each enumeration.
        /// </summary>
        private IEnumerable<IFogRunoffSourceAreaType> GetCompatibleAreaTypes(IFogRunoffSourceAreaType currentlySelectedAreaType)
        {
            var matchingAreaTypes = from currentGroup in Structure.RunoffAreaTypes
                                    where currentGroup.Contains(currentlySelectedAreaType)
                                    from areaType in currentGroup
                                    select areaType;
            return matchingAreaTypes;
        }

        private void CreateSplitResultantCatchments(AllCatchmentsSplitContexts totalSplitContext)
        {
            foreach (IFogRunoffSourceAreaType areaType in totalSplitContext.AreaTypesAffected)
            {
                SplitCatchmentContext splitCatchmentContext = totalSplitContext.GetContext(areaType);
                AddNewAreasToDataset(splitCatchmentContext, totalSplitContext);
                // Refreshes the element once per type, after all of its new areas are inserted.
                areaType.Element.Refresh();
            }
        }

        private void AddNewAreasToDataset(SplitCatchmentContext splitCatchmentContext, AllCatchmentsSplitContexts totalSplitContext)
        {
            IFogRunoffSourceAreaType areaType = splitCatchmentContext.AreaType;
            
            // New IDs without construction parameters are skipped without any row being created.
            foreach (string areaId in splitCatchmentContext.GetAllNewAreaIds())
            {
                SplitAreaDescription newAreaRow = splitCatchmentContext.TryGetNewArea(areaId);

                if (newAreaRow == null)
                {
                    throw new Exception(@"Area does not exist even though it's id is among valid ones");
                }

                IGeometry newAreaGeometry = splitCatchmentContext.GetNewAreaGeometry(areaId);

                IFogAreaConstructionParameters constructionParameters = splitCatchmentContext.TryGetConstructionParametersForNewArea(areaId);

                if (constructionParameters != null)
                {
                    // Changes are made on a clone so that the parameters held by the split context
                    // stay as they were.
                    constructionParameters = (IFogAreaConstructionParameters)constructionParameters.Clone();

                    if (constructionParameters.Connections != null)
                    {
                        // Re-keys the copied connection rows to the new area's ID.
                        constructionParameters.Connections = constructionParameters.Connections.ChangeAreaId(areaId);
                    }                   

                    if (constructionParameters.CustomValues == null)
                    {
                        constructionParameters.CustomValues = new FogPartialRowBuffer(new StringUniqueRowId { Id = areaId });                        
                    }
                    // Forcing the ID value means that InsertNewCatchmentRow, when the ID field is
                    // editable, gives the new row this ID instead of generating one.
                    constructionParameters.CustomValues[areaType.Element.Fields.IDField.ESRIIndex] = areaId;

                    constructionParameters.ShowDialog = false;
                    // Points the parameters at the row of the area that was split.
                    constructionParameters.ParentRow = newAreaRow.ParentArea.Row;            

                    CreateSplitResultCatchment(splitCatchmentContext, newAreaGeometry, constructionParameters, totalSplitContext);
                }
            }
        }

        /// <summary>
        /// Builds a filter for features touching the new geometry whose OID is among the recorded
        /// ones. For example, recorded OIDs 12 and 40 give the where clause "(OID IN (12,40))",
        /// with OID replaced by the class's OID field name.
        /// </summary>
        private void AddExtraBoundaryPointsToExistingCatchmentsAfterSplit(IFogRunoffSourceAreaType areaType, IGeometry geometry, AllCatchmentsSplitContexts totalSplitContext)
        {
            var compatibleAreaTypes = GetCompatibleAreaTypes(areaType);

            foreach (IFogRunoffSourceAreaType compatibleAreaType in compatibleAreaTypes)
            {
                // Skips types with no recorded OIDs, which would otherwise produce an empty IN
                // list.
                if (!totalSplitContext.PotentiallyInvolvedCatchmentOids.IsAreaTypeInvolved(compatibleAreaType) || !totalSplitContext.PotentiallyInvolvedCatchmentOids.GetPotentiallyInvolvedCatchments(compatibleAreaType).Any())
                {
                    continue;
                }

                ISpatialFilter spatialFilter = GdbUtils.CreateSpatialFilter(String.Empty, String.Empty, geometry, compatibleAreaType.Element.Fields.ShapeFieldName,
                                                                            esriSpatialRelEnum.esriSpatialRelTouches);

                IEnumerable<int> changedCatchmentIds = totalSplitContext.PotentiallyInvolvedCatchmentOids.GetPotentiallyInvolvedCatchments(compatibleAreaType);

                // Invariant culture writes plain digits whatever the current locale.
                string inClause = string.Join(",", changedCatchmentIds.Select(i => i.ToString(CultureInfo.InvariantCulture)).ToArray());
                spatialFilter.WhereClause = string.Format(@"({0} IN ({1}))", compatibleAreaType.Element.Fields.OIDFieldName, inClause);

                AddExtraAreaTypeLimitationsToFilter(compatibleAreaType, spatialFilter);
                CatchmentShapeDensifier.AddExtraBoundaryPointsToAreasOfType(geometry, compatibleAreaType, spatialFilter);

                // The filter is released as a COM object after each type.
                CommonUtils.ReleaseComObject(spatialFilter);
            }
        }

        /// <summary>
        /// Recalculate and set catchment parameter which is set as percentage (in range 0-100) 
        /// according to percentage from input property 
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="percentage"></param>
        /// <param name="paramName"></param>
        protected static void RecalculateAndSetParameter(ISimpleParametersDictionary parameters, string paramName, double percentage)
        {
            try
            {
                object valueToSet;
                if (parameters.TryGetValue(paramName, out valueToSet))
                {
                    parameters[paramName] = Convert.ToDouble(valueToSet) * percentage / 100;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
