using System.Collections.Generic;
using System.Windows.Forms;

namespace FOG.Common
{
    /// <summary>
    /// Lets the user choose a file to open or to save.
    /// </summary>
    public interface IFogFileAccesser
    {
        bool AllowNotExistingFiles { get; set; }

        string DefaultExtension { get; set; }

        string FileTypeName { get; set; }

        /// <summary>
        /// The chosen file; also the file the dialog starts from.
        /// </summary>
        string FilePath { get; set; }

        IEnumerable<FileDialogFilter> Filters { get; }

        void AddFilter(FileDialogFilter filter);

        /// <summary>
        /// Shows the dialog; true when the user confirmed a file, which is then in FilePath.
        /// </summary>
        bool ChooseFileToAccess(IWin32Window parent);
    }
}
