/*
 * Shows a save dialog configured from its properties and, on OK, stores the chosen path in
 * FilePath. Filters are built the same way as for the open dialog: a primary filter from
 * FileTypeName and DefaultExtension, then the filters added through AddFilter. The dialog starts
 * in the folder of the current FilePath when that file exists, and otherwise in the process's
 * current directory. It can be used through IFogFileAccesser, whose ChooseFileToAccess calls
 * SaveFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Common
{
    public sealed class FogFileSaver : IFogFileAccesser
    {
        /// <summary>
        /// New file names are allowed by default, so the chosen file need not exist yet.
        /// </summary>
        public FogFileSaver()
        {
            DefaultExtension = ".*";
            FileTypeName = String.Empty;
            AllowNotExistingFiles = true;
            AdditionalFilters = new List<FileDialogFilter>();
        }

        public bool AllowNotExistingFiles { get; set; }

        public String DefaultExtension { get; set; }

        public String FileTypeName { get; set; }

        public void AddFilter(FileDialogFilter filter)
        {
            AdditionalFilters.Add(filter);
        }

        private IList<FileDialogFilter> AdditionalFilters { get; set; }

        IEnumerable<FileDialogFilter> IFogFileAccesser.Filters
        {
            get { return AdditionalFilters; }
        }

        public String FilePath { get; set; }

        bool IFogFileAccesser.ChooseFileToAccess(IWin32Window parent)
        {
            return SaveFile(parent);
        }

        public bool SaveFile(IWin32Window parent)
        {
            String filters;
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.CheckFileExists = !AllowNotExistingFiles;
                // The dialog takes the extension without its dot: .csv becomes csv, and the
                // default .* becomes *.
                saveFileDialog.DefaultExt = DefaultExtension.StartsWith(".") ? DefaultExtension.Substring(1) : DefaultExtension;
                saveFileDialog.DereferenceLinks = true;
                // Both the type name and the extension must be set; otherwise the all-files filter
                // is used and AdditionalFilters are ignored.
                if (!String.IsNullOrEmpty(FileTypeName) && !String.IsNullOrEmpty(DefaultExtension))
                {
                    var filterManager = new FileDialogFilterManager();
                    filterManager.AddFilter(FileTypeName, DefaultExtension);
                    if (AdditionalFilters != null)
                    {
                        foreach (var filter in AdditionalFilters)
                        {
                            filterManager.AddFilter(filter);
                        }
                    }
                    filters = filterManager.MakeFilters();
                }
                else
                {
                    filters = FileDialogFilterManager.AllFilesFilter;
                }

                saveFileDialog.Filter = filters;
                // Appends the default extension when the typed name has none, asks before
                // overwriting an existing file, and requires the chosen folder to exist.
                saveFileDialog.AddExtension = true;
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.CheckPathExists = true;
                saveFileDialog.DereferenceLinks = true;
                // Restores the process's current directory after the dialog closes, so browsing
                // does not change it for later relative paths or for the fallback start folder
                // below.
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.ValidateNames = true;
                saveFileDialog.ShowHelp = false;
                String initialDirectory = string.Empty;
                if (!String.IsNullOrEmpty(FilePath))
                {
                    try
                    {
                        // Existence checks go through FileSystemContext. Exceptions from a
                        // malformed FilePath are swallowed; the only effect is that the preferred
                        // start folder is lost.
                        if (FileSystemContext.Default.FileExists(FilePath))
                        {
                            initialDirectory = Path.GetDirectoryName(FilePath);
                        }
                    }
                    catch // NOPMD
                    {
                    }
                }
                saveFileDialog.InitialDirectory = (!String.IsNullOrEmpty(initialDirectory) && FileSystemContext.Default.DirectoryExists(initialDirectory))
                    ? initialDirectory
                    : Directory.GetCurrentDirectory();

                if (saveFileDialog.ShowDialog(parent) == DialogResult.OK)
                {
                    // FilePath changes only on OK; Cancel leaves it as it was and returns false.
                    FilePath = saveFileDialog.FileName;
                    return true;
                }
            }
            return false;
        }
    }
}
