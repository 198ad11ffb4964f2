/*
 * Builds, for tests, the empty output feature class an intersection would produce, without running
 * any geoprocessing; both intersection overrides throw NotSupportedException.
 * CreateResultantFeatureClassForTest takes the one-class path when InnerClass is null and the
 * two-class path otherwise. For each input, geometry fields are skipped and the object ID field is
 * replaced by an integer "FID_" field named after the class. Other fields are cloned only under
 * the AllAttributes policy. The class is created in a scratch workspace under validated field
 * names, and each validated name is then mapped back to its source field name.
 */
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using System.Collections.Generic;
using Exception = System.Exception;

namespace FOG.Common.Utilities
{
    public class QuickIntersectionClassConstructorForTest : BaseQuickIntersectionClassConstructor, IQuickIntersectionClassConstructor
    {
        public override IFeatureClass CreateIntersection(IQueryFilter containerQueryFilter, IQueryFilter innerQueryFilter)
        {
            throw new System.NotSupportedException();
        }

        public override IFeatureClass CreateSelfIntersections(IQueryFilter containerQueryFilter)
        {
            throw new System.NotSupportedException();
        }

        public IFeatureClass CreateResultantFeatureClassForTest()
        {
            // A null InnerClass selects the self-intersection schema, built from the container
            // only.
            if (this.InnerClass == null)
            {
                return this.CreateResultantFeatureClass(this.ContainerClass).FeatureClass;
            }
            
            return this.CreateResultantFeatureClass(this.ContainerClass, this.InnerClass).FeatureClass;
        }

        #region Private Classes

        /// <summary>
        /// Carries the created class and the field mappings; both mappings start as empty
        /// SimpleFieldMapping objects.
        /// </summary>
        private class ResultClassContext
        {
            #region Constructor

            public ResultClassContext()
            {
                this.FirstMapping = new Mapping.SimpleFieldMapping();
                this.SecondMapping = new Mapping.SimpleFieldMapping();
            }

            #endregion
            
            #region Properties

            public IFeatureClass FeatureClass { get; set; }

            public IFogFieldMapping FirstMapping { get; set; }

            public IFogFieldMapping SecondMapping { get; set; }

            #endregion
        }

        #endregion

        private ResultClassContext CreateResultantFeatureClass(IFeatureClass featureClass)
        {
            var resultClassContext = new ResultClassContext();

            IFeatureWorkspace scratchWorkspace;

            using (ScratchWorkspaceProvider scratchWorkspaceProvider = new FileScratchWorkspaceProvider())
            {
                scratchWorkspace = scratchWorkspaceProvider.CreateWorkspace();
            }

            var allFields = new List<IField>();

            var fieldsToCopy = this.GetFieldsToExportToResult(featureClass);

            allFields.AddRange(fieldsToCopy.Fields);

            // The class always takes the fixed name "intersection", and its geometry type follows
            // OutputGeometryType and the input.
            var constructionResult = GdbUtils.CreateFeatureClassWithFullReport(
                (IWorkspace)scratchWorkspace,
                RESULT_FEATURE_CLASS_NAME,
                this.GetGeometryType(featureClass),
                GdbUtils.GetSpatialReference(featureClass),
                allFields);
            
            resultClassContext.FeatureClass = constructionResult.FeatureClass;

            // Mapping runs after creation because the validated names are only known from the
            // construction result.
            this.MapClassFields(fieldsToCopy, featureClass, constructionResult, resultClassContext);

            return resultClassContext;
        }

        /// <summary>
        /// Output fields are the first class's fields followed by the second's; geometry type and
        /// spatial reference come from the first class only.
        /// </summary>
        private ResultClassContext CreateResultantFeatureClass(IFeatureClass featureClass1, IFeatureClass featureClass2)
        {
            var resultClassContext = new ResultClassContext();

            IFeatureWorkspace scratchWorkspace;

            using (ScratchWorkspaceProvider scratchWorkspaceProvider = new FileScratchWorkspaceProvider())
            {
                scratchWorkspace = scratchWorkspaceProvider.CreateWorkspace();
            }

            var allFields = new List<IField>();

            var fieldsToCopy1 = this.GetFieldsToExportToResult(featureClass1);
            var fieldsToCopy2 = this.GetFieldsToExportToResult(featureClass2);

            allFields.AddRange(fieldsToCopy1.Fields);
            allFields.AddRange(fieldsToCopy2.Fields);

            var constructionResult = GdbUtils.CreateFeatureClassWithFullReport(
                (IWorkspace)scratchWorkspace,
                RESULT_FEATURE_CLASS_NAME,
                this.GetGeometryType(featureClass1),
                GdbUtils.GetSpatialReference(featureClass1),
                allFields);
            
            resultClassContext.FeatureClass = constructionResult.FeatureClass;
            
            this.MapClassFields(fieldsToCopy1, featureClass1, constructionResult, resultClassContext);
            this.MapClassFields(fieldsToCopy2, featureClass2, constructionResult, resultClassContext);
            
            return resultClassContext;
        }

