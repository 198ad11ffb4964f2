/*
 * A text box and a "..." button for entering a file path. The button opens an open or save file
 * dialog through an IFogFileAccesser, which holds all the dialog settings; the extension, type
 * name, missing-file and filter members here just forward to it. Every change of the box's text
 * raises OnFilePathChanged with the new text, whether it was typed, picked in the dialog or set
 * through FilePath or Text.
 */
using System;
using System.Windows.Forms;
using FOG.Common.Controls.Design;

namespace FOG.Common.Controls
{
    public partial class FilePathControl : UserControl
    {
        /// <summary>
        /// Starts as an opener, matching m_isSaveDialog's default of false.
        /// </summary>
        private IFogFileAccesser m_fileAccesser = new FogFileOpener();
        private bool m_isSaveDialog;

        public FilePathControl() {
            InitializeComponent();
        }

        public bool IsSaveDialog {
            get { return m_isSaveDialog; }
            set {
                if (m_isSaveDialog == value)
                    return;
                m_isSaveDialog = value;
                // Changing the mode builds a fresh accesser of the other kind. It copies the
                // missing-file flag, extension, type name, path and every filter from the old one,
                // so settings made before IsSaveDialog is changed survive the switch. Setting the
                // current value returns early and keeps the existing accesser.
                IFogFileAccesser fileAccesser = (IsSaveDialog)
                                                    ? (IFogFileAccesser) new FogFileSaver()
                                                    : new FogFileOpener();
                if (m_fileAccesser != null) {
                    fileAccesser.AllowNotExistingFiles = m_fileAccesser.AllowNotExistingFiles;
                    fileAccesser.DefaultExtension = m_fileAccesser.DefaultExtension;
                    fileAccesser.FileTypeName = m_fileAccesser.FileTypeName;
                    fileAccesser.FilePath = m_fileAccesser.FilePath;
                    foreach (FileDialogFilter m_fileDialogFilter in m_fileAccesser.Filters) {
                        fileAccesser.AddFilter(m_fileDialogFilter);
                    }
                }
                m_fileAccesser = fileAccesser;
            }
        }

        public string DefaultExtension {
            get { return m_fileAccesser.DefaultExtension; }
            set { m_fileAccesser.DefaultExtension = value; }
        }

        public string FileTypeName {
            get { return m_fileAccesser.FileTypeName; }
            set { m_fileAccesser.FileTypeName = value; }
        }

        public bool AllowNotExistingFiles {
            get { return m_fileAccesser.AllowNotExistingFiles; }
            set { m_fileAccesser.AllowNotExistingFiles = value; }
        }

        public string FilePath {
            get { return txtFileName.Text; }
            set { txtFileName.Text = value; }
        }

        public override string Text {
            get { return FilePath; }
            set { FilePath = value; }
        }

        public void AddFilter(FileDialogFilter fileDialogFilter) {
            m_fileAccesser.AddFilter(fileDialogFilter);
        }

        #region FilePathChanged Event

        /// <summary>
        /// Выбран новый файл
        /// </summary>
        public event FilePathChanged OnFilePathChanged;

        #endregion

        private void btnOpenFromDialog_Click(object sender, EventArgs e) {
            OpenFilePathFromDialog();
        }

        private void OpenFilePathFromDialog() {
            // The box's current text is pushed into the accesser so the dialog starts from it. The
            // box is overwritten only when ChooseFileToAccess returns true.
            m_fileAccesser.FilePath = txtFileName.Text;
            if (m_fileAccesser.ChooseFileToAccess(this))
                txtFileName.Text = m_fileAccesser.FilePath;
        }

        private void txtFileName_TextChanged(object sender, EventArgs e) {
            if (OnFilePathChanged != null)
                OnFilePathChanged(txtFileName.Text);
        }
    }
}
