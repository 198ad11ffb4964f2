#region Using

using System;
using System.Linq;

using ESRI.ArcGIS.Geodatabase;

using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.DorneTia.Properties;

#endregion

namespace FOG.Project.DorneTia.DataTransferWizard.Importers
{
    /// <summary>
    /// The base strategy class to create outlets for weirs under different conditions.
    /// </summary>
    public abstract class HeOutletForWeirStrategy
    {
        #region Properties

#region Abstract

        /// <summary>
        /// Generates a new outlet name for a weir that will be attached to a new manhole.
        /// </summary>
        /// <param name="weirId">ID of the weir.</param>
        /// <returns>Name of the newly created outlet manhole.</returns>
        protected abstract string GenerateNewWeirOutletName(string weirId);
#endregion
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        protected HeOutletForWeirStrategy() { }
        #endregion

        #region Outlet constructor

        /// <summary>
        /// The outlet constructor logic.
        /// </summary>
        public HeOutletForWeirConstructor OutletConstructor { get; set; }

        /// <summary>
        /// The weir element to read/write outlet values to.
        /// </summary>
        public IFogElement WeirElement { get; set; }

        /// <summary>
        /// The loaded (cached) manholes from the target structure.
        /// </summary>
        public ManholeSmartImporterCache ExistingManholesCache { get; set; }

        /// <summary>
        /// The transfer mode to use.
        /// </summary>
        public ImportDataTransferMode TransferMode { get; set; }
        #endregion
        #endregion

        #region Methods

        #region Querying

        /// <summary>
        /// Determines is an outlet manhole name is a weir outlet.
        /// </summary>
        /// <param name="manholeName">Name of the outlet.</param>
        /// <returns>True on yes.</returns>
        public bool IsWeirOutlet(string manholeName)
        {
            // An empty or null name also counts as a weir outlet.
            return string.IsNullOrEmpty(manholeName) || 
                manholeName.StartsWith(WEIR_OUTLET_PREFIX);
        }
        #endregion

        #region Manhole creation

        /// <summary>
        /// Tries to create an outlet manhole for the specified weir in case it does not exist in the structure.
        /// </summary>
        /// <param name="weirFeatureBuffer">Weir buffer.</param>
        /// <param name="externalRow">Weir row in the external shape.</param>
        /// <returns>The newly created or the existing outlet manhole.</returns>
        public ImportManholeInfo TryCreateOutletManholeForWeir(IFeatureBuffer weirFeatureBuffer, IRow externalRow)
        {
            ImportManholeInfo newlyCreatedOutlet = null;
            var weirId = WeirElement.GetRowValue<string>(weirFeatureBuffer, HeStructureConstants.Weirs.WEIR_ID);
            var weirToManholeId = WeirElement.GetRowValue<string>(weirFeatureBuffer, HeStructureConstants.Weirs.TO_MANHOLE_ID);
            // The field name is looked up in the external row as it stands; when it is absent, the
            // weir's own target manhole stands in for it.
            var externalToManholeIndex = externalRow.Fields.FindField("Schacht unten");
            string toManholeExternalId = externalToManholeIndex >= 0 ? 
                (string) GdbUtils.GetRowValue(externalRow, externalToManholeIndex) : weirToManholeId;

            // A weir without a target manhole gets a generated outlet name instead.
            if (string.IsNullOrEmpty(weirToManholeId))
                weirToManholeId = GenerateNewWeirOutletName(weirId);

            // Names are cut to 10 characters before the lookup, so the generated and stored IDs
            // agree.
            if (weirToManholeId.Length > MAX_MANHOLE_WEIR_OUTLET_NAME_LENGTH)
                weirToManholeId = weirToManholeId.Substring(0, MAX_MANHOLE_WEIR_OUTLET_NAME_LENGTH);

            var outletManhole = ExistingManholesCache.TryGet(weirToManholeId);
            if (outletManhole == null)
            {
                var weirFromManholeId = WeirElement.GetRowValue<string>(weirFeatureBuffer, HeStructureConstants.Weirs.FROM_MANHOLE_ID);
                var fromManhole = ExistingManholesCache.TryGet(weirFromManholeId);
                
                // The new manhole is placed next to the weir's source manhole; when that is not
                // cached, fromManhole is null and no outlet manhole is created.
                if (fromManhole != null)
                    newlyCreatedOutlet = CreateWeirOutletWithManhole(weirToManholeId, fromManhole.X, fromManhole.Y);
            }
            else if ((TransferMode != ImportDataTransferMode.FogOnly) && 
                     string.IsNullOrEmpty(toManholeExternalId))
                CreateWeirOutletOnExistingManhole(outletManhole);

            // The possibly generated and shortened ID is written back so the weir points at the
            // outlet manhole.
            WeirElement.SetRowValue(weirFeatureBuffer, HeStructureConstants.Weirs.TO_MANHOLE_ID, weirToManholeId);

            return newlyCreatedOutlet ?? outletManhole;
        }

        /// <summary>
        /// Creates the new weir outlet with a manhole.
        /// </summary>
        /// <param name="id">ID of the manhole to create.</param>
        /// <param name="x">X coord.</param>
        /// <param name="y">Y coord.</param>
        /// <returns>Newly created manhole.</returns>
        private ImportManholeInfo CreateWeirOutletWithManhole(string id, double x, double y)
        {
            var newlyCreatedManhole = OutletConstructor.CreateOutletForWeir(id, x, y);
            // Adding it to the cache lets later weirs with the same target reuse this manhole
            // instead of creating another.
            ExistingManholesCache.Add(id, newlyCreatedManhole);
            return newlyCreatedManhole;
        }

        /// <summary>
        /// Creates a new weir outlet on an existing manhole.
        /// </summary>
        /// <param name="manhole">Manhole to connect a weir outlet to.</param>
        private void CreateWeirOutletOnExistingManhole(ImportManholeInfo manhole)
        {
            OutletConstructor.CreateNewOutlet(manhole);
        }
        #endregion
        #endregion

        #region Statics

        protected static readonly string WEIR_OUTLET_PREFIX = Resources.WEIR_OUTLET_PREFIX;

        /// <summary>
        /// Maximum length of a weir outlet manhole name.
        /// </summary>
        private const int MAX_MANHOLE_WEIR_OUTLET_NAME_LENGTH = 10;
        #endregion
    }
}
