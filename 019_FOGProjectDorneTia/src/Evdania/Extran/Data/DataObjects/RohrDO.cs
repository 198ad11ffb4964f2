using Evdania.Business.Framework;
using Evdania.Extran.Database;

namespace Evdania.Extran.Data.DataObjects
{
    /// <summary>
    /// A pipe of the native HystemExtran data (its Name is the pipe's ID) between its upper and
    /// lower manhole: invert levels and length (m), cross-section type and dimensions (m),
    /// roughness.
    /// </summary>
    [DBModel("ROHR")]
    public class RohrDO : BusinessEntity
    {
        [DBModel(80)] public string SchachtOben { get; set; }
        [DBModel(80)] public string SchachtUnten { get; set; }
        [DBModel("double")] public double? SohlhoeheOben { get; set; }
        [DBModel("double")] public double? SohlhoeheUnten { get; set; }
        [DBModel("double")] public double? Laenge { get; set; }
        [DBModel("short")] public short? Profiltyp { get; set; }
        [DBModel("double")] public double? Geometrie1 { get; set; }
        [DBModel("double")] public double? Geometrie2 { get; set; }
        [DBModel("short")] public short? Rauigkeitsansatz { get; set; }
        [DBModel("double")] public double? Rauigkeitsbeiwert { get; set; }
        [DBModel(80)] public string Material { get; set; }
        [DBModel(255)] public string Kommentar { get; set; }
    }
}
