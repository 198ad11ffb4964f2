/*
 * Builds the Hystem-Extran version of the smart importer cache. HeSmartImporterCache assigns its
 * own manhole cache and pipe cache. The pipe cache supplies a factory that creates
 * HeImportPipeInfo objects and fills their sewer type and structure type from each pipe row. The
 * manhole cache reads the manhole feature class through one search cursor and keeps, per ID, the
 * coordinates and whether the manhole already had a storage basin and an outlet. Cache,
 * CreatePipeInfo, AddCustomAttributes and CreatePipeInfoFactory are overrides, so the base cache
 * classes decide when they run.
 */
#region Using

using System;

using ESRI.ArcGIS.Geodatabase;

using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Common.Properties;
using FOG.Project.DataTransfer;

#endregion

namespace FOG.Project.DorneTia.DataTransfer
{
    /// <summary>
    /// The import pipe info.
    /// </summary>
    public class HeImportPipeInfo : ImportPipeInfo
    {
        #region Constructor

        public HeImportPipeInfo(string id) : base (id) { }
        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets original FOG4 structure type value to pass to Hystem-Extran.
        /// </summary>
        public HePipeStructureType OriginalStructureType { get; set; }

        /// <summary>
        /// Gets/sets Hystem-Extran structure type.
        /// </summary>
        public HePipeStructureType NewStructureType { get; set; }

        /// <summary>
        /// Gets/sets sewer type value.
        /// </summary>
        public HeSewerType Type { get; set; }

        /// <summary>
        /// If there's a Qcontroller described for the pipe.
        /// </summary>
        public bool? HasImportedQController { get; set; }

        /// <summary>
        /// If there's a Hcontroller described for the pipe.
        /// </summary>
        public bool? HasImportedHController { get; set; }

        /// <summary>
        /// If there's already a Qcontroller in the project.
        /// </summary>
        public bool HasQControllerBefore { get; set; }

        /// <summary>
        /// If there's already a Hcontroller in the project.
        /// </summary>
        public bool HasHControllerBefore { get; set; }
        #endregion
    }

    /*********************************************************************************************************************************************/
    /*********************************************************************************************************************************************/

    /// <summary>
    /// The import pipe info factory.
    /// </summary>
    class HeImportPipeInfoFactory : ImportPipeInfoFactory
    {
        #region ImportPipeInfoFactory

        /// <summary>
        /// Makes the base factory produce the Hystem-Extran subtype, which AddCustomAttributes
        /// depends on when it casts.
        /// </summary>
        protected override ImportPipeInfo CreatePipeInfo(string id)
        {
            return new HeImportPipeInfo(id);
        }

        protected override void AddCustomAttributes(ImportPipeInfo pipeInfo, IFogElement pipeElement, IRowBuffer row)
        {
            // The cast assumes pipeInfo came from CreatePipeInfo above; an info of any other type
            // throws InvalidCastException.
            var heInfo = (HeImportPipeInfo) pipeInfo;
            // A null type value in the row falls back to Combined, so a pipe with an unset type
            // column is imported as a combined sewer.
            heInfo.Type = pipeElement.GetNullableRowValue<HeSewerType>(row, StructureConstants.Pipes.TYPE) ??
                                         HeSewerType.Combined;
            // The structure type falls back to Pipe in the same way; NewStructureType is not set
            // by this factory.
            heInfo.OriginalStructureType =
                pipeElement.GetNullableRowValue<HePipeStructureType>(row,
                                                                       HeStructureConstants.Pipes.STRUCTURE_TYPE) ??
                                       HePipeStructureType.Pipe;
        }

        #endregion
    }

    /*********************************************************************************************************************************************/
    /*********************************************************************************************************************************************/

