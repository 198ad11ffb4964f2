/*
 * Holds conversion rules (FieldDataConverter) for copying rows from one external table into one
 * Fog element, keyed by Fog field internal name. The indexer and the Add overloads create rules on
 * demand. CopyFeatureValues either hands identical tables to a RowValueCopier or copies each
 * mapped field through its rule. In the second case it then reprojects, clips and adjusts the
 * geometry before storing it in the target buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Utilities;
using FOG.Interfaces;

namespace FOG.Project
{
    public class TableFieldAssociations : ITableFieldAssoсiations
    {
		#region Fields (4)

		/// <summary>
		/// Kept so the FogElement property can resolve the element again if the constructor's
		/// lookup returned null.
		/// </summary>
		protected readonly string m_fogTableName;
		protected IFogElement m_fogElement;
        /// <summary>
        /// Keyed by Fog field internal name; DefinedMappingTargets exposes these keys.
        /// </summary>
        protected readonly IDictionary<string, FieldDataConverter> m_fieldRules;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Constructor for new mapping. Will throw exception if test table is null
        /// </summary>
        /// <param name="fogTableName">Sting internal name of Fog element</param>
        /// <param name="extTableName">Sting internal name of external table</param>
        /// <param name="structure">Fog stucture instance</param>
        public TableFieldAssociations(string fogTableName, string extTableName, IFogStructure structure)
        {
            Structure = structure;
            // Resolved eagerly here; FogElement retries the lookup later if this gives null.
            m_fogElement = Structure[fogTableName];
            m_fieldRules = new Dictionary<string, FieldDataConverter>();
            m_fogTableName = fogTableName;
            ExternalTableName = extTableName;
        }
        #endregion Constructors

		#region Properties (6)
        /// <summary>
        /// DefinedMappingTargets for each field
        /// </summary>
		public IEnumerable<string> DefinedMappingTargets
        {
            get { return m_fieldRules.Keys; }
        }

        public string ExternalTableName { get; private set; }
        protected IFogStructure Structure { get; private set; }
		protected IFogElement FogElement
		{
			get
			{
				if(m_fogElement == null)
					m_fogElement = Structure[m_fogTableName];
				return m_fogElement;
			}
		}
        /// <summary>
        /// Get fields info by Fog Field internal name
        /// </summary>
        /// <param name="fogFieldName">Sting internal name of Fog Field</param>
        /// <returns>FieldDataConverter object</returns>
        public FieldDataConverter this[string fogFieldName]
        {
            // Reading an unknown name creates and stores a default converter, so plain reads also
            // add entries to DefinedMappingTargets.
            get
            {
                FieldDataConverter res;
                if (!m_fieldRules.TryGetValue(fogFieldName, out res))
                {
                    // This uses the lazy FogElement property so the element is resolved on demand.
                    m_fieldRules[fogFieldName] = res = new FieldDataConverter(FogElement.Fields[fogFieldName]);
                }
                return res;
            }
            set
            {
                m_fieldRules[fogFieldName] = value;
            }

        }
       


        #endregion Properties


        #region Methods (7)

        // Public Methods (7)
        /// <summary>
        /// Copies field vales from existing feature for import wizard and style converting
        /// </summary>
        /// <param name="extFeature">existing feature</param>
        /// <param name="fogFBuffer">new Feature buffer for copying</param>
        /// <param name="fieldMapping"></param>
        /// <param name="options">Import options</param>
        /// <returns>whether copy without errors</returns>
        public bool CopyFeatureValues(IRow extFeature, IRowBuffer fogFBuffer, IFogFieldMapping fieldMapping, IFogImportOptions options)
        {
            // Any exception is caught and passed to a new FOGException, and the method then
            // returns false instead of propagating it.
            try
            {
                // For identical tables the whole row goes through a RowValueCopier built from the
                // mapping; the per-field rules and the geometry steps below are not used.
                if (options.IsEqualTables)
                {
                    RowValueCopier copier = new RowValueCopier();
                    copier.InitializeMappingFromExisting(fieldMapping);
                    copier.CopyValues(extFeature, fogFBuffer);
                }
                else
                {
                    IFields extFields = extFeature.Fields;
                    IFields fogFields = fogFBuffer.Fields;
                    // Each mapped target index is paired with its source index from the mapping.
                    // The source value is read and converted by the target field's rule, and the
                    // result, null included, is written.
                    foreach (int targetIndex in fieldMapping.MappedTargetIndices)
                    {
                        IField fogTField = fogFields.get_Field(targetIndex);

                        int extSourceIndex = fieldMapping.GetSourceIndex(targetIndex);
                        IField extSField = extFields.get_Field(extSourceIndex);
                        object value = GdbUtils.GetRowValue(extFeature, extSourceIndex);
                        // The indexer supplies a default rule for a mapped target field that has
                        // none yet.
                        value = this[FogElement.Fields[targetIndex].InternalName].ConvertFieldValue(value, extSField, fogTField, options.ConvertValues);
                        GdbUtils.SetRowValue(fogFBuffer, targetIndex, value);
                    }

                    // Geometry is copied only when the source is a feature and the target is a
                    // feature buffer.
                    if (extFeature is IFeature && fogFBuffer is IFeatureBuffer)
                    {
                        IGeometry geometry = ((IFeature)extFeature).ShapeCopy;

                        // A geometry with no spatial reference is given the import options'
                        // original reference, or else the structure's calculation reference. This
                        // way the projection below has a source system.
                        if (geometry.SpatialReference == null)
                            if (options.OriginalSpatialReference != null)
                                geometry.SpatialReference = options.OriginalSpatialReference;
                            else
                                geometry.SpatialReference = Structure.CalculationSpatialReference;

                        GeometryUtils.Project(geometry, this.FogElement.ESRISpatialReference);
                        // Clipping to the domain keeps coordinates within the target spatial
                        // reference's valid extent.
                        ITopologicalOperator2 topOp2 = geometry as ITopologicalOperator2;
                        if (topOp2 != null)
                            topOp2.ClipToDomain();

                        var targetType = this.FogElement.ESRIFeatureClass.ShapeType;
                        var sourceType = (((IFeature)extFeature).Table as IFeatureClass).ShapeType;

                        // A polyline source going into a point target keeps only its start point;
                        // other type mismatches are passed on unchanged.
                        if (targetType != sourceType && geometry.GeometryType == esriGeometryType.esriGeometryPolyline && targetType == esriGeometryType.esriGeometryPoint)
                            geometry = (geometry as IPolyline).FromPoint;

                        // Unsupported Z and M values are dropped before the geometry is snapped to
                        // its spatial reference and stored.
                        ConvertGeometryDimensionIfRequired(geometry, options);
                        geometry.SnapToSpatialReference();
                        (fogFBuffer as IFeatureBuffer).Shape = geometry;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                new FOGException("Import wizard error: copy field value from existing feature", ex, false);
            }
            return false;
        }

        /// <summary>
        /// Drops Z or M values and clears the matching awareness flag when the geometry carries
        /// them but the output does not support them. The geometry must implement both IZAware and
        /// IMAware for the casts to succeed.
        /// </summary>
        public static void ConvertGeometryDimensionIfRequired(IGeometry geometry, IFogImportOptions options)
        {
            IZAware zAware = (IZAware)geometry;
            if (zAware.ZAware && !options.OutputSupportsZ)
			{
                zAware.DropZs();
                zAware.ZAware = false;
            }
            IMAware mAware = (IMAware)geometry;
            if (mAware.MAware && !options.OutputSupportsM)
            {
                mAware.DropMs();
                mAware.MAware = false;
            }

        }
        /// <summary>
        /// Add mapping rules for field
        /// </summary>
        /// <param name="fogFieldName">Internal name of Fog field</param>
        /// <returns></returns>
        public FieldDataConverter Add(string fogFieldName)
        {
            // Returns the existing converter when one is registered; otherwise creates a default
            // one for the named field and stores it.
            FieldDataConverter res;
            if (!m_fieldRules.TryGetValue(fogFieldName, out res))
            {
                m_fieldRules[fogFieldName] = res = new FieldDataConverter(FogElement.Fields[fogFieldName]);
            }
            return res;
        }

        public FieldDataConverter Add(string fogFieldName, FieldDataConverter fieldConverter)
        {
            // The given converter is stored only when none exists. Otherwise the existing one is
            // returned and the argument is ignored, so callers should use the return value.
            FieldDataConverter res;
            if (!m_fieldRules.TryGetValue(fogFieldName, out res))
            {
                m_fieldRules[fogFieldName] = res = fieldConverter;
            }
            return res;
        }
        /// <summary>
        /// Add mapping rules for field
        /// </summary>
        /// <param name="fogFieldName">Internal name of Fog field</param>
        /// <param name="extFieldNames">External field names</param>
        /// <returns></returns>
        public FieldDataConverter Add(string fogFieldName, params string[] extFieldNames)
        {
            // The external field names are used only when a new converter is created; an existing
            // converter is returned without them.
            FieldDataConverter res;
            if (!m_fieldRules.TryGetValue(fogFieldName, out res))
            {
                m_fieldRules[fogFieldName] = res = new FieldDataConverter(FogElement.Fields[fogFieldName], extFieldNames);
            }
            return res;
        }

        #endregion Methods
    }
}
