namespace PelraRo.Assistent
{
    partial class ucAssistPageVerteilung
    {
        #region Felder
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblZeitEuler2;
        private System.Windows.Forms.Label lblZeitEuler1;
        private System.Windows.Forms.Label lblBlock;
        private System.Windows.Forms.Label lblStandard;
        internal System.Windows.Forms.TextBox txtEuler2;
        internal System.Windows.Forms.TextBox txtEuler1;
        internal System.Windows.Forms.TextBox txtBlockregen;
        internal System.Windows.Forms.TextBox txtStandarddatensatz;
        internal System.Windows.Forms.RadioButton rbEuler2;
        internal System.Windows.Forms.RadioButton rbEuler1;
        internal System.Windows.Forms.RadioButton rbBlock;
        internal System.Windows.Forms.RadioButton rbStandard;
        private System.Windows.Forms.Label lblDVWKEinheit;
        private System.Windows.Forms.TextBox txtDVWK;
        internal System.Windows.Forms.RadioButton rbDVWK;
        #endregion

        #region Methoden
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ucAssistPageVerteilung ) );
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblDVWKEinheit = new System.Windows.Forms.Label();
            this.txtDVWK = new System.Windows.Forms.TextBox();
            this.rbDVWK = new System.Windows.Forms.RadioButton();
            this.lblZeitEuler2 = new System.Windows.Forms.Label();
            this.lblZeitEuler1 = new System.Windows.Forms.Label();
            this.lblBlock = new System.Windows.Forms.Label();
            this.lblStandard = new System.Windows.Forms.Label();
            this.txtEuler2 = new System.Windows.Forms.TextBox();
            this.txtEuler1 = new System.Windows.Forms.TextBox();
            this.txtBlockregen = new System.Windows.Forms.TextBox();
            this.txtStandarddatensatz = new System.Windows.Forms.TextBox();
            this.rbEuler2 = new System.Windows.Forms.RadioButton();
            this.rbEuler1 = new System.Windows.Forms.RadioButton();
            this.rbBlock = new System.Windows.Forms.RadioButton();
            this.rbStandard = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources( this.groupBox1, "groupBox1" );
            this.groupBox1.Controls.Add( this.lblDVWKEinheit );
            this.groupBox1.Controls.Add( this.txtDVWK );
            this.groupBox1.Controls.Add( this.rbDVWK );
            this.groupBox1.Controls.Add( this.lblZeitEuler2 );
            this.groupBox1.Controls.Add( this.lblZeitEuler1 );
            this.groupBox1.Controls.Add( this.lblBlock );
            this.groupBox1.Controls.Add( this.lblStandard );
            this.groupBox1.Controls.Add( this.txtEuler2 );
            this.groupBox1.Controls.Add( this.txtEuler1 );
            this.groupBox1.Controls.Add( this.txtBlockregen );
            this.groupBox1.Controls.Add( this.txtStandarddatensatz );
            this.groupBox1.Controls.Add( this.rbEuler2 );
            this.groupBox1.Controls.Add( this.rbEuler1 );
            this.groupBox1.Controls.Add( this.rbBlock );
            this.groupBox1.Controls.Add( this.rbStandard );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblDVWKEinheit
            // 
            resources.ApplyResources( this.lblDVWKEinheit, "lblDVWKEinheit" );
            this.lblDVWKEinheit.Name = "lblDVWKEinheit";
            // 
            // txtDVWK
            // 
            resources.ApplyResources( this.txtDVWK, "txtDVWK" );
            this.txtDVWK.Name = "txtDVWK";
            this.txtDVWK.Enter += new System.EventHandler( this.txtDVWK_Enter );
            // 
            // rbDVWK
            // 
            resources.ApplyResources( this.rbDVWK, "rbDVWK" );
            this.rbDVWK.Name = "rbDVWK";
            this.rbDVWK.UseVisualStyleBackColor = true;
            // 
            // lblZeitEuler2
            // 
            resources.ApplyResources( this.lblZeitEuler2, "lblZeitEuler2" );
            this.lblZeitEuler2.Name = "lblZeitEuler2";
            // 
            // lblZeitEuler1
            // 
            resources.ApplyResources( this.lblZeitEuler1, "lblZeitEuler1" );
            this.lblZeitEuler1.Name = "lblZeitEuler1";
            // 
            // lblBlock
            // 
            resources.ApplyResources( this.lblBlock, "lblBlock" );
            this.lblBlock.Name = "lblBlock";
            // 
            // lblStandard
            // 
            resources.ApplyResources( this.lblStandard, "lblStandard" );
            this.lblStandard.Name = "lblStandard";
            // 
            // txtEuler2
            // 
            resources.ApplyResources( this.txtEuler2, "txtEuler2" );
            this.txtEuler2.Name = "txtEuler2";
            this.txtEuler2.Enter += new System.EventHandler( this.txtEuler2_Enter );
            // 
            // txtEuler1
            // 
            resources.ApplyResources( this.txtEuler1, "txtEuler1" );
            this.txtEuler1.Name = "txtEuler1";
            this.txtEuler1.Enter += new System.EventHandler( this.txtEuler1_Enter );
            // 
            // txtBlockregen
            // 
            resources.ApplyResources( this.txtBlockregen, "txtBlockregen" );
            this.txtBlockregen.Name = "txtBlockregen";
            this.txtBlockregen.Enter += new System.EventHandler(this.txtBlockregen_Enter);
            // 
            // txtStandarddatensatz
            // 
            resources.ApplyResources( this.txtStandarddatensatz, "txtStandarddatensatz" );
            this.txtStandarddatensatz.Name = "txtStandarddatensatz";
            this.txtStandarddatensatz.Enter += new System.EventHandler(this.txtStandarddatensatz_Enter);
            // 
            // rbEuler2
            // 
            resources.ApplyResources( this.rbEuler2, "rbEuler2" );
            this.rbEuler2.Name = "rbEuler2";
            this.rbEuler2.UseVisualStyleBackColor = true;
            // 
            // rbEuler1
            // 
            resources.ApplyResources( this.rbEuler1, "rbEuler1" );
            this.rbEuler1.Name = "rbEuler1";
            this.rbEuler1.UseVisualStyleBackColor = true;
            // 
            // rbBlock
            // 
            resources.ApplyResources( this.rbBlock, "rbBlock" );
            this.rbBlock.Name = "rbBlock";
            this.rbBlock.UseVisualStyleBackColor = true;
            // 
            // rbStandard
            // 
            resources.ApplyResources( this.rbStandard, "rbStandard" );
            this.rbStandard.Checked = true;
            this.rbStandard.Name = "rbStandard";
            this.rbStandard.TabStop = true;
            this.rbStandard.UseVisualStyleBackColor = true;
            // 
            // ucAssistPageVerteilung
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.groupBox1 );
            this.Name = "ucAssistPageVerteilung";
            this.groupBox1.ResumeLayout( false );
            this.groupBox1.PerformLayout();
            this.ResumeLayout( false );

        }
        #endregion
    }
}
