/*
 * Dialog where the user picks a source and a target measurement type from two lists of wrapped
 * values. The caller passes both lists to the constructor, shows the form, and after an OK result
 * reads FromStatus and ToStatus, which cast the Value of the selected wrapper to the enum. Enter
 * and Escape map to OK and Cancel through AcceptButton and CancelButton, and also through a key
 * handler used when the form is not modal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project;

namespace Fog.HystemExtran.Extension.Network.Interpolate
{
    internal class FormChangeStatus : StandardApplicationDialog
    {
        private IContainer components;
        private Label lblFromValue;
        private Label lblToValue;
        private ComboBox comboBoxFrom;
        private ComboBox comboBoxTo;
        private Button btnOK;
        private Button btnCancel;
        private Button btnHelp;

        /// <param name="fromArray"></param>
        /// <param name="toArray"></param>
        public FormChangeStatus(IList<IObjectWrapper> fromArray, IList<IObjectWrapper> toArray)
        {
            // The controls must exist before InitComboBox fills them, so InitializeComponent has
            // to run first.
            InitializeComponent();

            InitComboBox(fromArray, toArray);

            DialogHelpCode = FogHelpCodes.EditorToolsCode;
        }

        /// <summary>
        /// Получить TypeMeasurement Статус
        /// </summary>
        public fogMeasurementTypes FromStatus
        {
            get
            {
                // This needs a selected item: if the source list was empty, SelectedItem stays
                // null and the cast fails.
                return (fogMeasurementTypes)((IObjectWrapper)comboBoxFrom.SelectedItem).Value;
            }
        }

        /// <summary>
        /// Получить конечный TypeMeasurement
        /// </summary>
        public fogMeasurementTypes ToStatus
        {
            get
            {
                return (fogMeasurementTypes)((IObjectWrapper)comboBoxTo.SelectedItem).Value;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // In a modal dialog, AcceptButton and CancelButton already handle Enter and Escape, so
            // these clicks run only for a non-modal form and only if no earlier handler has marked
            // the key as handled.
            if (!e.Handled && !Modal)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    btnCancel.PerformClick();
                }
                else if (e.KeyCode == Keys.Return)
                {
                    btnOK.PerformClick();
                }
            }
        }

        #region Events

        /// <summary>
        /// Fills each list between BeginUpdate and EndUpdate and then selects its first entry, so
        /// both status properties have a value when the dialog opens.
        /// </summary>
        private void InitComboBox(IList<IObjectWrapper> fromArray, IList<IObjectWrapper> toArray)
        {
            try
            {
                comboBoxFrom.BeginUpdate();
                comboBoxFrom.Items.Clear();
                foreach (var wrapper in fromArray)
                {
                    comboBoxFrom.Items.Add(wrapper);
                }
                comboBoxFrom.EndUpdate();
                // On an empty list, setting index 0 throws. The empty catch then skips everything
                // after that point, including filling the second list.
                comboBoxFrom.SelectedIndex = 0;

                comboBoxTo.BeginUpdate();
                comboBoxTo.Items.Clear();
                foreach (var wrapper in toArray)
                {
                    // Each target item is cast to the concrete ObjectWrapper type. Any other
                    // IObjectWrapper implementation makes the cast throw, and filling stops at
                    // that item.
                    ObjectWrapper objectWrapper = (ObjectWrapper) wrapper;
                    comboBoxTo.Items.Add(objectWrapper);
                }
                comboBoxTo.EndUpdate();
                comboBoxTo.SelectedIndex = 0;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the result explicitly before closing, in addition to the DialogResult already
        /// assigned to the button.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        #endregion Events

        /// <summary>
        /// Disposes the designer component container only when disposing is true, then lets the
        /// base class release the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls, applies the localized text and layout from the form's resources,
        /// and wires up the three click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormChangeStatus));
            lblFromValue = new Label();
            lblToValue = new Label();
            comboBoxFrom = new ComboBox();
            comboBoxTo = new ComboBox();
            btnOK = new Button();
            btnCancel = new Button();
            btnHelp = new Button();
            SuspendLayout();
            // 
            // lblFromValue
            // 
            resources.ApplyResources(lblFromValue, "lblFromValue");
            lblFromValue.Name = "lblFromValue";
            // 
            // lblToValue
            // 
            resources.ApplyResources(lblToValue, "lblToValue");
            lblToValue.Name = "lblToValue";
            // 
            // comboBoxFrom
            // 
            comboBoxFrom.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxFrom.FormattingEnabled = true;
            resources.ApplyResources(comboBoxFrom, "comboBoxFrom");
            comboBoxFrom.Name = "comboBoxFrom";
            // 
            // comboBoxTo
            // 
            comboBoxTo.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxTo.FormattingEnabled = true;
            resources.ApplyResources(comboBoxTo, "comboBoxTo");
            comboBoxTo.Name = "comboBoxTo";
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(buttonOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.CausesValidation = false;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(btnHelp, "btnHelp");
            btnHelp.Name = "btnHelp";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += new EventHandler(btnHelp_Click);
            // 
            // FormChangeStatus
            // 
            AcceptButton = btnOK;
            AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            CancelButton = btnCancel;
            Controls.Add(btnHelp);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(comboBoxTo);
            Controls.Add(comboBoxFrom);
            Controls.Add(lblToValue);
            Controls.Add(lblFromValue);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "FormChangeStatus";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
