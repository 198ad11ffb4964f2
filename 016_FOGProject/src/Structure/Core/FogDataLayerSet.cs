/*
 * Wraps one geodatabase table or feature class described by an element definition, and exposes its
 * names, geometry, counts and row access. The constructor keeps the element definition and has the
 * initializer build and initialize the definition object. Only when the element lists fields does
 * it locate the ESRI table, build the fields collection and cache the shape field index. Row
 * values are read and written through GdbUtils by internal field name, and the typed helpers
 * convert the results with FogValuesConverter. Subclasses can supply a feature layer or their own
 * fields collection, and Destroy releases the table.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure.Core;

namespace FOG.Project.Structure.Core
{
    public abstract class FogDataLayerSet : IFogDataLayerSet
    {
        /// <summary>
        /// A value of -1 means no shape field is known. It stays -1 when the element has no fields,
        /// when the shape field name is empty, or when FindField does not find that name.
        /// EsriGeometryDefinition then returns null.
        /// </summary>
        private readonly int m_shapeFieldIndex = -1;

        protected readonly IDatabaseStructureElementDefinition m_elementDescription;

        protected FogDataLayerSet(FogDbSetDefinitionContext elementDefinitionContext, IFogDbContext dbContext, IFogDataLayerInitializer initializer)
        {
            if (elementDefinitionContext == null)
            {
                throw new ArgumentNullException("elementDefinitionContext");
            }
            if (dbContext == null)
            {
                throw new ArgumentNullException("dbContext");
            }
            if (initializer == null)
            {
                throw new ArgumentNullException("initializer");
            }

            DbContext = dbContext;
            m_elementDescription = elementDefinitionContext.ElementDefinition;

            // The definition is built and initialized before the field check, so InternalName,
            // DBName, LayerName and GeometryType work even for elements without fields.
            Definition = (FogPublicDbSetDefinition)initializer.CreateDataLayerDefinition();
            Definition.Initialize(elementDefinitionContext);

            // Without field definitions the constructor stops here: ESRITable and AbstractFields
            // stay null and the shape index stays -1.
            if (this.m_elementDescription.Fields == null)
            {
                return;
            }
            // The table has to be located before the shape field lookup below, which calls
            // FindField on it.
            this.ESRITable = initializer.LocateTable(Definition, dbContext);
            AbstractFields = CreateFieldsCollection();

            string shapeFieldName = AbstractFields.ShapeFieldName;
            if (!string.IsNullOrEmpty(shapeFieldName))
            {
                this.m_shapeFieldIndex = this.ESRITable.FindField(shapeFieldName);
            }
        }


        /// <summary>
        /// This is called from the base constructor, so an override runs before the derived class's
        /// own constructor body and cannot rely on fields that body sets.
        /// </summary>
        protected virtual IDbSetFields CreateFieldsCollection()
        {
            return new FogDbSetFields(this, this.m_elementDescription.Fields);
        }

        protected FogPublicDbSetDefinition Definition { get; private set; }

        public IFogDbContext DbContext { get; private set; }

        protected IDbSetFields AbstractFields { get; private set; }


        #region IFogDataLayerSet Members

        IDbSetFields IFogDataLayerSet.Fields
        {
            get { return AbstractFields; }
        }

        public ITable ESRITable { get; protected set; }

        public string InternalName 
        {
            get { return Definition.InternalName; }
        }

        public string DBName
        {
            get { return Definition.DBName; }
        }

        public string LayerName
        {
            get { return Definition.LayerName; }
        }

        public GeometryType GeometryType
        {
            get
            {
                return Definition.GeometryType;
            }
        }

        /// <summary>
        /// Returns null when the table is not an IDataset, which includes a null table.
        /// </summary>
        public IWorkspace Workspace
        {
            get
            {
                IDataset dataset = this.ESRITable as IDataset;
                if (dataset == null)
                {
                    return null;
                }
                return dataset.Workspace;
            }
        }

        public int RowCount
        {
            get { return GdbUtils.GetRowCount(this.ESRITable); }
        }

        /// <summary>
        /// Returns false for a plain table and for a null table.
        /// </summary>
        public bool IsFeatureClass
        {
            get { return ESRITable is IFeatureClass; }
        }

        public IFeatureClass ESRIFeatureClass
        {
            get
            {
                return this.ESRITable as IFeatureClass;
            }
        }

        public virtual IFeatureClass VisibleFeatureClass
        {
            get { return ESRIFeatureClass; }
        }

        public int FeatureCount
        {
            get
            {
                return GdbUtils.GetFeatureCount(this.ESRIFeatureClass);
            }
        }
        public bool IsEmpty
        {
            get 
            {
                return GdbUtils.IsEmpty(this.ESRITable);  
            }
        }

        public ISpatialReference ESRISpatialReference
        {
            get
            {
                return GdbUtils.GetSpatialReference(ESRIFeatureClass);
            }
        }

        public IGeometryDef EsriGeometryDefinition
        {
            get
            {
                // An index of -1 means no shape field was found, so there is no geometry
                // definition to return.
                if (m_shapeFieldIndex < 0)
                {
                    return null;
                }
                return ESRITable.Fields.get_Field(m_shapeFieldIndex).GeometryDef;
            }
        }

        public IFogRow CreateRow(int oid)
        {
            return new FogRow(this, oid);
        }

        public IFogRow CreateNewRow()
        {
            return new FogRow(this);
        }

        /// <summary>
        /// The new row is filled from a fresh row buffer on the table, so it starts with that
        /// table's default values.
        /// </summary>
        public IFogRow CreateNewRowInitializedWithDefaults()
        {
            IFogRow newRow = CreateNewRow();
            IRowBuffer newRowBuffer = GdbUtils.CreateRowBuffer(this.ESRITable);
            newRow.FromRowBuffer(newRowBuffer);
            return newRow;
        }

        public void SetRowValue(IRowBuffer rowBuffer, string internalFieldName, object value)
        {
            // The internal name is checked against the fields collection first, so an unknown name
            // throws ArgumentException before anything is written.
            int index = AbstractFields.FindESRIIndex(internalFieldName);
            if (index < 0)
            {
                throw new System.ArgumentException(string.Format("Field with name {0} is not a member of the class",
                                                                 internalFieldName), "internalFieldName");
            }
            GdbUtils.SetRowValue(rowBuffer, this, internalFieldName, value);
        }

        public object GetRowValue(IRowBuffer rowBuffer, string internalFieldName)
        {
            return GdbUtils.GetRowValue(rowBuffer, this, internalFieldName);
        }

        /// <summary>
        /// Converts the stored value to T? for value types such as int, where the field may hold no
        /// value.
        /// </summary>
        public T? GetNullableRowValue<T>(IRowBuffer rowBuffer, string internalFieldName) where T : struct
        {
            object value = GetRowValue(rowBuffer, internalFieldName);
            return FogValuesConverter.ToNullableType<T>(value);
        }

        public T GetRowValue<T>(IRowBuffer rowBuffer, string internalFieldName) where T : class 
        {
            object value = GetRowValue(rowBuffer, internalFieldName);
            // Reference-type variant of the getter; default(T), which is null, is passed as the
            // fallback value.
            return FogValuesConverter.ToType<T>(value, default(T));
        }

        /// <summary>
        /// The base class is never a feature layer; subclasses that wrap a layer override both this
        /// and ESRIFeatureLayer.
        /// </summary>
        public virtual bool IsFeatureLayer 
        {
            get { return false; }
        }

        public virtual IFeatureLayer ESRIFeatureLayer
        {
            get { return null; }
        }


        /// <summary>
        /// Destroys this instance.
        /// </summary>
        public virtual void Destroy()
        {
            // Releases the table COM object and drops the references to it. Definition and
            // m_elementDescription are kept.
            CommonUtils.ReleaseComObject(ESRITable);
            ESRITable = null;
            AbstractFields = null;
            DbContext = null;
        }

        #endregion

    }
}
