/*
 * Runs the import of outside data into the project's geodatabase structure. CalveNiaDataImporter
 * holds the project and the names chosen for import. It can also copy a terrain raster into the
 * project's raster folder and zoom the map to an import extent. FogSmartProjectDataImporter casts
 * the import workspace's Rules to AssociationsFactory and passes validation and import to it, with
 * the import run inside one workspace edit operation that is stopped on success and aborted on
 * failure. FogAssociationsFactoriesCollection maps a database type number to a factory, with a
 * default as fallback, and CalveNiaDataImportParameters carries the settings through these calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.ProjectManagement;

namespace FOG.Project.DataTransfer
{
    /// <summary>
    /// Registry of associations factories keyed by a database type integer; a lookup that finds no
    /// entry falls back to DefaultAssotiations, which may itself be null.
    /// </summary>
    public class FogAssociationsFactoriesCollection
    {
       
        private readonly IDictionary<int, IAssociationsFactory> m_associations = new Dictionary<int, IAssociationsFactory>(); 

        public IAssociationsFactory DefaultAssotiations { get; set; }

        public void Add(int databaseType, IAssociationsFactory associationsFactory)
        {
            // Indexer assignment rather than Add, so registering the same database type twice
            // replaces the earlier factory instead of throwing.
            m_associations[databaseType] = associationsFactory;
        }

        public IAssociationsFactory GetDatabaseAssociations(int databaseType)
        {
            IAssociationsFactory associations;
            // Example: with only type 3 registered, GetDatabaseAssociations(5) returns
            // DefaultAssotiations and GetDatabaseAssociations(3) returns the registered factory.
            return m_associations.TryGetValue(databaseType, out associations) ? associations : DefaultAssotiations;            
        }

        public bool IsInitialized
        {
            // True once either a default or at least one typed factory exists; a collection
            // holding only a default counts as initialized, and every lookup then returns that
            // default.
            get { return DefaultAssotiations != null || m_associations.Count > 0; }
        }
    }

    /// <summary>
    /// Collects pre-import validation messages; success is tied to the message list, because each
    /// added message sets IsSuccessful to false and nothing sets it back.
    /// </summary>
    public class FogDatabasePreImportValidationResult : IFogDatabasePreImportValidationResult
    {
        public FogDatabasePreImportValidationResult()
        {
            // An empty result counts as successful until the first message arrives.
            IsSuccessful = true;
            Messages = new List<string>();
        }

        /// <summary>
        /// Kept out of XML serialization, and the private setter leaves AddMessage as the only way
        /// to change it after construction.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsSuccessful { get; private set; }

        private IList<string> Messages { get; set; }

        public void AddMessage(string message)
        {
            Messages.Add(message);
            IsSuccessful = false;
        }

        public IEnumerable<string> GetAllMessages()
        {
            return Messages;
        }

        /// <summary>
        /// Copies every message of the other result through AddMessage, so appending a result with
        /// any message also marks this one unsuccessful, while appending an empty result changes
        /// nothing.
        /// </summary>
        public void Append(IFogDatabasePreImportValidationResult otherResult)
        {
            foreach (string message in otherResult.GetAllMessages())
            {
                AddMessage(message);
            }
        }
    }

    /// <summary>
    /// Base for importers: Project must be set before Structure, ImportTerrainDataset or
    /// ZoomToImportExtent are used, because each of them reads from it.
    /// </summary>
    public abstract class CalveNiaDataImporter:ICalveNiaDataImporter
    {
        public ICalveNia Project { get; set; }
        protected IFogStructure Structure { get { return Project.Structure; } }
        public IEnumerable<string> StructureNames { get; set; }
        
        public IEnumerable<string> SiteNames { get; set; }
        
        public IEnumerable<string> AuxiliaryTableImportNames { get; set; }

        /// <summary>
        /// Stays null until an import sets it; FogSmartProjectDataImporter gives it a fresh list at
        /// the start of each ImportData call.
        /// </summary>
        public IList<string> Warnings { get; protected set; }

        public abstract void ShowDataTransferDialog();

        public abstract IFogDatabasePreImportValidationResult PreValidateImport(ICalveNiaDataImportParameters parameters, IFogProgressBar progressBar );

        public abstract IEnvelope ImportData(ICalveNiaDataImportParameters parameters, IFogProgressBar progressBar);

        /// <summary>
        /// Copies the given raster into the project's raster folder under a free name and adds it
        /// to the map; a null dataset or a missing folder ends the call with nothing copied and no
        /// error.
        /// </summary>
        public void ImportTerrainDataset(IRasterDataset rasterDataset, IFogProgressBar progressBar)
        {
            if (rasterDataset == null)
            {
                return;
            }
            string workspacePath = CalveNiaFileStructureHelper.GetRasterLocationPath(Project);
            if (!Directory.Exists(workspacePath))
            {
                return;
            }

            // Asks for a grid name that is free in the target folder, starting from the source
            // dataset's name.
            string targetRasterName = GdbUtils.FindFreeRasterGridName(((IDataset)rasterDataset).Name, workspacePath);
            RasterCopier rasterCopier = new RasterCopier
                                            {
                                                ProgressBar = progressBar,
                                                RasterDataset = rasterDataset,
                                                TargetRasterWorkspacePath = workspacePath,
                                                TargetRasterName = targetRasterName,
                                                AddToMap = true
                                            };
            rasterCopier.Copy();
        }
        protected void ZoomToImportExtent(IEnvelope importExtent)
        {
            ApplicationContext appContext = new ApplicationContext(Project.ConfigurationManager.Application);
            // The extent is projected into the focus map's spatial reference before it is applied,
            // so its coordinates match the map.
            GeometryUtils.Project(importExtent, appContext.FocusMap.SpatialReference);   
            appContext.DefaultMapContext.SetMapExtent(importExtent, 5);
        }
    }

    /// <summary>
    /// Passes validation and import to the AssociationsFactory found in the import workspace's
    /// Rules; if Rules is not an AssociationsFactory, the cast throws InvalidCastException.
    /// </summary>
    public abstract class FogSmartProjectDataImporter : CalveNiaDataImporter
    {
        protected ICalveNiaDataImportParameters Parameters {get; private set;}

        public override IFogDatabasePreImportValidationResult PreValidateImport(ICalveNiaDataImportParameters parameters, IFogProgressBar progressBar)
        {
            // A missing progress bar is replaced by a DummyProgressBar, so the code below can call
            // it without null checks.
            progressBar = progressBar ?? new DummyProgressBar();
            progressBar.Initialize(Common.Properties.Resources.IMPORT_CAPTION, parameters.MaxStepsToImport);

            ICalveNiaDataImportWorkspace dataImportWorkspace = parameters.ImportWorkspace;
            AssociationsFactory  associations = (AssociationsFactory) dataImportWorkspace.Rules;
            return associations.ValidateImport(dataImportWorkspace, parameters, progressBar);
        }

        public override IEnvelope ImportData(ICalveNiaDataImportParameters parameters, IFogProgressBar progressBar)
        {
            progressBar = progressBar ?? new DummyProgressBar();
            // Parameters is stored before Validate runs so that an override of Validate can read
            // it, and Warnings is reset afterwards so warnings from an earlier import don't carry
            // over.
            Parameters =  parameters;
            Validate();
            Warnings = new List<string>();
            return DoImportData(parameters, progressBar);
        }

        /// <summary>
        /// Runs the whole import inside one workspace edit operation. On success the edit is
        /// stopped under the undo/redo caption and the import extent is returned.
        /// OperationAbortedException aborts the edits and makes the method return null, and any
        /// other exception aborts the edits and is rethrown.
        /// </summary>
        private IEnvelope DoImportData(ICalveNiaDataImportParameters parameters, IFogProgressBar progressBar)
        {
            progressBar.Initialize(Common.Properties.Resources.IMPORT_CAPTION, parameters.MaxStepsToImport);
            ICalveNiaDataImportWorkspace dataImportWorkspace = parameters.ImportWorkspace;
            FogWorkspaceEditingOperation fogEdit = FogWorkspaceEditingOperation.Create(Structure.Workspace);
            fogEdit.StartEditing();
            try
            {
                AssociationsFactory associations = (AssociationsFactory) dataImportWorkspace.Rules;
                FogDatabaseImportResult fogImportResult = associations.ImportDatabase(dataImportWorkspace, parameters, progressBar);
                // The factory's list replaces the empty list set in ImportData; the empty list
                // remains only when the import is aborted or throws.
                Warnings = fogImportResult.Warnings;
                fogEdit.StopEditing(Common.Properties.Resources.UNDO_REDO_DATA_IMPORTING);
                return fogImportResult.ImportExtent;
            }
            catch (OperationAbortedException)
            {
                fogEdit.AbortEditing();
            }
            catch (Exception)
            {
                fogEdit.AbortEditing();
                throw;
            }
            // Reached only after an abort, so callers get null instead of an extent.
            return null;            
        }
        /// <summary>
        /// Hook run by ImportData after Parameters is set and before the import starts; the base
        /// does nothing, and an exception thrown here stops the import before any edit operation is
        /// opened.
        /// </summary>
        protected virtual void Validate()
        {
        }    
    }

    public class FogSimpleProjectDataImporter : FogSmartProjectDataImporter
    {
        public override void ShowDataTransferDialog()
        {
            // The dialog receives this importer through its Importer property and is shown modally
            // over the project's owner window.
            Wizard.BasicImportWizardDialog dt =
                new Wizard.BasicImportWizardDialog(Project, StructureNames, SiteNames) {Importer = this};
            dt.ShowDialog(Project.OwnerHWnd);
        }
    }

    /// <summary>
    /// Settings object that implements both the import parameter and runtime parameter interfaces;
    /// MaxStepsToImport sizes the progress bar in both PreValidateImport and DoImportData.
    /// </summary>
    public class CalveNiaDataImportParameters : ICalveNiaDataImportParameters, ICalveNiaDataImportRuntimeParameters
    {
        public ImportDataTransferMode TransferMode { get; set; }

        public Dictionary<string, ICalveNiaTableImportInfo> Associations { get; set; }
        
        public int MaxStepsToImport { get; set; }

        public ISpatialReference MapSpatialReference { get; set; }

        public ICalveNiaDataImportWorkspace ImportWorkspace { get; set; }

        public bool TryToConvertValues { get; set; }

        public IFogImportOptions AdditionalOptions { get; set; }
    }
}
