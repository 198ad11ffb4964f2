/*
 * Hosts one parameter set's editing control in a dialog and turns closing into either a save or a
 * rollback. OnLoad attaches two mediators to the current project: one is given the Cancel button
 * and the project repository, and the other is given the OK and Apply buttons and the editor
 * events. It then wraps the parameter set and a newly created control in a
 * VisualizableParameterSet and docks that control in the placeholder panel, resizing the window to
 * fit. Apply saves without closing, closing with OK saves, and any other close aborts. Errors are
 * shown in message boxes rather than rethrown.
 */
using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.GUI;

namespace FOG.Project.SpecificObjects.Parameters
{
    public class FogSingleParameterSetDialog : StandardApplicationDialog
    {
        readonly CancelOnProjectChangedMediator m_cancelOnProjectChangeMediator = new CancelOnProjectChangedMediator();
        readonly EditModeOnlyControlsMediator m_editModeOnlyButtonMediator = new EditModeOnlyControlsMediator();
        /// <summary>
        /// Resizes this window so that the placeholder panel fits the control placed into it.
        /// </summary>
        readonly FogResizeWindowToFitControlStrategy m_resizeStrategy;

        /// <summary>
        /// Stays null when no ParameterSet was supplied, and in that case the placeholder is left
        /// empty.
        /// </summary>
        VisualizableParameterSet m_visualizableParameterSet;

        public FogSingleParameterSetDialog()
        {
            InitializeComponent();
            DialogHelpCode = FogHelpCodes.None;
            m_cancelOnProjectChangeMediator.CancelButton = btnCancel;
            m_editModeOnlyButtonMediator.AddButton(btnOK);
            m_editModeOnlyButtonMediator.AddButton(btnApply);

            m_resizeStrategy = new FogResizeWindowToFitControlStrategy { Window = this, Placeholder = pnlPlaceHolder };
        }

        public IFogParameterSet ParameterSet { get; set; }
        public IFogExtension Extension { get; set; }
        /// <summary>
        /// Created in AttachToProject during OnLoad and used again when the dialog closes.
        /// </summary>
        ApplicationContext Context { get; set; }

        public string SelectedElementName { get; set; }
        public string SelectedItemId { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);
                // Extension must be set before the dialog is shown. A null Extension throws here,
                // and the error is reported by the catch block below.
                AttachToProject(Extension);

