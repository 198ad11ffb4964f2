/*
 * Builds the content of a small modal form as a two-column TableLayoutPanel. Labels go in an
 * auto-sized first column and inputs in a fixed 320-pixel second column. The constructor sets the
 * form up as a fixed, auto-sizing dialog centred on its owner. Each Add call appends controls in
 * call order and the table flows them into rows, so AddButtons, called last, puts OK and Cancel at
 * the bottom.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalveNia.HE7Flooding2D.CommonControls
{
    /// <summary>
    /// Lays out the small input dialogs of the plug-in: one row per input (label and control), an
    /// optional text above them, and OK / Cancel at the bottom.
    /// </summary>
    internal class DialogLayout
    {
        private readonly Form m_form;
        private readonly TableLayoutPanel m_table;

        public DialogLayout(Form form, string caption)
        {
            m_form = form;
            form.Text = caption;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            // With AutoSize and GrowAndShrink the form takes the size of the table, so no explicit
            // form size is set.
            form.AutoSize = true;
            form.AutoSizeMode = AutoSizeMode.GrowAndShrink;

            m_table = new TableLayoutPanel
            {
                ColumnCount = 2,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Dock = DockStyle.Fill,
                Padding = new Padding(8)
            };
            m_table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            // Inputs are docked to fill their cell, so every input gets this width whatever its
            // own preferred size.
            m_table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 320));
            form.Controls.Add(m_table);
        }

        /// <summary>A text over both columns.</summary>
        public void AddText(string text)
        {
            // A maximum width of 480 with height 0 wraps long text at 480 pixels while letting the
            // label grow downwards; the larger bottom margin sets it off from the rows below.
            var label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(480, 0), Margin = new Padding(3, 3, 3, 9) };
            m_table.Controls.Add(label);
            // Spanning both columns uses up the whole row, so the next label still lands in the
            // first column.
            m_table.SetColumnSpan(label, 2);
        }

        /// <summary>A labelled input.</summary>
        public T AddRow<T>(string label, T control) where T : Control
        {
            // The label and control are added one after another and flow into columns 0 and 1 of
            // the next row. This pairing holds only while every earlier call filled whole rows.
            m_table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 6, 3, 3) });
            control.Dock = DockStyle.Fill;
            m_table.Controls.Add(control);
            return control;
        }

        /// <summary>A text box with a button choosing a folder for it.</summary>
        public TextBox AddFolderRow(string label, string description)
        {
            // The text box takes all remaining width (100 percent) and the button only its own
            // width.
            var panel = new TableLayoutPanel { ColumnCount = 2, RowCount = 1, Height = 26, Margin = Padding.Empty };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            var textBox = new TextBox { Dock = DockStyle.Fill };
            var browse = new Button { Text = "...", Width = 30, Height = 22 };
            browse.Click += (sender, e) =>
            {
                // The browser opens at the folder already typed; on Cancel the text box is left
                // unchanged.
                using (var dialog = new FolderBrowserDialog { Description = description, SelectedPath = textBox.Text })
                {
                    if (dialog.ShowDialog(m_form) == DialogResult.OK)
                    {
                        textBox.Text = dialog.SelectedPath;
                    }
                }
            };
            panel.Controls.Add(textBox, 0, 0);
            panel.Controls.Add(browse, 1, 0);
            AddRow(label, panel);
            return textBox;
        }

        /// <summary>
        /// OK and Cancel; OK closes the dialog with DialogResult.OK when validate (if given)
        /// returns null, else shows its message and keeps the dialog open.
        /// </summary>
        public void AddButtons(Func<string> validate)
        {
            // With right-to-left flow the first control added sits rightmost, so Cancel ends up on
            // the right and OK to its left.
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            // Cancel closes the modal form through its DialogResult alone; OK has none, so only
            // its click handler can close the form.
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK" };
            ok.Click += (sender, e) =>
            {
                string error = validate == null ? null : validate();
                if (error != null)
                {
                    MessageBox.Show(m_form, error, m_form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Returning without setting DialogResult keeps the dialog open after the
                    // warning.
                    return;
                }
                // Setting the form's DialogResult closes a form shown with ShowDialog.
                m_form.DialogResult = DialogResult.OK;
            };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            m_table.Controls.Add(buttons);
            m_table.SetColumnSpan(buttons, 2);
            // Enter runs the OK click, including validation, and Escape acts as Cancel.
            m_form.AcceptButton = ok;
            m_form.CancelButton = cancel;
        }
    }
}
