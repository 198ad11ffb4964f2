using Evdania.Business.Framework;
using Evdania.Extran.Database;

namespace Evdania.Extran.Data.DataObjects
{
    /// <summary>
    /// A manhole of the native HystemExtran data (its Name is the manhole's ID): levels (m),
    /// diameter (m) and position in the model's coordinates.
    /// </summary>
    [DBModel("SCHACHT")]
    public class SchachtDO : BusinessEntity
    {
        [DBModel("double")] public double? Sohlhoehe { get; set; }
        [DBModel("double")] public double? Deckelhoehe { get; set; }
        [DBModel("double")] public double? Gelaendehoehe { get; set; }
        [DBModel("double")] public double? Durchmesser { get; set; }
        [DBModel("double")] public double? Ueberstauflaeche { get; set; }
        [DBModel("bool")] public bool? DruckdichterDeckel { get; set; }
        [DBModel("short")] public short? Planungsstatus { get; set; }
        [DBModel("double")] public double? XKoordinate { get; set; }
        [DBModel("double")] public double? YKoordinate { get; set; }
        [DBModel(255)] public string Kommentar { get; set; }
    }
}
