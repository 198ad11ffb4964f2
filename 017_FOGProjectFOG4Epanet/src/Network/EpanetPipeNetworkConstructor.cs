/*
 * Specializes the generic pipe-network construction for an Epanet water model. Before the
 * create-network dialog opens, the path parameters get the pipe fields' schema default diameter
 * and roughness, plus a catchment ID taken from a catchment that the whole drawn path intersects.
 * As each pipe row is written, it receives a manual length, diameters, roughness, slope and a
 * demand zone; if no catchment was picked, a spatial query at the pipe's midpoint supplies the
 * zone. After insertion, pipe levels fill manhole elevations that are still null, pipe end
 * elevations are refreshed from those manholes, and a dependent pump or control valve may be
 * created.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Network.Construction;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Project.Network;
using FOG.Project.Network.Construction.EpanetNetConstructor;
using ESRI.ArcGIS.Carto;
using System;

namespace FOG.Project.FOG4Epanet.Network
{
    /// <summary>
    /// Designed for use in FOG4Epanet.Extension.
    /// </summary>
    internal sealed class EpanetPipeNetworkConstructor : FogPipeNetworkConstructor
    {
        /// <summary>
        /// Swaps in the Epanet levels-calculator factory so that calculators built by the base
        /// class come from it.
        /// </summary>
        public EpanetPipeNetworkConstructor(IFogExtension extension) : base(extension)
        {
            NetworkLevelsCalculatorFactory = new EpanetNetworkLevelsCalculatorFactory();
        }

        protected override DialogResult ShowDialogForCreatePipeNetwork(INewNetworkPathSource pathSource, INewNetworkPathParameters parameters)
        {
            // The cast succeeds only for parameters built by CreateNewNetworkPathParameters below;
            // any other implementation throws InvalidCastException.
            var epanetParameters = (INewEpanetNetworkPathParameters)parameters;
            // Defaults and the catchment are filled in before the dialog is constructed, so the
            // dialog receives already populated parameters.
            CollectMapAndPredefinedPipePathParameters(pathSource.PipeGeometries, epanetParameters);

            // The using block disposes the dialog once ShowDialog returns, and its DialogResult is
            // handed back to the base class.
            using (var dlg = new FOGEpanetCreateNetworkPipeDialog(CurrentProject) { Parameters = epanetParameters })
            {
                return dlg.ShowDialog(CurrentProject.OwnerHWnd);
            }
        }

        private void CollectMapAndPredefinedPipePathParameters(IList<IPolyline> pipes, INewEpanetNetworkPathParameters epanetParameters)
        {
            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            // The initial diameter and roughness come from the pipe feature class's field schema
            // default values, not from any existing pipe, with 0 passed as the converter's second
            // argument.
            epanetParameters.InnerDiameter = FogValuesConverter.ToDouble(pipeElement.Fields[EpanetStructureConstants.Pipes.INNER_DIAMETER].ESRIField.DefaultValue, 0);
            epanetParameters.RoughnessCoefficient = FogValuesConverter.ToDouble(pipeElement.Fields[EpanetStructureConstants.Pipes.ROUGHNESS_COEFF].ESRIField.DefaultValue, 0);
            // The result is null when the list is empty or every pipe is null or empty; the
            // catchment lookup is then skipped and CatchmentId is left as it was.
            IPolyline geom = BuildWholePathPolyline(pipes);

            if (geom != null)
            {
                FindDefaultDemandZone(epanetParameters, geom);
            }
        }

        /// <summary>
        /// Merges all non-empty pipes into one multipart polyline. The first usable pipe is copied
        /// and later pipes' parts are appended as extra parts without joining them. For example,
        /// pipes A, an empty B and C give a copy of A with C's parts added.
        /// </summary>
        private static IPolyline BuildWholePathPolyline(IList<IPolyline> pipes)
        {
            IPolyline result = null;
            foreach (var pipe in pipes)
            {
                if (!pipe.IsNullOrEmpty())
                {
                    if (result == null)
                    {
                        // The copy matters because AddGeometryCollection mutates the result;
                        // appending to the original would alter the caller's first pipe.
                        result = pipe.CreateCopy<IPolyline>();
                    }
                    else
                    {
                        ((IGeometryCollection)result).AddGeometryCollection((IGeometryCollection)pipe);
                    }
                }
            }
            return result;
        }

        private void FindDefaultDemandZone(INewEpanetNetworkPathParameters epanetParameters, IPolyline polyline)
        {
            const string no_locksideDemandZone = @"MainD";

            // {0} is the catchment ID column and {1} the excluded value. For a column named ZONE
            // this yields "(ZONE IS NOT NULL) AND (ZONE<>'MainD')", so catchments with no ID or
            // with that ID are never chosen.
            const string catchmentFilterTpl = "({0} IS NOT NULL) AND ({0}<>'{1}')";
            IFogElement catchmentElement = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            // A copy is projected into the catchments' spatial reference so the intersect test
            // compares geometries in one coordinate system without changing the merged path.
            IGeometry geom = GeometryUtils.Project(polyline.CreateCopy(), catchmentElement.ESRISpatialReference);

            IFogField catchmentIdField = catchmentElement.Fields[StructureConstants.Catchments.CATCHMENT_ID];
            // The filter combines the attribute clause with an intersect test against the whole
            // path, and it requests the catchment ID field in its field list.
            ISpatialFilter spatialFilter = GdbUtils   // This and following logic based on AssignNewPipeToDemandZoneGeometrically(...)
                .CreateSpatialFilter(FOGCursor.MakeFieldsList(catchmentElement, true, true, catchmentIdField.InternalName),
                String.Format(catchmentFilterTpl, catchmentIdField.ESRIName, no_locksideDemandZone),
                geom, catchmentElement.Fields.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);

            using (FOGCursor catchmentCursor = FOGCursor.MakeSearchCursor(catchmentElement.ESRIFeatureClass, spatialFilter, true))
            {
                // When the path crosses several catchments, the first one the cursor returns with
                // a non-empty shape wins. If none match, CatchmentId stays unchanged and
                // CreatePipe later falls back to the per-pipe midpoint lookup.
                foreach (var catchmentFeature in catchmentCursor.Features)
                {
                    if (!catchmentFeature.Shape.IsNullOrEmpty())
                    {
                        String value = (string)GdbUtils.GetRowValue(catchmentFeature, catchmentIdField.ESRIIndex);
                        epanetParameters.CatchmentId = value;
                        break;
                    }
                }
            }

            // The spatial filter and projected geometry are COM objects, so they are released
            // explicitly after the cursor has been disposed.
            CommonUtils.ReleaseComObjects(spatialFilter, geom);
            spatialFilter = null;
            geom = null;
        }

        /// <summary>
        /// Returns the Epanet type that the casts in ShowDialogForCreatePipeNetwork rely on.
        /// </summary>
        protected override INewNetworkPathParameters CreateNewNetworkPathParameters()
        {
            return new NewEpanetNetworkPathParameters();
        }

        /// <summary>
        /// Returns the Epanet type that the casts in CreatePipe and OnPipeCreated rely on.
        /// </summary>
        protected override INewPipeParameters CreateNewPipeParameters()
        {
            return new NewEpanetPipeParameters();
        }

        protected override NetworkLevelsCalculator CreateLevelsCalculator(INewNetworkPathParameters parameters)
        {
            NetworkLevelsCalculator result = base.CreateLevelsCalculator(parameters);
            // The flag is set on every calculator the base class creates for this constructor.
            result.TopManholePipeBinding = true;
            return result;
        }

        protected override void CreatePipe(IFeatureBuffer featureBuffer, IFogElement pipeElement, INewPipeParameters parameters)
        {
            var epanetParameters = (INewEpanetPipeParameters)parameters;

            /*  required for network calculations */
            pipeElement.SetRowValue(featureBuffer, EpanetStructureConstants.Pipes.MANUAL_LENGTH, pipeElement.GetRowValue(featureBuffer, StructureConstants.Pipes.LENGTH));

            // A NaN value means "not supplied", so each status, diameter, roughness or slope value
            // is written only when its input is a real number.
            if (!double.IsNaN(epanetParameters.FromLevel))
            {
                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.FROM_STATUS, parameters.FromStatus);
            }
            if (!double.IsNaN(epanetParameters.ToLevel))
            {
                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.TO_STATUS, parameters.ToStatus);
            }
            if (!double.IsNaN(epanetParameters.InnerDiameter))
            {
                double innerDiameter = epanetParameters.InnerDiameter;
                // DIAMETER gets the inner diameter divided by 1000, while the nominal and inner
                // diameter fields keep the raw value; for example, 150 stores 0.15 in DIAMETER and
                // 150 in the other two.
                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.DIAMETER, innerDiameter / 1000);
                pipeElement.SetRowValue(featureBuffer, EpanetStructureConstants.Pipes.NOMINAL_DIAMETER, innerDiameter);
                pipeElement.SetRowValue(featureBuffer, EpanetStructureConstants.Pipes.INNER_DIAMETER, innerDiameter);
            }
            if (!double.IsNaN(epanetParameters.RoughnessCoefficient))
            {
                pipeElement.SetRowValue(featureBuffer, EpanetStructureConstants.Pipes.ROUGHNESS_COEFF, epanetParameters.RoughnessCoefficient);
            }
            if (!double.IsNaN(parameters.Slope))
            {
                // NOTE Setting pipe slope for created pipes must be done AFTER setting pipe obvert levels because
                //      calculations on slope value initialized for pipe object aren't triggered on downstream network objects.
                pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.SLOPE, parameters.Slope);
            }

            // A catchment chosen for the path is written with a lock value of 0. The geometric
            // fallback sets only the zone and leaves the lock field untouched.
            if (!String.IsNullOrEmpty(epanetParameters.CatchmentId))
            {
                featureBuffer.SetRowValue(pipeElement, EpanetStructureConstants.Pipes.DEMAND_ZONE, epanetParameters.CatchmentId);
                featureBuffer.SetRowValue(pipeElement, EpanetStructureConstants.Pipes.DEMAND_ZONE_LOCK, (short)0);
            }
            else
            {
                AssignNewPipeToDemandZoneGeometrically(featureBuffer, pipeElement);
            }
        }

        /// <summary>Set Demand Zone ID on new pipe row. Assigns the value geometrically by spatial query.</summary>
        /// <param name="featureBuffer">new pipe feature buffer</param>
        /// <param name="pipeElement">pipe dataset</param>
        private void AssignNewPipeToDemandZoneGeometrically(IFeatureBuffer featureBuffer, IFogElement pipeElement)
        {
            // Finds the zone from a single point halfway along the new pipe rather than from the
            // whole line. Rows with a null ID or the MainD ID are excluded; if no catchment
            // contains the point, the demand zone is not set.
            const string catchmentFilterTpl = "({0} IS NOT NULL) AND ({0}<>'{1}')";
            IFogElement catchmentElement = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            // The buffer's shape is copied before projection so that the pipe being inserted keeps
            // its own geometry and spatial reference.
            IGeometry geom = GeometryUtils.Project(featureBuffer.Shape.CreateCopy(), catchmentElement.ESRISpatialReference);
            // This point only serves as the output holder that QueryPoint fills.
            IPoint midPointOfCurve = GeometryUtils.CreatePoint(0, 0, catchmentElement.ESRISpatialReference);
            ((IPolyline)geom).QueryPoint(esriSegmentExtension.esriNoExtension, 0.5, true, midPointOfCurve);

            IFogField catchmentIdField = catchmentElement.Fields[StructureConstants.Catchments.CATCHMENT_ID];
            ISpatialFilter spatialFilter = GdbUtils
                .CreateSpatialFilter(FOGCursor.MakeFieldsList(catchmentElement, true, true, catchmentIdField.InternalName),
                                     String.Format(catchmentFilterTpl, catchmentIdField.ESRIName, "MainD"),
                                     midPointOfCurve, catchmentElement.Fields.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);

            using (FOGCursor catchmentCursor = FOGCursor.MakeSearchCursor(catchmentElement.ESRIFeatureClass, spatialFilter, true))
            {
                foreach (var catchmentFeature in catchmentCursor.Features)
                {
                    if (!catchmentFeature.Shape.IsNullOrEmpty())
                    {
                        String value = (string)GdbUtils.GetRowValue(catchmentFeature, catchmentIdField.ESRIIndex);
                        featureBuffer.SetRowValue(pipeElement, EpanetStructureConstants.Pipes.DEMAND_ZONE, value);
                        break;
                    }
                }
            }

            // The filter, point and projected copy are COM objects, so they are released
            // explicitly once the cursor is closed.
            CommonUtils.ReleaseComObjects(spatialFilter, midPointOfCurve, geom);
        }

        /// <summary>
        /// Runs after the pipe row exists. Manhole and pipe updates happen only when both end
        /// levels or an inner diameter were supplied, and structure co-creation depends only on the
        /// pipe type.
        /// </summary>
        protected override void OnPipeCreated(int oid, IFogElement pipeElement, INewPipeParameters parameters)
        {
            var epanetParameters = (INewEpanetPipeParameters)parameters;
            // Both ends must be set; a FromLevel of 12.3 with a NaN ToLevel gives false, so no
            // manhole elevation is touched.
            bool hasLevels = !double.IsNaN(parameters.FromLevel) && !double.IsNaN(parameters.ToLevel);
            bool hasInnerDiameter = !double.IsNaN(epanetParameters.InnerDiameter);

            if (hasLevels || hasInnerDiameter)
            {   /* new pipe in object group */
                IFogObjectGroup pipeGroup = Structure.ObjectGroupFactory.GetGroup(StructureConstants.Pipes.ELEMENT_NAME);
                IFogObject pipeObject = pipeGroup.GetObject(oid);
                // Returning here also skips CoCreateStructureObject, so no pump or valve is made
                // for this pipe.
                if (pipeObject == null)
                    return;   // indicates serious error

                IList<IFogObject> upDownManholeObjects = pipeObject.GetAssociatedObjects(StructureConstants.Manholes.ELEMENT_NAME);

                if (hasLevels)
                {
                    // These values are read back from the stored pipe object rather than from the
                    // parameters.
                    double startLevel = Convert.ToDouble(pipeObject.GetValue(StructureConstants.Pipes.FROM_LEVEL));
                    double endLevel = Convert.ToDouble(pipeObject.GetValue(StructureConstants.Pipes.TO_LEVEL));
                    short startStatus = Convert.ToInt16(pipeObject.GetValue(StructureConstants.Pipes.FROM_STATUS));
                    short endStatus = Convert.ToInt16(pipeObject.GetValue(StructureConstants.Pipes.TO_STATUS));
                    string startManholeId = (string)pipeObject.GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID);
                    string endManholeId = (string)pipeObject.GetValue(StructureConstants.Pipes.TO_MANHOLE_ID);

                    foreach (var upDownManholeObject in upDownManholeObjects)
                    {
                        // A manhole is matched to a pipe end by ID. Its elevation and elevation
                        // status are written only while the elevation is null, so values already
                        // set on existing manholes are never overwritten.
                        if (upDownManholeObject.ID == startManholeId)
                        {   /* manhole obverts already set but no ground elevation */
                            if (upDownManholeObject.GetValue(EpanetStructureConstants.Manholes.ELEVATION) == null)
                            {   /* we don't reset already set ground elev after initial creation */
                                upDownManholeObject.SetValue(EpanetStructureConstants.Manholes.ELEVATION, startLevel);
                                upDownManholeObject.SetValue(EpanetStructureConstants.Manholes.ELEVATION_STATUS, startStatus);
                            }
                        }
                        else if (upDownManholeObject.ID == endManholeId)
                        {   /* manhole obverts already set */
                            if (upDownManholeObject.GetValue(EpanetStructureConstants.Manholes.ELEVATION) == null)
                            {   /* we don't reset already set ground elev after initial creation */
                                upDownManholeObject.SetValue(EpanetStructureConstants.Manholes.ELEVATION, endLevel);
                                upDownManholeObject.SetValue(EpanetStructureConstants.Manholes.ELEVATION_STATUS, endStatus);
                            }
                        }
                    }
                }

                double? bottomObvert;
                // Each end elevation is taken from its manhole's current ELEVATION, which may have
                // just been filled above; a null elevation is passed on as null. The two checks
                // are independent, so a manhole that is both the from and the to manhole updates
                // both ends.
                if (hasInnerDiameter && pipeObject is IEpanetPipeObject)
                {   /* new pipe in object group */
                    foreach (var upDownManholeObject in upDownManholeObjects)
                    {
                        bottomObvert = FogValuesConverter.ToNullableDouble(upDownManholeObject.GetValue(EpanetStructureConstants.Manholes.ELEVATION));

                        if ((string)pipeObject.GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID) == upDownManholeObject.ID)
                        {
                            // pipe start end
                            ((IEpanetPipeObject)pipeObject).UpdateFromElevation(bottomObvert);
                        }
                        if ((string)pipeObject.GetValue(StructureConstants.Pipes.TO_MANHOLE_ID) == upDownManholeObject.ID)
                        {
                            // pipe end
                            ((IEpanetPipeObject)pipeObject).UpdateToElevation(bottomObvert);
                        }
                    }
                }
                if (pipeObject != null)
                {
                    // Persists the pipe changes and then disposes the loaded objects.
                    StoreAndReleaseAll(pipeObject);
                }
            }

            // A negative type skips co-creation; non-negative types other than Pump or
            // ControlValve reach the method but create nothing.
            if (parameters.Type >= 0)
            {
                CoCreateStructureObject(oid, parameters);
            }
        }

        /// <summary>
        /// The pipe is stored first, because DisposeAllFogObjects then disposes every object the
        /// factory holds, not only this pipe, and runs only while a project is open.
        /// </summary>
        private void StoreAndReleaseAll(IFogObject pipeObject)
        {
            pipeObject.Group.StoreObject(pipeObject);
            if (CurrentProject != null)
                Structure.ObjectGroupFactory.DisposeAllFogObjects();
        }

        private void CoCreateStructureObject(int pipeOid, INewPipeParameters parameters)
        {
            short pipeType = parameters.Type;
            string structureElementName = null;
            // Only Pump and ControlValve map to a structure element; every other type leaves the
            // name null and the method does nothing.
            if (pipeType == (short)EpanetPipeStructureType.Pump)
                structureElementName = StructureConstants.Pumps.ELEMENT_NAME;
            else if (pipeType == (short)EpanetPipeStructureType.ControlValve)
                structureElementName = EpanetStructureConstants.ControlValves.ELEMENT_NAME;

            if (structureElementName != null)
            {
                IFogObjectGroup pipeGroup = Structure.ObjectGroupFactory.GetGroup(StructureConstants.Pipes.ELEMENT_NAME);
                var pipeObject = pipeGroup.GetObject(pipeOid);    // NOTE we use already loaded pipe object
                if (pipeObject != null)
                {
                    IFogObjectGroup group = Structure.ObjectGroupFactory.GetGroup(structureElementName);
                    // The new structure object is created as a dependent of the pipe and stored in
                    // its own group right away.
                    IFogObject coCreatedObject = group.CreateNewDependentObject(pipeObject);
                    coCreatedObject.Group.StoreObject(coCreatedObject);
                }
                // Loaded objects are disposed whenever a structure element was resolved, even if
                // the pipe object could not be fetched.
                if (CurrentProject != null)
                    Structure.ObjectGroupFactory.DisposeAllFogObjects();
            }
        }

        /// <summary>
        /// Reads levels for the manholes listed in oidList, which is inserted verbatim into an IN
        /// clause; for example, "3,7,9" becomes "OBJECTID IN (3,7,9)" when the OID field has that
        /// name. The result is keyed by OID, and OIDs with no matching row are simply absent.
        /// </summary>
        protected override Dictionary<int, IManholeLevels> CollectExistingManholeLevels(IFogElement manholeElement, string oidList)
        {
            IFeatureClass manholeClass = manholeElement.ESRIFeatureClass;
            Dictionary<int, IManholeLevels> result = new Dictionary<int, IManholeLevels>();

            IQueryFilter filter = GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(manholeElement, true, false, 
                    StructureConstants.Manholes.TOP_LEVEL, StructureConstants.Manholes.TOP_STATUS, StructureConstants.Manholes.BOTTOM_LEVEL, StructureConstants.Manholes.BOTTOM_STATUS,
                    EpanetStructureConstants.Manholes.ELEVATION, EpanetStructureConstants.Manholes.ELEVATION_STATUS),
                String.Format("{0} IN ({1})", manholeClass.OIDFieldName, oidList));
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(manholeClass, filter, true))
            {
                EpanetManholeLevels level;
                foreach (IRow row in cursor.Rows)
                {
                    level = new EpanetManholeLevels();
                    level.TopLevel = manholeElement.GetNullableRowValue<double>(row, StructureConstants.Manholes.TOP_LEVEL);
                    level.BottomLevel = manholeElement.GetNullableRowValue<double>(row, StructureConstants.Manholes.BOTTOM_LEVEL);
                    level.Elevation = manholeElement.GetNullableRowValue<double>(row, EpanetStructureConstants.Manholes.ELEVATION);
                    // Null levels stay null, but a missing status defaults to Prediction so
                    // callers always get a status value.
                    level.TopStatus = manholeElement.GetNullableRowValue<fogMeasurementTypes>(row, StructureConstants.Manholes.TOP_STATUS) ?? fogMeasurementTypes.Prediction;
                    level.BottomStatus = manholeElement.GetNullableRowValue<fogMeasurementTypes>(row, StructureConstants.Manholes.BOTTOM_STATUS) ?? fogMeasurementTypes.Prediction;
                    level.ElevationStatus = manholeElement.GetNullableRowValue<fogMeasurementTypes>(row, EpanetStructureConstants.Manholes.ELEVATION_STATUS) ?? fogMeasurementTypes.Prediction;
                    result[row.OID] = level;
                }
            }
            return result;
        }

        protected override IManholeLevels CreateEmptyManholeLevels()
        {
            // Returns the Epanet levels type so that empty entries also carry the elevation
            // properties.
            return new EpanetManholeLevels();
        }
    }
}
