/*
 * Fills a RohrDO from one row of the pipes element for the base exporter. It sets the name, the
 * upper and lower manhole IDs, levels, length, cross-section type and dimensions, roughness,
 * material and remark, each taken from one field. Nullable reads leave empty fields empty, and no
 * geometry is read.
 */
using ESRI.ArcGIS.Geodatabase;
using Evdania.Extran.Data.DataObjects;
using FOG.Interfaces;
using FOG.Project.DorneTia;

namespace FOG.Project.HystemExtran7.ExportImport.HeNative.Exporters
{
    /// <summary>
    /// Exports each pipe as a native pipe between its upper and lower manhole; the diameter is
    /// the first dimension of the cross-section, the width the second.
    /// </summary>
    public sealed class He7PipeExporter : He7IndependentElementExporter<RohrDO>
    {
        public He7PipeExporter(ICalveNia project)
            : base(project)
        {
            ExportedElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
        }

        protected override void Assign(RohrDO entity, IRowBuffer row)
        {
            IFogElement pipes = ExportedElement;
            entity.Name = System.Convert.ToString(pipes.GetRowValue(row, StructureConstants.Pipes.PIPE_ID));
            // The manhole IDs are copied as stored and are not checked against the exported
            // manholes.
            entity.SchachtOben = pipes.GetRowValue<string>(row, StructureConstants.Pipes.FROM_MANHOLE_ID);
            entity.SchachtUnten = pipes.GetRowValue<string>(row, StructureConstants.Pipes.TO_MANHOLE_ID);
            entity.SohlhoeheOben = pipes.GetNullableRowValue<double>(row, StructureConstants.Pipes.FROM_LEVEL);
            entity.SohlhoeheUnten = pipes.GetNullableRowValue<double>(row, StructureConstants.Pipes.TO_LEVEL);
            entity.Laenge = pipes.GetNullableRowValue<double>(row, StructureConstants.Pipes.LENGTH);
            entity.Profiltyp = pipes.GetNullableRowValue<short>(row, HeStructureConstants.Pipes.CROSS_SECTION_TYPE);
            // Geometrie1 is taken from the DIAMETER field and Geometrie2 from the WIDTH field.
            entity.Geometrie1 = pipes.GetNullableRowValue<double>(row, StructureConstants.Pipes.DIAMETER);
            entity.Geometrie2 = pipes.GetNullableRowValue<double>(row, HeStructureConstants.Pipes.WIDTH);
            // The roughness type and its value come from two separate fields and are not checked
            // against each other.
            entity.Rauigkeitsansatz = pipes.GetNullableRowValue<short>(row, HeStructureConstants.Pipes.ROUGHNESS_TYPE);
            entity.Rauigkeitsbeiwert = pipes.GetNullableRowValue<double>(row, HeStructureConstants.Pipes.ROUGHNESS);
            entity.Material = pipes.GetRowValue<string>(row, HeStructureConstants.Pipes.MATERIAL);
            entity.Kommentar = pipes.GetRowValue<string>(row, HeStructureConstants.Pipes.REMARK);
        }
    }
}