                IFogParameterSet parameterSet = ParameterSet;
                if (parameterSet != null)
                {
                    // A new control is created here; AddParameterSetControl initializes it
                    // afterwards.
                    m_visualizableParameterSet = new VisualizableParameterSet
                                                 {
                                                     ParameterSet = parameterSet,
                                                     Control = parameterSet.CreateControl(),
                                                     Extension = Extension
                                                 };
                }
                AddParameterSetControl();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            try
            {
                if (m_visualizableParameterSet != null)
                {
                    // The control is unbound from its items before Save or Abort runs.
                    m_visualizableParameterSet.DisconnectControls();
                }
                // Any result other than OK, including a close that leaves DialogResult at another
                // value, rolls back through Abort.
                if (DialogResult == DialogResult.OK)
                {
                    ApplyChanges();
                }
                else
                {
                    AbortChanges();
                }
                base.OnFormClosed(e);
                m_cancelOnProjectChangeMediator.Dispose();
                m_editModeOnlyButtonMediator.Dispose();
                // A modeless dialog hands activation back to the application window after it
                // closes.
                if (!Modal)
                {
                    Context.ActivateApplicationWindow();
                }
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        void AttachToProject(IFogExtension extension)
        {
            m_cancelOnProjectChangeMediator.Initialialize(extension.ProjectRepository);
            m_editModeOnlyButtonMediator.Initialize(extension.Editor.EditorEvents);
            Context = new ApplicationContext(extension.Application);
            // OK and Apply start enabled only if the current project's workspace is in edit state.
            m_editModeOnlyButtonMediator.SetEnabledState(
                Context.IsWorkspaceInEditState(extension.ProjectRepository.CurrentProject.Structure.Workspace));
        }

        void AddParameterSetControl()
        {
            // With no parameter set, the placeholder is emptied and nothing else is done.
            if (m_visualizableParameterSet == null)
            {
                pnlPlaceHolder.SuspendLayout();
                pnlPlaceHolder.Controls.Clear();
                pnlPlaceHolder.ResumeLayout(false);
                pnlPlaceHolder.PerformLayout();
                return;
            }

            m_visualizableParameterSet.InitializeControlIfRequired();

            Control control = m_visualizableParameterSet.Control.AsControl();
            if (control == null)
            {
                throw new InvalidOperationException("Representation control for parameters must exist");
            }

            // The placeholder already shows this control, so layout is left alone and OnActivated
            // is not called again.
            if (pnlPlaceHolder.HasChildren && ReferenceEquals(pnlPlaceHolder.Controls[0], control))
            {
                return;
            }

            pnlPlaceHolder.SuspendLayout();
            pnlPlaceHolder.Controls.Clear();

            // The window is sized around the control's current size before the control is docked;
            // once it is docked with Fill, its size follows the panel.
            m_resizeStrategy.Placetaker = control;
            m_resizeStrategy.ResizeToFitControl();

            control.Dock = DockStyle.Fill;
            pnlPlaceHolder.Controls.Add(control);
            // BoundsSpecified.Location applies only x and y, moving the control to the panel's
            // top-left corner; the width and height arguments are ignored.
            control.SetBounds(0, 0, control.Width, control.Height, BoundsSpecified.Location);

            pnlPlaceHolder.ResumeLayout(false);
            pnlPlaceHolder.PerformLayout();

            // Called only after the control has been added to the panel and laid out.
            m_visualizableParameterSet.Control.OnActivated();
        }

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check stops a repeated Dispose call from disposing components a
            // second time.
            if (!IsDisposed)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        void btnApply_Click(object sender, EventArgs e)
        {
            // Saves but leaves the dialog open; a later Cancel still calls Abort.
            ApplyChanges();
        }

        void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        void ApplyChanges()
        {
            try
            {
                // The helper returned by Start is disposed when Save finishes or throws.
                using (new WaitCursorHelper().Start())
                {
                    ParameterSet.Save();
                }
            }
            catch (Exception ex)
            {
                // Save errors are shown rather than rethrown, so a failed save on OK still lets
                // the dialog finish closing.
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        void AbortChanges()
        {
            try
            {
                ParameterSet.Abort();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Escape and Return are mapped to Cancel and OK only for a modeless dialog, and only
            // if no earlier handler has marked the key handled.
            if (!e.Handled && !Modal)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    btnCancel.PerformClick();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Return)
                {
                    btnOK.PerformClick();
                    e.Handled = true;
                }
            }
        }

        #region Windows Form Designer generated code

        System.ComponentModel.IContainer components;
        Button btnApply;
        Button btnHelp;
        Panel pnlPlaceHolder;
        Label lblBevel;
        Button btnOK;
        Button btnCancel;

        /// <summary>
        /// btnOK and btnCancel also carry DialogResult values, and btnHelp and btnCancel have
        /// CausesValidation turned off, so clicking them does not validate the focused control
        /// first.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FogSingleParameterSetDialog));
            btnApply = new Button();
            btnHelp = new Button();
            pnlPlaceHolder = new Panel();
            lblBevel = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // btnApply
            // 
            resources.ApplyResources(btnApply, "btnApply");
            btnApply.Name = "btnApply";
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Click += btnApply_Click;
            // 
            // btnHelp
            // 
            resources.ApplyResources(btnHelp, "btnHelp");
            btnHelp.CausesValidation = false;
            btnHelp.Name = "btnHelp";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += btnHelp_Click;
            // 
            // pnlPlaceHolder
            // 
            resources.ApplyResources(pnlPlaceHolder, "pnlPlaceHolder");
            pnlPlaceHolder.Name = "pnlPlaceHolder";
            // 
            // lblBevel
            // 
            resources.ApplyResources(lblBevel, "lblBevel");
            lblBevel.BorderStyle = BorderStyle.Fixed3D;
            lblBevel.Name = "lblBevel";
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.CausesValidation = false;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // FogSingleParameterSetDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnApply);
            Controls.Add(btnHelp);
            Controls.Add(pnlPlaceHolder);
            Controls.Add(lblBevel);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Name = "FogSingleParameterSetDialog";
            SizeGripStyle = SizeGripStyle.Show;
            ResumeLayout(false);
        }

        #endregion
    }
}
