using System.Collections.Generic;
using FOG.Interfaces;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using FOG.Project.ProjectManagement.Update.Abstract;

namespace FOG.Project.ProjectManagement.Update
{
    /// <summary>
    /// Gets data from a table dataset.
    /// </summary>
    public abstract class DatasetTable
    {
        private readonly Dictionary<string, int> m_fieldIndices = new Dictionary<string, int>();

        /// <summary>
        /// Initialized data set data.
        /// </summary>
        /// <param name="structure"></param>
        public virtual void Initialize(IFogDbContext structure)
        {
            // Connection must be set before this runs; cached indices are cleared because they
            // belong to the previous table.
            EsriTable = Connection.OpenAsTable((IFeatureWorkspace)structure.Workspace);
            m_fieldIndices.Clear();
        }

        protected DatasetConnection Connection { get; set; }

        /// <summary>
        /// Gets or sets esri table object.
        /// </summary>
        public ITable EsriTable { get; set; }

        protected void AddIndices(params string[] fieldNames)
        {
            foreach (var fieldName in fieldNames)
                m_fieldIndices.Add(fieldName, EsriTable.FindField(fieldName));
        }

        protected void AddIndices(IFogDataLayerSet element, params string[] internalFieldNames)
        {
            foreach (var fieldName in internalFieldNames)
                m_fieldIndices.Add(element.Fields.FindESRIName(fieldName), element.Fields.FindESRIIndex(fieldName));
        }


        /// <summary>
        /// Gets the field index.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns>The field index.</returns>
        public int GetFieldIndex(string fieldName)
        {
            // Throws KeyNotFoundException for a name that was never added.
            return m_fieldIndices[fieldName];
        }
    }
}
