/*
 * Carries the settings for building a standard result layer. Four constructors chain so that every
 * path first sets the base values: full name, value type, symbol provider, and an optional color
 * scheme. InitClassSpecific then sets the feature class, table, display field and an empty
 * definition query. Constructors without a value type use Classified.
 */
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Parameters of a standard result layer: a feature class, optionally joined to a results
    /// table, symbolized by one display field.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public class FogStandardResultLayerConstructionParameters : FogResultLayerConstructionParameters, IFogStandardResultLayerInfo
    {
        /// <summary>
        /// Without a type or color scheme, this chains to the constructor that takes a type,
        /// passing Classified.
        /// </summary>
        public FogStandardResultLayerConstructionParameters(IFogResultLayerFullName fullName, string featureClassName, string tableName, string displayFieldName, IDefaultSymbolProvider defaultSymbolProvider)
            : this(fullName, featureClassName, tableName, displayFieldName, SimulationResultsValueType.Classified, defaultSymbolProvider)
        {
        }

        /// <summary>
        /// With a color scheme but no type, this chains to the full constructor with Classified.
        /// </summary>
        public FogStandardResultLayerConstructionParameters(IFogResultLayerFullName fullName, string featureClassName, string tableName, string displayFieldName, IFogResultLayerColorScheme colorScheme, IDefaultSymbolProvider defaultSymbolProvider)
            : this(fullName, featureClassName, tableName, displayFieldName, SimulationResultsValueType.Classified, colorScheme, defaultSymbolProvider)
        {
        }

        public FogStandardResultLayerConstructionParameters(IFogResultLayerFullName fullName, string featureClassName, string tableName, string displayFieldName, SimulationResultsValueType type, IFogResultLayerColorScheme colorScheme, IDefaultSymbolProvider defaultSymbolProvider)
            : base(fullName, type, colorScheme, defaultSymbolProvider)
        {
            // Both base variants end in InitClassSpecific, so the fields of this class are set the
            // same way whichever constructor is used.
            InitClassSpecific(featureClassName, tableName, displayFieldName);
        }

        public FogStandardResultLayerConstructionParameters(IFogResultLayerFullName fullName, string featureClassName, string tableName, string displayFieldName, SimulationResultsValueType type, IDefaultSymbolProvider defaultSymbolProvider)
            : base(fullName, type, defaultSymbolProvider)
        {
            InitClassSpecific(featureClassName, tableName, displayFieldName);
        }

        /// <summary>
        /// Shared by both constructors that call a base constructor directly.
        /// </summary>
        void InitClassSpecific(string featureClassName, string tableName, string displayFieldName)
        {
            FeatureClassName = featureClassName;
            TableName = tableName;
            DisplayFieldName = displayFieldName;
            // The definition query starts as an empty string, not null.
            DefinitionQuery = string.Empty;
        }

        public string FeatureClassName { get; set; }

        public string TableName { get; set; }

        public string DisplayFieldName { get; set; }

        /// <summary>
        /// All four values are settable, so they can be changed after construction.
        /// </summary>
        public string DefinitionQuery { get; set; }
    }
}
