/*
 * A base form for dialogs that switches the thread's UI culture before loading resources and shows
 * help on F1. It also loads an application icon from next to the assembly when one exists.
 * KeyPreview lets the form's KeyDown see keys first. ProcessCmdKey moves focus on Tab and
 * Shift+Tab unless the focused text box accepts tabs. Help works as in
 * IndependentLocalizableControl: DialogHelpCode plus an overridable HelpFactory, which returns
 * null here.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace FOG.Common
{
    /// <summary>
    /// Dialog with localized help and switched to FiOnA(TM) culture.
    /// </summary>
    public class LocalizableDialog :
        Form
    {
        #region Private fields
        private System.ComponentModel.IContainer components = null;
        private readonly HelpVisualizer m_helpVisualizer = new HelpVisualizer();
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizableDialog"/> class.
        /// </summary>
        public LocalizableDialog()
        {
            try
            {
                // Set before InitializeComponent so that ApplyResources loads resources for this
                // culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();
                DialogHelpCode = Interfaces.FogHelpCodes.Unknown;
                InitializeComponent();

                // The icon is looked up one level above the assembly directory: for an assembly in
                // X\bin the file is X\icon\application.ico. The designer leaves ShowIcon false, so
                // the form shows an icon only when this file is found.
                string iconFile = System.IO.Path.Combine(this.AssemblyDirectory, @"..\icon\application.ico");
                if (FileSystemContext.Default.FileExists(iconFile))
                {
                    this.Icon = Icon.ExtractAssociatedIcon(iconFile);
                    this.ShowIcon = true;
                }                    
            }
            catch (Exception ex)
            {
                // Failures, including an unreadable icon file, are reported instead of thrown, so
                // the dialog is still created.
                CommonUtils.ShowErrorMessage(this, ex.Message);
            }
        }
        #endregion

        #region Protected properties
        /// <summary>
        /// Gets help code.
        /// </summary>
        protected Interfaces.FogHelpCodes DialogHelpCode { get; set; }

        /// <summary>
        /// Gest help factory reference.
        /// </summary>
        protected virtual Interfaces.IHelpFactory HelpFactory
        {
            get { return null; }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Shows help document for the current topic.
        /// </summary>
        protected void ShowHelp()
        {
            try
            {
                m_helpVisualizer.HelpFactory = HelpFactory;
                m_helpVisualizer.ShowDialogHelp(DialogHelpCode);
            }
            catch (Exception ex)
            {
                // Help errors are shown to the user rather than propagated out of the key handler.
                CommonUtils.ShowErrorMessage(this, ex.Message);
            }
        }
        #endregion

        #region Event Handlers
        private void LocalizableDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                this.ShowHelp();
            }
            else if (e.KeyCode == Keys.Enter &&
                this.ActiveControl is TextBox &&
                ((TextBox)this.ActiveControl).AcceptsReturn)
            {
                // Enter and Tab are marked as handled only when the focused TextBox itself accepts
                // that key.
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Tab &&
                this.ActiveControl is TextBox &&
                ((TextBox)this.ActiveControl).AcceptsTab)
            {
                e.Handled = true;
            }
        }
        #endregion

        #region Private properties
        private string AssemblyDirectory
        {
            get
            {
                // CodeBase is a file URI, and UriBuilder.Path keeps its escapes. These are undone
                // before the file name is stripped, so "My%20App" becomes "My App".
                string codeBase = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return System.IO.Path.GetDirectoryName(path);
            }
        }
        #endregion

        #region Method Overrides
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab || 
			    keyData == (Keys.Tab | Keys.Shift))
            {
                // A text box that accepts tabs gets the key itself; returning false leaves the key
                // to normal processing.
                if (this.ActiveControl is TextBox &&
                    ((TextBox)this.ActiveControl).AcceptsTab)
                {
                    return false;
                }

                // Moves forward on Tab and backward on Shift+Tab, counting only tab stops,
                // entering nested containers and wrapping at the ends. Returning true consumes the
                // key.
                this.SelectNextControl(this.ActiveControl, (keyData & Keys.Shift) == 0, true, true, true);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocalizableDialog));
            this.SuspendLayout();
            // 
            // LocalizableDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.KeyPreview = true;
            this.Name = "LocalizableDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LocalizableDialog_KeyDown);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
