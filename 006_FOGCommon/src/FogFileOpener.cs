/*
 * Shows a single-file open dialog configured from its properties and, on OK, stores the chosen
 * path in FilePath. The first filter is built from FileTypeName and DefaultExtension and is
 * followed by the filters added through AddFilter. The dialog starts in the folder of the current
 * FilePath when that file exists, and otherwise in the user's documents folder. It can be used
 * directly or through IFogFileAccesser, whose ChooseFileToAccess calls OpenFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Common
{
    public sealed class FogFileOpener : IFogFileAccesser
    {
        /// <summary>
        /// By default only existing files are accepted, and because FileTypeName is empty the
        /// all-files filter is used until a type name is set.
        /// </summary>
        public FogFileOpener()
        {
            DefaultExtension = ".*";
            FileTypeName = String.Empty;
            AllowNotExistingFiles = false;
            AdditionalFilters = new List<FileDialogFilter>();
        }

        public bool AllowNotExistingFiles { get; set; }

        public String DefaultExtension { get; set; }

        public String FileTypeName { get; set; }

        public void AddFilter(FileDialogFilter filter)
        {
            AdditionalFilters.Add(filter);
        }

        IEnumerable<FileDialogFilter> IFogFileAccesser.Filters
        {
            get { return AdditionalFilters; }
        }

        bool IFogFileAccesser.ChooseFileToAccess(IWin32Window parent)
        {
            return OpenFile(parent);
        }

        private IList<FileDialogFilter> AdditionalFilters { get; set; }

        public String FilePath { get; set; }

        public bool OpenFile(IWin32Window parent)
        {
            String filters;
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                // AllowNotExistingFiles set to false, the default, makes the dialog accept only
                // files that exist.
                openFileDialog.CheckFileExists = !AllowNotExistingFiles;
                // The dialog takes the extension without its dot: .xml becomes xml, and the
                // default .* becomes *.
                openFileDialog.DefaultExt = DefaultExtension.StartsWith(".") ? DefaultExtension.Substring(1) : DefaultExtension;
                openFileDialog.DereferenceLinks = true;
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
                openFileDialog.Filter = filters;
                openFileDialog.Multiselect = false;
                openFileDialog.ValidateNames = true;
                openFileDialog.ShowHelp = false;
                String initialDirectory = string.Empty;
                if (!String.IsNullOrEmpty(FilePath))
                {
                    // Exceptions from checking or splitting a malformed FilePath are swallowed;
                    // the only effect is that the preferred start folder is lost.
                    try
                    {
                        if (File.Exists(FilePath))
                        {
                            initialDirectory = Path.GetDirectoryName(FilePath);
                        }
                    }
                    catch // NOPMD
                    {
                    }
                }
                openFileDialog.InitialDirectory = (!String.IsNullOrEmpty(initialDirectory) && Directory.Exists(initialDirectory))
                    ? initialDirectory
                    : Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (openFileDialog.ShowDialog(parent) == DialogResult.OK)
                {
                    // FilePath changes only on OK; Cancel leaves it as it was and returns false.
                    FilePath = openFileDialog.FileName;
                    return true;
                }
                return false;
            }
        }
    }
}
