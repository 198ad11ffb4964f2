namespace FOG.Project.DorneTia.Settings.Labelling
{
    partial class LabelExpressionConstructorControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabelExpressionConstructorControl));
            this.btnClear = new System.Windows.Forms.Button();
            this.lblFreeText = new System.Windows.Forms.Label();
            this.btnInsertLineBreak = new System.Windows.Forms.Button();
            this.btnInsertSpace = new System.Windows.Forms.Button();
            this.btnInsertEntry = new System.Windows.Forms.Button();
            this.txtFreeText = new System.Windows.Forms.TextBox();
            this.lstFields = new System.Windows.Forms.ListBox();
            this.lstContentEntries = new System.Windows.Forms.ListBox();
            this.txtExpression = new System.Windows.Forms.RichTextBox();
            this.btnRemoveLast = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.ClearClick);
            // 
            // lblFreeText
            // 
            resources.ApplyResources(this.lblFreeText, "lblFreeText");
            this.lblFreeText.Name = "lblFreeText";
            // 
            // btnInsertLineBreak
            // 
            resources.ApplyResources(this.btnInsertLineBreak, "btnInsertLineBreak");
            this.btnInsertLineBreak.Name = "btnInsertLineBreak";
            this.btnInsertLineBreak.UseVisualStyleBackColor = true;
            this.btnInsertLineBreak.Click += new System.EventHandler(this.InsertLineBreakClick);
            // 
            // btnInsertSpace
            // 
            resources.ApplyResources(this.btnInsertSpace, "btnInsertSpace");
            this.btnInsertSpace.Name = "btnInsertSpace";
            this.btnInsertSpace.UseVisualStyleBackColor = true;
            this.btnInsertSpace.Click += new System.EventHandler(this.InsertSpaceClick);
            // 
            // btnInsertEntry
            // 
            resources.ApplyResources(this.btnInsertEntry, "btnInsertEntry");
            this.btnInsertEntry.Name = "btnInsertEntry";
            this.btnInsertEntry.UseVisualStyleBackColor = true;
            this.btnInsertEntry.Click += new System.EventHandler(this.InsertEntryClick);
            // 
            // txtFreeText
            // 
            resources.ApplyResources(this.txtFreeText, "txtFreeText");
            this.txtFreeText.Name = "txtFreeText";
            // 
            // lstFields
            // 
            this.lstFields.FormattingEnabled = true;
            resources.ApplyResources(this.lstFields, "lstFields");
            this.lstFields.Name = "lstFields";
            this.lstFields.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.FieldsMouseDoubleClick);
            // 
            // lstContentEntries
            // 
            this.lstContentEntries.FormattingEnabled = true;
            resources.ApplyResources(this.lstContentEntries, "lstContentEntries");
            this.lstContentEntries.Name = "lstContentEntries";
            this.lstContentEntries.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ContentEntriesMouseDoubleClick);
            this.lstContentEntries.SelectedIndexChanged += new System.EventHandler(this.ContentEntriesSelectedIndexChanged);
            // 
            // txtExpression
            // 
            resources.ApplyResources(this.txtExpression, "txtExpression");
            this.txtExpression.Name = "txtExpression";
            this.txtExpression.ReadOnly = true;
            // 
            // btnRemoveLast
            // 
            resources.ApplyResources(this.btnRemoveLast, "btnRemoveLast");
            this.btnRemoveLast.Name = "btnRemoveLast";
            this.btnRemoveLast.UseVisualStyleBackColor = true;
            this.btnRemoveLast.Click += new System.EventHandler(this.btnRemoveLast_Click);
            // 
            // LabelExpressionConstructorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnRemoveLast);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.lblFreeText);
            this.Controls.Add(this.btnInsertLineBreak);
            this.Controls.Add(this.btnInsertSpace);
            this.Controls.Add(this.btnInsertEntry);
            this.Controls.Add(this.txtFreeText);
            this.Controls.Add(this.lstFields);
            this.Controls.Add(this.lstContentEntries);
            this.Controls.Add(this.txtExpression);
            this.Name = "LabelExpressionConstructorControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Label lblFreeText;
        private System.Windows.Forms.Button btnInsertLineBreak;
        private System.Windows.Forms.Button btnInsertSpace;
        private System.Windows.Forms.Button btnInsertEntry;
        private System.Windows.Forms.TextBox txtFreeText;
        private System.Windows.Forms.ListBox lstFields;
        private System.Windows.Forms.ListBox lstContentEntries;
        private System.Windows.Forms.RichTextBox txtExpression;
        private System.Windows.Forms.Button btnRemoveLast;
    }
}
