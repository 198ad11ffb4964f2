/*
 * Creates connection point features for parent features of the catchment's connection point parent
 * element, giving each new point the parent's id and sewer type. A selection run reads the ids of
 * the selected parent features and hands them to CreateConnectionPointsForPipes. That method first
 * gathers the ids of existing connection points and of all pumps so neither is reused, then writes
 * the new points through one insert cursor. Ids are also checked against pumps, and single points
 * can be delegated to SingleConstructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Catchment.Construction;
using FOG.Project.Structure;

namespace FOG.Project.DorneTia.Catchment.Construction
{
    class HeBatchConnectionPointConstructor: FogBatchConnectionPointConstructor
    {
        /// <summary>
        /// Must be assigned before CreateBatchConnectionPoint runs, because that method only copies
        /// the structure onto it and delegates.
        /// </summary>
        public FogSingleConnectionPointConstructor SingleConstructor
        {
            get; set;
        }

        protected override bool CheckConnectionPoint(string connectionPointId)
        {
            // An id is valid only when it is non-empty and no pump feature carries it, so null or
            // empty input returns false without any query.
            bool isConnectionPointIdValid = false;
            
            if (!String.IsNullOrEmpty(connectionPointId))
            {
                IFogElement pumpElement =
                    Structure[StructureConstants.Pumps.ELEMENT_NAME];
                IFogField pumpElementIdField = pumpElement.Fields.IDField;
                // Single quotes are doubled for the SQL literal, so an id a'b is searched as
                // 'a''b'.
                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
                    FOGCursor.MakeFieldsList(pumpElement, true, false,
                                    pumpElementIdField.InternalName),
                    string.Format("{0}='{1}'", pumpElementIdField.ESRIName, connectionPointId.Replace("'", "''")));

                isConnectionPointIdValid =
                    !GdbUtils.HasFeatures(pumpElement.ESRIFeatureClass, queryFilter);

                // The query filter is a COM object and is released explicitly once the check is
                // done.
                CommonUtils.ReleaseComObject(queryFilter);
            }

            return isConnectionPointIdValid;
        }

        public override bool
            CreateConnectionPointsBySelection(IFogConnectionPointConstructionParameters parameters)
        {
            bool ok = true;
            try
            {
                IFogElement catchmentSides =
                    Structure[Structure.Catchment.ConnectionPointParent];
                IFogElement conPoints =
                    Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

                int conPointParentIdFieldIndex = catchmentSides.Fields.IDField.ESRIIndex;
                IFogField conPointIdField = conPoints.Fields.IDField;

                List<string> parentIdList;
                // Only the parent features currently selected in the layer are read; the values of
                // their id field become the ids of the points to create.
                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(catchmentSides.ESRIFeatureLayer, null, true,
                                                                     CursorOptions.SelectedOnly))
                {
                    parentIdList = cursor.Rows
                                       .Select(
                                           row =>
                                           (string)GdbUtils.GetRowValue(row, conPointParentIdFieldIndex))
                                       .ToList();
                }

                ok = CreateConnectionPointsForPipes(parameters, parentIdList);
            }
            catch (Exception)
            {
                // Any exception, including a failed cast or query, makes the method report false
                // instead of propagating.
                ok = false;
            }

            return ok;
        }

        public bool CreateConnectionPointsForPipes(
            IFogConnectionPointConstructionParameters parameters, IEnumerable<string> parentIdList)
        {
            // An empty id list returns success without opening any cursor or creating anything.
            if (!parentIdList.Any())
                return true;

            bool ok = true;
            try
            {
                IFogElement catchmentSides =
                    Structure[Structure.Catchment.ConnectionPointParent];
                IFogElement conPoints =
                    Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                IFogField conPointIdField = conPoints.Fields.IDField;

                int conPointParentIdFieldIndex = catchmentSides.Fields.IDField.ESRIIndex;

                string conPointsFieldList = FOGCursor.MakeFieldsList(conPoints, true, false, conPointIdField.InternalName);
                // Finds connection points whose id already equals one of the parent ids; those
                // parents get no new point.
                var queryFilter =
                    GdbUtils.CreateQueryFilter(conPointsFieldList,
                                                              FogQueryConstructor.IdFieldInList(conPointIdField.ESRIName, parentIdList));
                HashSet<string> conPointIdsInside = new HashSet<string>();
                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(conPoints.ESRIFeatureClass, queryFilter, true))
                {
                    foreach (IFeature conPoint in cursor.Features)
                    {
                        object idObj = GdbUtils.GetRowValue(conPoint, conPointIdField.ESRIIndex);
                        string id = idObj == null ? null : idObj.ToString();
                        conPointIdsInside.Add(id);
                    }
                }
                CommonUtils.ReleaseComObject(queryFilter);

                // Exclude ids that belong to pumps
                HashSet<string> conPointIdsPump = new HashSet<string>();
                // All pump ids are collected with no filter, because a new connection point must
                // not take an id already used by a pump, the same rule CheckConnectionPoint
                // applies.
                IFogElement pumps = Structure[StructureConstants.Pumps.ELEMENT_NAME];
                using (FOGCursor cursor = pumps.Search(null))
                {
                    IFogField pumpIdField = pumps.Fields.IDField;
                    foreach (IRow row in cursor.Rows)
                    {
                        string id =
                            (string)GdbUtils.GetRowValue(row, pumpIdField.ESRIIndex);
                        conPointIdsPump.Add(id);
                    }
                }

                // Parent features are filtered by their PIPE_ID field against the id list, while
                // the new point's id below is read from the element's id field.
                string pipeIdWhereClause =
                    FogQueryConstructor.IdFieldInList(catchmentSides, StructureConstants.Pipes.PIPE_ID,
                                                      parentIdList);

                var rowFilter = GdbUtils.CreateQueryFilter(string.Empty, pipeIdWhereClause);
                // Both cursors stay open for the whole loop, so every new point goes through the
                // same insert cursor.
                using (FOGCursor searchCursor = FOGCursor.MakeSearchCursor(catchmentSides.ESRIFeatureClass, rowFilter, true))
                    using (FOGCursor insertCursor = FOGCursor.MakeInsertCursor(
                        conPoints.ESRIFeatureClass, 1000))
                    {
                        string searchFeatureID;
                        foreach (IFeature feature in searchCursor.Features)
                        {
                            searchFeatureID =
                                (string)GdbUtils.GetRowValue(
                                    feature, conPointParentIdFieldIndex);

                            // Example: for ids {A, B, C}, where A already has a connection point
                            // and B is a pump id, only C gets a point. Features with a null or
                            // empty id are skipped as well.
                            if (String.IsNullOrEmpty(searchFeatureID)
                                || conPointIdsInside.Contains(searchFeatureID)
                                || conPointIdsPump.Contains(searchFeatureID)
                                )
                                continue;

                            ((HeConnectionPointConstructionParameters)parameters).Type =
                                catchmentSides.GetNullableRowValue<HeSewerType>(feature,
                                                                              StructureConstants.
                                                                                  Pipes.TYPE);
                            // Before each point is built, the shared parameters object is
                            // overwritten with that feature's nullable sewer type, so it must be
                            // an HeConnectionPointConstructionParameters. ShapeCopy keeps the
                            // parent geometry untouched when the copy is projected, and ok stays
                            // false once any creation fails.
                            ok &= CreateConnectionPoint(feature.ShapeCopy, searchFeatureID,
                                                        parameters, insertCursor);
                        }
                    }
            }
            catch (Exception)
            {
                ok = false;
            }

            return ok;
        }


        private bool CreateConnectionPoint(IGeometry geometry, string connectionPointId,
            IFogConnectionPointConstructionParameters parameters, FOGCursor insertCursor)
        {
            IFogElement conPoints = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

            // A null parameters object yields a point with a null type.
            HeSewerType? type = parameters == null
                                    ? null
                                    : ((HeConnectionPointConstructionParameters)parameters).Type;

            // The geometry is projected in place into the connection point layer's spatial
            // reference before it becomes the feature's shape.
            GeometryUtils.Project(geometry, conPoints.ESRISpatialReference);

            IFeatureBuffer feature = GdbUtils.CreateFeatureBuffer(conPoints.ESRIFeatureClass);
            feature.Shape = geometry;
            conPoints.SetRowValue(feature, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, connectionPointId);
            conPoints.SetRowValue(feature, HeStructureConstants.ConnectionPoints.TYPE, type);

            insertCursor.InsertFeature(feature);
            return true;
        }

        protected override void CreateBatchConnectionPoint(IGeometry geometry, string connectionPointID, IFogConnectionPointConstructionParameters parameters)
        {
            // The single constructor receives this constructor's structure on every call before it
            // builds the point.
            SingleConstructor.Structure = Structure;
            SingleConstructor.CreateConnectionPoint(geometry, connectionPointID, parameters);
        }
    }
}
