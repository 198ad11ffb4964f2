/*
 * Fills a SchachtDO from one row of the manholes element for the base exporter. Levels, diameter,
 * surface area, the pressure-tight flag and planning state are read as nullable values, so empty
 * fields stay empty. The position comes from the feature's point whenever there is one.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Evdania.Extran.Data.DataObjects;
using FOG.Interfaces;
using FOG.Project.DorneTia;

namespace FOG.Project.HystemExtran7.ExportImport.HeNative.Exporters
{
    /// <summary>
    /// Exports each manhole as a native manhole, its position taken from its point.
    /// </summary>
    public sealed class He7ManholeExporter : He7IndependentElementExporter<SchachtDO>
    {
        public He7ManholeExporter(ICalveNia project)
            : base(project)
        {
            // The base exporter works on the rows of this element.
            ExportedElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
        }

        protected override void Assign(SchachtDO entity, IRowBuffer row)
        {
            IFogElement manholes = ExportedElement;
            entity.Name = System.Convert.ToString(manholes.GetRowValue(row, StructureConstants.Manholes.MANHOLE_ID));
            entity.Sohlhoehe = manholes.GetNullableRowValue<double>(row, StructureConstants.Manholes.BOTTOM_LEVEL);
            entity.Deckelhoehe = manholes.GetNullableRowValue<double>(row, StructureConstants.Manholes.TOP_LEVEL);
            entity.Gelaendehoehe = manholes.GetNullableRowValue<double>(row, He7StructureConstants.Manholes.SURFACE_LEVEL);
            entity.Durchmesser = manholes.GetNullableRowValue<double>(row, StructureConstants.Manholes.DIAMETER);
            entity.Ueberstauflaeche = manholes.GetNullableRowValue<double>(row, He7StructureConstants.Manholes.SURFACE_AREA);
            entity.DruckdichterDeckel = manholes.GetNullableRowValue<bool>(row, HeStructureConstants.Manholes.PRESSURE_TIGHT);
            entity.Planungsstatus = manholes.GetNullableRowValue<short>(row, He7StructureConstants.Manholes.PLANNING_STATE);
            entity.Kommentar = manholes.GetRowValue<string>(row, HeStructureConstants.Manholes.REMARK);

            // A row buffer that is not a feature, or one with a null or empty point, falls back to
            // the X_COORD and Y_COORD fields. Example: a feature at (10, 20) exports 10 and 20,
            // whatever those fields hold.
            var feature = row as IFeature;
            var point = feature == null ? null : feature.Shape as IPoint;
            if (point != null && !point.IsEmpty)
            {
                entity.XKoordinate = point.X;
                entity.YKoordinate = point.Y;
            }
            else
            {
                entity.XKoordinate = manholes.GetNullableRowValue<double>(row, StructureConstants.Manholes.X_COORD);
                entity.YKoordinate = manholes.GetNullableRowValue<double>(row, StructureConstants.Manholes.Y_COORD);
            }
        }
    }
}
