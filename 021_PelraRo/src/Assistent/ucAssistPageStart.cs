/*
 * First wizard page: it takes the name of the new rainfall series, checks it and moves on to
 * PageDauer. Next runs Check first, so an empty name or a refused existing name keeps the wizard
 * on this page. Init disables the back button and puts the focus in the name box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evdania.Extran.Data.DataObjects;
using PelraRo.Properties;

namespace PelraRo.Assistent
{
    /// <summary>
    /// First page of the wizard: the name of the rainfall series to create.
    /// </summary>
    public partial class ucAssistPageStart : ucPageBase
    {
        private Label lblName;
        private TextBox txtName;

        public ucAssistPageStart()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(93, 26);
            this.lblName.Name = "lblName";
            this.lblName.Text = Resource.LabelRegenreiheName;
            this.txtName.Location = new System.Drawing.Point(93, 45);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(333, 20);
            this.txtName.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Name = "ucAssistPageStart";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>Name of the new rainfall series, without trailing blanks.</summary>
        public string RegenreiheName
        {
            // Only trailing blanks are removed. "Serie " gives "Serie", leading blanks stay, and
            // an entry of blanks alone gives an empty name, which Check rejects.
            get { return txtName.Text.TrimEnd(); }
        }

        public override void Init()
        {
            base.Init();
            s_form.Anweisung = Resource.AnweisungPageStart;
            s_form.Titel = Resource.TitelPageStart;
            // Back is disabled because this is where the wizard begins.
            s_form.PrevButton.Enabled = false;
            txtName.Focus();
        }

        /// <summary>
        /// A name is required; an existing series of that name is only replaced when the user
        /// agrees.
        /// </summary>
        protected override bool Check()
        {
            if (string.IsNullOrEmpty(RegenreiheName))
            {
                MessageBox.Show(this, Resource.NameFehlt, string.Empty);
                txtName.Focus();
                return false;
            }
            // Without an Extran system the duplicate check is skipped, and any non-empty name
            // passes.
            if (s_form.ExtranSystem != null && s_form.ExtranSystem.GetByName<RegenreiheDO>(RegenreiheName) != null)
            {
                // Yes accepts a name that is already taken; No keeps the user on this page.
                return MessageBox.Show(this, string.Format(Resource.NameExistiertSchon, RegenreiheName), string.Empty,
                    MessageBoxButtons.YesNo) == DialogResult.Yes;
            }
            return true;
        }

        public override bool Next()
        {
            if (!Check())
            {
                return false;
            }
            ShowPage(s_form.PageDauer);
            return true;
        }
    }
}
