namespace FOG.Project.DorneTia.ExportImport.Cache
{
    /// <summary> Data from connection point </summary>
    public class ConnectionPointData
    {
        /// <summary> Gets or sets id of connection point. </summary>
        public string Id { get; set; }

        /// <summary> Gets or sets total area from connection point. </summary>
        public double? TotalArea { get; set; }
    }
}
