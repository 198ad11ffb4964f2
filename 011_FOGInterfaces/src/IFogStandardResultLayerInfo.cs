namespace FOG.Interfaces
{
    /// <summary>
    /// Specific information for usual features or tables 
    /// </summary> 
    public interface IFogStandardResultLayerInfo : IFogResultLayerInfo
    {
        /// <summary>
        /// Used for feature results, TableName for plain tables.
        /// </summary>
        string FeatureClassName { get; set; }
        string TableName { get; set; }
        string DisplayFieldName { get; set; }
        /// <summary>
        /// Limits which features the result layer shows.
        /// </summary>
        string DefinitionQuery { get; set; }
    }
}
