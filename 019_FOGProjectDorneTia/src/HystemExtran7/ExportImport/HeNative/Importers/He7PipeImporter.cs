/*
 * Writes each RohrDO into a row of the pipes element. Where both of its end manholes are found, it
 * also draws a two-point polyline from the upper to the lower manhole. The manhole points are read
 * once per import into m_manholePoints, before the base importer loops, so Assign looks them up by
 * ID without a query per pipe. Only manholes already stored in the manholes element can be found
 * this way.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Evdania.Extran.Data.DataObjects;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia;

namespace FOG.Project.HystemExtran7.ExportImport.HeNative.Importers
{
    /// <summary>
    /// Imports the native pipes into the pipes, each drawn from its upper to its lower manhole
    /// as the project holds them (the manholes are imported first).
    /// </summary>
    public sealed class He7PipeImporter : He7SingleElementCenteredSectionImporter<RohrDO>
    {
        /// <summary>
        /// Maps a manhole ID to its point. ImportEntities fills it, and it is null until the first
        /// import.
        /// </summary>
        private Dictionary<string, IPoint> m_manholePoints;

        public He7PipeImporter(IFogStructure structure)
            : base(structure)
        {
            ElementToImportInto = Structure[StructureConstants.Pipes.ELEMENT_NAME];
        }

        protected override void ImportEntities(IList<RohrDO> entities, ImportDataTransferMode mode)
        {
            // This must run before the base call, because the base calls Assign for every entity
            // and Assign reads this map.
            m_manholePoints = ReadManholePoints();
            base.ImportEntities(entities, mode);
        }

        protected override void Assign(RohrDO entity, IRowBuffer row)
        {
            IFogElement pipes = ElementToImportInto;
            pipes.SetRowValue(row, StructureConstants.Pipes.PIPE_ID, entity.Name);
            pipes.SetRowValue(row, StructureConstants.Pipes.FROM_MANHOLE_ID, entity.SchachtOben);
            pipes.SetRowValue(row, StructureConstants.Pipes.TO_MANHOLE_ID, entity.SchachtUnten);
            pipes.SetRowValue(row, StructureConstants.Pipes.FROM_LEVEL, entity.SohlhoeheOben);
            pipes.SetRowValue(row, StructureConstants.Pipes.TO_LEVEL, entity.SohlhoeheUnten);
            pipes.SetRowValue(row, StructureConstants.Pipes.LENGTH, entity.Laenge);
            pipes.SetRowValue(row, HeStructureConstants.Pipes.CROSS_SECTION_TYPE, entity.Profiltyp);
            pipes.SetRowValue(row, StructureConstants.Pipes.DIAMETER, entity.Geometrie1);
            pipes.SetRowValue(row, HeStructureConstants.Pipes.WIDTH, entity.Geometrie2);
            pipes.SetRowValue(row, HeStructureConstants.Pipes.ROUGHNESS_TYPE, entity.Rauigkeitsansatz);
            pipes.SetRowValue(row, HeStructureConstants.Pipes.ROUGHNESS, entity.Rauigkeitsbeiwert);
            pipes.SetRowValue(row, HeStructureConstants.Pipes.MATERIAL, entity.Material);
            pipes.SetRowValue(row, HeStructureConstants.Pipes.REMARK, entity.Kommentar);

            IPoint from, to;
            // A pipe whose end IDs are null or not among the stored manholes gets its fields but
            // no shape, and on an update its stored shape stays. For example, if SchachtOben "A"
            // is found but SchachtUnten "B" is missing, the line is not set.
            if (entity.SchachtOben != null && entity.SchachtUnten != null &&
                m_manholePoints.TryGetValue(entity.SchachtOben, out from) && m_manholePoints.TryGetValue(entity.SchachtUnten, out to))
            {
                IPolyline line = new PolylineClass();
                line.SpatialReference = pipes.ESRISpatialReference;
                line.FromPoint = from;
                line.ToPoint = to;
                He7ManholeImporter.SetShape(row, line);
            }
        }

        private Dictionary<string, IPoint> ReadManholePoints()
        {
            var points = new Dictionary<string, IPoint>();
            IFogElement manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            using (var cursor = FOGCursor.MakeSearchCursor(manholes.ESRIFeatureClass, null, false))
            {
                foreach (IFeature manhole in cursor.Features)
                {
                    var point = manhole.ShapeCopy as IPoint;
                    string id = System.Convert.ToString(manholes.GetRowValue(manhole, StructureConstants.Manholes.MANHOLE_ID));
                    // Manholes without a non-empty point shape or without an ID are skipped. If an
                    // ID repeats, the last manhole read is kept.
                    if (point != null && !point.IsEmpty && !string.IsNullOrEmpty(id))
                    {
                        points[id] = point;
                    }
                }
            }
            return points;
        }
    }
}
