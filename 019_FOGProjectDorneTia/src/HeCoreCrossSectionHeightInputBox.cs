/*
 * Modal dialog that asks for one height value. The user edits a FogNumericControl and confirms
 * with OK, which is disabled whenever a text change leaves the control without a value. Callers
 * can preset HeightValue and read it back after DialogResult.OK. The constructor sets the caption
 * and label text from resources, which works only after InitializeComponent has created the
 * controls.
 */
using System;
using System.Windows.Forms;

namespace FOG.Project.DorneTia
{
    public class HeCoreCrossSectionHeightInputBox : StandardApplicationDialog
    {
        #region Fields
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private FOG.Common.FogNumericControl m_HeightNumericControl;
        private System.Windows.Forms.Label m_lblHeight;
        private System.Windows.Forms.Button m_btnOK;
        #endregion
        #region Constructors
        public HeCoreCrossSectionHeightInputBox()
        {
            InitializeComponent();
            Text = Properties.Resources.CAPTION_INPUT_BOX;
            m_lblHeight.Text = Properties.Resources.HEIGHT;
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// The getter casts the control's Value to double. Because OK is disabled while Value is
        /// null, reading it after DialogResult.OK yields a number.
        /// </summary>
        public double HeightValue
        {
            get
            {
                return (double)m_HeightNumericControl.Value;
            }
            set
            {
                m_HeightNumericControl.Value = value;
            }
        }
        #endregion
        #region Event Handlers
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Runs on every text edit, so an entry that leaves Value null disables OK until a valid
        /// value is typed again.
        /// </summary>
        private void m_HeightNumericControl_TextChanged(object sender, EventArgs e)
        {
            m_btnOK.Enabled = m_HeightNumericControl.Value != null;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer container, which owns the numeric control because it was
            // created with this.components.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_HeightNumericControl = new FOG.Common.FogNumericControl(this.components);
            this.m_lblHeight = new System.Windows.Forms.Label();
            this.m_btnOK = new System.Windows.Forms.Button();
            System.Windows.Forms.Button btnCancel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeCoreCrossSectionHeightInputBox));
            btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // m_HeightNumericControl
            // 
            resources.ApplyResources(this.m_HeightNumericControl, "m_HeightNumericControl");
            this.m_HeightNumericControl.Max = double.MaxValue;
            this.m_HeightNumericControl.Min = double.MinValue;
            this.m_HeightNumericControl.Name = "m_HeightNumericControl";
            this.m_HeightNumericControl.Value = null;
            this.m_HeightNumericControl.TextChanged += new System.EventHandler(this.m_HeightNumericControl_TextChanged);
            // 
            // m_lblHeight
            // 
            resources.ApplyResources(this.m_lblHeight, "m_lblHeight");
            this.m_lblHeight.Name = "m_lblHeight";
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // HeCoreCrossSectionHeightInputBox
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(btnCancel);
            this.Controls.Add(this.m_lblHeight);
            this.Controls.Add(this.m_HeightNumericControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HEHeightInputBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
