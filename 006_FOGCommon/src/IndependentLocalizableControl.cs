/*
 * A user control that switches the current thread's UI culture to the one from FogCultureProvider
 * before loading its resources, and shows help on F1. Help goes through a HelpVisualizer using
 * HelpCode and the overridable HelpFactory. That property returns null here, so nothing is shown
 * until a subclass supplies a factory. The control's own KeyDown handles F1, SubscribeOnKeyDown
 * hooks the same handling onto a tree of child controls, and Dispose removes those hooks.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Common
{
    /// <summary>
    /// User control which culture is adapted to FiOnA UI culture
    /// independently from user UI.
    /// </summary>
    /// <remarks>
    /// Use this class if you want to have FiOnA-related user controls
    /// that are emmbeded into container and need to work independenly from
    /// container's UI culture.
    /// </remarks>
    public class IndependentLocalizableControl :
        UserControl
    {
        #region Private constants
        #endregion

        #region Private fields
        private System.ComponentModel.IContainer components = null;
        private HelpVisualizer m_helpVisualizer = new HelpVisualizer();
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="IndependentLocalizableControl"/> class.
        /// </summary>
        public IndependentLocalizableControl()
        {
            try
            {
                // The culture must be set before InitializeComponent, because ApplyResources reads
                // resources for the current UI culture.
                Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();
                HelpCode = Interfaces.FogHelpCodes.Unknown;
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // Any failure during construction is shown to the user instead of being thrown.
                // The control is still created, possibly without its resources applied.
                CommonUtils.ShowErrorMessage(this, ex.Message);
            }
        }
        #endregion

        #region Public props
        /// <summary>
        /// Returns help code.
        /// </summary>
        public Interfaces.FogHelpCodes HelpCode { get; protected set; }

        /// <summary>
        /// Gets help factory.
        /// </summary>
        protected virtual Interfaces.IHelpFactory HelpFactory
        {
            get { return null; }
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Shows help.
        /// </summary>
        protected void ShowHelp()
        {
            // The factory is read on every call, so an override may return a different factory
            // over time.
            m_helpVisualizer.HelpFactory = HelpFactory;
            m_helpVisualizer.ShowDialogHelp(HelpCode);
        }
        #endregion

        #region Private methods
        private void TryHandleKeyLocal(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                this.ShowHelp();
                // Marking F1 as handled stops further processing of the key by this control.
                e.Handled = true;
            }
        }

        #endregion

        #region Event handlers
        private void IndependentLocalizableControl_KeyDown(object sender, KeyEventArgs e)
        {
            TryHandleKeyLocal(e);
        }

        protected virtual void OnKeyDownForControls(object sender, KeyEventArgs e)
        {
            TryHandleKeyLocal(e);
        }

        protected void SubscribeOnKeyDown(Control subscribedControl)
        {
            // Recurses through the whole child tree as it exists at call time. Controls added
            // later are not hooked, and subscribing the same tree twice makes F1 show help twice.
            subscribedControl.KeyDown += OnKeyDownForControls;
            if (subscribedControl.HasChildren)
            {
                foreach (Control control in subscribedControl.Controls)
                {
                    SubscribeOnKeyDown(control);
                }
            }
        }

        protected void UnsubscribeOnKeyDown(Control subscribedControl)
        {
            // Removing a handler that was never attached has no effect, so this also works for
            // controls that were never subscribed.
            subscribedControl.KeyDown -= OnKeyDownForControls;
            if (subscribedControl.HasChildren)
            {
                foreach (Control control in subscribedControl.Controls)
                {
                    UnsubscribeOnKeyDown(control);
                }
            }
        }
        #endregion

        #region Overriden members
        protected override void Dispose(bool disposing)
        {
            UnsubscribeOnKeyDown(this);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndependentLocalizableControl));
            this.SuspendLayout();
            // 
            // IndependentLocalizableControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "IndependentLocalizableControl";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.IndependentLocalizableControl_KeyDown);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
