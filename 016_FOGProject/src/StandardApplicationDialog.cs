using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace FOG.Project
{
    using FOG.Common;
    using FOG.Interfaces;

    /// <summary>
    /// This class is a simple wrapper for general purpose forms. Contains some commonly used properties.
    /// </summary>
    public class StandardApplicationDialog : LocalizableDialog
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes the dialog and its designer defaults.
        /// </summary>
        public StandardApplicationDialog()
        {
            InitializeComponent();
        }

        /// <summary>Sets a certain button background image from a certain manifest resource</summary>
        /// <param name="button">A button instance</param>
        /// <param name="resourceName">A resource name for getting an image</param>
        protected void SetButtonBackgroundImageFromResources(Button button, String resourceName)
        {
            // The old image is released before it is replaced. Errors from disposing it are
            // ignored so the new image is still set.
            if (button.BackgroundImage != null)
            {
                try
                {
                    button.BackgroundImage.Dispose();
                }
                catch { }
                button.BackgroundImage = null;
            }

            // GetType uses the runtime type, so resourceName must be a manifest resource in the
            // derived dialog's assembly. An unknown name gives no stream, and the bitmap cannot be
            // built.
            button.BackgroundImage = new Bitmap(GetType().Assembly.GetManifestResourceStream(resourceName));
        }

        /// <summary>Gets a help factory, which is purely implementation dependent
        /// (With delegating more than one help operation into implementation-dependent
        /// help factory-&gt; commands, firstly it gives flexibility, secondly it's easier to
        /// maintain help codebase)</summary>
        /// <value>A help factory</value>
        protected override IHelpFactory HelpFactory
        {
            // All dialogs of this kind share one help factory instance.
            get { return DefaultHelpFactory.Instance; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is only disposed on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOG.Project.StandardApplicationDialog));
            this.SuspendLayout();
            // 
            // StandardApplicationDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StandardApplicationDialog";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