        /// <summary>
        /// Fields[i] and Indices[i] describe one pair: the field as written to the output and its
        /// position in the source. The source name is therefore read by index, e.g. source
        /// "OBJECTID" in class "Parcels" is created as "FID_Parcels", and the validated name of
        /// that field is mapped back to "OBJECTID".
        /// </summary>
        private void MapClassFields(FieldsToCopy fieldsCopy, IFeatureClass sourceClass, FeatureClassConstructionResult constructionResult, ResultClassContext resultContext)
        {
            int pairsCount = fieldsCopy.Indices.Count;

            for (int i = 0; i < pairsCount; i++)
            {
                string initialName = sourceClass.Fields.get_Field(fieldsCopy.Indices[i]).Name;

                // The lookup uses the name before validation; an empty result means the field
                // cannot be matched, which aborts the build.
                string mappedName = constructionResult.FindNextValidatedName(fieldsCopy.Fields[i].Name);

                if (string.IsNullOrEmpty(mappedName))
                {
                    throw new Exception("Can't find field after validation");
                }

                resultContext.FirstMapping.Map(mappedName, initialName);
            }

        }

        #region private methods
        /// <summary>
        /// InputFeatures keeps the input class's shape type, while Lines and Points force polyline
        /// or point output; any other value throws.
        /// </summary>
        private esriGeometryType GetGeometryType(IFeatureClass inputClass)
        {
            switch (this.OutputGeometryType)
            {
                case QuickIntersectionOutputGeometry.InputFeatures:
                    return inputClass.ShapeType;
                case QuickIntersectionOutputGeometry.Lines:
                    return esriGeometryType.esriGeometryPolyline;
                case QuickIntersectionOutputGeometry.Points:
                    return esriGeometryType.esriGeometryPoint;
                default:
                    throw new Exception("Invalid geometry type");
            }
        }

        private FieldsToCopy GetFieldsToExportToResult(IFeatureClass featureClass)
        {
            var fieldsCopy = new FieldsToCopy();

            for (int i = 0; i < featureClass.Fields.FieldCount; i++)
            {
                IField field = featureClass.Fields.get_Field(i);

                // Geometry fields are left out because the created class gets its own shape field.
                if (field.Type == esriFieldType.esriFieldTypeGeometry)
                {
                    continue;
                }

                if (field.Type == esriFieldType.esriFieldTypeOID)
                {
                    // The object ID cannot be copied as an OID, so it becomes an ordinary integer
                    // field named after the class, matching GetOidFieldName.
                    string oidFieldName = string.Format(FID_FIELD_NAME_PATTERN, GdbUtils.GetFeatureClassName(featureClass));

                    field = GdbUtils.CreateField(
                        oidFieldName,
                        oidFieldName,
                        esriFieldType.esriFieldTypeInteger,
                        8,
                        0,
                        true);

                    // Added whatever the policy, so the OnlyFid policy still keeps one FID field
                    // per input.
                    fieldsCopy.Add(field, i);
                    continue;
                }
               
                if (this.AttributeJoiningPolicy == QuickIntersectionAttributes.AllAttributes)
                {
                    // Non-ID fields are cloned so the new class does not share field objects with
                    // the source; under the OnlyFid policy they are skipped.
                    fieldsCopy.Add((IField)((IClone)field).Clone(), i);
                }
            }

            return fieldsCopy;
        }

        /// <summary>
        /// Keeps two parallel lists that Add extends together, so a field and its source index
        /// always sit at the same position.
        /// </summary>
        private class FieldsToCopy
        {
            public FieldsToCopy()
            {
                this.Fields = new List<IField>();
                this.Indices = new List<int>();
            }

            public IList<IField> Fields { get; private set; }

            public IList<int> Indices { get; private set; }

            public void Add(IField field, int index)
            {
                this.Fields.Add(field);
                this.Indices.Add(index);
            }
        }

        #endregion
    }
}
