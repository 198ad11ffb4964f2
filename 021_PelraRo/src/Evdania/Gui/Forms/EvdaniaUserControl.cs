using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evdania.Gui.Forms
{
    /// <summary>
    /// One field of an object form: a caption, the editor for the data member it names (a text
    /// field, a combo box for references, a date field when a custom date format is given) and the
    /// unit. File-name fields get a button that picks the file.
    /// </summary>
    public class EvdaniaUserControl : UserControl
    {
        private readonly Label m_Caption = new Label();
        private readonly Label m_Unit = new Label();
        private readonly Button m_Browse = new Button();
        private Control m_Editor;

        private string m_DataMember;
        private string m_DisplayName;
        private int m_ControlPosition = 100;
        private bool m_GesamteBreite;
        private bool m_KeineEinheit;
        private bool m_Multiline;
        private bool m_ReferenzAlsCombobox;
        private bool m_IstDateinameImport;
        private bool m_IstDateinameExport;
        private string m_CustomFormat;
        private ScrollBars m_Scrollbars = ScrollBars.None;

        public EvdaniaUserControl()
        {
            m_Caption.AutoSize = false;
            m_Caption.TextAlign = ContentAlignment.MiddleLeft;
            m_Unit.AutoSize = true;
            m_Browse.Text = "...";
            m_Browse.Width = 24;
            m_Browse.Visible = false;
            m_Browse.Click += Browse_Click;
            Controls.Add(m_Caption);
            Controls.Add(m_Unit);
            Controls.Add(m_Browse);
            Size = new Size(300, 23);
            CreateEditor();
        }

        /// <summary>Name of the object's property the field shows; also the caption when no display name is set.</summary>
        public string DataMember
        {
            get { return m_DataMember; }
            set { m_DataMember = value; UpdateCaption(); }
        }

        /// <summary>Caption shown instead of the data member's name.</summary>
        public string DisplayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; UpdateCaption(); }
        }

        /// <summary>x position of the editor; the caption fills the space before it.</summary>
        public int ControlPosition
        {
            get { return m_ControlPosition; }
            set { m_ControlPosition = value; PerformLayout(); }
        }

        /// <summary>The editor spans the whole width, below the caption.</summary>
        public bool GesamteBreite
        {
            get { return m_GesamteBreite; }
            set { m_GesamteBreite = value; PerformLayout(); }
        }

        /// <summary>Position of the editor in the tab order of the field.</summary>
        public int IndexDataControl
        {
            get { return m_Editor.TabIndex; }
            set { m_Editor.TabIndex = value; }
        }

        public bool KeineEinheit
        {
            get { return m_KeineEinheit; }
            set { m_KeineEinheit = value; m_Unit.Visible = !value; PerformLayout(); }
        }

        public bool Multiline
        {
            get { return m_Multiline; }
            set { m_Multiline = value; CreateEditor(); }
        }

        public ScrollBars ScrollbarsBeiTextfeld
        {
            get { return m_Scrollbars; }
            set { m_Scrollbars = value; CreateEditor(); }
        }

        /// <summary>References are chosen from a combo box instead of typed.</summary>
        public bool ReferenzAlsCombobox
        {
            get { return m_ReferenzAlsCombobox; }
            set { m_ReferenzAlsCombobox = value; CreateEditor(); }
        }

        /// <summary>The reference combo box also lists objects of derived kinds.</summary>
        public bool FillComboWithChild { get; set; }

        /// <summary>Condition an object must meet to be listed in the reference combo box; null lists all.</summary>
        public Predicate<object> RefCombo_EntityInListCondition { get; set; }

        /// <summary>The field holds the name of a file to read; the button opens a file.</summary>
        public bool IstDateinameImport
        {
            get { return m_IstDateinameImport; }
            set { m_IstDateinameImport = value; m_Browse.Visible = m_IstDateinameImport || m_IstDateinameExport; PerformLayout(); }
        }

        /// <summary>The field holds the name of a file to write; the button asks where to save.</summary>
        public bool IstDateinameExport
        {
            get { return m_IstDateinameExport; }
            set { m_IstDateinameExport = value; m_Browse.Visible = m_IstDateinameImport || m_IstDateinameExport; PerformLayout(); }
        }

        /// <summary>Date format of a date field (e.g. " dd.MM.yyyy  HH:mm:ss"); setting one makes the editor a date field.</summary>
        public string CustomFormat
        {
            get { return m_CustomFormat; }
            set { m_CustomFormat = value; CreateEditor(); }
        }

        /// <summary>Draws the caption with GDI+ text rendering.</summary>
        public bool UseCompatibleTextRendering
        {
            get { return m_Caption.UseCompatibleTextRendering; }
            set { m_Caption.UseCompatibleTextRendering = value; m_Unit.UseCompatibleTextRendering = value; }
        }

        private void UpdateCaption()
        {
            m_Caption.Text = string.IsNullOrEmpty(m_DisplayName) ? (m_DataMember ?? string.Empty) : m_DisplayName;
        }

        private void CreateEditor()
        {
            int tabIndex = m_Editor?.TabIndex ?? 0;
            if (m_Editor != null)
            {
                Controls.Remove(m_Editor);
                m_Editor.Dispose();
            }
            if (!string.IsNullOrEmpty(m_CustomFormat))
            {
                m_Editor = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = m_CustomFormat };
            }
            else if (m_ReferenzAlsCombobox)
            {
                m_Editor = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            }
            else
            {
                m_Editor = new TextBox { Multiline = m_Multiline, ScrollBars = m_Scrollbars };
            }
            m_Editor.TabIndex = tabIndex;
            Controls.Add(m_Editor);
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (m_Editor == null)
            {
                return;
            }
            int unitWidth = m_Unit.Visible ? m_Unit.PreferredWidth + 4 : 0;
            int browseWidth = m_Browse.Visible ? m_Browse.Width + 2 : 0;
            int rowHeight = m_Editor is TextBox && !m_Multiline ? m_Editor.PreferredSize.Height : Math.Max(21, m_Editor.Height);
            if (m_GesamteBreite)
            {
                m_Caption.SetBounds(0, 0, Width, 18);
                int top = m_Caption.Text.Length > 0 ? 20 : 0;
                int height = m_Multiline ? Math.Max(rowHeight, Height - top) : rowHeight;
                m_Editor.SetBounds(0, top, Math.Max(10, Width - unitWidth - browseWidth), height);
            }
            else
            {
                m_Caption.SetBounds(0, 0, Math.Max(0, m_ControlPosition - 4), Math.Max(rowHeight, 18));
                int height = m_Multiline ? Math.Max(rowHeight, Height) : rowHeight;
                m_Editor.SetBounds(m_ControlPosition, 0, Math.Max(10, Width - m_ControlPosition - unitWidth - browseWidth), height);
            }
            m_Browse.SetBounds(m_Editor.Right + 2, m_Editor.Top, m_Browse.Width, rowHeight);
            m_Unit.Location = new Point(m_Editor.Right + browseWidth + 4, m_Editor.Top + 3);
        }

        private void Browse_Click(object sender, EventArgs e)
        {
            FileDialog dialog = m_IstDateinameExport ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
            using (dialog)
            {
                dialog.FileName = m_Editor.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_Editor.Text = dialog.FileName;
                }
            }
        }
    }
}
