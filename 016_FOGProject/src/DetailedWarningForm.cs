/*
 * Shows a list of warning and error strings in a read-only rich text box, each line prefixed with
 * a bold, coloured caption, under an optional message label and above a configurable row of
 * standard message-box buttons. Callers set Message, Buttons, and either Warnings and Errors
 * directly or ValidationResults, which splits results into those two lists. They must do this
 * before the form loads, because OnLoad renders the lists once through ShowMessages. Each button's
 * Click copies its designer-assigned DialogResult to the form and closes it. The copy button puts
 * the rendered text on the clipboard.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project
{
    public partial class DetailedWarningForm : StandardApplicationDialog
    {
        #region constants
        //maximum messages displayed per category
        private const Int32 MAX_MESSAGE_LINES_COUNT = 20000;
        #endregion
        
        /// <summary>
        /// Backing field for Buttons; it decides which buttons are visible and has no other use.
        /// </summary>
        private MessageBoxButtons m_buttons;        

        public DetailedWarningForm()
        {
            InitializeComponent();

            // Runs after InitializeComponent because it touches the caption and the buttons that
            // the designer code creates.
            InitForm();
        }

        #region Private Methods

        private void InitForm()
        {
            this.Text = Resources.WARNING_CAPTION;
            // Defaults to an OK-only dialog; a later assignment to Buttons replaces this set.
            Buttons = MessageBoxButtons.OK;
        }
        
        private void ShowMessages()
        {
            // Clearing first keeps a repeated load from rendering the lists twice.
            m_rtbMessages.Clear();
                        
            // One bold variant of the box's own font is shared by every caption in both sections.
            Font boldFont = new Font(m_rtbMessages.Font, FontStyle.Bold);

            //Warnings
            if (Warnings != null &&
                Warnings.Count > 0)
            {
                // After the caption and ": " are appended, the text ends with the caption, a colon
                // and a space. Selecting from Length - formatLength - 2 covers the caption alone:
                // with a length of 50 and a caption of 7 characters, the selection runs from 41
                // through 47 and leaves 48 and 49 for ": ".
                int formatLength = Resources.WARNING_CAPTION.Length;
                
                Int32 nNumLines = 0;
                foreach (string warning in Warnings)
                {
                    //append
                    m_rtbMessages.AppendText(Resources.WARNING_CAPTION + ": ");
                    //format warning text
                    m_rtbMessages.Select(m_rtbMessages.Text.Length - formatLength - 2, formatLength);
                    m_rtbMessages.SelectionColor = Color.DarkBlue;
                    m_rtbMessages.SelectionFont = boldFont;
                    m_rtbMessages.AppendText(warning + Environment.NewLine);
                    //count lines
                    ++nNumLines;
                    // Caps each section separately: with 25000 warnings, the "more" line is
                    // appended after the 20000th and the loop stops. The error section then starts
                    // its own counter at zero.
                    if (nNumLines >= MAX_MESSAGE_LINES_COUNT)
                    {
                        m_rtbMessages.AppendText(Resources.AND_MORE_MESSAGES + Environment.NewLine);
                        break;
                    }
                }
                
                // A blank line separates the warning block from the error block that follows.
                m_rtbMessages.AppendText(Environment.NewLine);
            }
            
            // Only null is checked here; an empty list simply appends nothing.
            if (Errors != null)
            {
                int formatLength = Resources.ERROR_CAPTION.Length;
                
                Int32 nNumLines = 0;
                foreach (string error in Errors)
                {
                    //append
                    m_rtbMessages.AppendText(Resources.ERROR_CAPTION + ": ");
                    //format error text
                    m_rtbMessages.Select(m_rtbMessages.Text.Length - formatLength - 2, formatLength);
                    m_rtbMessages.SelectionColor = Color.DarkRed;
                    m_rtbMessages.SelectionFont = boldFont;
                    m_rtbMessages.AppendText(error + Environment.NewLine);
                    //count lines
                    ++nNumLines;
                    if (nNumLines >= MAX_MESSAGE_LINES_COUNT)
                    {
                        m_rtbMessages.AppendText(Resources.AND_MORE_MESSAGES + Environment.NewLine);
                        break;
                    }
                }
            }
        }

        #endregion Private Methods
        
        #region Public Properties

        public string Message
        {                            
            get
            {
                return m_lblMessage.Text;
            }
            set
            {
                // The layout changes only when the label switches between empty and non-empty
                // text. Setting text over text, or empty over empty, just replaces the text, so
                // the size adjustments never stack up.
                if (!string.IsNullOrEmpty(m_lblMessage.Text))
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        // The hidden label's height plus a 6-pixel gap is given to the warnings
                        // panel, which moves up to where the label sat.
                        m_lblMessage.Visible = false;
                        pnlWarningsPlaceholder.Size = new Size
                            (pnlWarningsPlaceholder.Size.Width,
                             pnlWarningsPlaceholder.Size.Height + m_lblMessage.Height + 6);
                        pnlWarningsPlaceholder.Location = new Point
                            (m_lblMessage.Location.X,
                             m_lblMessage.Location.Y);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        // This reverses the branch above: the panel shrinks by the label height
                        // plus 6 and moves below the label.
                        m_lblMessage.Visible = true;
                        pnlWarningsPlaceholder.Size = new Size
                            (pnlWarningsPlaceholder.Size.Width,
                             pnlWarningsPlaceholder.Size.Height - m_lblMessage.Height - 6);
                        pnlWarningsPlaceholder.Location = new Point
                            (m_lblMessage.Location.X, 
                             m_lblMessage.Location.Y + m_lblMessage.Height + 6);
                    }
                }
                m_lblMessage.Text = value;
            }
        }

        public IList<string> Warnings { get; set; }

        public IList<string> Errors { get; set; }

        /// <summary>
        /// Write-only. Each assignment replaces both Warnings and Errors with new lists, discarding
        /// anything assigned earlier. Results of type Error go to Errors, and every other result
        /// type goes to Warnings.
        /// </summary>
        public IList<IFogObjectValidationResult> ValidationResults
        {
            set
            {
                Warnings = new List<string>();
                Errors = new List<string>();
                
                foreach( IFogObjectValidationResult objectValidationResult in value )
                {
                    foreach( IFogValidationResult conflictValue in objectValidationResult.ConflictValues )
                    {
                        if( conflictValue.ValidationResultType == FogValidationResultTypes.Error )
                        {
                            Errors.Add( conflictValue.Message );
                        }
                        else
                        {
                            Warnings.Add( conflictValue.Message );
                        }
                    }
                }
            }
        }

        public MessageBoxButtons Buttons
        {
            get { return m_buttons; }
            set
            {
                m_buttons = value;

                // Hiding everything first means only the requested set stays visible. A value not
                // listed in the switch leaves no button shown. The buttons sit in a
                // FlowLayoutPanel, so hidden ones leave no gaps.
                AllButtonsOff();

                switch (m_buttons)
                {
                    case MessageBoxButtons.AbortRetryIgnore:
                        m_btnAbort.Visible = true;
                        m_btnRetry.Visible = true;
                        m_btnIgnore.Visible = true;
                        break;
                    case MessageBoxButtons.OK:
                        m_btnOK.Visible = true;
                        break;
                    case MessageBoxButtons.OKCancel:
                        m_btnOK.Visible = true;
                        m_btnCancel.Visible = true;
                        break;
                    case MessageBoxButtons.RetryCancel:
                        m_btnRetry.Visible = true;
                        m_btnCancel.Visible = true;
                        break;
                    case MessageBoxButtons.YesNo:
                        m_btnYes.Visible = true;
                        m_btnNo.Visible = true;
                        break;
                    case MessageBoxButtons.YesNoCancel:
                        m_btnYes.Visible = true;
                        m_btnNo.Visible = true;
                        m_btnCancel.Visible = true;
                        break;
                }
            }
        }
        #endregion Public Properties

        #region Private Methods

        private void AllButtonsOff()
        {
            m_btnOK.Visible = false;
            m_btnCancel.Visible = false;
            m_btnYes.Visible = false;
            m_btnNo.Visible = false;
            m_btnAbort.Visible = false;
            m_btnRetry.Visible = false;
            m_btnIgnore.Visible = false;
        }
        #endregion Private Methods

        #region Event Handlers
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Return and Escape close the form only when the base handler has not already marked
            // the key as handled. The form closes without this code assigning a DialogResult.
            if (!e.Handled)
            {
                if (e.KeyCode == Keys.Return ||
                    e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                    Close();
                }
            }
        }

        /// <summary>
        /// Called when form loaded
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );

            // The lists are read only here, so changes made to Warnings or Errors after the form
            // has loaded are not displayed.
            ShowMessages();
        }

        private void btn_Click( object sender, EventArgs e )
        {
            // Each button carries its designer-assigned result; for example, the Retry button
            // yields DialogResult.Retry.
            DialogResult = ((Button) sender).DialogResult;

            Close();
        }

        private void btnCopyToClipboard_Click(object sender, EventArgs e)
        {
            // Converts the box's bare "\n" line breaks to Environment.NewLine, so on Windows
            // "x\ny" becomes "x\r\ny".
            string s = m_rtbMessages.Text.Replace("\n", Environment.NewLine).Replace("\r\n\n", Environment.NewLine);
            // Clipboard.SetText rejects an empty string, so nothing is copied when the box is
            // empty.
            if (!string.IsNullOrEmpty(s))
            {
                Clipboard.SetText(s);
            }
        }

        #endregion
    }
}
