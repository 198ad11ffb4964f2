namespace FOG.Common
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;

    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.DataSourcesFile;
    using ESRI.ArcGIS.DataSourcesRaster;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;

    using FOG.Common.ArcGisSystem;
    using FOG.Common.Properties;
    using FOG.Common.Utilities;
    using FOG.Interfaces;

    using IRow = ESRI.ArcGIS.Geodatabase.IRow;
    using Path = System.IO.Path;

    #endregion

    /// <summary>
    /// The gdb utils.
    /// </summary>
    public static class GdbUtils
    {
        /// <summary>
        /// The max safe singleband grid file name length.
        /// URL: http://edndoc.esri.com/arcsde/9.1/sql_reference/grid.htm
        /// </summary>
        public const int MAX_SAFE_SINGLEBAND_GRID_FILE_NAME_LENGTH = 9;

        #region Static Fields

        /// <summary>
        /// The query filter pool.
        /// </summary>
        private static readonly SimpleQueryFilterPool QueryFilterPool = new SimpleQueryFilterPool();

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Creates a new table with it's name or opens an already existing one.
        /// </summary>
        /// <param name="workspace">
        /// The workspace in which the table will be created or opened.
        /// </param>
        /// <param name="tableName">
        /// Indicates the name of the new table or of the existing one that will be opened.
        /// </param>
        /// <returns>
        /// Returns the new created table or the one with opened from workspace.
        /// </returns>
        public static ITable CreateOrOpenTable(IWorkspace workspace, string tableName)
        {
            if (workspace == null || string.IsNullOrEmpty(tableName))
            {
                return null;
            }

            var featWorkspace = (IFeatureWorkspace)workspace;
            var ws2 = workspace as IWorkspace2;
            if (ws2 == null)
            {
                throw new ArgumentOutOfRangeException("workspace", @"Item doesn't implement IWorkspace2");
            }
            // Only a table with this exact name is reused. A feature class with the same name is
            // not.
            if (ws2.NameExists[esriDatasetType.esriDTTable, tableName])
            {
                return featWorkspace.OpenTable(tableName);
            }

            return CreateTable(workspace, tableName);
        }

        /// <summary>
        /// Creates a new table with it's name.
        /// </summary>
        /// <param name="workspace">
        ///  The workspace in which the table will be created.
        /// </param>
        /// <param name="tableName">
        /// Indicates the name of the new table.
        /// </param>
        /// <returns>
        /// Returns the new created table.
        /// </returns>
        public static ITable CreateTable(IWorkspace workspace, string tableName)
        {
            if (workspace == null || string.IsNullOrEmpty(tableName))
            {
                return null;
            }

            IObjectClassDescription ocd = new ObjectClassDescriptionClass();
            IFields fields = ocd.RequiredFields;
            // The plain object CLSID gives a non-spatial table with only the required fields.
            UID clsid = new UIDClass { Value = @"esriGeoDatabase.Object" };

            return ((IFeatureWorkspace)workspace).CreateTable(tableName, fields, clsid, null, string.Empty);
        }

        /// <summary>
        /// Creates a new feature class with it's name or opens an already existing one.
        /// </summary>
        /// <param name="workspace">
        ///    The workspace in which the feature class will be created.
        ///   </param>
        /// <param name="featureClassName">
        /// Indicates the name of the new feature class.
        /// </param>
        /// <param name="shapeType">
        /// Specifies the shape type that the feature class will be have.
        /// </param>
        /// <param name="spatialReference">
        /// Specifies the spatial reference object which should be assigned to the feature class.
        /// </param>
        /// <returns>
        /// Returns the new created feature class.
        /// </returns>
        public static IFeatureClass CreateOrOpenFeatureClass(
            IWorkspace workspace, string featureClassName, esriGeometryType shapeType, ISpatialReference spatialReference)
        {
            // A null workspace with a non-null name returns null. A null workspace with a null
            // name falls through and throws below.
            if (workspace == null && featureClassName != null)
            {
                return null;
            }

            if (workspace == null)
            {
                throw new InvalidOperationException("Workspace can't be null");
            }

            var featWorkspace = (IFeatureWorkspace)workspace;
            // Cast to IWorkspace2 throws if the workspace does not support NameExists.
            if (((IWorkspace2)workspace).NameExists[esriDatasetType.esriDTFeatureClass, featureClassName])
            {
                return featWorkspace.OpenFeatureClass(featureClassName);
            }

            return CreateFeatureClass(workspace, featureClassName, shapeType, spatialReference);
        }

        /// <summary>
        /// Creates a new feature class with it's name.
        /// </summary>
        /// <param name="workspace">
        /// The workspace in which the feature class will be created.
        /// </param>
        /// <param name="featureClassName">
        /// Indicates the name of the new feature class.
        /// </param>
        /// <param name="shapeType">
        /// Specifies the shape type that the feature class will be have.
        /// </param>
        /// <param name="spatialReference">
        /// Specifies the spatial reference object which should be assigned to the feature class.
        /// </param>
        /// <returns>
        /// Returns the new created feature class.
        /// </returns>
        public static IFeatureClass CreateFeatureClass(
            IWorkspace workspace, string featureClassName, esriGeometryType shapeType, ISpatialReference spatialReference)
        {
            return CreateFeatureClass(workspace, featureClassName, shapeType, spatialReference, null);
        }

        /// <summary>
        /// Creates a new feature class with it's name.
        /// </summary>
        /// <param name="workspace">
        /// The workspace in which the feature class will be created.
        /// </param>
        /// <param name="featureClassName">
        /// Indicates the name of the new feature class.
        /// </param>
        /// <param name="shapeType">
        /// Specifies the shape type that the feature class will be have.
        /// </param>
        /// <param name="spatialReference">
        /// Specifies the spatial reference object which should be assigned to the feature class.
        /// </param>
        /// <param name="additionalFields">
        /// Specifies additional fields that should be added to the new created feature class.
        /// </param>
        /// <returns>
        /// Returns the new created feature class.
        /// </returns>
        public static IFeatureClass CreateFeatureClass(
            IWorkspace workspace, string featureClassName, esriGeometryType shapeType, ISpatialReference spatialReference, IEnumerable<IField> additionalFields)
        {
            FeatureClassConstructionResult constructionResult = CreateFeatureClassWithFullReport(
                workspace, featureClassName, shapeType, spatialReference, additionalFields);

            return constructionResult.FeatureClass;
        }

        /// <summary>
        /// Get the same default scratchWorkspace as ArcGIS internal. Important when creating featuredataset in this gdb
        /// because of maxfieldcount and fieldsize issues.
        /// </summary>
        public static IWorkspace DefaultScratchWorkspace
        {
            get
            {
                return WorkspaceFactoryContext.Default.GetOrCreateScratchWorkspaceFactory().DefaultScratchWorkspace;
            }
        }

        /// <summary>
        /// The create scratch workspace (a unique new scratch workspace is always created and returned).
        /// </summary>
        /// <returns>
        /// The <see cref="IWorkspace"/>.
        /// </returns>
        public static IWorkspace GetNewScratchWorkspace
        {
            get
            {
                return WorkspaceFactoryContext.Default.GetOrCreateScratchWorkspaceFactory().CreateNewScratchWorkspace();
            }
        }

        /// <summary>
        /// Creates a new feature class with it's name.
        /// </summary>
        /// <param name="workspace">
        /// The workspace in which the feature class will be created.
        /// </param>
        /// <param name="featureClassName">
        /// Indicates the name of the new feature class.
        /// </param>
        /// <param name="shapeType">
        /// Specifies the shape type that the feature class will be have.
        /// </param>
        /// <param name="spatialReference">
        /// Specifies the spatial reference object which should be assigned to the feature class.
        /// </param>
        /// <param name="additionalFields">
        /// Specifies additional fields that should be added to the new created feature class.
        /// </param>
        /// <returns>
        /// Returns the new created feature class.
        /// </returns>
        public static FeatureClassConstructionResult CreateFeatureClassWithFullReport(
            IWorkspace workspace, string featureClassName, esriGeometryType shapeType, ISpatialReference spatialReference, IEnumerable<IField> additionalFields)
        {
            // When both workspace and name are null, execution continues and fails at the cast to
            // IFeatureWorkspace.
            if (workspace == null && featureClassName != null)
            {
                return null;
            }

            /////////////////////////////////////////////////////////////////////////
            // Since workspace IS NOT null we create the fields for  the new feature class.
            // Create new result object which might contain problems with the field renamings that 
            // might be done later.
            /////////////////////////////////////////////////////////////////////////
            var result = new FeatureClassConstructionResult();

            /////////////////////////////////////////////////////////////////////////
            //// Get the class id for the UID, it will be needed for a parameter at the 
            //// CreateFeatureClass method of IFeatureWorkspace.
            /////////////////////////////////////////////////////////////////////////
            UID clsidFeature = new UIDClass { Value = @"esriGeoDatabase.Feature" };

            /////////////////////////////////////////////////////////////////////////
            //// Object class description provides required fields for the 
            //// feature class: shapefield and the name of the oid field. 
            /////////////////////////////////////////////////////////////////////////
            IObjectClassDescription ocd = new FeatureClassDescriptionClass();

            /////////////////////////////////////////////////////////////////////////
            //// This method provides all required Fields for creating a new feature class
            /////////////////////////////////////////////////////////////////////////
            IFields fields = ocd.RequiredFields;

            /////////////////////////////////////////////////////////////////////////
            //// Search for the shapefield in the required fields 
            //// in order to add the properties given as parameters to the new created feature class.
            /////////////////////////////////////////////////////////////////////////
            string shapeFieldName = string.Empty;
            for (int index = 0; index < fields.FieldCount; index++)
            {
                IField field = fields.Field[index];
                if (field.Type == esriFieldType.esriFieldTypeGeometry)
                {
                    shapeFieldName = field.Name;
                    ////////////////////////////////////////////////////////////
                    //// Set up the feature class with the information from the required fields
                    //// and information from the given parameters.
                    ////////////////////////////////////////////////////////////
                    var fieldEdit = (IFieldEdit)field;
                    // The shape field gets the requested geometry type and spatial reference. The
                    // other required fields are left as they are.
                    IGeometryDefEdit geomDef = new GeometryDefClass { GeometryType_2 = shapeType, SpatialReference_2 = spatialReference };
                    fieldEdit.GeometryDef_2 = (IGeometryDef)geomDef;

                    ////////////////////////////////////////////////////////////
                    //// Assume that there exists just one geometry field therefore it's possible to stop at this point.
                    ////////////////////////////////////////////////////////////
                    break;
                }
            }

            /////////////////////////////////////////////////////////////////////////
            //// At this point we add any other field to the required feature class fields that
            //// should be added. This is an optional parameter.
            /////////////////////////////////////////////////////////////////////////
            if (additionalFields != null)
            {
                foreach (IField field in additionalFields)
                {
                    ((IFieldsEdit)fields).AddField(field);
                }
            }

            /////////////////////////////////////////////////////////////////////////
            //// Validates the fields that should be used for the new feature class to be created.
            //// It will possibly change names of the fields that aren't valid for the workspace.
            /////////////////////////////////////////////////////////////////////////
            IFields correctedFields = ValidateFields(workspace, fields);

            /////////////////////////////////////////////////////////////////////////
            //// After Validating the fields maybe it's needed to rename fields 
            //// that aren't valid for the new feature class that should be created.
            /////////////////////////////////////////////////////////////////////////
            result.AddRenamings(fields, correctedFields);


            /////////////////////////////////////////////////////////////////////////
            //// At last a new feature class with the given properties is created and returned.
            /////////////////////////////////////////////////////////////////////////
            var pFeatWorkspace = (IFeatureWorkspace)workspace;
            // correctedFields may have renamed fields. result records the renamings so callers can
            // map the original names.
            result.FeatureClass = pFeatWorkspace.CreateFeatureClass(
                featureClassName, correctedFields, clsidFeature, null, esriFeatureType.esriFTSimple, shapeFieldName, string.Empty);
            return result;
        }

        /// <summary>
        /// This method validates a fieldset and returns a valid fieldset.
        ///
        /// This method might rename fields being duplicates, Oschema fields and reserved keywords that are
        /// used by db engines.
        /// </summary>
        /// <param name="workspace">
        /// The workspace which shall afterwards contain the new fieldset. It's needed for the validation
        /// because of different field requirements from different db engines.
        /// </param>
        /// <param name="fields">
        /// Specifies the fields that are checked.
        /// </param>
        /// <returns>
        /// A valid fieldset which might be containing new names compared to the fieldset provided as parameter.
        /// </returns>
        public static IFields ValidateFields(IWorkspace workspace, IFields fields)
        {
            IFieldChecker fieldchecker = new FieldCheckerClass { ValidateWorkspace = workspace };
            IFields validatedFields;
            IEnumFieldError errorFields;
           
            // The validated set is returned even when errors are reported. Errors are only traced.
            fieldchecker.Validate(fields, out errorFields, out validatedFields);

            if (errorFields != null)
            {
                IFieldError fieldError;
                while ((fieldError = errorFields.Next()) != null)
                {
                    // The error index refers to the input field set, not the validated one.
                    IField field = fields.Field[fieldError.FieldIndex];
                    System.Diagnostics.Trace.WriteLine(string.Format("Field: \"{0}\" Error: {1}", field.Name, fieldError.FieldError));
                }
            }

            return validatedFields;
        }

        /// <summary>
        /// Creates and returns a new field which can be afterwards added to
        /// a table.
        /// </summary>
        /// <param name="name">
        /// The name of the new field.
        /// </param>
        /// <param name="aliasName">
        /// The alias or full name of the field.
        /// </param>
        /// <param name="fieldType">
        /// The type of the field that shall be created.
        /// </param>
        /// <param name="fieldLength">
        /// The length of the field that shall be created.
        /// </param>
        /// <param name="defaultValue">
        /// The default value for the field if no value is provided.
        /// Note: Pass DbNull.Value if you want to define DbNull as your default value.
        /// </param>
        /// <param name="isNullable">
        /// Indicates whether the field may contain null values.
        /// </param>
        /// <returns>
        /// Returns the new created field.
        /// </returns>
        public static IField CreateField(string name, string aliasName, esriFieldType fieldType, int fieldLength, object defaultValue, bool isNullable)
        {
            IFieldEdit field = new FieldClass();
            field.Name_2 = name;
            field.AliasName_2 = aliasName;
            field.Type_2 = fieldType;
            field.Length_2 = fieldLength;
            field.DefaultValue_2 = defaultValue;
            field.IsNullable_2 = isNullable;
            return field;
        }

        /// <summary>
        /// The table.
        /// </summary>
        /// <param name="table">
        /// The table.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="aliasName">
        /// The alias name.
        /// </param>
        /// <param name="fieldType">
        /// The field type.
        /// </param>
        /// <param name="fieldLength">
        /// The field length.
        /// </param>
        /// <param name="defaultValue">
        /// The default value.
        /// </param>
        /// <param name="isNullable">
        /// The is nullable.
        /// </param>
        public static void CreateAndAddField(
            ITable table, string name, string aliasName, esriFieldType fieldType, int fieldLength, object defaultValue, bool isNullable)
        {
            if (table == null)
            {
                return;
            }

            var field = CreateField(name, aliasName, fieldType, fieldLength, defaultValue, isNullable);
            // A field whose name already exists is left unchanged, even if its type or length
            // differ.
            if (table.FindField(field.Name) < 0)
            {
                table.AddField(field);
            }
        }

        /// <summary>
        /// The create and add field.
        /// </summary>
        /// <param name="table">
        /// The table.
        /// </param>
        /// <param name="fieldPrototype">
        /// The field prototype.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when the argument is null.
        /// </exception>
        public static void CreateAndAddField(ITable table, IField fieldPrototype)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            if (fieldPrototype == null)
            {
                throw new ArgumentNullException("fieldPrototype");
            }

            var field = CreateField(
                fieldPrototype.Name,
                fieldPrototype.AliasName,
                fieldPrototype.Type,
                fieldPrototype.Length,
                fieldPrototype.DefaultValue,
                fieldPrototype.IsNullable);

            // As above, an existing field of the same name is kept and the prototype is ignored.
            if (table.FindField(field.Name) < 0)
            {
                table.AddField(field);
            }
        }

        /// <summary>
        /// Get the spatial reference of the feature class.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class, for which the Spatial Reference is going to be obtain.
        /// </param>
        /// <returns>
        /// An <paramref name="featureClass"/> containing the Spatial Reference, if it is found. Otherwise it returns null.
        /// </returns>
        public static ISpatialReference GetSpatialReference(this IFeatureClass featureClass)
        {
            if (featureClass is IGeoDataset)
            {
                var geoDataset = featureClass as IGeoDataset;
                return geoDataset.SpatialReference;
            }

            return null;
        }

        /// <summary>
        /// The get spatial reference.
        /// </summary>
        /// <param name="featureLayer">
        /// The feature layer.
        /// </param>
        /// <returns>
        /// The <see cref="ISpatialReference"/>.
        /// </returns>
        public static ISpatialReference GetSpatialReference(IGeoFeatureLayer featureLayer)
        {
            if (featureLayer is IGeoDataset)
            {
                var geoDataset = featureLayer as IGeoDataset;
                return geoDataset.SpatialReference;
            }

            return null;
        }

        /// <summary>
        /// Get the full envelope of the feature class, by iterating through all feature of the feature class.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <returns>
        /// Returns the common aggreated envelope.
        /// </returns>
        public static IEnvelope GetCommonEnvelope(IFeatureClass featureClass)
        {
            return GetCommonEnvelope(featureClass, null);
        }

        /// <summary>
        /// Get the full envelope of the feature class belonging to the desired features by using an
        /// IQueryFilter.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <param name="queryFilter">
        /// The query Filter which should be used.
        /// </param>
        /// <returns>
        /// Returns the common aggreated envelope.
        /// </returns>
        public static IEnvelope GetCommonEnvelope(IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            IEnvelope envelopeResult = null;
            if (featureClass != null)
            {
                using (var searchCursor = FOGCursor.MakeSearchCursor(featureClass, queryFilter, true))
                {
                    foreach (IFeature feature in searchCursor.Features)
                    {
                        IGeometry featureShape = feature.Shape;
                        if (!GeometryUtils.IsNullOrEmpty(featureShape))
                        {
                            IEnvelope featureEnv = featureShape.Envelope;
                            if (envelopeResult == null)
                            {
                                // The envelope is copied because Union changes it in place and the
                                // feature's envelope belongs to a recycled feature.
                                envelopeResult = GeometryUtils.CreateCopy(featureEnv);
                            }
                            else
                            {
                                envelopeResult.Union(featureEnv);
                            }
                        }
                    }
                }
            }

            // The result is null when no feature has a non-empty shape.
            return envelopeResult;
        }

        /// <summary>
        /// The get common envelope for selected features.
        /// </summary>
        /// <param name="featureLayer">
        /// The feature Layer.
        /// </param>
        /// <param name="queryFilter">
        /// The query Filter which should be used.
        /// </param>
        /// <returns>
        /// The <see cref="IEnvelope"/>.
        /// </returns>
        public static IEnvelope GetCommonEnvelopeForSelectedFeatures(IFeatureLayer featureLayer, IQueryFilter queryFilter)
        {
            IEnvelope envelopeResult = null;
            if (featureLayer != null)
            {
                using (var searchCursor = FOGCursor.MakeSearchCursor(featureLayer, queryFilter, true, CursorOptions.SearchSelection))
                {
                    foreach (IFeature feature in searchCursor.Features)
                    {
                        IGeometry featureShape = feature.Shape;
                        if (!GeometryUtils.IsNullOrEmpty(featureShape))
                        {
                            IEnvelope featureEnv = featureShape.Envelope;
                            if (envelopeResult == null)
                            {
                                // The envelope is copied for the same reason: Union works in place
                                // on a recycled feature.
                                envelopeResult = GeometryUtils.CreateCopy(featureEnv);
                            }
                            else
                            {
                                envelopeResult.Union(featureEnv);
                            }
                        }
                    }
                }
            }

            return envelopeResult;
        }

        /// <summary>
        /// Returns an IEnumGeometry containing all geometries of features of the feature class. Optionally the query filter IQueryFilter
        /// can be used to get the geometries of the appropriate features.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class which contains the features that shall be returned as IEnumGeometry.
        /// </param>
        /// <param name="queryFilter">
        /// The IQueryFilter that should define which features of the feature class shall be used.
        /// </param>
        /// <returns>
        /// An enumeration of all geometries that were contained by the feature class.
        /// </returns>
        public static IEnumGeometry GetGeometriesAsGeometryBag(this IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            try
            {
                IEnumGeometryBind enumFeatureGeometryBind;
                if (featureClass != null)
                {
                    enumFeatureGeometryBind = new EnumFeatureGeometryClass();
                    enumFeatureGeometryBind.BindGeometrySource(queryFilter, featureClass);
                    var geometryFactory = (IGeometryFactory)GeometryUtils.GetGeometryEnvironment();
                    // The factory builds a geometry bag from the bound source. On any failure, the
                    // catch below rebuilds the bag by iterating a cursor.
                    IGeometry createdGeometry = geometryFactory.CreateGeometryFromEnumerator((IEnumGeometry)enumFeatureGeometryBind);
                    return createdGeometry as IEnumGeometry;
                }
            }
            catch (Exception)
            {
                // This is the fallback path. The search uses the same filter, so the result
                // matches the primary path.
                using (var searchCursor = FOGCursor.MakeSearchCursor(featureClass, queryFilter, true))
                {
                    return GetGeometriesAsGeometryBag(searchCursor);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a
        ///  containing all geometries of features of the feature class. Optionally the query filter IQueryFilter
        /// can be used to get the geometries of the appropriate features.
        /// </summary>
        /// <param name="selectionSet">
        /// The <paramref name="selectionSet"/> for which the geometry bag is going to be created.
        /// </param>
        /// <param name="queryFilter">
        /// The IQueryFilter that should define which features of the feature class shall be used.
        /// </param>
        /// <returns>
        /// An IEnumGeometry containing the enumeration of all geometries that were contained by the feature class.
        /// </returns>
        public static IEnumGeometry GetGeometriesAsGeometryBag(ISelectionSet selectionSet, IQueryFilter queryFilter)
        {
            try
            {
                IEnumGeometryBind enumFeatureGeometryBind;
                if (selectionSet != null)
                {
                    enumFeatureGeometryBind = new EnumFeatureGeometryClass();
                    enumFeatureGeometryBind.BindGeometrySource(queryFilter, selectionSet);
                    var geometryFactory = (IGeometryFactory)GeometryUtils.GetGeometryEnvironment();
                    IGeometry createdGeometry = geometryFactory.CreateGeometryFromEnumerator((IEnumGeometry)enumFeatureGeometryBind);

                    /////////////////////////////////////////////////////////////////////////
                    /// Return the content of the object created in the ArcGIS Object Model,
                    /// if it is indeed an interface that enumerates geometries.
                    /////////////////////////////////////////////////////////////////////////
                    return createdGeometry as IEnumGeometry;
                }
            }
            catch (Exception)
            {
                // This fallback mirrors the feature class variant: a cursor over the selection
                // with the same filter.
                using (var searchCursor = FOGCursor.MakeSearchCursor(selectionSet, queryFilter, true))
                {
                    return GetGeometriesAsGeometryBag(searchCursor);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the System.Geometry.IEnumGeometry containing the geometries for features that are stored in a cursorsnapping searchCursor.
        /// </summary>
        /// <param name="searchCursor">
        /// The search cursorsnapping containing feature objects for which a geometries object is going to be created.
        /// </param>
        /// <returns>
        /// An System.Geometry.IEnumGeometry containing the geometries of the features returned by the cursorsnapping.
        /// </returns>
        private static IEnumGeometry GetGeometriesAsGeometryBag(FOGCursor searchCursor)
        {
            IGeometryBag geometryBagResult = new GeometryBagClass();

            foreach (IFeature cursorFeature in searchCursor.Features)
            {
                // ShapeCopy is added because the cursor recycles its feature, so the Shape
                // reference would change with each row.
                if (!GeometryUtils.IsNullOrEmpty(cursorFeature.Shape))
                {
                    // The bag takes the spatial reference of the first non-empty shape.
                    if (geometryBagResult.SpatialReference == null)
                    {
                        geometryBagResult.SpatialReference = cursorFeature.Shape.SpatialReference;
                    }

                    ((IGeometryCollection)geometryBagResult).AddGeometry(cursorFeature.ShapeCopy);
                }
            }

            // An empty cursor gives an empty bag, not null.
            return (IEnumGeometry)geometryBagResult;
        }

        /// <summary>
        /// Returns a data cursorsnapping, primary containing a record set of Row objects according to an query filter.
        /// The data cursorsnapping is created for updating features of the table.
        /// </summary>
        /// <param name="table">
        /// The table object for which a search cursorsnapping should be returned.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter that shall define the rows.
        /// </param>
        /// <param name="recycling">
        /// Indicate whether the data cursorsnapping should recycle it's feature buffer or not.
        /// </param>
        /// <returns>
        /// Returns a ESRI.ArcGIS.Geodatabase.ICursor that is used by ArcGIS Object Model.
        /// </returns>
        public static ICursor GetSearchCursor(ITable table, IQueryFilter queryFilter, bool recycling)
        {
            if (table == null)
            {
                return null;
            }

            return table.Search(queryFilter ?? CreateQueryFilter(), recycling);
        }

        /// <summary>
        /// Returns a data cursorsnapping, primary containing a record set of Row objects according to an query filter.
        /// The data cursorsnapping is created for updating features of the table.
        /// </summary>
        /// <param name="table">
        /// The table object for which a search cursorsnapping should be returned.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter that shall define the rows.
        /// </param>
        /// <param name="recycling">
        /// Indicate whether the data cursorsnapping should recycle it's feature buffer or not.
        /// </param>
        /// <returns>
        /// Returns an ESRI.ArcGIS.Geodatabase.ICursor that is used by the ArcGIS Object Model.
        /// </returns>
        public static ICursor GetUpdateCursor(ITable table, IQueryFilter queryFilter, bool recycling)
        {
            if (table == null)
            {
                return null;
            }

            return table.Update(queryFilter ?? CreateQueryFilter(), recycling);
        }

        /// <summary>
        /// Returns a new data cursorsnapping, primary containing a record set of Row objects that should be inserted to the table.
        /// The data cursorsnapping is used for inserting new features.
        /// </summary>
        /// <param name="table">
        /// The table which should be used for inserting rows with the new cursor.
        /// </param>
        /// <returns>
        /// Returns the new created IRowBuffer object of the table.
        /// </returns>
        public static ICursor GetInsertCursor(ITable table)
        {
            return GetInsertCursor(table, false);
        }

        /// <summary>
        /// Returns a new data cursorsnapping, primary containing a record set of Row objects that should be inserted to the table.
        /// The data cursorsnapping is used for inserting new features.
        /// </summary>
        /// <param name="table">
        /// The table which should be used for inserting rows with the new cursor.
        /// </param>
        /// <param name="useBuffering">
        /// Indicates if the insert cursorsnapping should buffer inserted rows or if it should flush every IRow insert immediately.
        /// </param>
        /// <returns>
        /// Returns the new created IRowBuffer object of the table.
        /// </returns>
        public static ICursor GetInsertCursor(ITable table, bool useBuffering)
        {
            if (table == null)
            {
                return null;
            }

            return table.Insert(useBuffering);
        }

        /// <summary>
        /// Returns the Row specified with parameter oid. 
        /// </summary>
        /// <param name="table">
        /// The table from which the row should be returned.
        /// </param>
        /// <param name="oid">
        /// The OID specifies the row that shall be returned.
        /// </param>
        /// <returns>
        /// Returns the specified Row.
        /// </returns>
        public static IRow GetRow(ITable table, int oid)
        {
            if (table == null)
            {
                return null;
            }

            return table.GetRow(oid);
        }

        /// <summary>
        /// Returns a data cursorsnapping, primary containing a record set of Row objects according to an query filter.
        /// The data cursorsnapping is created for updating features of the feature class.
        /// </summary>
        /// <param name="featureClass">
        /// The table object for which a search cursorsnapping should be returned.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter that shall define the rows.
        /// </param>
        /// <param name="recycling">
        /// Indicate whether the data cursorsnapping should recycle it's feature buffer or not.
        /// </param>
        /// <returns>
        /// Returns a ESRI.ArcGIS.Geodatabase.IFeatureCursor that is used by the ArcGIS Object Model.
        /// </returns>
        public static IFeatureCursor GetSearchFeatureCursor(
            IFeatureClass featureClass, IQueryFilter queryFilter, bool recycling)
        {
            return (IFeatureCursor)GetSearchCursor(featureClass as ITable, queryFilter, recycling);
        }

        /// <summary>
        /// Returns a data cursorsnapping, primary containing a record set of Row objects according to an query filter.
        /// The data cursorsnapping is created for updating features of the feature class.
        /// </summary>
        /// <param name="featureClass">
        /// The table object for which a search cursorsnapping should be returned.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter that shall define the rows.
        /// </param>
        /// <param name="recycling">
        /// Indicate whether the data cursorsnapping should recycle it's feature buffer or not.
        /// </param>
        /// <returns>
        /// Returns a ESRI.ArcGIS.Geodatabase.IFeatureCursor that is used by the ArcGIS Object Model.
        /// </returns>
        public static IFeatureCursor GetUpdateFeatureCursor(
            IFeatureClass featureClass, IQueryFilter queryFilter, bool recycling)
        {
            return (IFeatureCursor)GetUpdateCursor(featureClass as ITable, queryFilter, recycling);
        }

        /// <summary>
        /// Returns a new data cursorsnapping, primary containing a record set of Row objects that should be inserted to the feature class.
        /// The data cursorsnapping is used for inserting new features.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class which should be used for inserting rows with the new cursor.
        /// </param>
        /// <returns>
        /// Returns the new created IFeature object of the feature class.
        /// </returns>
        public static IFeatureCursor GetInsertFeatureCursor(IFeatureClass featureClass)
        {
            return (IFeatureCursor)GetInsertCursor(featureClass as ITable);
        }

        /// <summary>
        /// Returns a new data cursorsnapping, primary containing a record set of Row objects that should be inserted to the feature class.
        /// The data cursorsnapping is used for inserting new features.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class which should be used for inserting rows with the new cursor.
        /// </param>
        /// <param name="useBuffering">
        /// Indicates if the insert cursorsnapping should buffer inserted rows or if it should flush every IRow insert immediately.
        /// </param>
        /// <returns>
        /// Returns the new created IFeature object of the feature class.
        /// </returns>
        public static IFeatureCursor GetInsertFeatureCursor(IFeatureClass featureClass, bool useBuffering)
        {
            return (IFeatureCursor)GetInsertCursor(featureClass as ITable, useBuffering);
        }

        /// <summary>
        /// Returns a data cursorsnapping, primary containing a record set of Row objects according to an query filter.
        /// The data cursorsnapping is created for updating features of the feature class.
        /// </summary>
        /// <param name="featureLayer">
        /// The feature class for which the selection set shall be located for which a search cursorsnapping should be returned.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter that shall define the rows.
        /// </param>
        /// <param name="recycling">
        /// Indicate whether the data cursorsnapping should recycle it's feature buffer or not.
        /// </param>
        /// <returns>
        /// Returns a ESRI.ArcGIS.Geodatabase.IFeatureCursor that is used by the ArcGIS Object Model.
        /// </returns>
        public static IFeatureCursor GetUpdateFeatureCursor(IFeatureLayer featureLayer, IQueryFilter queryFilter, bool recycling)
        {
            if (featureLayer != null)
            {
                // The selection set must support ISelectionSet2, or the cast gives null and so
                // does the result.
                var selectionSet = ((IFeatureSelection)featureLayer).SelectionSet as ISelectionSet2;
                return GetUpdateFeatureCursor(selectionSet, queryFilter, recycling);
            }

            return null;
        }

        /// <summary>
        /// Returns a data cursorsnapping, primary containing a record set of Row objects according to an query filter.
        /// The data cursorsnapping is created for updating features of the feature class.
        /// </summary>
        /// <param name="selectionSet">
        /// The selection set of rows for which a search cursorsnapping should be returned.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter that shall define the rows.
        /// </param>
        /// <param name="recycling">
        /// Indicate whether the data cursorsnapping should recycle it's feature buffer or not.
        /// </param>
        /// <returns>
        /// Returns a ESRI.ArcGIS.Geodatabase.IFeatureCursor that is used by the ArcGIS Object Model.
        /// </returns>
        public static IFeatureCursor GetUpdateFeatureCursor(
            ISelectionSet2 selectionSet, IQueryFilter queryFilter, bool recycling)
        {
            if (selectionSet != null)
            {
                ICursor cursor;
                // A null filter is replaced with a fresh filter that selects all fields.
                selectionSet.Update(queryFilter ?? CreateQueryFilter(), recycling, out cursor);
                return (IFeatureCursor)cursor;
            }

            return null;
        }

        /// <summary>
        /// The get update feature cursor for unselected features.
        /// </summary>
        /// <param name="featureLayer">
        /// The feature layer.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter.
        /// </param>
        /// <param name="recycling">
        /// The recycling.
        /// </param>
        /// <returns>
        /// The <see cref="IFeatureCursor"/>.
        /// </returns>
        public static IFeatureCursor GetUpdateFeatureCursorForUnselectedFeature(
            IFeatureLayer featureLayer, IQueryFilter queryFilter, bool recycling)
        {
            if ((featureLayer != null) && featureLayer.Valid)
            {
                IFeatureClass featureClass = featureLayer.FeatureClass;

                if (featureClass != null)
                {
                    // An ID-set selection holds only OIDs. Rows are fetched again when the cursor
                    // is opened on the difference.
                    ISelectionSet allFeaturesSelection = featureClass.Select(
                        queryFilter, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionNormal, null);

                    ISelectionSet selectedFeaturesSelection = ((IFeatureSelection)featureLayer).SelectionSet;
                    ISelectionSet diffSelection;
                    // The difference keeps the rows that match the query filter but are not in the
                    // layer's current selection. For example, if the filter matches OIDs {1,2,3}
                    // and {2} is selected, the result is {1,3}.
                    allFeaturesSelection.Combine(selectedFeaturesSelection, esriSetOperation.esriSetDifference, out diffSelection);
                    // The filter has already been applied by Select, so no filter is passed here
                    // and every OID in the difference is visited.
                    return GetUpdateFeatureCursor(diffSelection as ISelectionSet2, null, recycling);
                }
            }

            return null;
        }

        /// <summary>
        /// The get search feature cursor for selection.
        /// </summary>
        /// <param name="featureLayer">
        /// The feature layer.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter.
        /// </param>
        /// <param name="recycling">
        /// The recycling.
        /// </param>
        /// <returns>
        /// The <see cref="IFeatureCursor"/>.
        /// </returns>
        public static IFeatureCursor GetSearchFeatureCursorForSelection(
            IFeatureLayer featureLayer, IQueryFilter queryFilter, bool recycling)
        {
            if (featureLayer != null)
            {
                return GetSearchFeatureCursor(((IFeatureSelection)featureLayer).SelectionSet, queryFilter, recycling);
            }

            return null;
        }

        /// <summary>
        /// The get search feature cursor.
        /// </summary>
        /// <param name="selectionSet">
        /// The selection set.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter.
        /// </param>
        /// <param name="recycling">
        /// The recycling.
        /// </param>
        /// <returns>
        /// The <see cref="IFeatureCursor"/>.
        /// </returns>
        public static IFeatureCursor GetSearchFeatureCursor(ISelectionSet selectionSet, IQueryFilter queryFilter, bool recycling)
        {
            if (selectionSet != null)
            {
                ICursor cursor;
                // Unlike the update variant, the filter is passed through even when null.
                selectionSet.Search(queryFilter, recycling, out cursor);
                return (IFeatureCursor)cursor;
            }

            return null;
        }

        /// <summary>
        /// The get search feature cursor for unselected feature.
        /// </summary>
        /// <param name="featureLayer">
        /// The feature layer.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter.
        /// </param>
        /// <param name="recycling">
        /// The recycling.
        /// </param>
        /// <returns>
        /// The <see cref="IFeatureCursor"/>.
        /// </returns>
        public static IFeatureCursor GetSearchFeatureCursorForUnselectedFeature(
            IFeatureLayer featureLayer, IQueryFilter queryFilter, bool recycling)
        {
            if ((featureLayer != null) && featureLayer.Valid)
            {
                IFeatureClass featureClass = featureLayer.FeatureClass;

                if (featureClass != null)
                {
                    ISelectionSet allFeaturesSelection = featureClass.Select(
                        queryFilter, esriSelectionType.esriSelectionTypeIDSet, esriSelectionOption.esriSelectionOptionNormal, null);

                    ISelectionSet selectedFeaturesSelection = ((IFeatureSelection)featureLayer).SelectionSet;
                    ISelectionSet diffSelection;
                    // The same set difference as in the update variant: rows that match the filter
                    // and are not currently selected.
                    allFeaturesSelection.Combine(selectedFeaturesSelection, esriSetOperation.esriSetDifference, out diffSelection);
                    return GetSearchFeatureCursor(diffSelection, null, recycling);
                }
            }

            return null;
        }

        /// <summary>
        /// The get feature.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <param name="oid">
        /// The oid.
        /// </param>
        /// <returns>
        /// The <see cref="IFeature"/>.
        /// </returns>
        public static IFeature GetFeature(IFeatureClass featureClass, int oid)
        {
            return (IFeature)GetRow(featureClass as ITable, oid);
        }

        /// <summary>
        /// The get rows.
        /// </summary>
        /// <param name="table">
        /// The table.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter.
        /// </param>
        /// <param name="recycling">
        /// The recycling.
        /// </param>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        public static IEnumerable<IRow> GetRows(ITable table, IQueryFilter queryFilter, bool recycling)
        {
            if (table != null)
            {
                using (var searchCursor = FOGCursor.MakeSearchCursor(table, queryFilter, recycling))
                {
                    foreach (IRow nextRow in searchCursor.Rows)
                    {
                        // This is a lazy iterator. The cursor stays open until enumeration ends or
                        // the enumerator is disposed. With recycling, each yielded row is
                        // overwritten by the next one.
                        yield return nextRow;
                    }
                }
            }
        }

        /// <summary>
        /// The get features.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter.
        /// </param>
        /// <param name="recycling">
        /// The recycling.
        /// </param>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        public static IEnumerable<IFeature> GetFeatures(IFeatureClass featureClass, IQueryFilter queryFilter, bool recycling)
        {
            if (featureClass != null)
            {
                using (var searchCursor = FOGCursor.MakeSearchCursor(featureClass, queryFilter, recycling))
                {
                    foreach (IFeature nextFeature in searchCursor.Features)
                    {
                        // This is lazy like GetRows. With recycling, keep copies, not references,
                        // across iterations.
                        yield return nextFeature;
                    }
                }
            }
        }

        /// <summary>
        /// Get the next row in the cursor, if there's any more. The cursor contains the row-set which matched the IQueryFilter being passed.
        /// </summary>
        /// <param name="cursor">
        /// The cursorsnapping containing a record set of IRow objects.
        /// </param>
        /// <returns>
        /// The next existing IRow object. If there's no further object null will be returned.
        /// </returns>
        public static IRow NextRow(ICursor cursor)
        {
            if (cursor == null)
            {
                return null;
            }

            return cursor.NextRow();
        }

        /// <summary>
        /// Get the next feature in the feature cursor, if there's any more feature. The cursorsnapping contains the feature-set which matched the IQueryFilter being passed.
        /// </summary>
        /// <param name="featureCursor">
        /// The cursorsnapping containing a record set of IFeature objects.
        /// </param>
        /// <returns>
        /// The next existing IFeature object. If there's no further object null will be returned.
        /// </returns>
        public static IFeature NextFeature(IFeatureCursor featureCursor)
        {
            return (IFeature)NextRow((ICursor)featureCursor);
        }

        /// <summary>
        /// Call the ESRI.ArcGIS.Geodatabase.ICursor UpdateRow method to update a row that was visited by a data cursorsnapping, specified by the parameter row. [E.g. It's used to change 
        /// current cycles IRow buffers data].
        /// </summary>
        /// <param name="cursor">
        /// The cursorsnapping that contains a record set of IRow objects, which can be updated.
        /// </param>
        /// <param name="row">
        /// The row.
        /// </param>
        public static void UpdateRow(ICursor cursor, IRow row)
        {
            if ((cursor != null) && (row != null))
            {
                cursor.UpdateRow(row);
            }
        }

        /// <summary>
        /// Call the ESRI.ArcGIS.Geodatabase.IFeatureCursor UpdateFeature method to update a feature that was visited by a data cursorsnapping, specified by the parameter row. [E.g. It's used to change 
        /// current cycles IFeature buffers geometry data].
        /// </summary>
        /// <param name="cursor">
        /// The cursorsnapping that contains a record set of IFeature objects, which can be updated.
        /// </param>
        /// <param name="feature">
        /// The feature.
        /// </param>
        public static void UpdateFeature(IFeatureCursor cursor, IFeature feature)
        {
            /////////////////////////////////////////////////////////////////////////
            /// A polygon feature class can contain duplicate points. These
            /// multiple points can be dangerous in the later process, especially
            /// when calculating the true front-offset event. Hence we remove
            /// these points by using the geometry function provided by ArcME.
            /////////////////////////////////////////////////////////////////////////
            if (feature.Shape.GeometryType == esriGeometryType.esriGeometryPolygon)
            {
                // Polygons are simplified before the write to remove duplicate points. This method
                // assumes feature and Shape are non-null.
                GeometryUtils.Simplify(feature.Shape, true);
            }

            UpdateRow((ICursor)cursor, feature);
        }

        /// <summary>
        /// Deletes an existing row that is configured by the cursorsnapping.
        /// </summary>
        /// <param name="cursor">
        /// The cursorsnapping that contains a record set of IRow objects, which can be updated.
        /// </param>
        /// <param name="row">
        /// Indicates the row which shall be updated.
        /// </param>
        public static void DeleteRow(ICursor cursor, IRow row)
        {
            if ((cursor != null) && (row != null))
            {
                // This deletes the cursor's current row. The row argument is only checked for null
                // and is not used to choose the row.
                cursor.DeleteRow();
            }
        }

        /// <summary>
        /// Deletes an existing Feature that is configured by the cursorsnapping.
        /// </summary>
        /// <param name="cursor">
        /// The cursorsnapping that contains a record set of IFeature objects, which can be deleted.
        /// </param>
        /// <param name="feature">
        /// The feature.
        /// </param>
        public static void DeleteFeature(IFeatureCursor cursor, IFeature feature)
        {
            DeleteRow((ICursor)cursor, feature);
        }

        /// <summary>
        /// Inserts a new row that is configured by the cursorsnapping. It can only be used together with insert cursorssnapping.
        /// </summary>
        /// <param name="cursor">
        /// The cursorsnapping that contains a record set of IRowBuffer objects, which can be inserted.
        /// </param>
        /// <param name="row">
        /// Indicates the row which shall be inserted.
        /// </param>
        /// <returns>
        /// Return the OID of the inserted row.
        /// </returns>
        public static int InsertRow(ICursor cursor, IRowBuffer row)
        {
            if ((cursor != null) && (row != null))
            {
                // InsertRow returns the new OID as an object. It is cast to int.
                return (int)cursor.InsertRow(row);
            }

            // -1 means nothing was inserted because the cursor or row was null.
            return -1;
        }

        /// <summary>
        /// Inserts a new Feature that is configured by the cursorsnapping. It can only be used together with insert cursorssnapping.
        /// </summary>
        /// <param name="cursor">
        /// The cursorsnapping that contains a record set of IFeatureBuffer objects, which can be inserted.
        /// </param>
        /// <param name="feature">
        /// Indicates the feature which shall be inserted.
        /// </param>
        /// <returns>
        /// Return the OID of the inserted feature.
        /// </returns>
        public static int InsertFeature(IFeatureCursor cursor, IFeatureBuffer feature)
        {
            /////////////////////////////////////////////////////////////////////////
            /// A polygon feature class can contain duplicate points. These
            /// multiple points can be dangerous in the later process, especially
            /// when calculating the true front-offset event. Hence we remove
            /// these points by using the geometry function provided by ArcME.
            /////////////////////////////////////////////////////////////////////////
            if ((feature != null)
                && (feature.Shape != null)
                && (feature.Shape.GeometryType == esriGeometryType.esriGeometryPolygon))
            {
                // Polygons are simplified before insert, the same as in UpdateFeature.
                GeometryUtils.Simplify(feature.Shape, true);
            }

            return InsertRow((ICursor)cursor, feature);
        }

        /// <summary>
        /// Removes all rows from a specified table.
        /// </summary>
        /// <param name="table">
        /// The table from which all rows are going to be removed
        /// </param>
        public static void ClearTable(this ITable table)
        {
            ClearTable(table, null);
        }

        /// <summary>
        /// Removes all rows from a specified table which match the set querying constraints.
        /// </summary>
        /// <param name="table">
        /// The table from which the rows are going to be removed
        /// </param>
        /// <param name="queryFilter">
        /// The query filter, which limits the set of all rows that shall be removed from the table.
        /// </param>
        public static void ClearTable(this ITable table, IQueryFilter queryFilter)
        {
            if (table != null)
            {
                // A null filter deletes every row.
                table.DeleteSearchedRows(queryFilter);
            }
        }

        /// <summary>
        /// Removes all rows from a specified feature class.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class from which all rows are going to be removed.
        /// </param>
        public static void ClearFeatureClass(this IFeatureClass featureClass)
        {
            ClearTable(featureClass as ITable);
        }

        /// <summary>
        /// Removes all rows from a specified table which match the set querying constraints.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class from which the rows are going to be removed
        /// </param>
        /// <param name="queryFilter">
        /// The query filter, which limits the set of all rows that shall be removed from the table.
        /// </param>
        public static void ClearFeatureClass(IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            ClearTable(featureClass as ITable, queryFilter);
        }

        /// <summary>
        /// Sets all default values of the row buffer fields.
        /// </summary>
        /// <param name="row">
        /// Specifies the IRowBuffer which should get the default values.
        /// </param>
        /// <param name="table">
        /// Specifies the ITable object from which the default values of the fields are read.
        /// </param>
        public static void FillRowBufferByDefaultValues(IRowBuffer row, ITable table)
        {
            if (table != null && row != null)
            {
                IFields fields = table.Fields;
                for (int fieldIndex = 0; fieldIndex < fields.FieldCount; fieldIndex++)
                {
                    IField field = fields.Field[fieldIndex];

                    /////////////////////////////////////////////////////////////////////////
                    /// Set default data values for all editable fields and but exclude the 
                    /// shape field since a IRowBuffer also allows access to feature buffers
                    /// which also contain a Shape member field. 
                    /// If we try to set a shape value to a feature that doen't contain a shape
                    /// value we'll run into an exception.
                    /////////////////////////////////////////////////////////////////////////
                    if (field.Editable && field.Type != esriFieldType.esriFieldTypeGeometry)
                    {
                        row.set_Value(fieldIndex, field.DefaultValue);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a row buffer object that can be afterwards inserted into the table.
        /// </summary>
        /// <param name="table">
        /// The table from which the row buffer object shall be created.
        /// </param>
        /// <returns>
        /// The row buffer object for the table.
        /// </returns>
        public static IRowBuffer CreateRowBuffer(ITable table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            var rowBuffer = table.CreateRowBuffer();

            /////////////////////////////////////////////////////////////////////////
            //// Set all the fields of the row buffer to default values from the table.
            /////////////////////////////////////////////////////////////////////////
            FillRowBufferByDefaultValues(rowBuffer, table);

            return rowBuffer;
        }

        /// <summary>
        ///The create feature buffer.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <returns>
        /// The <see cref="IFeatureBuffer"/>.
        /// </returns>
        public static IFeatureBuffer CreateFeatureBuffer(IFeatureClass featureClass)
        {
            IFeatureBuffer featureBuffer = null;
            if (featureClass != null)
            {
                featureBuffer = featureClass.CreateFeatureBuffer();

                /////////////////////////////////////////////////////////////////////////
                //// Set all the fields of the row buffer to default values from the table.
                /////////////////////////////////////////////////////////////////////////
                FillRowBufferByDefaultValues(featureBuffer, (ITable)featureClass);
            }

            return featureBuffer;
        }

        /// <summary>
        /// Copies all features from the originFeatureClass to the destination feature class according to the RowValueCopier and the given queryFilter. Optionally a IStepProgressor
        /// can be used.
        /// </summary>
        /// <param name="originFeatureClass">
        /// The feature class from which the features will be copied.
        /// </param>
        /// <param name="destinationFeatureClass">
        /// The feature class to which the features will be copied.
        /// </param>
        /// <param name="rowValueCopier">
        /// The rowValueCopier determines how the IFeature values will be copied from the origin feature class to the destination feature class.
        /// </param>
        /// <param name="queryFilter">
        /// A query filter defining the features that should be copied. Passing null will copy all features.
        /// </param>
        /// <param name="progressor">
        /// Optional a cancel tracker can be used.
        /// </param>
        public static void CopyFeatures(
            IFeatureClass originFeatureClass, 
            IFeatureClass destinationFeatureClass, 
            RowValueCopier rowValueCopier, 
            IQueryFilter queryFilter, 
            IStepProgressor progressor)
        {
            var destinationFeatureBuffer = destinationFeatureClass.CreateFeatureBuffer();
            IFeatureCursor originFeatureCursor = originFeatureClass.Search(queryFilter, false);
            // The insert cursor is created with buffering, so rows may stay in memory until the
            // final Flush.
            IFeatureCursor destinationFeatureCursor = destinationFeatureClass.Insert(true);

            if (progressor != null)
            {
                progressor.MinRange = 0;
                // MaxRange is counted with the same filter as the search, so one Step per visited
                // feature fills the range exactly.
                progressor.MaxRange = originFeatureClass.FeatureCount(queryFilter);
                progressor.StepValue = 1;
            }

            IFeature originFeature = originFeatureCursor.NextFeature();
            while (originFeature != null)
            {
                // Features with a null Shape are skipped but still advance the progressor, so the
                // progress bar reaches MaxRange.
                if (originFeature.Shape != null)
                {
                    // One feature buffer is reused for every insert. The copier overwrites its
                    // values each time.
                    rowValueCopier.CopyValues(originFeature, destinationFeatureBuffer);
                    destinationFeatureCursor.InsertFeature(destinationFeatureBuffer);
                }

                originFeature = originFeatureCursor.NextFeature();

                if (progressor != null)
                {
                    progressor.Step();
                }
            }

            // Flush writes the buffered inserts. If an exception is thrown before this point,
            // buffered rows may not be written.
            destinationFeatureCursor.Flush();
        }

        /// <summary>
        /// Returns all values which are stored at the field with given fieldIndex in the specified table.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the returned vaule type.
        /// </typeparam>
        /// <param name="table">
        /// The table from which the values shall be read.
        /// </param>
        /// <param name="queryFilter">
        /// A query filter defining the values that should be assessed. Passing null will assess all values.
        /// </param>
        /// <param name="fieldIndex">
        /// The field with the fieldIndex from which the values shall be read.
        /// </param>
        /// <param name="ignoreNullValue">
        /// Specify if a null values should be ignored or if the default value of the searched type T is returned instead.
        /// </param>
        /// <returns>
        /// Returns all values in the given field of the specified table.
        /// </returns>
        public static IList<T> GetValuesFromTable<T>(this ITable table, IQueryFilter queryFilter, int fieldIndex, bool ignoreNullValue)
        {
            var valuesResult = new List<T>();
            if (table != null)
            {
                IFields fields = table.Fields;
                // An index out of range returns an empty list instead of throwing.
                if (fieldIndex > -1 && fieldIndex < fields.FieldCount)
                {
                    using (var searchCursorOfSelectedPlants = FOGCursor.MakeSearchCursor(table, queryFilter, true))
                    {
                        foreach (IRow cursorRow in searchCursorOfSelectedPlants.Rows)
                        {
                            try
                            {
                                object valueFromRow = cursorRow.get_Value(fieldIndex);
                                T feasibleValue;
                                // DBNull values are skipped or replaced with default(T). For
                                // example, for int they become 0.
                                if (Convert.IsDBNull(valueFromRow))
                                {
                                    if (ignoreNullValue)
                                    {
                                        continue;
                                    }

                                    feasibleValue = default(T);
                                }
                                else if (valueFromRow is T)
                                {
                                    feasibleValue = (T)valueFromRow;
                                }
                                else if (valueFromRow is IConvertible)
                                {
                                    // A failed conversion throws and is swallowed below, so that
                                    // row's value is dropped without notice.
                                    feasibleValue = (T)Convert.ChangeType(valueFromRow, typeof(T));
                                }
                                else
                                {
                                    // Values that are neither T nor IConvertible are dropped.
                                    continue;
                                }

                                valuesResult.Add(feasibleValue);
                            }
                            catch (Exception)
                            {
                                /* It seems to be that the conversion didn't work correctly. 
                                 * Hence we just ignore that value.
                                 */
                            }
                        }
                    }
                }
            }

            return valuesResult;
        }

        /// <summary>
        /// Returns all unique values which are stored at the field with given fieldIndex in the specified table.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the unique values which shall be returned.
        /// </typeparam>
        /// <param name="table">
        /// The table from which the values shall be read.
        /// </param>
        /// <param name="queryFilter">
        /// A query filter specifying rows in which values shall be read. Passing null will scan all rows.
        /// </param>
        /// <param name="fieldIndex">
        /// The field which should be searched for.
        /// </param>
        /// <returns>
        /// Returns all unique values in the given field of the specified table/.
        /// </returns>
        public static HashSet<T> GetUniqueValues<T>(ITable table, IQueryFilter queryFilter, int fieldIndex)
        {
            if (table == null)
            {
                return new HashSet<T>();
            }

            IFields fields = table.Fields;
            // Unlike GetValuesFromTable, an invalid index throws here.
            if (fieldIndex < 0 || fieldIndex >= fields.FieldCount)
            {
                throw new ArgumentOutOfRangeException("fieldIndex");
            }

            if (queryFilter == null)
            {
                // Without a filter, only the target field is fetched, which keeps the scan light.
                queryFilter = CreateQueryFilter(table.Fields.Field[fieldIndex].Name, string.Empty);
            }

            HashSet<T> uniqueValues;
            using (var searchCursor = FOGCursor.MakeSearchCursor(table, queryFilter, true))
            {
                uniqueValues = GetUniqueValues<T>(searchCursor, fieldIndex);
            }

            return uniqueValues;
        }

        /// <summary>
        /// Returns all unique values which are stored at the field with given fieldIndex in the current selection of the specified feature layer.
        /// The query filter can be used to limit the value search to specialized features in the selection of the feature layer.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the unique values which shall be returned.
        /// </typeparam>
        /// <param name="layer">
        /// The feature layer for which the current feature selection will be examined by the search.
        /// </param>
        /// <param name="queryFilter">
        /// A query filter specifying rows in which values shall be read. Passing null will scan all rows.
        /// </param>
        /// <param name="fieldIndex">
        /// The field which shall be searched for.
        /// </param>
        /// <returns>
        /// Returns all unique values in the given field of the specified table.
        /// </returns>
        public static HashSet<T> GetUniqueValuesFromSelection<T>(IFeatureLayer layer, IQueryFilter queryFilter, int fieldIndex)
        {
            if (layer == null)
            {
                throw new ArgumentNullException("layer");
            }

            IFeatureClass table = layer.FeatureClass;
            IFields fields = table.Fields;
            if (fieldIndex < 0 || fieldIndex >= fields.FieldCount)
            {
                throw new ArgumentOutOfRangeException("fieldIndex");
            }

            if (queryFilter == null)
            {
                // As in the table variant, only the target field is fetched when no filter is
                // given.
                queryFilter = CreateQueryFilter(table.Fields.Field[fieldIndex].Name, string.Empty);
            }

            HashSet<T> uniqueValues;
            using (var searchCursor = FOGCursor.MakeSearchCursor(layer, queryFilter, true, CursorOptions.SearchSelection))
            {
                uniqueValues = GetUniqueValues<T>(searchCursor, fieldIndex);
            }

            return uniqueValues;
        }

        /// <summary>
        /// The search and return unique values.
        /// </summary>
        /// <param name="cursor">
        /// The cursor.
        /// </param>
        /// <param name="fieldIndex">
        /// The field index.
        /// </param>
        /// <typeparam name="T">
        /// The value's type.
        /// </typeparam>
        /// <returns>
        /// The search and return unique values.
        /// </returns>
        private static HashSet<T> GetUniqueValues<T>(FOGCursor cursor, int fieldIndex)
        {
            /////////////////////////////////////////////////////////////////////////
            //// In which the unique values will be stored.
            //// The implementation of default comparer for generic hashset of some
            //// types can be found at: <Location>\Microsoft .NET Framework 4\Source\
            //// Generic Collections\HashSet.cs
            //// The default comparer is created by 
            //// EqualityComparer<T>.Default
            /////////////////////////////////////////////////////////////////////////
            var valueResultSet = new HashSet<T>();
            object valueFromRow;
            T feasibleValue;
            foreach (IRow cursorRow in cursor.Rows)
            {
                // GetRowValue already maps DBNull to null, so IsNull excludes it here.
                valueFromRow = GetRowValue(cursorRow, fieldIndex);
                try
                {
                    /////////////////////////////////////////////////////////////
                    //// Exclude DBNull and null values.
                    /////////////////////////////////////////////////////////////
                    if (!CommonUtils.IsNull(valueFromRow))
                    {
                        if (valueFromRow is T)
                        {
                            feasibleValue = (T)valueFromRow;
                        }
                        else if (valueFromRow is IConvertible)
                        {
                            // Conversion failures fall into the catch and the value is skipped.
                            feasibleValue = (T)Convert.ChangeType(valueFromRow, typeof(T));
                        }
                        else
                        {
                            continue;
                        }

                        /////////////////////////////////////////////////////////
                        /// Exclude null values (If the type is a class and the value
                        /// is null we won't add it!).
                        /////////////////////////////////////////////////////////
                        if (typeof(T).IsClass && null == feasibleValue)
                        {
                            continue;
                        }

                        /////////////////////////////////////////////////////////
                        //// Add to the set of unique values.
                        //// Exclude previously contained objects.
                        /////////////////////////////////////////////////////////
                        if (!valueResultSet.Contains(feasibleValue))
                        {
                            valueResultSet.Add(feasibleValue);
                        }
                    }
                }
                catch (Exception)
                {
                    /// It seems to be that the conversion didn't work correctly. 
                    /// Hence we just ignore that value.
                }
            }

            return valueResultSet;
        }

        /// <summary>
        /// Locate a row in the ITable using a cursor wich scans the whole table. If a row in the
        /// table is found where the value specified at the given field-index equals the value
        /// specified in the parameters of this method then this row is returned from this method.
        /// If no row is found where the value doesn't exist in the column/field with specified
        /// index the method returns null.
        /// </summary>
        /// <param name="table">
        /// The table in which the row shall be searched for.
        /// </param>
        /// <param name="valueIndexField">
        /// The value index field.
        /// </param>
        /// <param name="value">
        /// The value which should be searched for.
        /// </param>
        /// <returns>
        /// The <see cref="IRow"/>.
        /// </returns>
        public static IRow GetRowByFieldValue(ITable table, int valueIndexField, object value)
        {
            IField field = table.Fields.Field[valueIndexField];
            string fieldValueAsString = ConvertValueToQueryStringFormatForField(value, field.Type);

            if (fieldValueAsString != null)
            {
                IQueryFilter queryFilter = CreateQueryFilter(string.Empty, string.Format("{0}={1}", field.Name, fieldValueAsString));

                using (var searchCursor = FOGCursor.MakeSearchCursor(table, queryFilter, false))
                {
                    // Only the first matching row is returned, even if several rows have the
                    // value.
                    if (searchCursor.GetNext())
                    {
                        IRow featureResult = searchCursor.CurrentRow;
                        // The filter is released only on the found path. The row itself stays
                        // valid because the cursor does not recycle.
                        CommonUtils.ReleaseComObject(queryFilter);
                        return featureResult;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The convert value to query string format for field.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="fieldType">
        /// The field type.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string ConvertValueToQueryStringFormatForField(object value, esriFieldType fieldType)
        {
            /////////////////////////////////////////////////////////////
            //// Build the value string for the query 
            /////////////////////////////////////////////////////////////
            string fieldValueAsString = null;
            if (value != null)
            {
                switch (fieldType)
                {
                    case esriFieldType.esriFieldTypeInteger:
                    case esriFieldType.esriFieldTypeSmallInteger:
                    case esriFieldType.esriFieldTypeSingle:
                    case esriFieldType.esriFieldTypeDouble:
                    case esriFieldType.esriFieldTypeOID:

                        /////////////////////////////////////////////////////////
                        //// Do not use single quotes in the where clause for numerical values.
                        /////////////////////////////////////////////////////////
                        fieldValueAsString = Convert.ToString(value, CultureInfo.InvariantCulture);
                        break;
                    case esriFieldType.esriFieldTypeString:
                        // Single quotes are doubled for the SQL string literal. For example, it's
                        // becomes 'it''s'.
                        fieldValueAsString = "'" + value.ToString().Replace("'", "''") + "'";
                        break;
                    case esriFieldType.esriFieldTypeDate:
                        // Date values are wrapped in '#' delimiters, using the value's default
                        // ToString text.
                        fieldValueAsString = "#" + value + "#";
                        break;
                }
            }

            // Field types not listed above produce null, and the caller then skips the query.
            return fieldValueAsString;
        }

        /// <summary>
        /// The get feature by field value.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <param name="valueIndexField">
        /// The value index field.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The <see cref="IFeature"/>.
        /// </returns>
        public static IFeature GetFeatureByFieldValue(IFeatureClass featureClass, int valueIndexField, object value)
        {
            return (IFeature)GetRowByFieldValue((ITable)featureClass, valueIndexField, value);
        }

        /// <summary>
        /// Returns all OIDs (identifiers for features or rows) for the features or rows that are specified by a query filter from a given table.
        /// </summary>
        /// <param name="table">
        /// The table or feature class from which the OB list will be created.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter specifying the rows for which the oids shall be returned.
        /// </param>
        /// <returns>
        /// The list of oids.
        /// </returns>
        public static IList<int> GetOids(ITable table, IQueryFilter queryFilter)
        {
            List<int> oids = new List<int>();
            if (table != null && table.HasOID)
            {
                using (var searchCursor = FOGCursor.MakeSearchCursor(table, queryFilter, true))
                {
                    // Recycling is fine here because only the OID is read from each row
                    // immediately.
                    oids.AddRange(searchCursor.Rows.Select(row => row.OID));
                }
            }

            return oids;
        }

        /// <summary>
        /// Returns all OIDs (identifiers for features or rows) for the features or rows that are specified by a query filter from a given table.
        /// </summary>
        /// <param name="featureClass">
        /// The table or feature class from which the OB list will be created.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter specifying the rows for which the oids shall be returned.
        /// </param>
        /// <returns>
        /// The list of oids.
        /// </returns>
        public static IList<int> GetOids(IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            return GetOids((ITable)featureClass, queryFilter);
        }

        /// <summary>
        /// Retrieve all OIDs of a selected feature set.
        /// </summary>
        /// <param name="featureLayer">
        /// The layer with the selected features.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter to apply.
        /// </param>
        /// <returns>
        /// A list of OIDs for the selected features.
        /// </returns>
        public static IList<int> GetSelectedOids(this IFeatureLayer featureLayer, IQueryFilter queryFilter)
        {
            return GetSelectedOids(featureLayer, queryFilter, (feature) => true);
        }

        /// <summary>
        /// Retrieve all OIDs of a selected feature set.
        /// </summary>
        /// <param name="featureLayer">
        /// The layer with the selected features.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter to apply.
        /// </param>
        /// <param name="selector">
        /// A predicate to define a filter upon the features of the layer's selection set.
        /// </param>
        /// <returns>
        /// A list of OIDs for the selected features.
        /// </returns>
        public static IList<int> GetSelectedOids(this IFeatureLayer featureLayer, IQueryFilter queryFilter, Predicate<IFeature> selector)
        {
            var oids = new List<int>();
            if ((featureLayer.FeatureClass == null) || !featureLayer.FeatureClass.HasOID)
            {
                return oids;
            }

            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(featureLayer, queryFilter, true, CursorOptions.SearchSelection))
            {
                // The selector runs on recycled features, so it must not keep references to them.
                oids.AddRange(from feature in cursor.Features where selector(feature) select feature.OID);
            }

            return oids;
        }

        /// <summary>
        /// Update feature classes extent (bounding box).
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        public static void UpdateFeatureClassExtent(this IFeatureClass featureClass)
        {
            // The locker is disposed even when UpdateExtent fails. Failures are only traced.
            using (var exclusiveLocker = new FogWeakExclusiveSchemaLocker(featureClass))
            {
                try
                {
                    var featureClassManager = (IFeatureClassManage)featureClass;
                    featureClassManager.UpdateExtent();
                }
                catch (Exception exp)
                {
                    System.Diagnostics.Trace.WriteLine(exp.ToString());
                }
            }
        }

        /// <summary>
        /// Builds a spatial index considering the specified feature class and query filter and returns an IIndexQuery2 that can use the feature index that has been built.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class for which the spatial index will be built.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter that reduces the amount of features in the feature class that will be considered when creating the spatial index.
        /// </param>
        /// <param name="queryingGeometryFullExtent">
        /// The full extent of the geometry areas that should be queried. If passing null the extent of the 
        /// whole feature class is used instead.
        /// </param>
        /// <returns>
        /// Returns the newly created spatial index of the feature class, which is also used as IIndexQuery2.
        /// </returns>
        public static IIndexQuery2 BuildSpatialIndexForFeatures(IFeatureClass featureClass, IQueryFilter queryFilter, IEnvelope queryingGeometryFullExtent)
        {
            if (featureClass == null)
            {
                return null;
            }

            //// Create a new feature index (It will possibly delete any previously created index for the feature class).
            IFeatureIndex2 featureIndex = null;
            IFeatureCursor searchCursor = null;
            try
            {
                featureIndex = new FeatureIndexClass { FeatureClass = featureClass };

                // Without a filter, no cursor is set, so the index covers the whole feature class.
                if (queryFilter != null)
                {
                    searchCursor = GetSearchFeatureCursor(featureClass, queryFilter, true);
                    featureIndex.FeatureCursor = searchCursor;
                }

                ////////////////////////////////////////////////////////////
                //// If the queryingFullExtent is null we just generate the full extent 
                //// of the feature class. Otherwise we use the previously generated extent
                //// to generate the index.
                //// At this point we might think about using the full extent of the view
                //// because that's what is loaded anyway...
                ////////////////////////////////////////////////////////////
                if (GeometryUtils.IsNullOrEmpty(queryingGeometryFullExtent))
                {
                    // An extent is computed only when the caller passes none. This costs a full
                    // scan of the filtered features before indexing.
                    IEnvelope fullExtent = GetCommonEnvelope(featureClass, queryFilter);

                    // Expand with asRatio true scales width and height around the centre. For
                    // example, a 100 x 50 extent becomes 110 x 55, so features on the border are
                    // not cut off.
                    if (fullExtent != null)
                    {
                        /// Expand the extent by the factor 1.1
                        /// In order to prevent missing shapes.
                        fullExtent.Expand(1.1, 1.1, true);
                    }

                    queryingGeometryFullExtent = fullExtent;
                }

                featureIndex.Index(new CancelTrackerClass(), queryingGeometryFullExtent);
            }
            catch (Exception)
            {
                /// The method just returns with the proper index query. If something went wrong we
                /// generated an unindexed result.
            }
            finally
            {
                // The search cursor is released whether or not indexing succeeded.
                CommonUtils.ReleaseComObject(searchCursor);
            }

            // If indexing throws, the index object is still returned as created (or null if
            // construction failed), and callers may get an unindexed query.
            return featureIndex as IIndexQuery2;
        }

        /// <summary>
        /// Retrieve a spatial index for the specified features set limited by the specified query
        /// filter.
        /// </summary>
        /// <param name="featureLayer">
        /// The layer with the selected features.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter to use.
        /// </param>
        /// <param name="queryingGeometryFullExtent">
        /// The query databaseExtent, can be null.
        /// </param>
        /// <returns>
        /// An index built for the features.
        /// </returns>
        public static IIndexQuery2 BuildSpatialIndexForSelectedFeatures(
            IFeatureLayer featureLayer, IQueryFilter queryFilter, IEnvelope queryingGeometryFullExtent)
        {
            /// Create a new feature index (It will possibly delete any previously created index for the feature class).
            IFeatureIndex2 featureIndex = null;
            if (featureLayer != null && featureLayer.Valid)
            {
                IFeatureCursor searchCursor = null;
                try
                {
                    featureIndex = new FeatureIndexClass { FeatureClass = featureLayer.FeatureClass };

                    // Only the layer's current selection, narrowed by the filter, is indexed.
                    searchCursor = GetSearchFeatureCursorForSelection(featureLayer, queryFilter, true);
                    featureIndex.FeatureCursor = searchCursor;

                    ////////////////////////////////////////////////////////////
                    //// If the queryingFullExtent is null we just generate the full extent 
                    //// of the feature class. Otherwise we use the previously generated extent
                    //// to generate the index.
                    ////////////////////////////////////////////////////////////
                    if (GeometryUtils.IsNullOrEmpty(queryingGeometryFullExtent))
                    {
                        IEnvelope fullExtent = GetCommonEnvelopeForSelectedFeatures(featureLayer, queryFilter);

                        if (fullExtent != null)
                        {
                            /// Expand the extent by the factor 1.1
                            /// In order to prevent missing shapes.
                            fullExtent.Expand(1.1, 1.1, true);
                        }

                        queryingGeometryFullExtent = fullExtent;
                    }

                    // No cancel tracker is passed here, unlike the feature class variant.
                    featureIndex.Index(null, queryingGeometryFullExtent);
                }
                catch (Exception)
                {
                    /// The method just returns with the proper index query. If something went wrong we
                    /// generated an unindexed result.
                }
                finally
                {
                    CommonUtils.ReleaseComObject(searchCursor);
                }
            }

            return featureIndex as IIndexQuery2;
        }

        /// <summary>
        /// Returns a name that can be used for creating a raster with the specified rasterName at the specified 
        /// outputDirectory. The name takes into account that the raster name can't be longer than a specified length
        /// and that rasters with the ame name can't both exist in a directory.
        /// </summary>
        /// <param name="rasterName">
        /// The raster name which should be resolved for a free directory based gridraster name.
        /// </param>
        /// <param name="outputDirectory">
        /// The directory for which the packed grid shall be calculated.
        /// </param>
        /// <returns>
        /// The packed grid for the directory and the rasterName.
        /// </returns>
        public static string FindFreeRasterGridName(string rasterName, string outputDirectory)
        {
            // The name is cut to at most MAX_SAFE_SINGLEBAND_GRID_FILE_NAME_LENGTH (9) characters
            // before any suffix is added. For example, "elevation_model" becomes "elevation".
            if (rasterName.Length > MAX_SAFE_SINGLEBAND_GRID_FILE_NAME_LENGTH)
            {
                rasterName = rasterName.Substring(0, MAX_SAFE_SINGLEBAND_GRID_FILE_NAME_LENGTH);
            }

            string outputGridName = rasterName;

            // The counter starts at 1, so the first alternative name tried is the base name with
            // "_1" appended.
            int counter = 1;
            // The loop keeps trying new suffixes until no raster dataset with that name opens in
            // the directory. Any open failure counts as "name is free".
            while (GetRasterDataset(outputDirectory, outputGridName) != null)
            {
                string additionalSuffix = "_" + counter++;
                // The suffix replaces the tail of the name instead of extending it, so the result
                // never exceeds MAX_SAFE_SINGLEBAND_GRID_FILE_NAME_LENGTH. For example,
                // "elevation" (9 characters) with "_1" becomes "elevati_1", and with "_10" becomes
                // "elevat_10".
                if (rasterName.Length + additionalSuffix.Length > MAX_SAFE_SINGLEBAND_GRID_FILE_NAME_LENGTH)
                {
                    /// Package until limit is reached and append new suffix.
                    outputGridName = rasterName.Substring(0, MAX_SAFE_SINGLEBAND_GRID_FILE_NAME_LENGTH - additionalSuffix.Length) + additionalSuffix;
                }
                else
                {
                    outputGridName = rasterName + additionalSuffix;
                }
            }

            return outputGridName;
        }

        /// <summary>
        /// Gets the raster dataset from the specified raster workspace path by the provided raster name.
        /// </summary>
        /// <param name="sourceRasterWorkspacePath">
        /// Path to the raster workspace folder.
        /// </param>
        /// <param name="sourceRasterName">
        /// Name of the raster dataset which should be obtained from the workspace.
        /// </param>
        /// <returns>
        /// The raster dataset.
        /// </returns>
        public static IRasterDataset GetRasterDataset(string sourceRasterWorkspacePath, string sourceRasterName)
        {
            // An empty path or name returns null, so FindFreeRasterGridName treats the name as
            // free.
            if (string.IsNullOrEmpty(sourceRasterWorkspacePath) || string.IsNullOrEmpty(sourceRasterName))
            {
                return null;
            }

            IRasterWorkspace rasterWorkspace2 = OpenRasterWorkspace(sourceRasterWorkspacePath);
            if (rasterWorkspace2 != null)
            {
                try
                {
                    // A failed open is swallowed and the method returns null.
                    return rasterWorkspace2.OpenRasterDataset(sourceRasterName); 
                }
                catch
                {
                    /* Do nothing, in order to continue with the not working part of the method. */
                }
            }
            else
            {
                /* The IRasterWorkspaceEx interface is needed for reading INTEGER data, rather than ESRI_FLOAT data or simmilar. */
                IRasterWorkspaceEx rasterWorkspaceEx;
                try
                {
                    // This path is used when the folder is not a raster workspace. It opens a file
                    // geodatabase and uses IRasterWorkspaceEx.
                    rasterWorkspaceEx = OpenGeodatabaseBasedRaterWorkspace(sourceRasterWorkspacePath);
                    IRasterDataset rasterDatasetEx =
                        rasterWorkspaceEx.OpenRasterDataset(sourceRasterName);

                    return rasterDatasetEx; 
                }
                catch
                {
                    /* Do nothing, in order to continue with the not working part of the method. */
                }
            }

            return null;
        }

        /// <summary>
        /// The geodb equals.
        /// </summary>
        /// <param name="left">
        /// The left.
        /// </param>
        /// <param name="right">
        /// The right.
        /// </param>
        /// <returns>
        /// A value indicating whether... .
        /// </returns>
        public static bool Equals(IWorkspace left, IWorkspace right)
        {
            // Two workspaces are equal only if path, type and factory class ID all match. Object
            // identity is not used.
            return left != null && right != null && left.PathName == right.PathName && left.Type == right.Type
                   && left.WorkspaceFactory.GetClassID().Compare(right.WorkspaceFactory.GetClassID());
        }

        /// <summary>
        /// The geodb equals.
        /// </summary>
        /// <param name="left">
        /// The left.
        /// </param>
        /// <param name="right">
        /// The right.
        /// </param>
        /// <returns>
        /// A value indicating whether the datasets are equal.
        /// </returns>
        public static bool Equals(IDataset left, IDataset right)
        {
            if (left != null && right != null && left.Type == right.Type && left.Name == right.Name)
            {
                // A workspace is its own dataset, so it is compared directly instead of through
                // its Workspace property.
                if (left is IWorkspace)
                {
                    return Equals(left as IWorkspace, right as IWorkspace);
                }

                return Equals(left.Workspace, right.Workspace);
            }

            return false;
        }

        /// <summary>
        /// The geodb equals.
        /// </summary>
        /// <param name="left">
        /// The left.
        /// </param>
        /// <param name="right">
        /// The right.
        /// </param>
        /// <returns>
        /// A value indicating whether... .
        /// </returns>
        public static bool Equals(IFeatureClass left, IFeatureClass right)
        {
            return Equals(left as IDataset, right as IDataset);
        }

        /// <summary>
        /// The geodb equals.
        /// </summary>
        /// <param name="left">
        /// The left.
        /// </param>
        /// <param name="right">
        /// The right.
        /// </param>
        /// <returns>
        /// A value indicating whether... .
        /// </returns>
        public static bool Equals(ITable left, ITable right)
        {
            return Equals(left as IDataset, right as IDataset);
        }

        /// <summary>
        /// The delete workspace.
        /// </summary>
        /// <param name="workspace">
        /// The workspace.
        /// </param>
        public static void DeleteWorkspace(IWorkspace workspace)
        {
            if (workspace != null)
            {
                // Feature classes are deleted by name before the workspace itself is deleted.
                var enumName = workspace.get_DatasetNames(esriDatasetType.esriDTFeatureClass);
                IDatasetName next;
                while ((next = enumName.Next()) != null)
                {
                    ((IFeatureWorkspaceManage)workspace).DeleteByName(next);
                }

                ((IDataset)workspace).Delete();
            }
        }

        /// <summary>
        /// Removes all rows in all tables from a geodatabase workspace
        /// </summary>
        /// <param name="workspace">
        /// The workspace to be modified
        /// </param>
        /// <remarks>
        /// This can take a fair bit of time if the backing workspace is large
        /// </remarks>
        public static void ClearWorkspace(IWorkspace workspace)
        {
            if (workspace != null)
            {
                var datasetEnum = workspace.Datasets[esriDatasetType.esriDTTable];
                IDataset dataset;
                while ((dataset = datasetEnum.Next()) != null)
                {
                    if (dataset is ITable)
                    {
                        // Rows are deleted, and the table schema is kept.
                        ClearTable((ITable)dataset);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes all datasets in a workspace.
        /// </summary>
        /// <param name="workspace">
        /// The workspace.
        /// </param>
        public static void DeleteDatasetsInWorkspace(IWorkspace workspace)
        {
            IEnumDataset datasets = workspace.get_Datasets(esriDatasetType.esriDTFeatureClass);
            IDataset dataset;
            while ((dataset = datasets.Next()) != null)
            {
                // Only feature class datasets are deleted. Tables remain.
                dataset.Delete();
            }
        }

        /// <summary>
        /// Deletes the table of the given name from the workspace provided.
        /// </summary>
        /// <param name="workspace">
        /// The workspace from which
        /// </param>
        /// <param name="tableName">
        /// Name of the table that should be deleted.
        /// </param>
        public static void DeleteTableInWorkspaceIfExists(IWorkspace workspace, string tableName)
        {
            ITable table = OpenTableFromWorkspace(workspace, tableName);
            if (table != null)
            {
                GdbUtils.DeleteTable(table);
            }
        }

        /// <summary>
        /// Deletes the feature class from the GDB workspace containing it.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class to be deleted.
        /// </param>
        public static void DeleteFeatureClass(IFeatureClass featureClass)
        {
            ////////////////////////////////////////////////////////
            /// Casts the feature class to the ESRI ArcGIS IDataset 
            /// which provides a method for deleting datasets.
            ////////////////////////////////////////////////////////
            IDataset dataset = featureClass as IDataset;
            if (dataset != null)
            {
                dataset.Delete();
            }
        }

        /// <summary>
        /// Deletes the table from the GDB workspace containing it.
        /// </summary>
        /// <param name="table">
        /// The feature class to be deleted.
        /// </param>
        public static void DeleteTable(ITable table)
        {
            ////////////////////////////////////////////////////////
            /// Casts the feature class to the ESRI ArcGIS IDataset 
            /// which provides a method for deleting datasets.
            ////////////////////////////////////////////////////////
            IDataset dataset = table as IDataset;
            if (dataset != null)
            {
                dataset.Delete();
            }
        }

        /// <summary>
        /// The delete feature class in workspace.
        /// </summary>
        /// <param name="workspace">
        /// The workspace.
        /// </param>
        /// <param name="featureClassName">
        /// The feature class name.
        /// </param>
        public static void DeleteFeatureClassInWorkspaceIfExists(IWorkspace workspace, string featureClassName)
        {
            IFeatureClass featureClass = OpenFeatureClassFromWorkspace(workspace, featureClassName);
            if (featureClass != null)
            {
                GdbUtils.DeleteFeatureClass(featureClass);
            }
        }

        /// <summary>
        /// Method returning a GDB at given Path. If the GDB doesn't exist, the method will throw.
        /// </summary>
        /// <param name="path">
        /// Path of the workspace that should be opened. 
        /// </param>
        /// <param name="wsType">
        /// Type of the workspace (e.g. fileBased or InMemory).
        /// </param>
        /// <returns>
        /// The opened workspace.
        /// </returns>
        public static IWorkspace OpenWorkspaceFromFile(string path, WorkspaceType wsType)
        {
            IWorkspace result = null;

            /* If the WorkspaceType is valid, you can pass the type as new Enum. Default doesn't work. */
            if (wsType == WorkspaceType.FileBased)
            {
                IWorkspaceFactory wsF = WorkspaceFactoryContext.Default.GetOrCreateFileGdbWorkspaceFactory();
                // The path must be both a recognised geodatabase and an existing directory.
                // Otherwise null is returned.
                if (wsF.IsWorkspace(path) && Directory.Exists(path))
                {
                    result = wsF.OpenFromFile(path, 0);
                }
            }

            return result;
        }

        /// <summary>
        /// Method returning a GDB at given Path. If the GDB can't be opened, null is returned.
        /// </summary>
        /// <param name="path">
        /// Path of the workspace that should be opened. 
        /// </param>
        /// <param name="wsType">Type of the workspace (e.g. fileBased or InMemory).</param>
        /// <returns>The opened workspace.</returns>
        public static IWorkspace TryOpenWorkspaceFromFile(string path, WorkspaceType wsType)
        {
            try
            {
                return OpenWorkspaceFromFile(path, wsType);
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Method returning a GDB at given Path. If the GDB doesn't exist, attempt is made to create a new one existing type.
        /// If an invalid path is passed the exception will occur and the return value will be null.
        /// </summary>
        /// <param name="path">
        /// Path of the workspace that should be created or opened. 
        /// </param>
        /// <param name="wsType">Type of the workspace (e.g. fileBased or InMemory).</param>
        /// <returns>The opened workspace.</returns>
        public static IWorkspace CreateWorkspace(string path, WorkspaceType wsType)
        {
            IWorkspace result = null;
            if (wsType == WorkspaceType.FileBased)
            {
                IWorkspaceFactory wsf = WorkspaceFactoryContext.Default.GetOrCreateFileGdbWorkspaceFactory();
                // An existing geodatabase at the path is opened instead of being recreated.
                if (wsf.IsWorkspace(path))
                {
                    result = wsf.OpenFromFile(path, 0);
                }
                else
                {
                    // The path is split into parent folder and name. For example, C:\data\work.gdb
                    // becomes C:\data and work.gdb.
                    IWorkspaceName name = wsf.Create(Path.GetDirectoryName(path), Path.GetFileName(path), null, 0);
                    result = (IWorkspace)((IName)name).Open();
                }
            }
            else if (wsType == WorkspaceType.InMemory)
            {
                IWorkspaceFactory wsf = WorkspaceFactoryContext.Default.GetOrCreateInMemoryWorkspaceFactory();

                /* Null is actually the correct argument for in memory workspaces. */
                IWorkspaceName name = wsf.Create(null, "TempWS", null, 0);
                // Each call creates a new in-memory workspace with this name.
                result = (IWorkspace)((IName)name).Open();
            }

            return result;
        }

        /// <summary>
        /// Open raster workspace.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// A raster workspace, if the path was actually representing a raster workspace.
        /// Otherwise it'sf null.
        /// </returns>
        public static IRasterWorkspace OpenRasterWorkspace(string path)
        {
            IRasterWorkspace result = null;
            IWorkspaceFactory wsF = WorkspaceFactoryContext.Default.GetOrCreateRasterWorkspaceFactory();
            if (wsF.IsWorkspace(path))
            {
                // The result is null when the path is not a raster workspace.
                result = (IRasterWorkspace)wsF.OpenFromFile(path, 0);
            }

            return result;
        }

        /// <summary>
        /// Open file based workspaceand cast to the  interface needed for indexed grid.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>A  - only if the workspace indeed is file based,
        /// otherwisse it'sf null.</returns>
        public static IRasterWorkspaceEx OpenGeodatabaseBasedRaterWorkspace(string path)
        {
            object workspace = OpenWorkspaceFromFile(path, WorkspaceType.FileBased);
            return workspace as IRasterWorkspaceEx;
        }

        /// <summary>
        /// The dataset exists.
        /// </summary>
        /// <param name="workspace">
        /// The workspace.
        /// </param>
        /// <param name="datasetName">
        /// The dataset name.
        /// </param>
        /// <returns>
        /// A value indicating whether... .
        /// </returns>
        public static bool DatasetExists(IWorkspace workspace, string datasetName)
        {
            bool result = false;
            if (workspace != null && datasetName != null)
            {
                IEnumDatasetName names = workspace.get_DatasetNames(esriDatasetType.esriDTFeatureClass);
                names.Reset();
                IDatasetName next;
                // Scanning stops at the first exact, case-sensitive name match.
                while (!result && (next = names.Next()) != null)
                {
                    if (datasetName == next.Name)
                    {
                        result = true;
                    }
                }

                ///release resouces to make sure we can actually use 
                ///the GDB afterwards. If not released, the objects will 
                ///hold a lock on some of the enclosed datasets...
                CommonUtils.ReleaseComObject(names);
            }

            return result;
        }

        /// <summary>
        /// The get workspace.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <returns>
        /// The <see cref="IWorkspace"/>.
        /// </returns>
        public static IWorkspace GetWorkspaceByFeatureClass(this IFeatureClass featureClass)
        {
            return GetWorkspaceByTable((ITable)featureClass);
        }

        /// <summary>
        /// Get the workspace that belongs the given table.
        /// </summary>
        /// <param name="table">
        /// Specifies the table for which the workspace shall be returned.
        /// </param>
        /// <returns>
        /// Returns the workspace of the specified table.
        /// </returns>
        public static IWorkspace GetWorkspaceByTable(this ITable table)
        {
            if (table == null)
            {
                return null;
            }

            return ((IDataset)table).Workspace;
        }

        /// <summary>
        /// Opens the dataset from the specified workspace and casts it to an ITable. Given
        /// name string must exist in the workspace. 
        /// </summary>
        public static ITable OpenDatasetFromWorkspaceAsTable(IWorkspace workspace, string datasetName)
        {
            // The feature class lookup is tried first, and the table lookup is used only if it
            // gives null.
            return OpenFeatureClassFromWorkspace(workspace, datasetName) as ITable ?? OpenTableFromWorkspace(workspace, datasetName);
        }

        /// <summary>
        /// The open table from workspace.
        /// </summary>
        /// <param name="workspace">
        /// The workspace.
        /// </param>
        /// <param name="tableName">
        /// The table name.
        /// </param>
        /// <returns>
        /// The <see cref="ITable"/>.
        /// </returns>
        private static ITable OpenTableFromWorkspace(IWorkspace workspace, string tableName)
        {
            if (workspace == null || string.IsNullOrEmpty(tableName))
            {
                return null;
            }

            var workspaceAsFeatureWorkspace = (IFeatureWorkspace)workspace;
            try
            {
                var workspaceAsWorkspace2 = (IWorkspace2)workspace;
                // The name must exist as a table. Failures of any kind give null instead of an
                // exception.
                if (workspaceAsWorkspace2.NameExists[esriDatasetType.esriDTTable, tableName])
                {
                    return workspaceAsFeatureWorkspace.OpenTable(tableName);
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// The open feature class from workspace.
        /// </summary>
        /// <param name="workspace">
        /// The workspace.
        /// </param>
        /// <param name="featureClassName">
        /// The feature class name.
        /// </param>
        /// <returns>
        /// The <see cref="IFeatureClass"/>.
        /// </returns>
        public static IFeatureClass OpenFeatureClassFromWorkspace(this IWorkspace workspace, string featureClassName)
        {
            if (workspace == null || string.IsNullOrEmpty(featureClassName))
            {
                return null;
            }

            var workspaceAsFeatureWorkspace = (IFeatureWorkspace)workspace;

            ////////////////////////////////////////////////////////
            // Check if the feature class does exist in the workspace.
            ////////////////////////////////////////////////////////
            try
            {
                var workspaceAsWorkspace2 = (IWorkspace2)workspaceAsFeatureWorkspace;
                // Existence is checked first so that a missing name gives null instead of a COM
                // error.
                if (workspaceAsWorkspace2.NameExists[esriDatasetType.esriDTFeatureClass, featureClassName])
                {
                    return workspaceAsFeatureWorkspace.OpenFeatureClass(featureClassName);
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// The open feature class from shapefile.
        /// </summary>
        /// <param name="shapefileFolder">
        /// The shapefile folder.
        /// </param>
        /// <param name="shapefileName">
        /// The shapefile name.
        /// </param>
        /// <returns>
        /// The <see cref="IFeatureClass"/>.
        /// </returns>
        public static IFeatureClass OpenFeatureClassFromShapefile(string shapefileFolder, string shapefileName)
        {
            /////////////////////////////////////////////////////////////////////////
            /// Check if the expected shapefile exists.
            /////////////////////////////////////////////////////////////////////////
            string shapefilePath = Path.Combine(shapefileFolder, shapefileName + ".shp");
            var fileInfo = new FileInfo(shapefilePath);
            if (!fileInfo.Exists)
            {
                // A missing .shp file is reported before any workspace is opened.
                throw new Exception(string.Format(Resources.ERROR_COULD_NOT_FIND_SHAPEFILE, shapefileName, shapefileFolder));
            }

            IFeatureClass shapefile;

            /////////////////////////////////////////////////////////////////////////
            /// There was some problem so let's throw an error saying this
            /// to the user.
            /////////////////////////////////////////////////////////////////////////
            try
            {
                var shapefileFactory = new ShapefileWorkspaceFactoryClass();
                var shapefileWorkspace = (IFeatureWorkspace)shapefileFactory.OpenFromFile(shapefileFolder, 0);
                shapefile = shapefileWorkspace.OpenFeatureClass(shapefileName);
            }
            catch (Exception exc)
            {
                // The message includes the underlying error text.
                throw new Exception(string.Format(Resources.ERROR_COULD_NOT_LOAD_SHAPEFILE, shapefileName, shapefileFolder, exc.Message));
            }

            return shapefile;
        }

        /// <summary>
        /// The get row count.
        /// </summary>
        /// <param name="table">
        /// The table.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public static int GetRowCount(ITable table)
        {
            return GetRowCount(table, null);
        }

        /// <summary>
        /// The get row count.
        /// </summary>
        /// <param name="table">
        /// The table.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public static int GetRowCount(ITable table, IQueryFilter queryFilter)
        {
            if (table != null)
            {
                /* Some ITables don't support the rowcount method... */
                return table.RowCount(queryFilter);
            }

            return 0;
        }

        /// <summary>
        /// The is empty.
        /// </summary>
        /// <param name="table">
        /// The table.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool IsEmpty(ITable table)
        {
            bool result;

            /////////////////////////////////////////////////////////////////////////
            //// A efficient way of getting an empty queryfilter...
            /////////////////////////////////////////////////////////////////////////
            using (SimpleQueryFilterPool.QueryFilterProvider queryFilter = QueryFilterPool.GetFreeQueryFilter(table.OIDFieldName, string.Empty))
            {
                // Only the OID field is fetched. A single row proves the table is not empty.
                using (var searchCursor = FOGCursor.MakeSearchCursor(table, queryFilter.Filter, true))
                {
                    /* If there's no row to get then the table seems to be empty... */
                    result = searchCursor.GetNext();
                }
            }

            // GetNext reports whether a row exists, so the result is inverted.
            return !result;
        }

        /// <summary>
        /// The is empty.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool IsEmpty(IFeatureClass featureClass)
        {
            return IsEmpty(featureClass as ITable);
        }

        /// <summary>
        /// The has rows.
        /// </summary>
        /// <param name="table">
        /// The table.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool HasRows(ITable table, IQueryFilter queryFilter)
        {
            using (var searchCursor = FOGCursor.MakeSearchCursor(table, queryFilter, true))
            {
                return searchCursor.GetNext();
            }
        }

        /// <summary>
        /// The has features.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool HasFeatures(this IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            using (var searchCursor = FOGCursor.MakeSearchCursor(featureClass, queryFilter, true))
            {
                return searchCursor.GetNext();
            }
        }

        /// <summary>
        /// The get feature count.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public static int GetFeatureCount(this IFeatureClass featureClass)
        {
            return GetFeatureCount(featureClass, null);
        }

        /// <summary>
        /// The get feature count.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <param name="queryFilter">
        /// The query filter.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public static int GetFeatureCount(this IFeatureClass featureClass, IQueryFilter queryFilter)
        {
            if (featureClass != null)
            {
                return featureClass.FeatureCount(queryFilter);
            }

            return 0;
        }

        /// <summary>
        /// Sets the field's value of a specific index field to it's defaultValue.
        /// </summary>
        /// <param name="row">
        /// The row whose field value shall be modified.
        /// </param>
        /// <param name="fieldIndex">
        /// The field index of the field whose value shall be modified.
        /// </param>
        public static void SetDefaultFieldValue(IRow row, int fieldIndex)
        {
            if (row != null)
            {
                ////////////////////////////////////////////////////////
                /// At first get the table for which the default field data
                /// are want to be determined. This must take into account
                /// the fact that different subtypes can have modified the
                /// default values of a field...
                ////////////////////////////////////////////////////////
                ITable table = row.Table;

                try
                {
                    ////////////////////////////////////////////////////////
                    /// We assume that the table describes some subtypes...
                    /// (This is not always true and maybe not efficient).
                    ////////////////////////////////////////////////////////
                    var rowSubTypes = row as IRowSubtypes;

                    // When a subtype is present, its default overrides the field's own default.
                    if (rowSubTypes != null)
                    {
                        /// Determine the subtype code which should be used to determine the defaultvalue.
                        var subTypes = (ISubtypes)table;

                        /// Get the default value of the field from the subtype of the row... 
                        object defaultValue = subTypes.get_DefaultValue(rowSubTypes.SubtypeCode, table.Fields.Field[fieldIndex].Name);

                        /// Set the field value of the row that should be assessed.
                        row.set_Value(fieldIndex, defaultValue);

                        /// This is all done here.
                        return;
                    }
                }
                catch (Exception)
                {
                    /// Just make sure that this part doesn't blow up something 
                    /// and continue with the part following this try-catch block.
                }

                /// When the previous part didn't work out well we use the generac
                /// way of determining the default value directly at the field.
                row.set_Value(fieldIndex, table.Fields.Field[fieldIndex].DefaultValue);
            }
        }

        /// <summary>
        /// Sets the feature's value of a specific index field to it's defaultValue.
        /// </summary>
        /// <param name="feature">
        /// The feature whose field value shall be modified.
        /// </param>
        /// <param name="fieldIndex">
        /// The field index of the field whose value shall be modified.
        /// </param>
        public static void SetDefaultFieldValue(IFeature feature, int fieldIndex)
        {
            /// Just call another overloaded method. 
            SetDefaultFieldValue((IRow)feature, fieldIndex);
        }

        /// <summary>
        /// Gets the field domain of the given field by using the specified rows subtype. The value
        /// of the field at this row is stored in fieldValue.
        /// </summary>
        /// <param name="valueInDomain">
        /// The domain value to search for.
        /// </param>
        /// <param name="domain">
        /// The domain to search through.
        /// </param>
        /// <returns>
        /// Returns the name of the field at the specified row in the specified table. Null is
        /// returned if the domain couldn't be obtained.
        /// </returns>
        public static string GetDomainNameByValue(object valueInDomain, IDomain domain)
        {
            // Null and DBNull values never match a domain code and give null.
            if (valueInDomain != null && !Convert.IsDBNull(valueInDomain))
            {
                var codedValueDomain = domain as ICodedValueDomain;
                if (codedValueDomain != null)
                {
                    for (int valueIndex = 0; valueIndex < codedValueDomain.CodeCount; valueIndex++)
                    {
                        // Boxed Equals compares both type and value. For example, an int 1 does
                        // not match a coded value stored as a short 1.
                        if (codedValueDomain.get_Value(valueIndex).Equals(valueInDomain))
                        {
                            return codedValueDomain.get_Name(valueIndex);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The get domain value by name.
        /// </summary>
        /// <param name="nameInDomain">
        /// The name in domain.
        /// </param>
        /// <param name="domain">
        /// The domain.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public static object GetDomainValueByName(string nameInDomain, IDomain domain)
        {
            return GetDomainValueByName(nameInDomain, domain, false);
        }

        /// <summary>
        /// The get domain value by name of field.
        /// </summary>
        /// <param name="nameInDomain">
        /// The name in domain.
        /// </param>
        /// <param name="domain">
        /// The domain.
        /// </param>
        /// <param name="ignoreCase">
        /// The ignore case.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public static object GetDomainValueByName(string nameInDomain, IDomain domain, bool ignoreCase)
        {
            if (domain != null && nameInDomain != null && domain is ICodedValueDomain)
            {
                var codedValueDomain = (ICodedValueDomain)domain;
                for (int valueIndex = 0; valueIndex < codedValueDomain.CodeCount; valueIndex++)
                {
                    // The first name that matches wins. With ignoreCase, "Road" matches "ROAD".
                    if (string.Compare(nameInDomain, codedValueDomain.get_Name(valueIndex), ignoreCase) == 0)
                    {
                        return codedValueDomain.get_Value(valueIndex);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the field domain of the given field by using the specified rows subtype. The value
        /// of the field at this row is stored in fieldValue.
        /// </summary>
        /// <param name="table">
        /// The table in which the row exist.
        /// </param>
        /// <param name="row">
        /// The row, specifying the subtypes of the fields.
        /// </param>
        /// <param name="fieldName">
        /// The name of the database field for which the domain is to be determined.
        /// </param>
        /// <returns>
        /// Returns the domain of the specified field. Null is returned if the field doesn't exist
        /// or the domain couldn't be obtained.
        /// </returns>
        public static IDomain GetDomainByFieldName(ITable table, IRow row, string fieldName)
        {
            if (table != null && row != null && fieldName != null)
            {
                var rowSubTypes = row as IRowSubtypes;
                // This cast throws if the table does not implement ISubtypes. rowSubTypes is also
                // null when the row has no subtypes.
                var subTypes = (ISubtypes)table;
                return subTypes.get_Domain(rowSubTypes.SubtypeCode, fieldName);
            }

            return null;
        }

        /// <summary>
        /// Gets the field domain of the given field by using the specified rows subtype. The
        /// value of the field at this row is stored in fieldValue.
        /// </summary>
        /// <param name="table">
        /// The table in which the row exist.
        /// </param>
        /// <param name="row">
        /// The row, specifying the subtypes of the fields.
        /// </param>
        /// <param name="fieldIndex">
        /// Index identifier of the field for which the domain is to be determined.
        /// </param>
        /// <returns>
        /// Returns the domain of the field with the specified index. Null is returned if the field
        /// doesn't exist or the domain couldn't be obtained.
        /// </returns>
        public static IDomain GetDomainByFieldIndex(ITable table, IRow row, int fieldIndex)
        {
            if (table != null && fieldIndex >= 0)
            {
                // The index is not checked against FieldCount, so a too-high index throws here.
                string fieldName = table.Fields.Field[fieldIndex].Name;
                return GetDomainByFieldName(table, row, fieldName);
            }

            return null;
        }

        /// <summary>
        /// The get domain by field name.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <param name="feature">
        /// The feature.
        /// </param>
        /// <param name="fieldName">
        /// The field name.
        /// </param>
        /// <returns>
        /// The <see cref="IDomain"/>.
        /// </returns>
        public static IDomain GetDomainByFieldName(IFeatureClass featureClass, IFeature feature, string fieldName)
        {
            return GetDomainByFieldName((ITable)featureClass, (IRow)feature, fieldName);
        }

        /// <summary>
        /// The get domain by field index.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <param name="feature">
        /// The feature.
        /// </param>
        /// <param name="fieldIndex">
        /// The field index.
        /// </param>
        /// <returns>
        /// The <see cref="IDomain"/>.
        /// </returns>
        public static IDomain GetDomainByFieldIndex(IFeatureClass featureClass, IFeature feature, int fieldIndex)
        {
            return GetDomainByFieldIndex((ITable)featureClass, (IRow)feature, fieldIndex);
        }

        /// <summary>
        /// Returns a set containing all domain names of a specific IDomain.
        /// </summary>
        /// <param name="domain">
        /// Domain provides a method for getting the names of all elements.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        public static IList<string> GetDomainNames(IDomain domain)
        {
            try
            {
                var codedValueDomain = domain as ICodedValueDomain;
                if (codedValueDomain != null)
                {
                    var domainNames = new List<string>();
                    for (int valueIndex = 0; valueIndex < codedValueDomain.CodeCount; valueIndex++)
                    {
                        domainNames.Add(codedValueDomain.get_Name(valueIndex));
                    }

                    return domainNames;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Returns a set containing all domain names of a specific IDomain.
        /// </summary>
        /// <param name="domain">
        /// Domain provides a method for getting the values  of all elements.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        public static IList<object> GetDomainValues(IDomain domain)
        {
            try
            {
                var codedValueDomain = domain as ICodedValueDomain;
                if (codedValueDomain != null)
                {
                    var domainValues = new List<object>();
                    for (int valueIndex = 0; valueIndex < codedValueDomain.CodeCount; valueIndex++)
                    {
                        domainValues.Add(codedValueDomain.get_Value(valueIndex));
                    }

                    return domainValues;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Function returns a dictionary that contains all possible domain values from the given domain object. The values serve
        /// as keys in the returned dictionary. The already existing names of the values saved in the domain are used as values in
        /// the return dictionary.
        /// </summary>
        /// <param name="domain">
        /// The domain from which the values and their current names should be retrieved.
        /// </param>
        /// <returns>
        /// Returns a dictionary containing the domain values and their names.
        /// </returns>
        public static IDictionary<object, string> GetDomainValuesAndNames(IDomain domain)
        {
            try
            {
                var codedValueDomain = domain as ICodedValueDomain;
                if (codedValueDomain != null)
                {
                    var domainValuesAndNames = new Dictionary<object, string>();
                    for (int valueIndex = 0; valueIndex < codedValueDomain.CodeCount; valueIndex++)
                    {
                        // Dictionary.Add throws on a duplicate code. The catch below turns that
                        // into a null result for the whole domain.
                        domainValuesAndNames.Add(codedValueDomain.get_Value(valueIndex), codedValueDomain.get_Name(valueIndex));
                    }

                    return domainValuesAndNames;
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// The create and returns a new query filter which can be afterwards assigned to be used 
        /// in a specific table or for a feature layer selection geoprocessing.
        /// </summary>
        /// <returns>
        /// Returns the new created query filter.
        /// </returns>
        public static IQueryFilter CreateQueryFilter(string fields, string query)
        {
            // Empty fields mean all fields ("*"). A null where clause becomes empty, which matches
            // every row.
            IQueryFilter queryFilter = new QueryFilterClass
            { SubFields = !string.IsNullOrEmpty(fields) ? fields : "*", WhereClause = query ?? string.Empty };

            return queryFilter;
        }

        /// <summary>
        /// The create and returns a new query filter which can be afterwards assigned to be used 
        /// in a specific table or for a feature layer selection geoprocessing.
        /// </summary>
        /// <returns>
        /// Returns the new created query filter.
        /// </returns>
        public static IQueryFilter CreateQueryFilter()
        {
            return CreateQueryFilter(string.Empty, string.Empty);
        }

        /// <summary>
        /// Get a free, unused query filter from the query filter pool. The query
        /// filter must be closed after usage with the Close()-command.
        /// Using the QueryFilter.Filter member the filter can then be used.
        /// Usage example:
        /// <code>
        /// using(SimpleQueryFilterPool.QueryFilterProvider queryFilter = QueryFilterPool.GetFreeQueryFilter("*"))
        /// {
        ///     // Use queryFilter.Filter
        /// }
        /// Is the IQueryFilter object needed afterwards you can call the MemberwiseClone 
        /// method of the filter object inside the using block if it's needed outside of it.
        /// </code>
        /// </summary>
        /// <returns>
        /// The query filter object which can now be used. In order to release it,just call
        /// the Close() -method of the returned object.
        /// </returns>
        public static SimpleQueryFilterPool.QueryFilterProvider GetQueryFilterProvider()
        {
            // The provider must be disposed to return the filter to the shared pool.
            return QueryFilterPool.GetFreeQueryFilter(string.Empty, string.Empty);
        }

        /// <summary>
        /// The create and returns a new spatial filter which can be afterwards assigned to be
        /// used in a specific table or for a feature layer selection geoprocessing.
        /// </summary>
        /// <param name="fields">
        /// The query fields.
        /// </param>
        /// <param name="query">
        /// The query String.
        /// </param>
        /// <param name="geometry">
        /// The Geometry to search for.
        /// </param>
        /// <param name="geometryFieldName">
        /// The geometry Field Name.
        /// </param>
        /// <param name="spatialRel">
        /// The spatial relationship.
        /// </param>
        /// <returns>
        /// Returns the new created spatial filter.
        /// </returns>
        public static ISpatialFilter CreateSpatialFilter(
            string fields, string query, IGeometry geometry, string geometryFieldName, esriSpatialRelEnum spatialRel)
        {
            if (geometry == null)
            {
                // A filter without geometry is not created. Callers must handle null.
                return null;
            }

            ISpatialFilter spatialFilter = new SpatialFilterClass
                                               {
                                                   SubFields = fields, 
                                                   WhereClause = query, 
                                                   Geometry = geometry, 
                                                   GeometryField = geometryFieldName, 
                                                   SpatialRel =
                                                       Enum.IsDefined(typeof(esriSpatialRelEnum), spatialRel)
                                                           ? spatialRel
                                                           : esriSpatialRelEnum.esriSpatialRelUndefined
                                               };

            return spatialFilter;
        }

        /// <summary>
        /// The create spatial filter.
        /// </summary>
        /// <param name="geometry">
        /// The geometry.
        /// </param>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <returns>
        /// The <see cref="ISpatialFilter"/>.
        /// </returns>
        public static ISpatialFilter CreateSpatialFilter(IGeometry geometry, IFeatureClass featureClass)
        {
            return CreateSpatialFilter(string.Empty, string.Empty, geometry, featureClass.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);
        }

        /// <summary>
        /// Gets the num of decimals which are used by the x and y coordinates.
        /// This method just checks the x coordinate and assumes that the y coordinate uses the same
        /// amount of decimals.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class which shall provide the spatial reference object that holds the
        /// precision/scale and measurement factor that is used for the real world
        /// measurements in the feature class data, which shall be evaluated.
        /// </param>
        /// <returns>
        /// The amount of decimals used by the feature class data.
        /// </returns>
        public static int GetDatasetPrecisionLength(IFeatureClass featureClass)
        {
            ISpatialReference spatialReference = GetSpatialReference(featureClass);

            if (spatialReference != null)
            {
                /// Only if the spatial reference has a pecison we can take it to be the number of 
                /// decimals used in the data. 
                if (spatialReference.HasXYPrecision())
                {
                    double falseX, falseY;
                    double falseScale;

                    spatialReference.GetFalseOriginAndUnits(out falseX, out falseY, out falseScale);

                    /// out falseScale is the precision of the layers data.
                    /// Return the amount of decimals used.
                    var factor = (int)falseScale;
                    var factorAsString = factor.ToString(CultureInfo.InvariantCulture);
                    if (factorAsString.Length > 0)
                    {
                        return factorAsString.Length - 1;
                    }

                    return 0;
                }

                /// Default number of decimals in ArcGIS from ArcMap GUI
                /// == 3.
                return 3;
            }

            return -1;
        }

        /// <summary>
        /// Gets the native precision value for the feature class data.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class which shall provide the spatial reference object that holds the
        /// precision/scale and measurement factor that is used for the real world
        /// measurements in the feature class data, which shall be evaluated.
        /// </param>
        /// <returns>
        /// The precision of the dataset.
        /// </returns>
        public static double GetDatasetPrecision(IFeatureClass featureClass)
        {
            ISpatialReference spatialReference = GetSpatialReference(featureClass);
            return GeometryUtils.GetSpatialReferencePrecision(spatialReference);
        }

        /// <summary>
        /// Requests the formatting character which is associated with a workspace from it's
        /// database server. This method might return string.empty if something went wrong.
        /// </summary>
        /// <param name="workspace">
        /// Specifies the workspace for which the formatting character shall be requested.
        /// </param>
        /// <param name="sqlChar">
        /// Specifies the format character for which the database server formatting character
        /// shall be requested.
        /// </param>
        /// <returns>
        /// Returns the database formatting character.
        /// </returns>
        public static string GetSpecialCharacter(IWorkspace workspace, esriSQLSpecialCharacters sqlChar)
        {
            if (workspace == null)
            {
                return string.Empty;
            }

            // Cast throws when the workspace does not implement ISQLSyntax.
            return ((ISQLSyntax)workspace).GetSpecialCharacter(sqlChar);
        }

        /// <summary>
        /// Gets the name of a given featureClass.
        /// </summary>
        /// <param name="featureClass">
        /// The featureClass.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string GetFeatureClassName(this IFeatureClass featureClass)
        {
            return GetTableName(featureClass as ITable);
        }

        /// <summary>
        /// Gets the name of a given table.
        /// </summary>
        /// <param name="table">
        /// The table.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string GetTableName(ITable table)
        {
            if (table != null)
            {
                return ((IDataset)table).Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the specific value of the fog obeject element.
        /// </summary>
        /// <param name="rowBuffer">
        /// Indicates the row from which the field value shall be received.
        /// </param>
        /// <param name="element">
        /// Specifies a fog object, whose esri index related to the fogname specifies the index and indirectly the value of the row.
        /// </param>
        /// <param name="fogFieldName">
        /// The fog Field Name.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public static object GetRowValue(this IRowBuffer rowBuffer, IFogDataLayerSet element, string fogFieldName)
        {
            return GetRowValue(rowBuffer, element.Fields.FindESRIIndex(fogFieldName));
        }

        /// <summary>
        /// Gets the value of the Field in the given Table and RowIndex. This Method checks for null and DBNull-Values.
        /// Return value might be null if something unexpected happened.
        /// </summary>
        /// <param name="rowBuffer">
        /// Indicates the row from which the field value shall be received.
        /// </param>
        /// <param name="fieldIndex">
        /// Specifies the index of the row buffer's field whose value shall be returned.
        /// </param>
        /// <returns>
        /// Returns the value of the field of the specified row.
        /// </returns>
        public static object GetRowValue(this IRowBuffer rowBuffer, int fieldIndex)
        {
            if (rowBuffer != null && fieldIndex >= 0 && fieldIndex < rowBuffer.Fields.FieldCount)
            {
                // DBNull is mapped to null, so callers need only one null check.
                object value = rowBuffer.get_Value(fieldIndex);
                if (!Convert.IsDBNull(value))
                {
                    return value;
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// Gets the original value of the Field in the given Table and RowIndex. This Method checks for null and DBNull-Values.
        /// Return value might be null if something unexpected happened.
        /// </summary>
        /// <param name="rowBuffer">
        /// Indicates the row from which the field value shall be received.
        /// </param>
        /// <param name="fieldIndex">
        /// Specifies the index of the row buffer's field whose value shall be returned.
        /// </param>
        /// <returns>
        /// Returns the original value of the field of the specified row.
        /// </returns>
        public static object GetOriginRowValue(IRowBuffer rowBuffer, int fieldIndex)
        {
            if (rowBuffer is IRowChanges && fieldIndex >= 0 && fieldIndex < rowBuffer.Fields.FieldCount)
            {
                // Returns null when the buffer does not track changes.
                object value = ((IRowChanges)rowBuffer).get_OriginalValue(fieldIndex);
                if (!Convert.IsDBNull(value))
                {
                    return value;
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// Returns the value of a field which was set as boolean.
        /// </summary>
        /// <param name="rowBuffer">
        /// Indicates the row from which the field value shall be received.
        /// </param>
        /// <param name="fieldIndex">
        /// Specifies the index of the row buffer's field whose value shall be returned.
        /// </param>
        /// <returns>
        /// Returns the value of the field of the specified row as boolean.
        /// </returns>
        public static bool GetRowBoolValue(IRowBuffer rowBuffer, int fieldIndex)
        {
            if (rowBuffer != null && fieldIndex >= 0 && fieldIndex < rowBuffer.Fields.FieldCount)
            {
                object valueTemp = rowBuffer.get_Value(fieldIndex);
                // DBNull is folded into null so that both read as false.
                valueTemp = Convert.IsDBNull(valueTemp) ? null : valueTemp;
                if (valueTemp != null)
                {
                    /// Any non-zero value is treated as true, since a boolean 
                    /// field stores -1 as true and 0 as false.
                    return Convert.ToInt16(valueTemp) != 0;
                }
            }

            return false;
        }

        /// <summary>
        /// The get row blob value.
        /// </summary>
        /// <param name="rowBuffer">
        /// The row buffer.
        /// </param>
        /// <param name="blobFieldIndex">
        /// The blob field index.
        /// </param>
        /// <returns>
        /// The get row blob value.
        /// </returns>
        public static byte[] GetRowBlobValue(IRowBuffer rowBuffer, int blobFieldIndex)
        {
            var mbs = GetRowValue(rowBuffer, blobFieldIndex) as IMemoryBlobStream;
            if (mbs != null)
            {
                object variantArray;
                ((IMemoryBlobStreamVariant)mbs).ExportToVariant(out variantArray);
                // If the exported variant is not a byte array, the result is null.
                return variantArray as byte[];
            }

            return null;
        }

        /// <summary>
        /// The convert blob value.
        /// </summary>
        /// <param name="memoryBlobStream">
        /// The memory blob stream.
        /// </param>
        /// <returns>
        /// The <see cref="byte[]"/>.
        /// </returns>
        public static byte[] ConvertBlobValue(IMemoryBlobStream memoryBlobStream)
        {
            /* http://forums.esri.com/Thread.asp?c=93&f=993&t=238707 */
            if (memoryBlobStream != null)
            {
                object variantArray;
                ((IMemoryBlobStreamVariant)memoryBlobStream).ExportToVariant(out variantArray);
                return variantArray as byte[];
            }

            return null;
        }

        /// <summary>
        /// The get row blob value as string.
        /// </summary>
        /// <param name="rowBuffer">
        /// The row buffer.
        /// </param>
        /// <param name="blobFieldIndex">
        /// The blob field index.
        /// </param>
        /// <param name="encoding">
        /// The encoding.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string GetRowBlobValueAsString(IRowBuffer rowBuffer, int blobFieldIndex, Encoding encoding = null)
        {
            byte[] content = GetRowBlobValue(rowBuffer, blobFieldIndex);
            if (content != null)
            {
                if (encoding == null)
                {
                    // When no encoding is given, this must match the encoding used by
                    // SetRowBlobValue.
                    return Encoding.Default.GetString(content);
                }

                return encoding.GetString(content);
            }

            return null;
        }

        /// <summary>
        /// Sets the value of the field (which index is the method parameter fieldIndex) of the specified rowBuffer to true or false.
        /// </summary>
        /// <param name="rowBuffer">
        /// Indicates the row from which the field value shall be received.
        /// </param>
        /// <param name="fieldIndex">
        /// Specifies the index of the row buffer's field whose value shall be set.
        /// </param>
        /// <param name="value">
        /// The new value of the field. True or false only.
        /// </param>
        public static void SetBoolRowValue(IRowBuffer rowBuffer, int fieldIndex, bool value)
        {
            // True is written as -1 and false as 0, matching what GetRowBoolValue reads back.
            SetRowValue(rowBuffer, fieldIndex, value ? -1 : 0);
        }

        /// <summary>
        /// The set row value for fog element.
        /// </summary>
        /// <param name="rowBuffer">
        /// The row buffer.
        /// </param>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <param name="fogFieldName">
        /// The fog field name.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        public static void SetRowValue(this IRowBuffer rowBuffer, IFogDataLayerSet element, string fogFieldName, object value)
        {
            SetRowValue(rowBuffer, element.Fields.FindESRIIndex(fogFieldName), value);
        }

        /// <summary>
        /// Sets the value to the specified column index of of a specified rowBuffer.
        /// </summary>
        /// <param name="rowBuffer">
        /// Indicates the row whose value of the specified field/column shall be set.
        /// </param>
        /// <param name="fieldIndex">
        /// The index of the table column/field whose value shall be set.
        /// </param>
        /// <param name="value">
        /// The new value that shall be set to the specified field/column.
        /// </param>
        public static void SetRowValue(this IRowBuffer rowBuffer, int fieldIndex, object value)
        {
            // An out-of-range index or a null buffer makes the call a silent no-op.
            if (rowBuffer != null && fieldIndex >= 0 && fieldIndex < rowBuffer.Fields.FieldCount)
            {
                if (value == null)
                {
                    // Null is written as DBNull so the field is cleared instead of the write being
                    // rejected.
                    rowBuffer.set_Value(fieldIndex, Convert.DBNull);
                    return;
                }

                /* Special handling for bool: Just setting it to the value 
                 * doesn't seem to work so let's cast it to our data layout. */
                if (value is bool)
                {
                    // Booleans are stored as a short: -1 for true, 0 for false.
                    rowBuffer.set_Value(fieldIndex, (short)((bool)value ? -1 : 0));
                    return;
                }

                if (value is TimeSpan)
                {
                    // A TimeSpan is stored as a DateTime with the same tick count. For example, 1
                    // h 30 min becomes 01:30 on 0001-01-01.
                    rowBuffer.set_Value(fieldIndex, new DateTime(((TimeSpan)value).Ticks));
                    return;
                }

                /* Otherwise just use the value. */
                rowBuffer.set_Value(fieldIndex, value);
            }
        }

        /// <summary>
        /// The set row blob value.
        /// </summary>
        /// <param name="rowBuffer">
        /// The row buffer.
        /// </param>
        /// <param name="fieldIndex">
        /// The field index.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        public static void SetRowBlobValue(IRowBuffer rowBuffer, int fieldIndex, object value)
        {
            IMemoryBlobStream memStream = null;
            byte[] content = null;
            try
            {
                if (value != null)
                {
                    memStream = new MemoryBlobStreamClass();
                    if (value is string)
                    {
                        // Strings use Encoding.Default, the same encoding that
                        // GetRowBlobValueAsString falls back to when none is given, so the round
                        // trip matches.
                        content = Encoding.Default.GetBytes((string)value);
                    }
                    else if (value is bool)
                    {
                        // BitConverter writes in the machine's byte order. Readers must decode
                        // with the same order and width, for example 4 bytes for int and 8 for
                        // double.
                        content = BitConverter.GetBytes((bool)value);
                    }
                    else if (value is char)
                    {
                        content = BitConverter.GetBytes((char)value);
                    }
                    else if (value is float)
                    {
                        content = BitConverter.GetBytes((float)value);
                    }
                    else if (value is double)
                    {
                        content = BitConverter.GetBytes((double)value);
                    }
                    else if (value is int)
                    {
                        content = BitConverter.GetBytes((int)value);
                    }
                    else if (value is long)
                    {
                        content = BitConverter.GetBytes((long)value);
                    }
                    else if (value is short)
                    {
                        content = BitConverter.GetBytes((short)value);
                    }
                    else if (value is uint)
                    {
                        content = BitConverter.GetBytes((uint)value);
                    }
                    else if (value is ulong)
                    {
                        content = BitConverter.GetBytes((ulong)value);
                    }
                    else if (value is ushort)
                    {
                        content = BitConverter.GetBytes((ushort)value);
                    }
                    else if (value is byte[])
                    {
                        content = (byte[])value;
                    }

                    // Value types not listed leave content null, so an empty blob stream is
                    // stored.
                    if (content != null)
                    {
                        ((IMemoryBlobStreamVariant)memStream).ImportFromVariant(content);
                    }
                }

                // If value is null, memStream stays null and SetRowValue writes DBNull.
                SetRowValue(rowBuffer, fieldIndex, memStream);
            }
            catch (Exception)
            {
                // On any failure, the field is cleared instead of being left partly written.
                SetRowValue(rowBuffer, fieldIndex, null);
            }
            finally
            {
                // The stream is released after it has been assigned to the field.
                CommonUtils.ReleaseComObject(memStream);
            }
        }

        /// <summary>
        /// The set row values.
        /// </summary>
        /// <param name="rowBuffer">
        /// The row buffer.
        /// </param>
        /// <param name="fieldsData">
        /// The fields data.
        /// </param>
        public static void SetRowValues(IRowBuffer rowBuffer, IDictionary<int, object> fieldsData)
        {
            if (rowBuffer != null && fieldsData != null && fieldsData.Count > 0)
            {
                foreach (KeyValuePair<int, object> pair in fieldsData)
                {
                    ///////////////////////////////////////////
                    /// Check if the specified 
                    /// fields are part of the row buffer...
                    ///////////////////////////////////////////
                    if (pair.Key >= 0)
                    {
                        ///////////////////////////////////////////
                        /// Assign the value to the field at the row buffer.
                        ///////////////////////////////////////////
                        SetRowValue(rowBuffer, pair.Key, pair.Value);
                    }
                }
            }
        }

        /// <summary>
        /// The set row values.
        /// </summary>
        /// <param name="rowBuffer">
        /// The row buffer.
        /// </param>
        /// <param name="fieldsData">
        /// The fields data.
        /// </param>
        public static void SetRowValues(IRowBuffer rowBuffer, IDictionary<string, object> fieldsData)
        {
            if (rowBuffer != null && fieldsData != null && fieldsData.Count > 0)
            {
                /// Get the field of the row buffer.
                IFields rowBufferFields = rowBuffer.Fields;
                int fieldIndex;
                foreach (KeyValuePair<string, object> pair in fieldsData)
                {
                    ///////////////////////////////////////////
                    /// Find the field index at the row buffer
                    /// at which the assigment shall be done.
                    ///////////////////////////////////////////
                    fieldIndex = rowBufferFields.FindField(pair.Key);
                    // Names not found in the buffer are skipped without error.
                    if (fieldIndex >= 0)
                    {
                        ///////////////////////////////////////////
                        /// Assign the value to the field at the row buffer.
                        ///////////////////////////////////////////
                        SetRowValue(rowBuffer, fieldIndex, pair.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Utility function that validates a table with a set of require field names and
        /// associated field types.
        /// </summary>
        /// <param name="table">
        /// The table
        /// </param>
        /// <param name="requiredFields">
        /// The required fields
        /// </param>
        /// <param name="errorMessage">
        /// Holds the error message after the function is finished.
        /// </param>
        /// <returns>
        /// true in case all fields required were found
        /// false in case a field is missing or has a wrong type
        /// </returns>
        public static bool ValidateTable(
            ITable table, IDictionary<string, esriFieldType> requiredFields, out string errorMessage)
        {
            int fieldIndex;
            IField field;
            foreach (KeyValuePair<string, esriFieldType> pair in requiredFields)
            {
                // The check stops at the first missing or mistyped field. errorMessage describes
                // only that field.
                fieldIndex = table.Fields.FindField(pair.Key);
                if (fieldIndex == -1)
                {
                    errorMessage =
                        string.Format(Resources.ERROR_TABLE_DOES_NOT_CONTAIN_FIELD_TEMPLATE, pair.Key);
                    return false;
                }

                field = table.Fields.Field[fieldIndex];
                if (field.Type != pair.Value)
                {
                    errorMessage = string.Format(Resources.ERROR_FIELD_HAS_WRONG_TYPE_TEMPLATE, pair.Key, field.Type, pair.Value);
                    return false;
                }
            }

            errorMessage = null;
            return true;
        }

        /// <summary>
        /// Add an index to a new feature class in a geodatabase.  
        /// </summary>
        /// <param name="featureClass">The new Feature Class.</param>
        /// <param name="indexName">Name to be given to the new index.</param>
        /// <param name="nameOfField">The field to create the index on.</param>
        public static void AddIndexToFeatureClass(IFeatureClass featureClass, string indexName, string nameOfField)
        {
            int nameFieldIndex = featureClass.FindField(nameOfField);
            if (nameFieldIndex == -1)
            {
                // The field must exist. A missing field throws before any lock is taken.
                throw new ArgumentException("The specified field does not exist in the feature class.");
            }

            IFields fieldsOfTheFeatureClass = featureClass.Fields;
            IField desiredField = fieldsOfTheFeatureClass.Field[nameFieldIndex];

            IFields indexFields = new FieldsClass();
            IFieldsEdit indexFieldsEdit = (IFieldsEdit)indexFields;
            // The index covers exactly one field.
            indexFieldsEdit.FieldCount_2 = 1;
            indexFieldsEdit.set_Field(0, desiredField);

            IIndex index = new IndexClass();
            var indexEdit = (IIndexEdit)index;
            indexEdit.Fields_2 = indexFields;
            // This creates a descending, non-unique index.
            indexEdit.IsAscending_2 = false;
            indexEdit.IsUnique_2 = false;
            indexEdit.Name_2 = indexName;

            var schemaLock = (ISchemaLock)featureClass;
            try
            {
                // An exclusive lock is required to add an index. The finally block always drops it
                // back to shared, even if AddIndex throws.
                schemaLock.ChangeSchemaLock(esriSchemaLock.esriExclusiveSchemaLock);
                featureClass.AddIndex(index);
            }
            finally
            {
                schemaLock.ChangeSchemaLock(esriSchemaLock.esriSharedSchemaLock);
            }
        }

        /// <summary>
        /// Determines whether any value of the feature's fields was changed since the
        /// feature has been loaded.
        /// </summary>
        /// <param name="feature">
        /// The feature which should be checked for changes
        /// since it was loaded.
        /// </param>
        /// <returns>
        /// Returns a value that indicates if any values of the
        /// specified feature have been altered since the feature
        /// has been loaded.
        /// </returns>
        public static bool IsAnyValueChanged(this IFeature feature)
        {
            return IsAnyValueChanged(feature as IRow);
        }

        /// <summary>
        /// Determines whether any value of the row's fields was changed since the
        /// row has been loaded.
        /// </summary>
        /// <param name="row">
        /// The row which should be checked for changes
        /// since it was loaded.
        /// </param>
        /// <returns>
        /// Returns a value that indicates if any values of the
        /// specified IRow have been altered since the IRow has been loaded.
        /// </returns>
        public static bool IsAnyValueChanged(this IRow row)
        {
            var rowChanges = (IRowChanges)row;

            for (int fieldIndex = 0; fieldIndex < row.Fields.FieldCount; fieldIndex++)
            {
                // Only editable fields are checked, so OID and similar fields never count as
                // changed.
                if (row.Fields.Field[fieldIndex].Editable)
                {
                    if (rowChanges.get_ValueChanged(fieldIndex))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The delete index.
        /// </summary>
        /// <param name="table">
        /// The table.
        /// </param>
        /// <param name="attributeIndex">
        /// The attribute index.
        /// </param>
        public static void DeleteIndex(ITable table, IIndex attributeIndex)
        {
            table.DeleteIndex(attributeIndex);
            // The index object is released after deletion and must not be used again.
            CommonUtils.ReleaseComObject(attributeIndex);
        }

        /// <summary>
        /// The get datasets of type.
        /// </summary>
        /// <param name="workspace">
        /// The workspace.
        /// </param>
        /// <param name="datasetType">
        /// The dataset type.
        /// </param>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        public static IEnumerable<IDataset> GetDatasetsOfType(this IWorkspace workspace, esriDatasetType datasetType)
        {
            IEnumDataset workspacesEnum = workspace.get_Datasets(datasetType);
            IDataset wrkspc;
            // This is lazy. The enumerator is read as the caller iterates.
            while ((wrkspc = workspacesEnum.Next()) != null)
            {
                yield return wrkspc;
            }
        }

        #endregion

        /// <summary>
        /// The perform spatialquery for layer.
        /// </summary>
        /// <param name="featureClass">
        /// The feature class.
        /// </param>
        /// <param name="searchGeometry">
        /// The search geometry.
        /// </param>
        /// <param name="spatialRelation">
        /// The spatial relation.
        /// </param>
        /// <param name="whereClause">
        /// The where clause.
        /// </param>
        /// <returns>
        /// The <see cref="IFeatureCursor"/> .
        /// </returns>
        public static IFeatureCursor PerformSpatialQuery(
            this IFeatureClass featureClass, 
            IGeometry searchGeometry, 
            esriSpatialRelEnum spatialRelation, 
            string whereClause)
        {
            var queryFilter = new SpatialFilterClass { Geometry = searchGeometry, GeometryField = featureClass.ShapeFieldName, SpatialRel = spatialRelation, WhereClause = whereClause };

            return featureClass.Search(queryFilter, false);
        }
    }
}
