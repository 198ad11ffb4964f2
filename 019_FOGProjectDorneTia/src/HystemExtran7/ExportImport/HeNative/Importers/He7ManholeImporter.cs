/*
 * Writes each SchachtDO into a row of the manholes element: first its values field by field, then,
 * when both coordinates are given, a point shape in the element's spatial reference. The base
 * importer calls Assign for every entity. SetShape is shared with the pipe importer, so new
 * buffers and stored features get their shapes the same way in both importers.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Evdania.Extran.Data.DataObjects;
using FOG.Interfaces;
using FOG.Project.DorneTia;

namespace FOG.Project.HystemExtran7.ExportImport.HeNative.Importers
{
    /// <summary>
    /// Imports the native manholes into the manholes, each placed at its coordinates.
    /// </summary>
    public sealed class He7ManholeImporter : He7SingleElementCenteredSectionImporter<SchachtDO>
    {
        public He7ManholeImporter(IFogStructure structure)
            : base(structure)
        {
            // The base importer takes the table, ID field and workspace from ElementToImportInto,
            // so it has to be set here before any import runs.
            ElementToImportInto = Structure[StructureConstants.Manholes.ELEMENT_NAME];
        }

        protected override void Assign(SchachtDO entity, IRowBuffer row)
        {
            IFogElement manholes = ElementToImportInto;
            manholes.SetRowValue(row, StructureConstants.Manholes.MANHOLE_ID, entity.Name);
            manholes.SetRowValue(row, StructureConstants.Manholes.BOTTOM_LEVEL, entity.Sohlhoehe);
            manholes.SetRowValue(row, StructureConstants.Manholes.TOP_LEVEL, entity.Deckelhoehe);
            manholes.SetRowValue(row, He7StructureConstants.Manholes.SURFACE_LEVEL, entity.Gelaendehoehe);
            manholes.SetRowValue(row, StructureConstants.Manholes.DIAMETER, entity.Durchmesser);
            manholes.SetRowValue(row, He7StructureConstants.Manholes.SURFACE_AREA, entity.Ueberstauflaeche);
            manholes.SetRowValue(row, HeStructureConstants.Manholes.PRESSURE_TIGHT, entity.DruckdichterDeckel);
            manholes.SetRowValue(row, He7StructureConstants.Manholes.PLANNING_STATE, entity.Planungsstatus);
            manholes.SetRowValue(row, HeStructureConstants.Manholes.REMARK, entity.Kommentar);
            manholes.SetRowValue(row, StructureConstants.Manholes.X_COORD, entity.XKoordinate);
            manholes.SetRowValue(row, StructureConstants.Manholes.Y_COORD, entity.YKoordinate);
            // A manhole missing either coordinate still has its X and Y fields written (one may be
            // null) but gets no shape. On an update, its stored shape is left as it was.
            if (entity.XKoordinate.HasValue && entity.YKoordinate.HasValue)
            {
                IPoint point = new PointClass { X = entity.XKoordinate.Value, Y = entity.YKoordinate.Value };
                point.SpatialReference = manholes.ESRISpatialReference;
                SetShape(row, point);
            }
        }

        internal static void SetShape(IRowBuffer row, IGeometry shape)
        {
            // A stored row of a feature class arrives here as IFeature, which happens on the
            // update path. Any other row is cast to IFeatureBuffer, and the cast throws for a row
            // of a plain table.
            var feature = row as IFeature;
            if (feature != null)
            {
                feature.Shape = shape;
            }
            else
            {
                ((IFeatureBuffer)row).Shape = shape;
            }
        }
    }
}
