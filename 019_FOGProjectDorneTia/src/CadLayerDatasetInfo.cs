using ESRI.ArcGIS.Catalog;
using FOG.Interfaces;
using FOG.Project.DorneTia.DataTransfer;
using FOG.Project.DorneTia.DataTransfer.Workspaces;
using System.Linq.Expressions;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Provides layer dataset information of the cad document
    /// </summary>
    internal class CadLayerDatasetInfo : IHeCadLayerDatasetInfo
    {
        /// <summary>
        /// Empty object
        /// </summary>
        public static readonly IHeCadLayerDatasetInfo Empty = new CadLayerDatasetInfo();

        /// <summary>
        /// Gets layer name
        /// </summary>
        public string LayerName { get; private set; }

        /// <summary>
        /// Gets the layer field names
        /// </summary>
        public string LayerFieldName { get; private set; }

        /// <summary>
        /// Gets the table name
        /// </summary>
        public string TableName { get; private set; }

        /// <summary>
        /// Initializes an empty instance of the FOG.Project.DorneTia.CadLayerDatasetInfo class
        /// </summary>
        private CadLayerDatasetInfo()
            : base()
        {

        }

        /// <summary>
        /// Initializes a new instance of the FOG.Project.DorneTia.CadLayerDatasetInfo class
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="layerName">layer name</param>
        /// <param name="fieldName">field name</param>
        public CadLayerDatasetInfo(string tableName,
                                   string layerName,
                                   string fieldName)
            : base()
        {
            // The parameters are taken in the order table, layer, field, which differs from the
            // order the properties are listed in; callers must pass arguments in that order.
            this.LayerName = layerName;
            this.TableName = tableName;
            this.LayerFieldName = fieldName;
        }
    }
}
