/*
 * Base form for logon dialogs. Its protected constructor runs the designer setup, and it exposes a
 * logon settings adapter that derived classes set, plus virtual hooks that do nothing here.
 */
using System.ComponentModel;

namespace FOG.Project.ProjectManagement.Dialogs
{
    internal class LogonDialogBase : StandardApplicationDialog
    {
        #region Fields

        private IContainer components;

        #endregion
        #region Constructors

        protected LogonDialogBase()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Only derived classes can assign it, and it is null until one does.
        /// </summary>
        public FogLogonUserSettingsAdapter LogonSessionSettings { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// Both hooks are empty here, so calling them has no effect unless a subclass overrides
        /// them.
        /// </summary>
        public virtual void SetAllControlsEnabledState(bool enabled) {}

        public virtual void PerformOkClick() {}

        #endregion

        #region Disposer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) { components.Dispose(); }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Text = "LogonDialogBase";
        }

        #endregion

    }
}
