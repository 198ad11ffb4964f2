/*
 * Holds settable import options: flags for value conversion, kept connections, equal tables,
 * output Z and M, area values, connection points and ImportFromGips, plus the original spatial
 * reference, a CAD path and prefix settings.
 */
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGImportOptions.
  /// </summary>
  public interface IFogImportOptions
  {
    bool ConvertValues { get; set; }

    bool KeepExistingConnections { get; set; }

    bool IsEqualTables { get; set; }

    bool OutputSupportsZ { get; set; }

    bool OutputSupportsM { get; set; }

    ISpatialReference OriginalSpatialReference { get; set; }

    bool ImportAreaValues { get; set; }

    bool ImportConnectionPoints { get; set; }

    bool ImportFromGips { get; set; }

    string CADPath { get; set; }

    string Prefix { get; set; }

    bool AddPrefixForExistingOnly { get; set; }
  }
}