    /// <summary>
    /// The manhole cache class for Hystem-Extran.
    /// </summary>
    public class HeManholeSmartImporterCache : ManholeSmartImporterCache
    {
        /// <summary>
        /// Fills m_items with one ImportManholeInfo per usable manhole ID, recording whether the
        /// manhole already had a basin or outlet before the import.
        /// </summary>
        public override void Cache()
        {
            var manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            var id = manholes.Fields.IDField;
            var x = manholes.Fields[StructureConstants.Manholes.X_COORD];
            var y = manholes.Fields[StructureConstants.Manholes.Y_COORD];
            var basin = manholes.Fields[HeStructureConstants.Manholes.STORAGE];
            var outlet = manholes.Fields[HeStructureConstants.Manholes.OUTLET];

            // The filter asks only for the ID, coordinate, storage and outlet fields, and skips
            // rows whose ID is null in the database.
            var filter = GdbUtils.CreateQueryFilter(
                        FOGCursor.MakeFieldsList(
                            manholes,
                            true,
                            true,
                            id.InternalName,
                            x.InternalName,
                            y.InternalName,
                            basin.InternalName,
                            outlet.InternalName),
                        FogQueryConstructor.FieldIsNotNull(id.ESRIName));

            // The using block disposes the search cursor even if reading a row throws.
            using (var cursor = FOGCursor.MakeSearchCursor(manholes.ESRIFeatureClass, filter, true))
            {
                foreach (var row in cursor.Rows)
                {
                    // The cast expects the ID field to hold text; a non-string value would throw
                    // here.
                    var key = (string)GdbUtils.GetRowValue(row, id.ESRIIndex);

                    // Empty IDs pass the null filter, so they are dropped here instead.
                    if (!string.IsNullOrEmpty(key))
                    {
                        var xValue = GdbUtils.GetRowValue(row, x.ESRIIndex);
                        var yValue = GdbUtils.GetRowValue(row, y.ESRIIndex);
                        // A null storage or outlet value is read with false as the fallback.
                        var hasBasin = FogValuesConverter.ToBoolean(GdbUtils.GetRowValue(row, basin.ESRIIndex), false);
                        var hasOutlet = FogValuesConverter.ToBoolean(GdbUtils.GetRowValue(row, outlet.ESRIIndex), false);

                        // The first row seen for an ID wins, so later duplicates are ignored; rows
                        // missing either coordinate are skipped, and the casts expect numeric
                        // coordinates.
                        if (!m_items.ContainsKey(key) && xValue != null && yValue != null)
                        {
                            // HasBasinBefore and HasOutletBefore let later steps tell existing
                            // basins and outlets apart from imported ones.
                            var info = new ImportManholeInfo(key, (double)xValue, (double)yValue)
                            {
                                HasBasinBefore = hasBasin,
                                HasOutletBefore = hasOutlet
                            };

                            Add(key, info);
                        }
                    }
                }
            }

            // The query filter is a COM object, so it is released once the cursor is done with it.
            CommonUtils.ReleaseComObject(filter);
        }
    }

    /*********************************************************************************************************************************************/
    /*********************************************************************************************************************************************/

    /// <summary>
    /// The pipe cache class for Hystem-Extran facilitating the preparation of the data transfer.
    /// </summary>
    public class HePipeSmartImporterCache : PipeSmartImporterCache
    {
        #region PipeSmartImporterCache

        protected override ImportPipeInfoFactory CreatePipeInfoFactory()
        {
            // The base pipe cache uses this factory to build its pipe entries, so each one is an
            // HeImportPipeInfo with type values filled in.
            return new HeImportPipeInfoFactory();
        }
        #endregion
    }

    /*********************************************************************************************************************************************/
    /*********************************************************************************************************************************************/

    /// <summary>
    /// Hystem-Extran smart importer cache.
    /// </summary>
    public class HeSmartImporterCache: SmartImporterCache
    {
        #region Constructors

        public HeSmartImporterCache()
        {
            // Both caches are assigned at construction, so the Hystem-Extran variants are the ones
            // in place before any caching starts.
            Manholes = new HeManholeSmartImporterCache();
            Pipes = new HePipeSmartImporterCache();
        }
        #endregion
    }
}
