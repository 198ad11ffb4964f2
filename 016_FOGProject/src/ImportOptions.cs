/*
 * Holds the settings that control an import. The prefix constructor turns ConvertValues on, and
 * the parameterless one uses an empty prefix. All other flags start false and the spatial
 * reference and CAD path start null.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project
{
    public class ImportOptions :  IFogImportOptions
    {
        public ImportOptions(string prefix)
        {
            Prefix = prefix;
            // ConvertValues is on by default; CopyFeatureValues passes it to each field converter
            // as the flag that allows type conversion.
            ConvertValues = true;
        }

        public ImportOptions() :this(string.Empty)
        {
        }

        public bool ConvertValues { get; set; }
        public bool KeepExistingConnections { get; set; }
        public bool IsEqualTables { get; set; }
        public bool OutputSupportsZ { get; set; }
        public bool OutputSupportsM { get; set; }
        public ISpatialReference OriginalSpatialReference { get; set; }
        public bool ImportAreaValues { get; set; }
        public bool ImportConnectionPoints { get; set; }
        public bool ImportFromGips { get; set; }
        public string CADPath { get; set; }
        public string Prefix { get; set; }
        public bool AddPrefixForExistingOnly { get; set; }
    }
}
