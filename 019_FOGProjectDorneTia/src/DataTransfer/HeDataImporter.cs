#region Using

using System;
using System.Linq;

using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.DorneTia.Properties;

#endregion

namespace FOG.Project.DorneTia.DataTransfer
{
    /// <summary>
    /// The parameters holder class with required properties.
    /// </summary>
    class HeDataImportParameters: CalveNiaDataImportParameters
        ,IHeProjectDataImportParameters
    {
        #region Constructors

        public HeDataImportParameters() { }
        #endregion
    }

    /// <summary>
    ///  A project data importer of the ESRI GDB format.
    /// </summary>
    class HeProjectDataImporter: FogSmartProjectDataImporter, ICalveNiaDataImporter2
    {
        #region ICalveNiaDataImporter

        /// <summary>
        /// The entry poin to launch the data import from the UI.
        /// </summary>
        public override void ShowDataTransferDialog()
        {
            // The importer passes itself to the wizard so that the dialog can run the import
            // through it.
            var form = new HeImportWizardDialog(
                 Project,
                 StructureNames,
                 SiteNames,
                 AuxiliaryTableImportNames)
                       { Importer = this };
            // Shown modally, owned by the project's main window handle.
            form.ShowDialog(Project.OwnerHWnd);
        }

        /// <summary>
        /// The entry point to launch the data import from the UI and specify to open the corresponding form.
        /// </summary>
        /// <param name="importType">The import type specified (i.e. Qkond).</param>
        public void ShowDataTransferDialog(string importType)
        {
            var form = new HeImportWizardDialog(
                Project,
                StructureNames,
                SiteNames,
                AuxiliaryTableImportNames)
                { Importer = this };
            // The tab must be chosen before ShowDialog, since the dialog applies it while loading.
            form.SetPreSelectedTabpageOnLoad(importType);
            form.ShowDialog(Project.OwnerHWnd);
        }
        #endregion

        #region  Validation methods

        /// <summary>
        /// Check the project's parameters.
        /// </summary>
        protected override void Validate()
        {
            // Parameters of any other type are rejected before the import begins.
            if (!(Parameters is IHeProjectDataImportParameters))
                throw new ArgumentException(
                    string.Format(Resources.MUST_IMPLEMENT_TEMPLATE, typeof(IHeProjectDataImportParameters).Name),
                    "parameters");
        }
        #endregion
    }
}
