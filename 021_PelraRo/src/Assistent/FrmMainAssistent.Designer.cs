namespace PelraRo.Assistent
{
    partial class FrmMainAssistent
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelLinks;
        private System.Windows.Forms.Panel panelButtons;
        internal System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnHelp;
        internal System.Windows.Forms.Button btnAbort;
        internal System.Windows.Forms.Button btnNext;
        internal System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Panel panelTop;
        internal System.Windows.Forms.Panel panelInhalt;
        private System.Windows.Forms.TextBox txtAnweisung;
        private System.Windows.Forms.TextBox txtTitel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( FrmMainAssistent ) );
            this.panelLinks = new System.Windows.Forms.Panel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnAbort = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.panelTop = new System.Windows.Forms.Panel();
            this.txtTitel = new System.Windows.Forms.TextBox();
            this.txtAnweisung = new System.Windows.Forms.TextBox();
            this.panelInhalt = new System.Windows.Forms.Panel();
            this.panelButtons.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLinks
            // 
            resources.ApplyResources( this.panelLinks, "panelLinks" );
            this.panelLinks.BackColor = System.Drawing.SystemColors.Control;
            this.panelLinks.Name = "panelLinks";
            // 
            // panelButtons
            // 
            resources.ApplyResources( this.panelButtons, "panelButtons" );
            this.panelButtons.Controls.Add( this.btnRemove );
            this.panelButtons.Controls.Add( this.btnHelp );
            this.panelButtons.Controls.Add( this.btnAbort );
            this.panelButtons.Controls.Add( this.btnNext );
            this.panelButtons.Controls.Add( this.btnPrevious );
            this.panelButtons.Name = "panelButtons";
            // 
            // btnRemove
            // 
            resources.ApplyResources( this.btnRemove, "btnRemove" );
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            resources.ApplyResources( this.btnHelp, "btnHelp" );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;            
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnAbort
            // 
            resources.ApplyResources( this.btnAbort, "btnAbort" );
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler( this.btnAbort_Click );
            // 
            // btnNext
            // 
            resources.ApplyResources( this.btnNext, "btnNext" );
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            resources.ApplyResources( this.btnPrevious, "btnPrevious" );
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // panelTop
            // 
            resources.ApplyResources( this.panelTop, "panelTop" );
            this.panelTop.Controls.Add( this.txtTitel );
            this.panelTop.Controls.Add( this.txtAnweisung );
            this.panelTop.Name = "panelTop";
            // 
            // txtTitel
            // 
            resources.ApplyResources( this.txtTitel, "txtTitel" );
            this.txtTitel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtTitel.Name = "txtTitel";
            this.txtTitel.ReadOnly = true;
            // 
            // txtAnweisung
            // 
            resources.ApplyResources( this.txtAnweisung, "txtAnweisung" );
            this.txtAnweisung.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtAnweisung.Name = "txtAnweisung";
            this.txtAnweisung.ReadOnly = true;
            // 
            // panelInhalt
            // 
            resources.ApplyResources( this.panelInhalt, "panelInhalt" );
            this.panelInhalt.Name = "panelInhalt";
            // 
            // FrmMainAssistent
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.panelInhalt );
            this.Controls.Add( this.panelTop );
            this.Controls.Add( this.panelButtons );
            this.Controls.Add( this.panelLinks );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMainAssistent";
            this.Shown += new System.EventHandler(this.FrmMainAssistent_Shown);
            this.panelButtons.ResumeLayout( false );
            this.panelTop.ResumeLayout( false );
            this.panelTop.PerformLayout();
            this.ResumeLayout( false );

        }
        #endregion
    }
}
