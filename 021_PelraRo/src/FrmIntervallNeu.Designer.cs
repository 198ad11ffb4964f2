namespace PelraRo
{
    partial class FrmIntervallNeu
    {
        public FrmIntervallNeu(PelraRoBindingList list, int iIntervall)
        {
            InitializeComponent();
            m_list = list;
            m_iIntervall = iIntervall;
        }

        private PelraRoBindingList m_list;
        private int m_iIntervall;

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmIntervallNeu));
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtWert = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dtpZeitpunkt = new C1.Win.C1Input.C1DateEdit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpZeitpunkt)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.AccessibleDescription = null;
            this.cmdCancel.AccessibleName = null;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.BackgroundImage = null;
            this.cmdCancel.Font = null;
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.AccessibleDescription = null;
            this.cmdOk.AccessibleName = null;
            resources.ApplyResources(this.cmdOk, "cmdOk");
            this.cmdOk.BackgroundImage = null;
            this.cmdOk.Font = null;
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // txtWert
            // 
            this.txtWert.AccessibleDescription = null;
            this.txtWert.AccessibleName = null;
            resources.ApplyResources(this.txtWert, "txtWert");
            this.txtWert.BackgroundImage = null;
            this.txtWert.Font = null;
            this.txtWert.Name = "txtWert";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // dtpZeitpunkt
            // 
            resources.ApplyResources(this.dtpZeitpunkt, "dtpZeitpunkt");
            this.dtpZeitpunkt.AccessibleDescription = null;
            this.dtpZeitpunkt.AccessibleName = null;
            this.dtpZeitpunkt.BackgroundImage = null;
            // 
            // dtpZeitpunkt.Calendar
            // 
            this.dtpZeitpunkt.Calendar.AccessibleDescription = null;
            this.dtpZeitpunkt.Calendar.AccessibleName = null;
            this.dtpZeitpunkt.Calendar.AutoScroll = ((bool)(resources.GetObject("dtpZeitpunkt.Calendar.AutoScroll")));
            this.dtpZeitpunkt.Calendar.BackgroundImage = null;
            this.dtpZeitpunkt.Calendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("dtpZeitpunkt.Calendar.BackgroundImageLayout")));
            this.dtpZeitpunkt.Calendar.ClearText = "&Löschen";
            this.dtpZeitpunkt.Calendar.DayNameLength = 1;
            this.dtpZeitpunkt.Calendar.FirstDayOfWeek = ((System.Windows.Forms.Day)(resources.GetObject("dtpZeitpunkt.Calendar.FirstDayOfWeek")));
            this.dtpZeitpunkt.Calendar.Font = null;
            this.dtpZeitpunkt.Calendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dtpZeitpunkt.Calendar.ImeMode")));
            this.dtpZeitpunkt.Calendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("dtpZeitpunkt.Calendar.RightToLeft")));
            this.dtpZeitpunkt.Calendar.RightToLeftLayout = ((bool)(resources.GetObject("dtpZeitpunkt.Calendar.RightToLeftLayout")));
            this.dtpZeitpunkt.Calendar.ShowWeekNumbers = ((bool)(resources.GetObject("dtpZeitpunkt.Calendar.ShowWeekNumbers")));
            this.dtpZeitpunkt.Calendar.TodayText = "&Heute";
            this.dtpZeitpunkt.DisplayFormat.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(resources.GetObject("dtpZeitpunkt.DisplayFormat.FormatType")));
            this.dtpZeitpunkt.DisplayFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(resources.GetObject("dtpZeitpunkt.DisplayFormat.Inherit")));
            this.dtpZeitpunkt.EditFormat.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(resources.GetObject("dtpZeitpunkt.EditFormat.FormatType")));
            this.dtpZeitpunkt.EditFormat.Inherit = ((C1.Win.C1Input.FormatInfoInheritFlags)(resources.GetObject("dtpZeitpunkt.EditFormat.Inherit")));
            this.dtpZeitpunkt.EditMask = null;
            this.dtpZeitpunkt.ErrorInfo.BeepOnError = ((bool)(resources.GetObject("dtpZeitpunkt.ErrorInfo.BeepOnError")));
            this.dtpZeitpunkt.ErrorInfo.ErrorMessage = resources.GetString("dtpZeitpunkt.ErrorInfo.ErrorMessage");
            this.dtpZeitpunkt.ErrorInfo.ErrorMessageCaption = resources.GetString("dtpZeitpunkt.ErrorInfo.ErrorMessageCaption");
            this.dtpZeitpunkt.ErrorInfo.ShowErrorMessage = ((bool)(resources.GetObject("dtpZeitpunkt.ErrorInfo.ShowErrorMessage")));
            this.dtpZeitpunkt.Font = null;
            this.dtpZeitpunkt.MaskInfo.AutoTabWhenFilled = ((bool)(resources.GetObject("dtpZeitpunkt.MaskInfo.AutoTabWhenFilled")));
            this.dtpZeitpunkt.MaskInfo.CopyWithLiterals = ((bool)(resources.GetObject("dtpZeitpunkt.MaskInfo.CopyWithLiterals")));
            this.dtpZeitpunkt.MaskInfo.Inherit = ((C1.Win.C1Input.MaskInfoInheritFlags)(resources.GetObject("dtpZeitpunkt.MaskInfo.Inherit")));
            this.dtpZeitpunkt.MaskInfo.PromptChar = ((char)(resources.GetObject("dtpZeitpunkt.MaskInfo.PromptChar")));
            this.dtpZeitpunkt.MaskInfo.ShowLiterals = ((C1.Win.C1Input.ShowLiteralsEnum)(resources.GetObject("dtpZeitpunkt.MaskInfo.ShowLiterals")));
            this.dtpZeitpunkt.MaskInfo.StoredEmptyChar = ((char)(resources.GetObject("dtpZeitpunkt.MaskInfo.StoredEmptyChar")));
            this.dtpZeitpunkt.Name = "dtpZeitpunkt";
            this.dtpZeitpunkt.ParseInfo.DateTimeStyle = ((C1.Win.C1Input.DateTimeStyleFlags)(resources.GetObject("dtpZeitpunkt.ParseInfo.DateTimeStyle")));
            this.dtpZeitpunkt.ParseInfo.Inherit = ((C1.Win.C1Input.ParseInfoInheritFlags)(resources.GetObject("dtpZeitpunkt.ParseInfo.Inherit")));
            this.dtpZeitpunkt.PostValidation.Inherit = ((C1.Win.C1Input.PostValidationInheritFlags)(resources.GetObject("dtpZeitpunkt.PostValidation.Inherit")));
            this.dtpZeitpunkt.PostValidation.Validation = ((C1.Win.C1Input.PostValidationTypeEnum)(resources.GetObject("dtpZeitpunkt.PostValidation.Validation")));
            this.dtpZeitpunkt.PreValidation.Inherit = ((C1.Win.C1Input.PreValidationInheritFlags)(resources.GetObject("dtpZeitpunkt.PreValidation.Inherit")));
            this.dtpZeitpunkt.PreValidation.ItemSeparator = resources.GetString("dtpZeitpunkt.PreValidation.ItemSeparator");
            this.dtpZeitpunkt.PreValidation.PatternString = resources.GetString("dtpZeitpunkt.PreValidation.PatternString");
            this.dtpZeitpunkt.PreValidation.RegexOptions = ((C1.Win.C1Input.RegexOptionFlags)(resources.GetObject("dtpZeitpunkt.PreValidation.RegexOptions")));
            this.dtpZeitpunkt.PreValidation.Validation = ((C1.Win.C1Input.PreValidationTypeEnum)(resources.GetObject("dtpZeitpunkt.PreValidation.Validation")));
            this.dtpZeitpunkt.Tag = null;
            // 
            // FrmIntervallNeu
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.dtpZeitpunkt);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtWert);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = null;
            this.Name = "FrmIntervallNeu";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.dtpZeitpunkt)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtWert;
        private System.Windows.Forms.Label label3;
        private C1.Win.C1Input.C1DateEdit dtpZeitpunkt;

    }
}
