/*
 * Builds a FogAreaMergeTaskDefinition step by step. Call InitializeConstruction first to get an
 * empty definition, then AddNameFromRow for each area to register it as a component. Set
 * ComponentToKeep on the definition, then call AppendShapeAndParametersFromFeature for each
 * feature. That collects every shape into a geometry bag and, for the kept feature, its attribute
 * values. CompleteConstruction unions the collected shapes into a new polygon stored as
 * CommonGeometry. The bag takes the target area type's spatial reference on the first appended
 * shape, so TargetAreaType must be known by then. That is normally the case through
 * ComponentToKeep, which the append step also reads.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.ExportImport.Core;
using FOG.Project.Objects.Row;

namespace FOG.Project.Catchment.Construction.Merge
{
    public class FogAreaMergeTaskDefinitionConstructor : IDisposable
    {
        /// <summary>
        /// Null until the first shape is appended. All later features add into the same bag.
        /// </summary>
        private IGeometryCollection m_geometryBag;

        ~FogAreaMergeTaskDefinitionConstructor()
        {
            Dispose(false);
        }

        public FogAreaMergeTaskDefinition Definition { get; private set; }

        public void InitializeConstruction()
        {
            Definition = new FogAreaMergeTaskDefinition();
        }

        private void InitializeGeometryCollectorIfRequired()
        {
            if (m_geometryBag == null)
            {
                // Throws NullReferenceException if the definition has no target area type yet.
                m_geometryBag = new GeometryBagClass
                                {
                                    SpatialReference = Definition.TargetAreaType.Element.ESRISpatialReference
                                };
            }
        }

        public FogAreaMergeComponentItem AddNameFromRow(IFogRunoffSourceAreaType areaType, IRow row)
        {
            var element = areaType.Element;
            // A null ID value gives a null ID string. The row's OID becomes the object name's OID,
            // which the component groups use as their key.
            var name = element.GetRowValue(row, element.Fields.IDFieldName);
            var id = name != null ? name.ToString() : null;
            var objectName = element.FogObjectGroup.CreateObjectName(id, row.OID);
            var areaMergeComponentItem = new FogAreaMergeComponentItem(areaType, objectName);
            Definition.AddComponent(areaMergeComponentItem);
            return areaMergeComponentItem;
        }

        public void AppendShapeAndParametersFromFeature(IFogRunoffSourceAreaType areaType, IFeature feature)
        {
            InitializeGeometryCollectorIfRequired();
            // ShapeCopy gives the bag its own geometry. With both Missing arguments the shape is
            // appended at the end.
            m_geometryBag.AddGeometry(feature.ShapeCopy, ref GeometryUtils.Missing, ref GeometryUtils.Missing);
            AppendParametersFromFeature(areaType, feature);
        }

        protected virtual void AppendParametersFromFeature(IFogRunoffSourceAreaType areaType, IFeature feature)
        {
            // The kept component is matched by both area type and OID, since an OID alone only
            // identifies a row within its own feature class.
            if (areaType == Definition.TargetAreaType && feature.OID == Definition.ComponentToKeep.Name.OID)
            {
                Definition.ComponentToKeep.Parameters = CollectAllAttributesAsAreaParameters(areaType, (IFeatureBuffer)feature);
            }
        }

        public void CompleteConstruction()
        {
            // A new polygon is always assigned, so if no shape was appended CommonGeometry is an
            // empty polygon.
            Definition.CommonGeometry = new PolygonClass();
            if (m_geometryBag != null)
            {
                ((ITopologicalOperator) Definition.CommonGeometry).ConstructUnion((IEnumGeometry) m_geometryBag);
                // The bag is released once its shapes have been merged into the polygon.
                CommonUtils.ReleaseComObject(m_geometryBag);
            }
        }

        protected IFogAreaConstructionParameters CollectAllAttributesAsAreaParameters(IFogRunoffSourceAreaType areaType, IFeatureBuffer areaFeatureBuffer)
        {
            IFogAreaConstructionParameters areaParameters = new FogAreaConstructionParameters();
            var areaElement = areaType.Element;
            // The feature's ID value becomes the unique ID of the partial row buffer.
            areaParameters.CustomValues = new FogPartialRowBuffer(new StringUniqueRowId{Id = areaElement.GetRowValue<string>(areaFeatureBuffer, areaElement.Fields.IDFieldName)});
            // Each editable non-geometry field is copied by its index in the feature class. For
            // example, with fields OBJECTID, SHAPE and NAME, only index 2 is set, because the
            // object ID is not editable and the shape has a geometry definition.
            for (int i = 0; i < areaElement.ESRIFeatureClass.Fields.FieldCount; i++)
            {
                IField field = areaElement.ESRIFeatureClass.Fields.Field[i];
                if (field.Editable && field.GeometryDef == null)
                {
                    areaParameters.CustomValues[i] = GdbUtils.GetRowValue(areaFeatureBuffer, i);
                }
            }
            return areaParameters;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Finalization is suppressed before the bag is released so the finalizer does not
                // run afterwards.
                GC.SuppressFinalize(this);
                if (m_geometryBag != null)
                {
                    CommonUtils.ReleaseComObject(m_geometryBag);
                }
            }
            m_geometryBag = null;
        }
    }
}
