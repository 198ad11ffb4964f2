#region Using

using System;
using System.Linq;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Common.Properties;
using FOG.Project.DataTransfer;
using FOG.Project.DorneTia.Properties;

#endregion

namespace FOG.Project.DorneTia.DataTransferWizard.Importers
{
    /// <summary>
    /// The class responsible for creation of the both manhole and outlet to attach to it
    /// for the weirs in Hystem-Extran.
    /// </summary>
    public class HeOutletForWeirConstructor
    {
        #region Properties

        /// <summary>
        /// The structure to use on creating a new manhole and outlet for weir.
        /// </summary>
        public IFogStructure Structure { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the manhole with outlet for weir.
        /// </summary>
        /// <param name="id">ID of the manhole to create.</param>
        /// <param name="x">X coord.</param>
        /// <param name="y">Y coord.</param>
        /// <returns>Newly created manhole.</returns>
        public ImportManholeInfo CreateOutletForWeir(string id, double x, double y)
        {
            // The manhole is created first, since the outlet takes its ID and its offset position.
            var newlyCreatedManhole = CreateNewManhole(id, x, y);
            CreateNewOutlet(newlyCreatedManhole);
            return newlyCreatedManhole;
        }

        /// <summary>
        /// Creates a new manhole.
        /// </summary>
        /// <param name="id">ID of the manhole to be created.</param>
        /// <param name="x">X coord.</param>
        /// <param name="y">Y coord.</param>
        /// <returns>Newly created manhole.</returns>
        private ImportManholeInfo CreateNewManhole(string id, double x, double y)
        {
            var element = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            // The 15 m offset is converted into map units; in a metric projection the new manhole
            // sits 15 units east of the given point, e.g. x=1000 gives 1015, and y stays the same.
            var offsetDistance = CommonUtils.ConvertMetersToSpatialReferenceUnits(m_offsetDistance, element.ESRISpatialReference);
            var newlyCreatedHe4Manhole = new ImportManholeInfo(id, x + offsetDistance, y);

            // Each call opens and closes its own insert cursor, so one manhole is written per
            // call.
            using (var cursor = FOGCursor.MakeInsertCursor(element.ESRIFeatureClass))
            {
                IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(element.ESRIFeatureClass);
                element.SetRowValue(buffer, StructureConstants.Manholes.MANHOLE_ID, id);

                SetNewImaginaryManholeValues(element, buffer);

                //Geometry.
                buffer.Shape = GeometryUtils.CreatePoint(newlyCreatedHe4Manhole.X, newlyCreatedHe4Manhole.Y, element.ESRISpatialReference);

                //FogObjects
                Structure.ObjectGroupFactory.DatasetRowsUpdater.OnCreatingFeature(buffer, element.ESRIFeatureClass);

                //Save to DB.
                cursor.InsertFeature(buffer);
            }

            return newlyCreatedHe4Manhole;
        }

        /// <summary>
        /// Creates a new outlet and check if needed.
        /// </summary>
        /// <param name="newlyCreatedManhole">Manhole to internally use if needed.</param>
        public void CreateNewOutlet(ImportManholeInfo newlyCreatedManhole)
        {
            // The flag is set even when an outlet already existed, so the manhole counts as having
            // an imported outlet either way.
            newlyCreatedManhole.HasImportedOutlet = true;

            // An outlet that existed before is never duplicated.
            if (newlyCreatedManhole.HasOutletBefore) return;

            var element = Structure[HeStructureConstants.Outlets.ELEMENT_NAME];
            using (var cursor = FOGCursor.MakeInsertCursor(element.ESRIFeatureClass))
            {
                IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(element.ESRIFeatureClass);
                element.SetRowValue(buffer, HeStructureConstants.Outlets.OUTLET_ID, newlyCreatedManhole.ID);

                SetNewOutletValues(element, buffer);

                //Geometry.
                buffer.Shape = GeometryUtils.CreatePoint(
                            newlyCreatedManhole.X,
                            newlyCreatedManhole.Y,
                            element.ESRISpatialReference);

                //FogObjects
                Structure.ObjectGroupFactory.DatasetRowsUpdater.OnCreatingFeature(buffer, element.ESRIFeatureClass);

                //Save to DB.
                cursor.InsertFeature(buffer);
            }
        }

        /// <summary>
        /// Set values to a new manhole.
        /// </summary>
        /// <param name="manholeElement">The manhole element with fields.</param>
        /// <param name="manholeFeatureBuffer">Buffer holding values.</param>
        protected virtual void SetNewImaginaryManholeValues(
            IFogElement manholeElement,
            IFeatureBuffer manholeFeatureBuffer)
        {
            manholeElement.SetRowValue(manholeFeatureBuffer, StructureConstants.Manholes.BOTTOM_LEVEL, null);
            manholeElement.SetRowValue(
                manholeFeatureBuffer,
                StructureConstants.Manholes.BOTTOM_STATUS,
                fogMeasurementTypes.FOG_MEASUREMENT_UNDEFINED);
            manholeElement.SetRowValue(manholeFeatureBuffer, StructureConstants.Manholes.TOP_LEVEL, null);
            manholeElement.SetRowValue(
                manholeFeatureBuffer,
                StructureConstants.Manholes.TOP_STATUS,
                fogMeasurementTypes.FOG_MEASUREMENT_UNDEFINED);
            // The new manhole is flagged as having an outlet, matching the outlet that
            // CreateOutletForWeir then writes.
            manholeElement.SetRowValue(
                manholeFeatureBuffer,
                HeStructureConstants.Manholes.OUTLET,
                true);
        }

        /// <summary>
        /// Set values to a new outlet.
        /// </summary>
        /// <param name="outletElement">The outlet element with fields.</param>
        /// <param name="outletFeatureBuffer">Buffer holding values.</param>
        protected virtual void SetNewOutletValues(
            IFogElement outletElement,
            IFeatureBuffer outletFeatureBuffer)
        {
            
        }
        #endregion

        #region Fields

        /// <summary>
        /// Offset of the new manhole from the weir's manhole in meters.
        /// </summary>
        private const double m_offsetDistance = 15d;
        #endregion
    }
}
